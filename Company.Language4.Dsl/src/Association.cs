using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Company.Language4
{
	#region Association

	/// <summary>
	/// Abstract base for links between two ModelClass elements. Subclasses such as Aggregation
	/// override Source and Target to route them onto their own roles. Duplicates are allowed, so
	/// one pair may be joined by several links. Each link also stores its own multiplicity and role
	/// name for both ends.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("eff453ee-f90c-4cd2-b11e-a943f597ca0f")]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
	[global::Microsoft.VisualStudio.Modeling.DomainRelationship(AllowsDuplicates = true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.Association.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.Association.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	public abstract class Association : global::Microsoft.VisualStudio.Modeling.ElementLink
	{

		#region Constructor

		// This constructor is protected because the class is abstract.
		/// <summary>
		/// ElementLink Domain Class constructor
		/// </summary>
		protected Association(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) 
			: 
				base(partition, roleAssignments, propertyAssignments)
		{
		}

		#endregion // Constructor

		#region Roles

		/// <summary>
		/// Source role of the relationship.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("7b96cdb9-2d3d-4fd6-9933-ff16fddb37c4")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName = "Targets", PropertyDisplayNameKey = "Company.Language4.Association/Source.PropertyDisplayName", PropagatesCopy = global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.Association/Source.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.Association/Source.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		public abstract ModelClass Source
		{
			// Abstract, so each concrete relationship decides which role this getter and setter
			// read and write. The attributes above declare the shared source role and its ZeroMany
			// multiplicity.
			get;
			set;
		}

		/// <summary>
		/// Target role of the relationship.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName = "Sources", PropertyDisplayNameKey = "Company.Language4.Association/Target.PropertyDisplayName", PropagatesCopy = global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.Association/Target.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("6cb7b1e4-6ada-45c1-975a-ef492acdc9a9")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.Association/Target.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		public abstract ModelClass Target
		{
			// Same arrangement as Source, for the target end.
			get;
			set;
		}

		#endregion // Roles

		#region Relationship properties

		/// <summary>
		/// Gets the elements that have the given element as their target.
		/// </summary>
		/// <param name="element">Element at which the relationships terminate.</param>
		/// <returns>Collection of source elements</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.ReadOnlyLinkedElementCollection<ModelClass> GetSources(ModelClass element)
		{
			// The element plays the target role, so the target role id yields the elements at the
			// source end. The collection is read-only; the set only changes when links are created
			// or deleted.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.ReadOnlyLinkedElementCollection<ModelClass>, ModelClass>(element, TargetDomainRoleId);
		}

		/// <summary>
		/// Gets the elements that the given element points to.
		/// </summary>
		/// <param name="element">Element from which the relationships originate.</param>
		/// <returns>Collection of target elements</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.ReadOnlyLinkedElementCollection<ModelClass> GetTargets(ModelClass element)
		{
			// The element plays the source role, so the source role id yields the elements at the
			// target end.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.ReadOnlyLinkedElementCollection<ModelClass>, ModelClass>(element, SourceDomainRoleId);
		}

		#endregion

		#region DomainProperty handlers

		/// <summary>
		/// Value handler for property SourceMultiplicity
		/// </summary>
		internal sealed class SourceMultiplicityPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Company.Language4.Association, global::Company.Language4.Multiplicity>
		{
			/// <summary>
			/// Private constructor for SourceMultiplicityPropertyHandler
			/// </summary>
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Generated code")]
			private SourceMultiplicityPropertyHandler() : base()
			{
			}

			/// <summary>
			/// Gets the singleton instance of the SourceMultiplicityPropertyHandler
			/// </summary>
			public static readonly SourceMultiplicityPropertyHandler Instance = new SourceMultiplicityPropertyHandler();

			/// <summary>
			/// Names the property this handler serves. It has to match the field that GetValue
			/// reads and SetValue writes, here sourceMultiplicityPropertyStorage.
			/// </summary>
			public override sealed Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return Association.SourceMultiplicityDomainPropertyId;
				}
			}
			/// <summary>
			/// Returns the value of the property SourceMultiplicity
			/// </summary>
			/// <param name="element">The element to get the property value from</param>
			/// <returns>The value<see cref="Company.Language4.Multiplicity"/></returns>
			public override sealed Multiplicity GetValue(global::Company.Language4.Association element)
			{
				// A null element is rejected before any field access. The read goes straight to
				// the field with no notification.
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.sourceMultiplicityPropertyStorage;
			}
			/// <summary>
			/// Sets the value of the property SourceMultiplicity
			/// </summary>
			/// <param name="element">The element to set the property on</param>
			/// <param name="newValue">The new value for the property<see cref="Company.Language4.Multiplicity"/></param>
			public override sealed void SetValue(global::Company.Language4.Association element, Multiplicity newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				// The current value is read through GetValue so that the comparison uses the same
				// field that is about to be written.
				Multiplicity oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					// ValueChanging runs while the field still holds the old value, and
					// ValueChanged runs after the write. Swapping the order would show listeners
					// an already-changed field. An equal value skips all three steps.
					this.ValueChanging(element, oldValue, newValue);
					element.sourceMultiplicityPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		/// <summary>
		/// Value handler for property SourceRoleName
		/// </summary>
		internal sealed class SourceRoleNamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Company.Language4.Association, string>
		{
			/// <summary>
			/// Private constructor for SourceRoleNamePropertyHandler
			/// </summary>
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Generated code")]
			private SourceRoleNamePropertyHandler() : base()
			{
			}

			/// <summary>
			/// Gets the singleton instance of the SourceRoleNamePropertyHandler
			/// </summary>
			public static readonly SourceRoleNamePropertyHandler Instance = new SourceRoleNamePropertyHandler();

			/// <summary>
			/// Must stay paired with SourceRoleNameDomainPropertyId and the
			/// sourceRoleNamePropertyStorage field below it.
			/// </summary>
			public override sealed Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return Association.SourceRoleNameDomainPropertyId;
				}
			}
			/// <summary>
			/// Returns the value of the property SourceRoleName
			/// </summary>
			/// <param name="element">The element to get the property value from</param>
			/// <returns>The value<see cref="System.String"/></returns>
			public override sealed string GetValue(global::Company.Language4.Association element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.sourceRoleNamePropertyStorage;
			}
			/// <summary>
			/// Sets the value of the property SourceRoleName
			/// </summary>
			/// <param name="element">The element to set the property on</param>
			/// <param name="newValue">The new value for the property<see cref="System.String"/></param>
			public override sealed void SetValue(global::Company.Language4.Association element, string newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				string oldValue = this.GetValue(element);
				// Strings compare by value, so assigning an equal string raises nothing. Null and
				// "" are not equal, so changing "" to null raises both notifications and stores
				// null.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.sourceRoleNamePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		/// <summary>
		/// Value handler for property TargetMultiplicity
		/// </summary>
		internal sealed class TargetMultiplicityPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Company.Language4.Association, global::Company.Language4.Multiplicity>
		{
			/// <summary>
			/// Private constructor for TargetMultiplicityPropertyHandler
			/// </summary>
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Generated code")]
			private TargetMultiplicityPropertyHandler() : base()
			{
			}

			/// <summary>
			/// Gets the singleton instance of the TargetMultiplicityPropertyHandler
			/// </summary>
			public static readonly TargetMultiplicityPropertyHandler Instance = new TargetMultiplicityPropertyHandler();

			/// <summary>
			/// Must stay paired with TargetMultiplicityDomainPropertyId and
			/// targetMultiplicityPropertyStorage.
			/// </summary>
			public override sealed Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return Association.TargetMultiplicityDomainPropertyId;
				}
			}
			/// <summary>
			/// Returns the value of the property TargetMultiplicity
			/// </summary>
			/// <param name="element">The element to get the property value from</param>
			/// <returns>The value<see cref="Company.Language4.Multiplicity"/></returns>
			public override sealed Multiplicity GetValue(global::Company.Language4.Association element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.targetMultiplicityPropertyStorage;
			}
			/// <summary>
			/// Sets the value of the property TargetMultiplicity
			/// </summary>
			/// <param name="element">The element to set the property on</param>
			/// <param name="newValue">The new value for the property<see cref="Company.Language4.Multiplicity"/></param>
			public override sealed void SetValue(global::Company.Language4.Association element, Multiplicity newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				Multiplicity oldValue = this.GetValue(element);
				// Same early exit and notify-write-notify order as the SourceMultiplicity handler.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.targetMultiplicityPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		/// <summary>
		/// Value handler for property TargetRoleName
		/// </summary>
		internal sealed class TargetRoleNamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Company.Language4.Association, string>
		{
			/// <summary>
			/// Private constructor for TargetRoleNamePropertyHandler
			/// </summary>
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Generated code")]
			private TargetRoleNamePropertyHandler() : base()
			{
			}

			/// <summary>
			/// Gets the singleton instance of the TargetRoleNamePropertyHandler
			/// </summary>
			public static readonly TargetRoleNamePropertyHandler Instance = new TargetRoleNamePropertyHandler();

			/// <summary>
			/// Must stay paired with TargetRoleNameDomainPropertyId and
			/// targetRoleNamePropertyStorage.
			/// </summary>
			public override sealed Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return Association.TargetRoleNameDomainPropertyId;
				}
			}
			/// <summary>
			/// Returns the value of the property TargetRoleName
			/// </summary>
			/// <param name="element">The element to get the property value from</param>
			/// <returns>The value<see cref="System.String"/></returns>
			public override sealed string GetValue(global::Company.Language4.Association element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.targetRoleNamePropertyStorage;
			}
			/// <summary>
			/// Sets the value of the property TargetRoleName
			/// </summary>
			/// <param name="element">The element to set the property on</param>
			/// <param name="newValue">The new value for the property<see cref="System.String"/></param>
			public override sealed void SetValue(global::Company.Language4.Association element, string newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				string oldValue = this.GetValue(element);
				// Value comparison as for SourceRoleName: "" to null counts as a change, and "a"
				// to "a" does not.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.targetRoleNamePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}

		#endregion

		#region Link Role Accessors

		/// <summary>
		/// A strongly typed helper to enumerate the links from an instance of ModelClass to its targets.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.Association> GetLinksToTargets(ModelClass sourceInstance)
		{
			// Returns the links themselves, so per-link multiplicities and role names can be read
			// from each one.
			return DomainRoleInfo.GetElementLinks<global::Company.Language4.Association>(sourceInstance, SourceDomainRoleId);
		}

		/// <summary>
		/// A strongly typed helper to enumerate the links to an instance of ModelClass from its sources.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.Association> GetLinksToSources(ModelClass targetInstance)
		{
			// Links arriving at the element through the target role. It is the reverse of
			// GetLinksToTargets.
			return DomainRoleInfo.GetElementLinks<global::Company.Language4.Association>(targetInstance, TargetDomainRoleId);
		}

		/// <summary>
		/// A strongly typed helper to find instances of Association between source and target.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.Association> GetLinks(ModelClass source, ModelClass target)
		{
			// A new list on each call, so the returned read-only view is a snapshot of the links
			// at call time.
			System.Collections.Generic.List<global::Company.Language4.Association> retVal = new System.Collections.Generic.List<global::Company.Language4.Association>();
			// Only links leaving source are considered, so GetLinks(A, B) and GetLinks(B, A) can
			// differ.
			System.Collections.Generic.IList<global::Company.Language4.Association> links = DomainRoleInfo.GetElementLinks<global::Company.Language4.Association>(source, SourceDomainRoleId);
			foreach (global::Company.Language4.Association currentLink in links)
			{
				// Target goes through the subclass override, so the comparison uses that
				// subclass's target role. If source has at least one link, a null target throws
				// here. Duplicate links between the pair are all returned.
				if (target.Equals(currentLink.Target))
				{
					retVal.Add(currentLink);
				}
			}
			return retVal.AsReadOnly();
		}

		#endregion // Link Role Accessors

		#region Constants for DomainClass Association

		/// <summary>
		/// Domain Class Id for DomainClass Association
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xeff453eeU, 0xf90c, 0x4cd2, 0xb1, 0x1e, 0xa9, 0x43, 0xf5, 0x97, 0xca, 0x0f);

		#endregion // Constants for DomainClass Association

		#region Constants for Domain Roles

		/// <summary>
		/// Role targets of Source
		/// </summary>
		public static readonly Guid SourceDomainRoleId = new Guid(0x7b96cdb9, 0x2d3d, 0x4fd6, 0x99, 0x33, 0xff, 0x16, 0xfd, 0xdb, 0x37, 0xc4);

		/// <summary>
		/// Role targets of Target
		/// </summary>
		public static readonly Guid TargetDomainRoleId = new Guid(0x6cb7b1e4, 0x6ada, 0x45c1, 0x97, 0x5a, 0xef, 0x49, 0x2a, 0xcd, 0xc9, 0xa9);

		#endregion // Constants for Domain Roles

		#region Constants for Domain Properties

		/// <summary>
		/// Domain Property Id for SourceMultiplicity
		/// </summary>
		public static readonly global::System.Guid SourceMultiplicityDomainPropertyId = new global::System.Guid(0x92d34a33U, 0x3317, 0x4d3c, 0xb0, 0x77, 0xea, 0x6b, 0x00, 0x97, 0x05, 0x3e);

		/// <summary>
		/// Domain Property Id for SourceRoleName
		/// </summary>
		public static readonly global::System.Guid SourceRoleNameDomainPropertyId = new global::System.Guid(0x478b0f9c, 0xc8e5, 0x4ede, 0x94, 0x96, 0x78, 0xf1, 0xde, 0xbf, 0xd8, 0xb1);

		/// <summary>
		/// Domain Property Id for TargetMultiplicity
		/// </summary>
		public static readonly global::System.Guid TargetMultiplicityDomainPropertyId = new global::System.Guid(0x3e9c751d, 0x416a, 0x44c6, 0x87, 0x15, 0xf2, 0x4b, 0x12, 0x8a, 0x2a, 0x5a);

		/// <summary>
		/// Domain Property Id for TargetRoleName
		/// </summary>
		public static readonly global::System.Guid TargetRoleNameDomainPropertyId = new global::System.Guid(0xeb24581c, 0x6933, 0x4eb8, 0x96, 0x87, 0x66, 0xd1, 0x4b, 0xe8, 0x67, 0x13);

		#endregion // Constants for Domain Properties

		#region Fields

		/// <summary>
		/// Defaults must stay equal to the DefaultValue attributes on SourceMultiplicity and
		/// TargetMultiplicity. The property grid treats a value equal to DefaultValue as unchanged.
		/// </summary>
		private global::Company.Language4.Multiplicity sourceMultiplicityPropertyStorage = global::Company.Language4.Multiplicity.ZeroMany;
		/// <summary>
		/// Starts as an empty string rather than null, matching DefaultValue(""). It only becomes
		/// null if a caller assigns null.
		/// </summary>
		private string sourceRoleNamePropertyStorage = "";
		private global::Company.Language4.Multiplicity targetMultiplicityPropertyStorage = global::Company.Language4.Multiplicity.ZeroMany;
		private string targetRoleNamePropertyStorage = "";

		#endregion // Fields

		#region Properties

		/// <summary>
		/// Multiplicity for SourceMultiplicity
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.Association/SourceMultiplicity.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.Association/SourceMultiplicity.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.DefaultValue(global::Company.Language4.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("92d34a33-3317-4d3c-b077-ea6b0097053e")]
		public global::Company.Language4.Multiplicity SourceMultiplicity
		{
			// Reads the field directly, with no handler and no notification.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.sourceMultiplicityPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Goes through the handler so the equality check and the change notifications run.
				// Writing sourceMultiplicityPropertyStorage directly would skip them.
				global::Company.Language4.Association.SourceMultiplicityPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// StringDomainProperty SourceRoleName
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.Association/SourceRoleName.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.Association/SourceRoleName.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.DefaultValue("")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("478b0f9c-c8e5-4ede-9496-78f1debfd8b1")]
		public string SourceRoleName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.sourceRoleNamePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Routed through the handler for the same reason. An equal string leaves the value
				// untouched and raises nothing.
				global::Company.Language4.Association.SourceRoleNamePropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Multiplicity for TargetMultiplicity
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.Association/TargetMultiplicity.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.Association/TargetMultiplicity.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.DefaultValue(global::Company.Language4.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("3e9c751d-416a-44c6-8715-f24b128a2a5a")]
		public global::Company.Language4.Multiplicity TargetMultiplicity
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.targetMultiplicityPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Routed through the handler, so listeners see ValueChanging before the write and
				// ValueChanged after it.
				global::Company.Language4.Association.TargetMultiplicityPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// StringDomainProperty TargetRoleName
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.Association/TargetRoleName.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.Association/TargetRoleName.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.DefaultValue("")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("eb24581c-6933-4eb8-9687-66d14be86713")]
		public string TargetRoleName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.targetRoleNamePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Routed through the handler like the other setters. Assigning null here replaces
				// the empty-string default with null.
				global::Company.Language4.Association.TargetRoleNamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion // Properties
	}
	#endregion // Association
}

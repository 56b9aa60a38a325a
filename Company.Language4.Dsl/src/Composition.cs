/*
 * Defines Composition, a link type in a Visual Studio DSL store that joins one ModelClass in the
 * source role to one ModelClass in the target role, with zero or many links allowed at each end.
 * It shares the Association base with Aggregation, and its overridden Source and Target properties
 * point at the Composition-specific role properties. The two role ID fields are the keys that
 * DomainRoleInfo and ModelElement use to read or change a link's players and to walk from a class
 * to its links or to the classes at their far end. AllowsDuplicates is true, so one pair of
 * classes can be joined by several links, and the pair lookup returns a collection.
 */
#pragma warning disable 1591

namespace Company.Language4
{
	/// <summary>
	/// Association: Composition.
	/// </summary>
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("863d85cf-c134-4510-86f5-644457d6a83e")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Company.Language4.Composition.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::Company.Language4.Language4DomainModel))]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Company.Language4.Composition.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute(AllowsDuplicates=true)]
	public class Composition : global::Company.Language4.Association
	{
		#region Constructor, domain properties
		/// <summary>
		/// Composition domain class Id.
		/// </summary>
		public static new readonly global::System.Guid DomainClassId = new global::System.Guid(0x863d85cf, 0xc134, 0x4510, 0x86, 0xf5, 0x64, 0x44, 0x57, 0xd6, 0xa8, 0x3e);
		/// <summary>
		/// Relationship constructor
		/// </summary>
		/// <param name="source">Role player for Source</param>
		/// <param name="target">Role player for Target</param>
		public Composition(global::Company.Language4.ModelClass source, global::Company.Language4.ModelClass target)
			: base((source != null) ? source.Partition : null, new global::Microsoft.VisualStudio.Modeling.RoleAssignment[]{new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.Language4.Composition.CompositionSourceDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.Language4.Composition.CompositionTargetDomainRoleId, target)}, null){
		}

		/// <summary>
		/// Composition relationship constructor
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the new link.</param>
		public Composition(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base((store != null) ? store.DefaultPartitionForClass(Composition.DomainClassId) : null, roleAssignments, null){
		}

		/// <summary>
		/// Composition relationship constructor
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the new link.</param>
		/// <param name="propertyAssignments">Property assignments for the new link.</param>
		public Composition(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base((store != null) ? store.DefaultPartitionForClass(Composition.DomainClassId) : null, roleAssignments, propertyAssignments){
		}

		/// <summary>
		/// Composition relationship constructor
		/// </summary>
		/// <param name="partition">Partition where the new element is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the new link.</param>
		public Composition(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null){
		}

		/// <summary>
		/// Composition relationship constructor
		/// </summary>
		/// <param name="partition">Partition where the new element is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the new link.</param>
		/// <param name="propertyAssignments">Property assignments for the new link.</param>
		public Composition(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments){
		}
		#region CompositionSource domain role

		/// <summary>
		/// Composition domain role CompositionSource Id.
		/// </summary>
		public static readonly global::System.Guid CompositionSourceDomainRoleId = new global::System.Guid(0xff463c50, 0x377c, 0x40ca, 0x8c, 0x42, 0xfe, 0x2e, 0xb3, 0xed, 0xd2, 0x0b);
		/// <summary>
		/// Gets or sets the CompositionSource domain role for this object.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="CompositionTargets", PropertyDisplayNameKey="Company.Language4.Composition/CompositionSource.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Company.Language4.Composition/CompositionSource.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Company.Language4.Composition/CompositionSource.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("ff463c50-377c-40ca-8c42-fe2eb3edd20b")]
		public virtual global::Company.Language4.ModelClass CompositionSource
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the source-role player of this link from the store and casts it to
				// ModelClass, the type declared for the role.
				return (global::Company.Language4.ModelClass)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Company.Language4.Composition.CompositionSourceDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Reassigns the source end of this existing link to value. No new link is created,
				// and the target end is kept.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Company.Language4.Composition.CompositionSourceDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the CompositionSources of the given composition target.
		/// </summary>
		/// <param name="element">The role player in the CompositionTarget domain role.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass> GetCompositionSources(global::Company.Language4.ModelClass element)
		{
			// The role ID passed is the role element plays. Element sits in the target role, so
			// the result lists the ModelClass elements at the source end of its Composition links.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass>, global::Company.Language4.ModelClass>(element, global::Company.Language4.Composition.CompositionTargetDomainRoleId);
		}
	
		#endregion
		#region CompositionTarget domain role

		/// <summary>
		/// Composition domain role CompositionTarget Id.
		/// </summary>
		public static readonly global::System.Guid CompositionTargetDomainRoleId = new global::System.Guid(0x94ff174f, 0x89f4, 0x426c, 0xa4, 0x1e, 0x23, 0xb8, 0xb9, 0x6b, 0xcd, 0xb8);
		/// <summary>
		/// Gets or sets the CompositionTarget domain role for this object.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="CompositionSources", PropertyDisplayNameKey="Company.Language4.Composition/CompositionTarget.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Company.Language4.Composition/CompositionTarget.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Company.Language4.Composition/CompositionTarget.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("94ff174f-89f4-426c-a41e-23b8b96bcdb8")]
		public virtual global::Company.Language4.ModelClass CompositionTarget
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the target-role player of this link from the store and casts it to
				// ModelClass.
				return (global::Company.Language4.ModelClass)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Company.Language4.Composition.CompositionTargetDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Moves the target end of this link to value. The source and the link object stay
				// the same.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Company.Language4.Composition.CompositionTargetDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the CompositionTargets of the given composition source.
		/// </summary>
		/// <param name="element">The role player in the CompositionSource domain role.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass> GetCompositionTargets(global::Company.Language4.ModelClass element)
		{
			// Mirrors GetCompositionSources. Element plays the source role, so the source role ID
			// is passed and the classes at the target end are returned.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass>, global::Company.Language4.ModelClass>(element, global::Company.Language4.Composition.CompositionSourceDomainRoleId);
		}
	
		#endregion
		#endregion
		#region Convenience Properties

		/// <summary>
		/// Convenience Property
		/// </summary>
		public override global::Company.Language4.ModelClass Source
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Lets code that holds an Association read the source through CompositionSource,
				// so both properties always agree.
				return this.CompositionSource;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning Source reassigns the source-role player of this link through
				// CompositionSource.
				this.CompositionSource = value;
			}
		}

		/// <summary>
		/// Convenience Property
		/// </summary>
		public override global::Company.Language4.ModelClass Target
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Routes the Association-level Target to CompositionTarget, so base-typed callers
				// see the same player.
				return this.CompositionTarget;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning Target reassigns the target-role player of this link through
				// CompositionTarget.
				this.CompositionTarget = value;
			}
		}
		#endregion
		#region Convenience Methods

		/// <summary>Helper Method</summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.Composition> GetLinksToCompositionTargets(global::Company.Language4.ModelClass compositionSourceInstance)
		{
			// Returns the Composition link objects, not the classes they lead to, for every link
			// in which the given instance plays the source role.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.Composition>(compositionSourceInstance, global::Company.Language4.Composition.CompositionSourceDomainRoleId);
		}

		/// <summary>Helper Method</summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.Composition> GetLinksToCompositionSources(global::Company.Language4.ModelClass compositionTargetInstance)
		{
			// Returns every Composition link in which the given instance plays the target role, as
			// link objects.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.Composition>(compositionTargetInstance, global::Company.Language4.Composition.CompositionTargetDomainRoleId);
		}

		/// <summary>Helper Method</summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.Composition> GetLinks(global::Company.Language4.ModelClass source, global::Company.Language4.ModelClass target)
		{
			// A new list gathers the matches because duplicates are allowed, so one source and
			// target pair can share several links.
			global::System.Collections.Generic.List<global::Company.Language4.Composition> links = new System.Collections.Generic.List<global::Company.Language4.Composition>();
			// Gets all Composition links in which source plays the source role. The loop keeps
			// only those that end at target.
			global::System.Collections.Generic.IList < global::Company.Language4.Composition > linksList =
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.Composition>(source, global::Company.Language4.Composition.CompositionSourceDomainRoleId);
			foreach (global::Company.Language4.Composition link in linksList)
			{
				// Equals is called on target, so target must not be null when source has links.
				// Example: if X links to Y twice and to Z once, GetLinks(X, Y) returns both links
				// to Y.
				if (target.Equals(link.CompositionTarget))
				{
					links.Add(link);
				}
			}
			// Returns a read-only view of the matches. It is empty, not null, when source has no
			// link to target.
			return links.AsReadOnly();
		}
		#endregion

	}
}
#pragma warning restore 1591

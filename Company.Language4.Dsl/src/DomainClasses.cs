using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing.Design;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Company.Language4
{
	#region Comment

	    /// <summary>
	    /// The id here and DomainClassId below are the same value in two forms. Changing one
	    /// without the other leaves them out of step. The resource keys are looked up in the
	    /// resource set named last.
	    /// </summary>
	    [DisplayNameResource("Company.Language4.Comment.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	    [DescriptionResource("Company.Language4.Comment.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
		    [DomainObjectId("c0e97c00-068a-4e4e-baa8-b218e7328908")]
			[CLSCompliant(true)]
	public class Comment : global::Microsoft.VisualStudio.Modeling.ModelElement
	{
		#region Constants and static fields
		/// <summary>
		/// Comment domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xc0e97c00, 0x068a, 0x4e4e, 0xba, 0xa8, 0xb2, 0x18, 0xe7, 0x32, 0x89, 0x08);
		#endregion

		#region Constructor
		/// <summary>
		/// DomainClass Comment, deserialization constructor
		/// </summary>
		/// <param name="store">This store will own the new element</param>
		/// <param name="propertyAssignments">Initial value assignments for property roles, or null for default values</param>
		public Comment(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null) ? null : store.DefaultPartitionForClass(Comment.DomainClassId), propertyAssignments)
		{
		}
		/// <summary>
		/// DomainClass Comment, deserialization constructor
		/// </summary>
		/// <param name="partition">This partition will own the new element</param>
		/// <param name="propertyAssignments">Initial value assignments for property roles, or null for default values</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Generated code.")]
		public Comment(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}


		#endregion Constructor
	

		#region Domain Properties
		/// <summary>
		/// DomainProperty Id 'Text'
		/// </summary>
		public static readonly global::System.Guid TextDomainPropertyId = new global::System.Guid(0xfec797b2, 0x2edd, 0x4124, 0x93, 0xfe, 0xa8, 0x80, 0x39, 0xe9, 0xed, 0xc6);
		
		#region TextPropertyHandler
		/// <summary>
		/// DomainProperty 'Text' value handler. 
		/// This class handles all value changes for that property.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Constructed by framework using GetService.")]
		internal sealed class TextPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Company.Language4.Comment, global::System.String>
		{
			/// <summary>
			/// Private constructor. Only a singleton instance.
			/// </summary>
			private TextPropertyHandler() {}
			
			/// <summary>
			/// TextPropertyHandler singleton instance.
			/// </summary>
			public static readonly global::Company.Language4.Comment.TextPropertyHandler Instance = new global::Company.Language4.Comment.TextPropertyHandler();
			
			/// <summary>
			/// Property Id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				// The debugger steps over this accessor without stopping inside it.
				[DebuggerStepThrough]
				get { return Company.Language4.Comment.TextDomainPropertyId; }
			}
			
			/// <summary>
			/// Gets the Text value from backing field.
			/// </summary>
			public sealed override string GetValue(Comment element)
			{
				// A null element throws instead of yielding a default value.
				if (element == null) throw new ArgumentNullException("element");

				return element.textPropertyStorage;
			}
			
			/// <summary>
			/// Sets the Text value in backing field.
			/// </summary>
			public sealed override void SetValue(Comment element, string newValue)
			{
				if (element == null) throw new ArgumentNullException("element");

				// The comparison is against the stored field, not the public property, so it holds
				// even if the property is overridden.
				string currentValue = GetValue(element);
				// Assigning the value already held does nothing and raises no notification.
				// Strings compare by content, so a different string instance with the same
				// characters also counts as unchanged.
				if (newValue != currentValue)
				{
					// ValueChanging runs while the old value is still stored, and ValueChanged
					// runs after the new one is in place. The write must stay between the two
					// calls.
					this.ValueChanging(element, currentValue, newValue);
					element.textPropertyStorage = newValue;
					this.ValueChanged(element, currentValue, newValue);
				}
			}
		} // End of Text ValueHandler
		#endregion // TextPropertyHandler
		#region Backing field
		/// <summary>
		/// Starts as an empty string, not null. The setter does not reject null, so null can still
		/// be stored later.
		/// </summary>
		private string textPropertyStorage = string.Empty;
			    /// <summary>
			    /// This must match the field initializer above. Designers use DefaultValue to
			    /// decide whether the property counts as changed and what a reset restores.
			    /// </summary>
			    [System.ComponentModel.DefaultValue(@"")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("fec797b2-2edd-4124-93fe-a88039e9edc6")]
		    [DisplayNameResource("Company.Language4.Comment/Text.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		    [DescriptionResource("Company.Language4.Comment/Text.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", MessageId = "set", Justification = "Generated code.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Generated code.")]
		public global::System.String Text
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads bypass the handler and return the stored field, including null if null was
				// set.
				return this.textPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Writes go through the handler so that ValueChanging and ValueChanged are raised.
				// Assigning textPropertyStorage directly would change the value with no notice,
				// and DecoratorPropertyChanged would not redraw the comment's shapes.
				global::Company.Language4.Comment.TextPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion // Backing field
		#endregion // Domain Properties
	
		#region Domain RolePlayer properties
		
		/// <summary>
		/// Gets or sets the 'ModelRoot' element playing the 'comments' domain role.
		/// </summary>
		public virtual global::Company.Language4.ModelRoot ModelRoot
		{
			[DebuggerStepThrough]
			get { return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, ModelRootHasComments.CommentDomainRoleId) as global::Company.Language4.ModelRoot; }
			// Assignment goes through SetLinkedElement, so it changes the ModelRootHasComments
			// link, not a field on this element.
			[DebuggerStepThrough]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Generated code.")]
			set { global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, ModelRootHasComments.CommentDomainRoleId, value); }
		}
		
		/// <summary>
		/// Gets the list of 'ModelType' elements playing the 'commentable' domain role.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelType> Subjects
		{
			// This is a live view over the CommentReferencesSubjects links and has no setter.
			// Subjects are added and removed through the collection itself. Moving a link to
			// another subject triggers ConnectorRolePlayerChanged.
			[DebuggerStepThrough]
			get { return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelType>, global::Company.Language4.ModelType>(CommentReferencesSubjects.CommentDomainRoleId); }
		}
		#endregion

	}


	#endregion // Comment
	#region Operation

	    /// <summary>
	    /// The class is abstract, so it has only a protected partition constructor. Elements are
	    /// created through a concrete subclass such as ClassOperation or InterfaceOperation.
	    /// </summary>
	    [DisplayNameResource("Company.Language4.Operation.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	    [DescriptionResource("Company.Language4.Operation.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
		    [DomainObjectId("dbf3c607-e2f8-4c75-a1bb-d9afd862d755")]
			[CLSCompliant(true)]
	public abstract class Operation : global::Company.Language4.ClassModelElement
	{
		#region Constants and static fields
		/// <summary>
		/// Operation domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xdbf3c607, 0xe2f8, 0x4c75, 0xa1, 0xbb, 0xd9, 0xaf, 0xd8, 0x62, 0xd7, 0x55);
		#endregion

		#region Constructor
		/// <summary>
		/// DomainClass Operation, deserialization constructor
		/// </summary>
		/// <param name="partition">This partition will own the new element</param>
		/// <param name="propertyAssignments">Initial value assignments for property roles, or null for default values</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Generated code.")]
		protected Operation(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}


		#endregion Constructor
	

		#region Domain Properties
		/// <summary>
		/// DomainProperty Id 'Signature'
		/// </summary>
		public static readonly global::System.Guid SignatureDomainPropertyId = new global::System.Guid(0x5c27b843, 0xc2d7, 0x41b0, 0xa0, 0x2f, 0x95, 0xbf, 0xf1, 0x05, 0x20, 0xd8);
		
		#region SignaturePropertyHandler
		/// <summary>
		/// DomainProperty 'Signature' value handler. 
		/// This class handles all value changes for that property.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Constructed by framework using GetService.")]
		internal sealed class SignaturePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Company.Language4.Operation, global::System.String>
		{
			/// <summary>
			/// Private constructor. Only a singleton instance.
			/// </summary>
			private SignaturePropertyHandler() {}
			
			/// <summary>
			/// SignaturePropertyHandler singleton instance.
			/// </summary>
			public static readonly global::Company.Language4.Operation.SignaturePropertyHandler Instance = new global::Company.Language4.Operation.SignaturePropertyHandler();
			
			/// <summary>
			/// Property Id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get { return Company.Language4.Operation.SignatureDomainPropertyId; }
			}
			
			/// <summary>
			/// Gets the Signature value from backing field.
			/// </summary>
			public sealed override string GetValue(Operation element)
			{
				if (element == null) throw new ArgumentNullException("element");

				return element.signaturePropertyStorage;
			}
			
			/// <summary>
			/// Sets the Signature value in backing field.
			/// </summary>
			public sealed override void SetValue(Operation element, string newValue)
			{
				if (element == null) throw new ArgumentNullException("element");

				string currentValue = GetValue(element);
				// Same rule as Comment.Text: an equal string, compared by content, leaves the
				// value untouched and raises no notification.
				if (newValue != currentValue)
				{
					// The old value is still stored during ValueChanging and replaced before
					// ValueChanged.
					this.ValueChanging(element, currentValue, newValue);
					element.signaturePropertyStorage = newValue;
					this.ValueChanged(element, currentValue, newValue);
				}
			}
		} // End of Signature ValueHandler
		#endregion // SignaturePropertyHandler
		#region Backing field
		/// <summary>
		/// Starts as an empty string. Null is accepted by the setter and returned unchanged by the
		/// getter.
		/// </summary>
		private string signaturePropertyStorage = string.Empty;
			    /// <summary>
			    /// This must match the empty-string initializer above.
			    /// </summary>
			    [global::System.ComponentModel.DefaultValue(@"")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("5c27b843-c2d7-41b0-a02f-95bff10520d8")]
		    [DisplayNameResource("Company.Language4.Operation/Signature.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		    [DescriptionResource("Company.Language4.Operation/Signature.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", MessageId = "set", Justification = "Generated code.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Generated code.")]
		public global::System.String Signature
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.signaturePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Routed through the handler so that change notifications are raised for
				// Signature.
				global::Company.Language4.Operation.SignaturePropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion // Backing field

		/// <summary>
		/// DomainProperty Id 'Concurrency'
		/// </summary>
		public static readonly global::System.Guid ConcurrencyDomainPropertyId = new global::System.Guid(0x2fcb80ab, 0x0988, 0x409a, 0x83, 0xd9, 0x0a, 0x86, 0x37, 0x42, 0x19, 0x50);
		
		#region ConcurrencyPropertyHandler
		/// <summary>
		/// DomainProperty 'Concurrency' value handler. 
		/// This class handles all value changes for that property.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Constructed by framework using GetService.")]
		internal sealed class ConcurrencyPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Company.Language4.Operation, global::Company.Language4.OperationConcurrency>
		{
			/// <summary>
			/// Private constructor. Only a singleton instance.
			/// </summary>
			private ConcurrencyPropertyHandler() {}
			
			/// <summary>
			/// ConcurrencyPropertyHandler singleton instance.
			/// </summary>
			public static readonly global::Company.Language4.Operation.ConcurrencyPropertyHandler Instance = new global::Company.Language4.Operation.ConcurrencyPropertyHandler();
			
			/// <summary>
			/// Property Id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get { return Company.Language4.Operation.ConcurrencyDomainPropertyId; }
			}
			
			/// <summary>
			/// Gets the Concurrency value from backing field.
			/// </summary>
			public sealed override global::Company.Language4.OperationConcurrency GetValue(Operation element)
			{
				if (element == null) throw new ArgumentNullException("element");

				return element.concurrencyPropertyStorage;
			}
			
			/// <summary>
			/// Sets the Concurrency value in backing field.
			/// </summary>
			public sealed override void SetValue(Operation element, global::Company.Language4.OperationConcurrency newValue)
			{
				if (element == null) throw new ArgumentNullException("element");

				global::Company.Language4.OperationConcurrency currentValue = GetValue(element);
				// Enum values compare by their underlying number, so an equal value raises no
				// notification.
				if (newValue != currentValue)
				{
					this.ValueChanging(element, currentValue, newValue);
					element.concurrencyPropertyStorage = newValue;
					this.ValueChanged(element, currentValue, newValue);
				}
			}
		} // End of Concurrency ValueHandler
		#endregion // ConcurrencyPropertyHandler
		#region Backing field
		/// <summary>
		/// New operations start as Sequential, both when created and when no value is assigned.
		/// </summary>
		private global::Company.Language4.OperationConcurrency concurrencyPropertyStorage = global::Company.Language4.OperationConcurrency.Sequential;
			    /// <summary>
			    /// This must match the Sequential initializer above, or designers will treat the
			    /// starting value as a change.
			    /// </summary>
			    [global::System.ComponentModel.DefaultValue(global::Company.Language4.OperationConcurrency.Sequential)]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("2fcb80ab-0988-409a-83d9-0a8637421950")]
		    [DisplayNameResource("Company.Language4.Operation/Concurrency.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		    [DescriptionResource("Company.Language4.Operation/Concurrency.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", MessageId = "set", Justification = "Generated code.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Generated code.")]
		public global::Company.Language4.OperationConcurrency Concurrency
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.concurrencyPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Any OperationConcurrency value, including an undefined number cast to the enum,
				// is stored unchecked.
				global::Company.Language4.Operation.ConcurrencyPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion // Backing field

		/// <summary>
		/// DomainProperty Id 'Precondition'
		/// </summary>
		public static readonly global::System.Guid PreconditionDomainPropertyId = new global::System.Guid(0x0927d01f, 0xd9f0, 0x4977, 0xa2, 0x42, 0x43, 0x11, 0x92, 0xc1, 0x64, 0x60);
		
		#region PreconditionPropertyHandler
		/// <summary>
		/// DomainProperty 'Precondition' value handler. 
		/// This class handles all value changes for that property.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Constructed by framework using GetService.")]
		internal sealed class PreconditionPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Company.Language4.Operation, global::System.String>
		{
			/// <summary>
			/// Private constructor. Only a singleton instance.
			/// </summary>
			private PreconditionPropertyHandler() {}
			
			/// <summary>
			/// PreconditionPropertyHandler singleton instance.
			/// </summary>
			public static readonly global::Company.Language4.Operation.PreconditionPropertyHandler Instance = new global::Company.Language4.Operation.PreconditionPropertyHandler();
			
			/// <summary>
			/// Property Id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get { return Company.Language4.Operation.PreconditionDomainPropertyId; }
			}
			
			/// <summary>
			/// Gets the Precondition value from backing field.
			/// </summary>
			public sealed override string GetValue(Operation element)
			{
				if (element == null) throw new ArgumentNullException("element");

				return element.preconditionPropertyStorage;
			}
			
			/// <summary>
			/// Sets the Precondition value in backing field.
			/// </summary>
			public sealed override void SetValue(Operation element, string newValue)
			{
				if (element == null) throw new ArgumentNullException("element");

				string currentValue = GetValue(element);
				// An unchanged precondition string leaves the field and the notifications alone.
				if (newValue != currentValue)
				{
					// The old value is still stored during ValueChanging and replaced before
					// ValueChanged.
					this.ValueChanging(element, currentValue, newValue);
					element.preconditionPropertyStorage = newValue;
					this.ValueChanged(element, currentValue, newValue);
				}
			}
		} // End of Precondition ValueHandler
		#endregion // PreconditionPropertyHandler
		#region Backing field
		/// <summary>
		/// Starts as an empty string. This must stay in step with the DefaultValue attribute below.
		/// </summary>
		private string preconditionPropertyStorage = string.Empty;
			    [global::System.ComponentModel.DefaultValue(@"")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("0927d01f-d9f0-4977-a242-431192c16460")]
		    [DisplayNameResource("Company.Language4.Operation/Precondition.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		    [DescriptionResource("Company.Language4.Operation/Precondition.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", MessageId = "set", Justification = "Generated code.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Generated code.")]
		public global::System.String Precondition
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.preconditionPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Routed through the handler so that change notifications are raised for
				// Precondition.
				global::Company.Language4.Operation.PreconditionPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion // Backing field

		/// <summary>
		/// DomainProperty Id 'Postcondition'
		/// </summary>
		public static readonly global::System.Guid PostconditionDomainPropertyId = new global::System.Guid(0x9342e26a, 0xdfe7, 0x4689, 0xb7, 0x45, 0x1e, 0x94, 0x8e, 0x7a, 0x57, 0xe5);
		
		#region PostconditionPropertyHandler
		/// <summary>
		/// DomainProperty 'Postcondition' value handler. 
		/// This class handles all value changes for that property.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Constructed by framework using GetService.")]
		internal sealed class PostconditionPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Company.Language4.Operation, global::System.String>
		{
			/// <summary>
			/// Private constructor. Only a singleton instance.
			/// </summary>
			private PostconditionPropertyHandler() {}
			
			/// <summary>
			/// PostconditionPropertyHandler singleton instance.
			/// </summary>
			public static readonly global::Company.Language4.Operation.PostconditionPropertyHandler Instance = new global::Company.Language4.Operation.PostconditionPropertyHandler();
			
			/// <summary>
			/// Property Id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get { return Company.Language4.Operation.PostconditionDomainPropertyId; }
			}
			
			/// <summary>
			/// Gets the Postcondition value from backing field.
			/// </summary>
			public sealed override string GetValue(Operation element)
			{
				if (element == null) throw new ArgumentNullException("element");

				return element.postconditionPropertyStorage;
			}
			
			/// <summary>
			/// Sets the Postcondition value in backing field.
			/// </summary>
			public sealed override void SetValue(Operation element, string newValue)
			{
				if (element == null) throw new ArgumentNullException("element");

				string currentValue = GetValue(element);
				// An unchanged postcondition string leaves the field and the notifications alone.
				if (newValue != currentValue)
				{
					// The old value is still stored during ValueChanging and replaced before
					// ValueChanged.
					this.ValueChanging(element, currentValue, newValue);
					element.postconditionPropertyStorage = newValue;
					this.ValueChanged(element, currentValue, newValue);
				}
			}
		} // End of Postcondition ValueHandler
		#endregion // PostconditionPropertyHandler
		#region Backing field
		/// <summary>
		/// Starts as an empty string. This must stay in step with the DefaultValue attribute below.
		/// </summary>
		private string postconditionPropertyStorage = string.Empty;
			    [global::System.ComponentModel.DefaultValue(@"")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("9342e26a-dfe7-4689-b745-1e948e7a57e5")]
		    [DisplayNameResource("Company.Language4.Operation/Postcondition.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		    [DescriptionResource("Company.Language4.Operation/Postcondition.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", MessageId = "set", Justification = "Generated code.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Generated code.")]
		public global::System.String Postcondition
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.postconditionPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Routed through the handler so that change notifications are raised for
				// Postcondition.
				global::Company.Language4.Operation.PostconditionPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion // Backing field
		#endregion // Domain Properties

	}


	#endregion // Operation
	#region ClassOperation

	    /// <summary>
	    /// Inherits Signature, Concurrency, Precondition and Postcondition from Operation, and adds
	    /// IsAbstract and its owning ModelClass.
	    /// </summary>
	    [DisplayNameResource("Company.Language4.ClassOperation.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	    [DescriptionResource("Company.Language4.ClassOperation.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
		    [DomainObjectId("156c1227-a79f-4eaa-8f79-b41cd7990f35")]
			[CLSCompliant(true)]
	public class ClassOperation : global::Company.Language4.Operation
	{
		#region Constants and static fields
		/// <summary>
		/// ClassOperation domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x156c1227, 0xa79f, 0x4eaa, 0x8f, 0x79, 0xb4, 0x1c, 0xd7, 0x99, 0x0f, 0x35);
		#endregion

		#region Constructor
		/// <summary>
		/// DomainClass ClassOperation, deserialization constructor
		/// </summary>
		/// <param name="store">This store will own the new element</param>
		/// <param name="propertyAssignments">Initial value assignments for property roles, or null for default values</param>
		public ClassOperation(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null) ? null : store.DefaultPartitionForClass(ClassOperation.DomainClassId), propertyAssignments)
		{
		}
		/// <summary>
		/// DomainClass ClassOperation, deserialization constructor
		/// </summary>
		/// <param name="partition">This partition will own the new element</param>
		/// <param name="propertyAssignments">Initial value assignments for property roles, or null for default values</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Generated code.")]
		public ClassOperation(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}


		#endregion Constructor
	

		#region Domain Properties
		/// <summary>
		/// DomainProperty Id 'IsAbstract'
		/// </summary>
		public static readonly global::System.Guid IsAbstractDomainPropertyId = new global::System.Guid(0x23a3040e, 0xe2fb, 0x4fae, 0xb5, 0xdb, 0xb6, 0xd1, 0x2b, 0x08, 0xd9, 0x97);
		
		#region IsAbstractPropertyHandler
		/// <summary>
		/// DomainProperty 'IsAbstract' value handler. 
		/// This class handles all value changes for that property.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Constructed by framework using GetService.")]
		internal sealed class IsAbstractPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Company.Language4.ClassOperation, global::System.Boolean>
		{
			/// <summary>
			/// Private constructor. Only a singleton instance.
			/// </summary>
			private IsAbstractPropertyHandler() {}
			
			/// <summary>
			/// IsAbstractPropertyHandler singleton instance.
			/// </summary>
			public static readonly global::Company.Language4.ClassOperation.IsAbstractPropertyHandler Instance = new global::Company.Language4.ClassOperation.IsAbstractPropertyHandler();
			
			/// <summary>
			/// Property Id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get { return Company.Language4.ClassOperation.IsAbstractDomainPropertyId; }
			}
			
			/// <summary>
			/// Gets the IsAbstract value from backing field.
			/// </summary>
			public sealed override bool GetValue(ClassOperation element)
			{
				if (element == null) throw new ArgumentNullException("element");

				return element.isAbstractPropertyStorage;
			}
			
			/// <summary>
			/// Sets the IsAbstract value in backing field.
			/// </summary>
			public sealed override void SetValue(ClassOperation element, bool newValue)
			{
				if (element == null) throw new ArgumentNullException("element");

				bool currentValue = GetValue(element);
				// Setting the same flag again raises no notification.
				if (newValue != currentValue)
				{
					// The old flag is still stored during ValueChanging and replaced before
					// ValueChanged.
					this.ValueChanging(element, currentValue, newValue);
					element.isAbstractPropertyStorage = newValue;
					this.ValueChanged(element, currentValue, newValue);
				}
			}
		} // End of IsAbstract ValueHandler
		#endregion // IsAbstractPropertyHandler
		#region Backing field
		/// <summary>
		/// Starts as false, the default for bool. Unlike the string and enum properties, it carries
		/// no DefaultValue attribute.
		/// </summary>
		private bool isAbstractPropertyStorage;
		[Microsoft.VisualStudio.Modeling.DomainObjectId("23a3040e-e2fb-4fae-b5db-b6d12b08d997")]
		    [DisplayNameResource("Company.Language4.ClassOperation/IsAbstract.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		    [DescriptionResource("Company.Language4.ClassOperation/IsAbstract.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", MessageId = "set", Justification = "Generated code.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Generated code.")]
		public bool IsAbstract
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.isAbstractPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Routed through the handler so that change notifications are raised for
				// IsAbstract.
				global::Company.Language4.ClassOperation.IsAbstractPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion // Backing field
		#endregion // Domain Properties
	
		#region Domain RolePlayer properties
		
		/// <summary>
		/// Gets or sets the 'ModelClass' element playing the 'classOperation' domain role.
		/// </summary>
		public virtual global::Company.Language4.ModelClass ModelClass
		{
			[DebuggerStepThrough]
			get { return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, ClassHasOperations.OperationDomainRoleId) as global::Company.Language4.ModelClass; }
			// Assignment changes the ClassHasOperations link, not a stored field.
			[DebuggerStepThrough]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Generated code.")]
			set { global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, ClassHasOperations.OperationDomainRoleId, value); }
		}
		#endregion

	}


	#endregion // ClassOperation
	#region ModelInterface

	    /// <summary>
	    /// An interface owns its InterfaceOperation elements through InterfaceHasOperation, and it
	    /// accepts them when they are merged in by CanMerge and MergeRelate below.
	    /// </summary>
	    [DisplayNameResource("Company.Language4.ModelInterface.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	    [DescriptionResource("Company.Language4.ModelInterface.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
		    [DomainObjectId("d910d169-7ab3-45f8-9d05-fd7382702fd4")]
			[CLSCompliant(true)]
	public class ModelInterface : global::Company.Language4.ModelType
	{
		#region Constants and static fields
		/// <summary>
		/// ModelInterface domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xd910d169, 0x7ab3, 0x45f8, 0x9d, 0x05, 0xfd, 0x73, 0x82, 0x70, 0x2f, 0xd4);
		#endregion

		#region Constructor
		/// <summary>
		/// DomainClass ModelInterface, deserialization constructor
		/// </summary>
		/// <param name="store">This store will own the new element</param>
		/// <param name="propertyAssignments">Initial value assignments for property roles, or null for default values</param>
		public ModelInterface(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null) ? null : store.DefaultPartitionForClass(ModelInterface.DomainClassId), propertyAssignments)
		{
		}
		/// <summary>
		/// DomainClass ModelInterface, deserialization constructor
		/// </summary>
		/// <param name="partition">This partition will own the new element</param>
		/// <param name="propertyAssignments">Initial value assignments for property roles, or null for default values</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Generated code.")]
		public ModelInterface(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}


		#endregion Constructor
	
		#region Domain RolePlayer properties
		
		/// <summary>
		/// Gets the list of 'InterfaceOperation' elements playing the 'interfaceOperation' domain role.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.InterfaceOperation> Operations
		{
			// This is a live view over the InterfaceHasOperation links, and MergeRelate adds to
			// it. It has no setter.
			[DebuggerStepThrough]
			get { return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.InterfaceOperation>, global::Company.Language4.InterfaceOperation>(InterfaceHasOperation.InterfaceDomainRoleId); }
		}
		
		/// <summary>
		/// Gets the list of 'ModelType' elements playing the 'interface' domain role.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelType> Implementors
		{
			// Lists the types linked to this interface through Implementation. Changing a role
			// player on such a link triggers ConnectorRolePlayerChanged.
			[DebuggerStepThrough]
			get { return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelType>, global::Company.Language4.ModelType>(Implementation.ImplementDomainRoleId); }
		}
		#endregion

		#region Role Merge and Relationship Decorator Version logic

		#region Merge (for elements of type InterfaceOperation)
		
		/// <summary>
		/// This method supports the infrastructure and is not intended to be called directly from your code.
		/// It overrides <see cref="ModelElement.CanMerge"/>,
		/// and indicates that an element being passed into MergeElementGroup is of a type that is mergeable
		/// with an ModelInterface.
		/// </summary>
		/// <param name="rootElement">Root element of the prototype being tested.</param>
		/// <param name="elementGroupPrototype">Prototype for element being tested.</param>
		/// <returns>true if sourceElement is of type InterfaceOperation.</returns>
		protected override bool CanMerge(global::Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
		{
			// A null prototype throws, even when the root element alone would have been accepted.
			if (elementGroupPrototype == null) throw new System.ArgumentNullException("elementGroupPrototype");
			// With no root element there is nothing to test, and the base class decides.
			if (rootElement != null)
			{
				// The test uses the prototype's domain class id, so it can answer before any
				// element has been created.
				global::Microsoft.VisualStudio.Modeling.DomainClassInfo elementClass = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				if(elementClass.IsDerivedFrom(InterfaceOperation.DomainClassId))
				{
					return true;
				}
			}
			// Other element types are accepted or refused by the base class.
			return base.CanMerge(rootElement, elementGroupPrototype);
		}

        /// <summary>
		/// This method supports the infrastructure and is not intended to be called directly from your code.
		/// It overrides <see cref="ModelElement.MergeRelate"/>,
		/// and is called when an ModelInterface element and a InterfaceOperation
		/// are about to attempt a merge.
		/// </summary>
		/// <param name="sourceElement">Another element that is about to merge into this one</param>
		/// <param name="elementGroup">The elementGroup being used to do the merge</param>
		protected override void MergeRelate(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			if (sourceElement == null) throw new System.ArgumentNullException("sourceElement");
			
			// The type test comes first, so an InterfaceOperation never reaches the
			// extension-element check below.
			InterfaceOperation interfaceOperation = sourceElement as InterfaceOperation;
			if (interfaceOperation != null)
			{
				// Adding to Operations creates the InterfaceHasOperation link to the merged
				// operation. Returning here keeps the base class from handling the same element
				// again.
				this.Operations.Add(interfaceOperation);
				return;
			}
			// This needs an open transaction, because it reads the context of the current
			// top-level transaction. An ExtensionElement is accepted without any link when that
			// context holds this key. Otherwise it falls through to the base class.
			if (sourceElement is global::Microsoft.VisualStudio.Modeling.ExtensionElement && sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}"))
			{
				return;
			}

           
            // Any element not handled above is related by the base class.
            base.MergeRelate(sourceElement, elementGroup);
		}
		/// <summary>
		/// This method supports the infrastructure and is not intended to be called directly from your code.
		/// It overrides <see cref="ModelElement.MergeDisconnect"/>,
		/// and will disconnect the ModelInterface as well as any InterfaceOperation related to the ModelInterface.
		/// </summary>
		/// <param name="sourceElement">Element to disconnect from this one.</param>
		protected override void MergeDisconnect(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
		{	
			if (sourceElement == null) throw new System.ArgumentNullException("sourceElement");
			InterfaceOperation interfaceOperation = sourceElement as InterfaceOperation;
			if (interfaceOperation != null)
			{
				// Every link between this interface and this operation is removed, not just the
				// first one found.
				foreach (global::Microsoft.VisualStudio.Modeling.ElementLink link in InterfaceHasOperation.GetLinks(this, interfaceOperation))
				{
					// Passing both role ids keeps the deletion from spreading to either role
					// player. Only the link is removed; the interface and the operation both
					// remain.
					link.Delete(InterfaceHasOperation.InterfaceDomainRoleId, InterfaceHasOperation.OperationDomainRoleId);
				}
			}
			else
			{
				// Elements other than InterfaceOperation are disconnected by the base class.
				base.MergeDisconnect(sourceElement);
			}
		}
		#endregion	


		#endregion

	}


	#endregion // ModelInterface
	#region InterfaceOperation

	    /// <summary>
	    /// The counterpart of ClassOperation for interfaces. Its owner is reached through
	    /// InterfaceHasOperation, not ClassHasOperations.
	    /// </summary>
	    [DisplayNameResource("Company.Language4.InterfaceOperation.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	    [DescriptionResource("Company.Language4.InterfaceOperation.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
		    [DomainObjectId("a7a7d98b-ac72-4e00-b263-b7052fcef551")]
			[CLSCompliant(true)]
	public class InterfaceOperation : global::Company.Language4.Operation
	{
		#region Constants and static fields
		/// <summary>
		/// InterfaceOperation domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xa7a7d98b, 0xac72, 0x4e00, 0xb2, 0x63, 0xb7, 0x05, 0x2f, 0xce, 0xf5, 0x51);
		#endregion

		#region Constructor
		/// <summary>
		/// DomainClass InterfaceOperation, deserialization constructor
		/// </summary>
		/// <param name="store">This store will own the new element</param>
		/// <param name="propertyAssignments">Initial value assignments for property roles, or null for default values</param>
		public InterfaceOperation(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null) ? null : store.DefaultPartitionForClass(InterfaceOperation.DomainClassId), propertyAssignments)
		{
		}
		/// <summary>
		/// DomainClass InterfaceOperation, deserialization constructor
		/// </summary>
		/// <param name="partition">This partition will own the new element</param>
		/// <param name="propertyAssignments">Initial value assignments for property roles, or null for default values</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Generated code.")]
		public InterfaceOperation(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}


		#endregion Constructor
	
		#region Domain RolePlayer properties
		
		/// <summary>
		/// Gets or sets the 'ModelInterface' element playing the 'interfaceOperation' domain role.
		/// </summary>
		public virtual global::Company.Language4.ModelInterface Interface
		{
			// Follows the InterfaceHasOperation link. Gives null when the operation is not
			// attached to an interface.
			[DebuggerStepThrough]
			get { return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, InterfaceHasOperation.OperationDomainRoleId) as global::Company.Language4.ModelInterface; }
			// Assignment changes the InterfaceHasOperation link, which is the same link that
			// ModelInterface.MergeRelate creates.
			[DebuggerStepThrough]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Generated code.")]
			set { global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, InterfaceHasOperation.OperationDomainRoleId, value); }
		}
		#endregion

	}


	#endregion // InterfaceOperation
	#region MultipleAssociation

	    /// <summary>
	    /// A MultipleAssociation joins any number of ModelClass elements through
	    /// MultipleAssociationRole links, plus at most one association class.
	    /// </summary>
	    [DisplayNameResource("Company.Language4.MultipleAssociation.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	    [DescriptionResource("Company.Language4.MultipleAssociation.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
		    [DomainObjectId("a42bda68-5729-4f8b-9b47-4f7540d7924c")]
			[CLSCompliant(true)]
	public class MultipleAssociation : global::Company.Language4.ModelType
	{
		#region Constants and static fields
		/// <summary>
		/// MultipleAssociation domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xa42bda68, 0x5729, 0x4f8b, 0x9b, 0x47, 0x4f, 0x75, 0x40, 0xd7, 0x92, 0x4c);
		#endregion

		#region Constructor
		/// <summary>
		/// DomainClass MultipleAssociation, deserialization constructor
		/// </summary>
		/// <param name="store">This store will own the new element</param>
		/// <param name="propertyAssignments">Initial value assignments for property roles, or null for default values</param>
		public MultipleAssociation(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null) ? null : store.DefaultPartitionForClass(MultipleAssociation.DomainClassId), propertyAssignments)
		{
		}
		/// <summary>
		/// DomainClass MultipleAssociation, deserialization constructor
		/// </summary>
		/// <param name="partition">This partition will own the new element</param>
		/// <param name="propertyAssignments">Initial value assignments for property roles, or null for default values</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Generated code.")]
		public MultipleAssociation(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}


		#endregion Constructor
	
		#region Domain RolePlayer properties
		
		/// <summary>
		/// Gets the list of 'ModelClass' elements playing the 'multipleAssociation' domain role.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass> Types
		{
			// Each entry corresponds to one MultipleAssociationRole link. Those links carry
			// Multiplicity and RoleName, which DecoratorPropertyChanged watches for redraws.
			[DebuggerStepThrough]
			get { return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass>, global::Company.Language4.ModelClass>(MultipleAssociationRole.MultipleAssociationDomainRoleId); }
		}
		
		/// <summary>
		/// Gets or sets the 'ModelClass' element playing the 'multipleAssociation' domain role.
		/// </summary>
		public virtual global::Company.Language4.ModelClass AssociationClass
		{
			// A single role player reached through AssociationClassRelationship. Gives null when
			// no association class is linked.
			[DebuggerStepThrough]
			get { return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, AssociationClassRelationship.MultipleAssociationDomainRoleId) as global::Company.Language4.ModelClass; }
			// Assignment changes the AssociationClassRelationship link. Moving that link to
			// another class triggers ConnectorRolePlayerChanged.
			[DebuggerStepThrough]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Generated code.")]
			set { global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, AssociationClassRelationship.MultipleAssociationDomainRoleId, value); }
		}
		#endregion

	}


	#endregion // MultipleAssociation
}

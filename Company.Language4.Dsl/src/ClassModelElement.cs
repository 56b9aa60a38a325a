using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
namespace Company.Language4
{
	/// <summary>
	/// ClassModelElement domain class.
	/// </summary>
	[DescriptionResource("Company.Language4.ClassModelElement.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("Company.Language4.ClassModelElement.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	[DomainObjectId("8d2b8a87-74dd-440f-b6ec-689510f74515")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::Company.Language4.Language4DomainModel))]
	public abstract class ClassModelElement : NamedElement
	{
		#region Constructor, domain class Id
		/// <summary>
		/// Domain class ClassModelElement.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x8d2b8a87, 0x74dd, 0x440f, 0xb6, 0xec, 0x68, 0x95, 0x10, 0xf7, 0x45, 0x15);
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		protected ClassModelElement(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) :
				base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Domain properties
		#region Description domain property code.

		/// <summary>
		/// Domain Property Description
		///		Description: Gets or sets description.
		/// </summary>
		[DomainObjectId("aa542898-ef3f-4a51-bebe-474f5f620b40")]
		[DescriptionResource("Company.Language4.ClassModelElement/Description.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Company.Language4.ClassModelElement/Description.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string Description
		{
			[global::System.Diagnostics.DebuggerStepThroughAttribute]
			get
			{
				return this.descriptionPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThroughAttribute]
			set
			{
				// The setter goes through the handler so that ValueChanging and ValueChanged are
				// raised. Writing descriptionPropertyStorage directly would change the value with
				// no notification.
				global::Company.Language4.ClassModelElement.DescriptionPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#region DescriptionPropertyHandler
		/// <summary>
		/// Value handler for the ClassModelElement.Description domain property.
		/// </summary>
		internal sealed class DescriptionPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<ClassModelElement, string>
		{
			#region Constructor
			/// <summary>
			/// The constructor is private, so the static Instance is the only handler object.
			/// </summary>
			private DescriptionPropertyHandler()
			{
			}
			#endregion
			#region Methods
			/// <summary>
			/// Gets the value of the property in the given element.
			/// </summary>
			/// <param name="element">The element.</param>
			/// <returns>The property value.</returns>
			public sealed override string GetValue(ClassModelElement element)
			{
				if(element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.descriptionPropertyStorage;
			}
			/// <summary>
			/// Sets the value of the property in the given element.
			/// </summary>
			/// <param name="element">The element.</param>
			/// <param name="newValue">The new value.</param>
			public sealed override void SetValue(ClassModelElement element, string newValue)
			{
				if(element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				// Ordinal string equality decides this. Setting the same text again does nothing
				// and raises no events, but switching between null and "" counts as a change.
				if (newValue != oldValue)
				{
					// The order matters here. ValueChanging runs while the storage still holds the
					// old value, and ValueChanged runs only after the new value is stored.
					this.ValueChanging(element, oldValue, newValue);
					element.descriptionPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// Handler instance.
			/// </summary>
			public static readonly ClassModelElement.DescriptionPropertyHandler Instance = new ClassModelElement.DescriptionPropertyHandler();
			/// <summary>
			/// Gets the Id of the Description domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThroughAttribute]
				get
				{
					return global::Company.Language4.ClassModelElement.DescriptionDomainPropertyId;
				}
			}
			#endregion
		}
		#endregion
		/// <summary>
		/// Domain Property Description.Description
		///		Description: Gets or sets description.
		/// </summary>
		public static readonly global::System.Guid DescriptionDomainPropertyId = new global::System.Guid(0xaa542898, 0xef3f, 0x4a51, 0xbe, 0xbe, 0x47, 0x4f, 0x5f, 0x62, 0x0b, 0x40);
		#endregion
		/// <summary>
		/// This starts as "" to match DefaultValueAttribute(""), so a new element reads "" rather
		/// than null. Only an explicit null assignment can make it null.
		/// </summary>
		private string descriptionPropertyStorage = string.Empty;
		#endregion
	}
}

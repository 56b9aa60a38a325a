using System;
using System.ComponentModel; // for DefaultValue attribute
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Microsoft.VisualStudio.Modeling.Design; // for DisplayNameResource and DescriptionResource attributes
using Microsoft.VisualStudio.Modeling.Diagrams; // for PenSettings
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Validation; // for Custom Code

namespace Company.Language4
{
	/// <summary>
	/// Instance methods that are overridden
	/// from the base class should not be global suppressed
	/// as it will hide potential problems in derived classes.
	/// </summary>
	[DomainObjectId("c13ffdf2-2475-4768-9833-b23e8fd78f31")]
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
	[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]

	[DebuggerDisplay("{GetType().Name,nq} (Name = {namePropertyStorage})")]
	[DescriptionResource(@"Company.Language4.NamedElement.Description", typeof(Company.Language4.Language4DomainModel), @"Company.Language4.GeneratedCode.DomainModelResx")]
	[DisplayNameResource(@"Company.Language4.NamedElement.DisplayName", typeof(global::Company.Language4.Language4DomainModel), @"Company.Language4.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]

	[DomainModelOwner(typeof(Language4DomainModel))]
	public abstract class NamedElement : ModelElement
	{
		#region Constructor, domain class Id

		/// <summary>
		/// Domain class Id for NamedElement.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xc13ffdf2, 0x2475, 0x4768, 0x98, 0x33, 0xb2, 0x3e, 0x8f, 0xd7, 0x8f, 0x31);

		/// <summary>
		/// NamedElement constructor.
		/// </summary>
		/// <param name="partition">Partition where new instance should be created. <see cref="Partition"/></param>
		/// <param name="propertyAssignments">New element property assignments. <see cref="PropertyAssignment"/></param>
		protected NamedElement(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion
		#region Property accessors and change rules

		#region Name domain property code

		/// <summary>
		/// Name domain property Id.
		/// </summary>
		public static readonly global::System.Guid NameDomainPropertyId = new global::System.Guid(0x8ab88c23, 0x2fe6, 0x45f2, 0xa4, 0xd5, 0x66, 0x76, 0xdb, 0xdb, 0x3a, 0x61);
		/// <summary>
		/// All writes to Name pass through this handler so the store sees ValueChanging and
		/// ValueChanged. There is one instance, held in Instance.
		/// </summary>
		internal sealed class NamePropertyHandler : DomainPropertyValueHandler<NamedElement, string>
		{
			private NamePropertyHandler() { }

			/// <summary>
			/// Returns the DomainProperty Id for the Name domain property.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get { return NameDomainPropertyId; }
			}

			/// <summary>
			/// Returns value of the Name domain property for the
			/// specified NamedElement element.
			/// </summary>
			public sealed override string GetValue(NamedElement element)
			{
				// A null element throws here, and through SetValue, which calls this first.
				if( element == null )
					throw new ArgumentNullException("element");
				return element.namePropertyStorage;
			}

			/// <summary>
			/// Sets new value for the Name domain property on the
			/// specified <paramref name="element"/>.
			/// </summary>
			public sealed override void SetValue(NamedElement element, string newValue)
			{
				if( element == null )
					throw new ArgumentNullException("element");
				// The != test uses string value equality. Assigning an equal string, such as "" to
				// a fresh element, raises no change events.
				string oldValue = GetValue(element);
				if (oldValue != newValue)
				{
					// ValueChanging runs while the field still holds oldValue. ValueChanged runs
					// only after newValue is stored.
					this.ValueChanging(element, oldValue, newValue);
					// A null newValue is stored as is, and Name then returns null. The field
					// itself starts as "", matching DefaultValue("").
					element.namePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// A Singleton instance of the PropertyHandler.
			/// </summary>
			public static readonly NamePropertyHandler Instance = new NamePropertyHandler();
		}

		// Instance field
		private string namePropertyStorage = string.Empty;

		/// <summary>
		/// Logical name for the domain class NamedElement.
		/// </summary>
		[DescriptionResource(@"Company.Language4.NamedElement/Name.Description", typeof(Company.Language4.Language4DomainModel), @"Company.Language4.GeneratedCode.DomainModelResx")]
		[DefaultValue("")]
		[DisplayNameResource(@"Company.Language4.NamedElement/Name.DisplayName", typeof(global::Company.Language4.Language4DomainModel), @"Company.Language4.GeneratedCode.DomainModelResx")]
		[ElementName()]
		[DomainObjectId("8ab88c23-2fe6-45f2-a4d5-6676dbdb3a61")]
		public string Name
		{
			[DebuggerStepThrough]
			get
			{
				// Reads the field directly. Only the setter goes through the handler.
				return this.namePropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				// Assigning here has the same effect as calling the handler directly, including no
				// events when the value is unchanged.
				NamePropertyHandler.Instance.SetValue(this, value);
			}
		}

		#endregion

		#endregion
	}
}

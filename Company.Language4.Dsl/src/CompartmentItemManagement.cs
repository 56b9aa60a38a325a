namespace Company.Language4
{
	using System;
	using System.Collections;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// A rule to manage additions to list properties in the associated element.
	/// </summary>
	[RuleOn(typeof(ClassHasAttributes), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[RuleOn(typeof(InterfaceHasOperation), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[RuleOn(typeof(ClassHasOperations), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	internal sealed class CompartmentItemAddRule : AddRule
	{
		/// <summary>
		/// ElementAdded is called whenever a new model element has been added. If the model element is one that results
		/// in a modification to a view element, then this modification should be made.
		/// </summary>
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			// When fired as a rule, this always rebuilds compartments rather than just repainting.
			// It runs once per top-level commit, and only after the rule has been enabled, because
			// it is registered as initially disabled.
			ElementAdded(e, false);
		}

		/// <summary>
		/// When repaintOnly is true, matching shapes are only invalidated so they redraw. When it
		/// is false, the named compartment is rebuilt from the model. The method is internal so
		/// that it can also be called outside rule firing with either mode.
		/// </summary>
		internal static void ElementAdded(ElementAddedEventArgs e, bool repaintOnly)
		{
			// The owner lookups below dereference e.ModelElement, so a missing argument is
			// rejected up front.
			if (e == null) throw new ArgumentNullException("e");

			//Don't process notifications for elements that have already been deleted.
			if (e.ModelElement.IsDeleted)
				return;

			// These are separate checks rather than else-if, so an element matching more than one
			// relationship type updates each corresponding compartment.
			if (e.ModelElement is ClassHasAttributes)
			{
				IEnumerable elements = GetModelClassForClassShapeAttributesCompartmentFromLastLink((ClassHasAttributes)e.ModelElement);
				UpdateCompartments(elements, typeof(ClassShape), "AttributesCompartment", repaintOnly);
			}
			if (e.ModelElement is ClassHasOperations)
			{
				IEnumerable elements = GetModelClassForClassShapeOperationsCompartmentFromLastLink((ClassHasOperations)e.ModelElement);
				UpdateCompartments(elements, typeof(ClassShape), "OperationsCompartment", repaintOnly);
			}
			if (e.ModelElement is InterfaceHasOperation)
			{
				IEnumerable elements = GetModelInterfaceForInterfaceShapeOperationsCompartmentFromLastLink((InterfaceHasOperation)e.ModelElement);
				UpdateCompartments(elements, typeof(InterfaceShape), "OperationsCompartment", repaintOnly);
			}
		}
		/// <summary>
		/// Return path is:
		/// 	ModelClass
		/// </summary>
		internal static ICollection GetModelClassForClassShapeAttributesCompartmentFromLastLink(ClassHasAttributes element)
		{
			// Single traversal to an intermediary
			ModelClass element0 = element.ModelClass;
			// A link with no owner yields an empty array rather than null, so UpdateCompartments
			// simply does nothing for it.
			if (null == element0)
				return new ModelElement[0];
			return new ModelElement[]{element0};
		}
		/// <summary>
		/// Return path is:
		/// 	ModelClass
		/// </summary>
		internal static ICollection GetModelClassForClassShapeAttributesCompartment(ModelAttribute element)
		{
			// Single traversal to an intermediary
			ModelClass element0 = element.ModelClass;
			if (null == element0)
				return new ModelElement[0];
			return new ModelElement[]{element0};
		}
		/// <summary>
		/// Return path is:
		/// 	ModelClass
		/// </summary>
		internal static ICollection GetModelClassForClassShapeOperationsCompartmentFromLastLink(ClassHasOperations element)
		{
			// Single traversal to an intermediary
			ModelClass element0 = element.ModelClass;
			if (null == element0)
				return new ModelElement[0];
			return new ModelElement[]{element0};
		}
		/// <summary>
		/// Return path is:
		/// 	ModelClass
		/// </summary>
		internal static ICollection GetModelClassForClassShapeOperationsCompartment(ClassOperation element)
		{
			// Single traversal to an intermediary
			ModelClass element0 = element.ModelClass;
			if (null == element0)
				return new ModelElement[0];
			return new ModelElement[]{element0};
		}
		/// <summary>
		/// Return path is:
		/// 	ModelInterface
		/// </summary>
		internal static ICollection GetModelInterfaceForInterfaceShapeOperationsCompartmentFromLastLink(InterfaceHasOperation element)
		{
			// Single traversal to an intermediary
			ModelInterface element0 = element.Interface;
			if (null == element0)
				return new ModelElement[0];
			return new ModelElement[]{element0};
		}
		/// <summary>
		/// Return path is:
		/// 	ModelInterface
		/// </summary>
		internal static ICollection GetModelInterfaceForInterfaceShapeOperationsCompartment(InterfaceOperation element)
		{
			// Single traversal to an intermediary
			ModelInterface element0 = element.Interface;
			if (null == element0)
				return new ModelElement[0];
			return new ModelElement[]{element0};
		}
		/// <summary>
		/// Update all compartments for all specified elements. If repaintOnly is true, only update
		/// CompartmentShape presentation elements, using ShapeElement.Invalidate(). Otherwise, all
		/// compartment shapes matching the specified shape and compartment name will be re-initialized
		/// using CompartmentMapping.InitializeCompartmentShape().
		/// </summary>
		internal static void UpdateCompartments(IEnumerable elements, Type shapeType, string compartmentName, bool repaintOnly)
		{
			// One model element may be shown by several presentation elements, and every matching
			// one is updated.
			foreach (ModelElement element in elements)
			{
				LinkedElementCollection<PresentationElement> presentationElements = PresentationViewsSubject.GetPresentation(element);
				foreach (PresentationElement presentationElement in presentationElements)
				{
					CompartmentShape compShape = presentationElement as CompartmentShape;
					// IsAssignableFrom lets shapes derived from shapeType match as well.
					// Presentation elements that are not compartment shapes, or are of another
					// shape type, are skipped.
					if ((compShape != null) && shapeType.IsAssignableFrom(compShape.GetType()))
					{
						if (repaintOnly)
						{
							// Invalidate redraws the whole shape and ignores compartmentName.
							compShape.Invalidate();
						}
						else
						{
							// Only the first mapping whose CompartmentId equals compartmentName is
							// re-initialized, because the break ends the search. If no mapping
							// matches, the shape is left as it was. The string comparison is
							// ordinal and case-sensitive, so the names the rules pass must match
							// the mapping ids exactly.
							foreach (CompartmentMapping mapping in compShape.GetCompartmentMappings())
							{
								if (mapping.CompartmentId == compartmentName)
								{
									mapping.InitializeCompartmentShape(compShape);
									break;
								}
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// A rule to manage items being removed from the associated element.
	/// </summary>
	[RuleOn(typeof(InterfaceHasOperation), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[RuleOn(typeof(ClassHasOperations), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[RuleOn(typeof(ClassHasAttributes), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	internal sealed class CompartmentItemDeleteRule : DeleteRule
	{
		/// <summary>
		/// ElementDeleted is called whenever an existing model element has been removed. If the model element is one that results
		/// in a modification to a view element, then this modification should be made.
		/// </summary>
		public override void ElementDeleted(ElementDeletedEventArgs e)
		{
			ElementDeleted(e, false);
		}

		internal static void ElementDeleted(ElementDeletedEventArgs e, bool repaintOnly)
		{
			// Unlike the add rule, there is no IsDeleted check here. The link reported to a delete
			// rule has itself been removed, so such a check would skip every notification.
			if (e == null) throw new ArgumentNullException("e");

			if (e.ModelElement is ClassHasAttributes)
			{
				IEnumerable elements = CompartmentItemAddRule.GetModelClassForClassShapeAttributesCompartmentFromLastLink((ClassHasAttributes)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(ClassShape), "AttributesCompartment", repaintOnly);
			}
			if (e.ModelElement is ClassHasOperations)
			{
				IEnumerable elements = CompartmentItemAddRule.GetModelClassForClassShapeOperationsCompartmentFromLastLink((ClassHasOperations)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(ClassShape), "OperationsCompartment", repaintOnly);
			}
			if (e.ModelElement is InterfaceHasOperation)
			{
				IEnumerable elements = CompartmentItemAddRule.GetModelInterfaceForInterfaceShapeOperationsCompartmentFromLastLink((InterfaceHasOperation)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(InterfaceShape), "OperationsCompartment", repaintOnly);
			}
		}
	}
	/// <summary>
	/// A rule to manage items being changed in the associated element.
	/// </summary>
	[RuleOn(typeof(InterfaceOperation), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[RuleOn(typeof(ModelAttribute), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[RuleOn(typeof(ClassOperation), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	internal sealed class CompartmentItemChangeRule : ChangeRule
	{
		/// <summary>
		/// ElementPropertyChanged is called whenever a property value change in an existing model element.
		/// </summary>
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			ElementPropertyChanged(e, false);
		}

		internal static void ElementPropertyChanged(ElementPropertyChangedEventArgs e, bool repaintOnly)
		{
			if (e == null) throw new ArgumentNullException("e");

			// Only a change of Name refreshes the compartment. Changes to other properties are
			// ignored by this rule.
			if (e.ModelElement is ModelAttribute && e.DomainProperty.Id == NamedElement.NameDomainPropertyId)
			{
				IEnumerable elements = CompartmentItemAddRule.GetModelClassForClassShapeAttributesCompartment((ModelAttribute)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(ClassShape), "AttributesCompartment", repaintOnly);
			}
			if (e.ModelElement is ClassOperation && e.DomainProperty.Id == NamedElement.NameDomainPropertyId)
			{
				IEnumerable elements = CompartmentItemAddRule.GetModelClassForClassShapeOperationsCompartment((ClassOperation)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(ClassShape), "OperationsCompartment", repaintOnly);
			}
			if (e.ModelElement is InterfaceOperation && e.DomainProperty.Id == NamedElement.NameDomainPropertyId)
			{
				IEnumerable elements = CompartmentItemAddRule.GetModelInterfaceForInterfaceShapeOperationsCompartment((InterfaceOperation)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(InterfaceShape), "OperationsCompartment", repaintOnly);
			}
		}
	}
	/// <summary>
	/// A rule to manage items ending different roles with the properties in the associated element.
	/// </summary>
	[RuleOn(typeof(InterfaceHasOperation), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[RuleOn(typeof(ClassHasOperations), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[RuleOn(typeof(ClassHasAttributes), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	internal sealed class CompartmentItemRolePlayerChangeRule : RolePlayerChangeRule
	{
		/// <summary>
		/// RolePlayerChanged is called whenever a role player has changed in a relationship.
		/// </summary>
		public override void RolePlayerChanged(RolePlayerChangedEventArgs e)
		{
			RolePlayerChanged(e, false);
		}

		internal static void RolePlayerChanged(RolePlayerChangedEventArgs e, bool repaintOnly)
		{
			if (e == null) throw new ArgumentNullException("e");

			// Matching on ImplementationClass also catches relationships derived from these link
			// types.
			if (typeof(ClassHasAttributes).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				// When the source role changed, the link now points at a new owner, so the owner
				// is reached through the link. When the target role changed, the owner is reached
				// from the new item instead. Either way, only the owner as it stands after the
				// change is refreshed.
				if (e.DomainRole.IsSource)
				{
					IEnumerable elements = CompartmentItemAddRule.GetModelClassForClassShapeAttributesCompartmentFromLastLink((ClassHasAttributes)e.ElementLink);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(ClassShape), "AttributesCompartment", repaintOnly);
				}
				else
				{
					// This cast throws InvalidCastException if the new role player is not a
					// ModelAttribute.
					IEnumerable elements = CompartmentItemAddRule.GetModelClassForClassShapeAttributesCompartment((ModelAttribute)e.NewRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(ClassShape), "AttributesCompartment", repaintOnly);
				}
			}
			if (typeof(ClassHasOperations).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (e.DomainRole.IsSource)
				{
					IEnumerable elements = CompartmentItemAddRule.GetModelClassForClassShapeOperationsCompartmentFromLastLink((ClassHasOperations)e.ElementLink);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(ClassShape), "OperationsCompartment", repaintOnly);
				}
				else
				{
					IEnumerable elements = CompartmentItemAddRule.GetModelClassForClassShapeOperationsCompartment((ClassOperation)e.NewRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(ClassShape), "OperationsCompartment", repaintOnly);
				}
			}
			if (typeof(InterfaceHasOperation).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (e.DomainRole.IsSource)
				{
					IEnumerable elements = CompartmentItemAddRule.GetModelInterfaceForInterfaceShapeOperationsCompartmentFromLastLink((InterfaceHasOperation)e.ElementLink);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(InterfaceShape), "OperationsCompartment", repaintOnly);
				}
				else
				{
					IEnumerable elements = CompartmentItemAddRule.GetModelInterfaceForInterfaceShapeOperationsCompartment((InterfaceOperation)e.NewRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(InterfaceShape), "OperationsCompartment", repaintOnly);
				}
			}
		}
	}
	/// <summary>
	/// A rule to manage items changing position within a list property in the associated element.
	/// </summary>
	[RuleOn(typeof(InterfaceHasOperation), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[RuleOn(typeof(ClassHasOperations), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[RuleOn(typeof(ClassHasAttributes), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	internal sealed class CompartmentItemRolePlayerPositionChangeRule : RolePlayerPositionChangeRule
	{
		/// <summary>
		/// RolePlayerPositionChanged is called for elements that play roles that are ordered.
		/// For example, if your model contains an element A that may point to an arbitrary number of B elements with an ordered relationship,
		/// then moving a B from first position to second may trigger this rule with A as an argument.
		/// </summary>
		public override void RolePlayerPositionChanged(RolePlayerOrderChangedEventArgs e)
		{
			RolePlayerPositionChanged(e, false);
		}

		internal static void RolePlayerPositionChanged(RolePlayerOrderChangedEventArgs e, bool repaintOnly)
		{
			if (e == null) throw new ArgumentNullException("e");

			if (typeof(ClassHasAttributes).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				// Only reorders seen from the owner's side are handled. There the counterpart is
				// the moved item, and its owner is looked up from it. When the counterpart is the
				// source, nothing is refreshed.
				if (!e.CounterpartDomainRole.IsSource)
				{
					IEnumerable elements = CompartmentItemAddRule.GetModelClassForClassShapeAttributesCompartment((ModelAttribute)e.CounterpartRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(ClassShape), "AttributesCompartment", repaintOnly);
				}
			}
			if (typeof(ClassHasOperations).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (!e.CounterpartDomainRole.IsSource)
				{
					IEnumerable elements = CompartmentItemAddRule.GetModelClassForClassShapeOperationsCompartment((ClassOperation)e.CounterpartRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(ClassShape), "OperationsCompartment", repaintOnly);
				}
			}
			if (typeof(InterfaceHasOperation).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (!e.CounterpartDomainRole.IsSource)
				{
					IEnumerable elements = CompartmentItemAddRule.GetModelInterfaceForInterfaceShapeOperationsCompartment((InterfaceOperation)e.CounterpartRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(InterfaceShape), "OperationsCompartment", repaintOnly);
				}
			}
		}
	}
}

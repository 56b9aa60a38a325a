namespace Company.Language4
{
	using System;
	using System.Linq;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// Redraws the shapes and connectors whose decorators show a property that has changed.
	/// </summary>
	[RuleOn(typeof(NamedElement), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(Comment), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(Association), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(MultipleAssociationRole), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	internal sealed class DecoratorPropertyChanged : ChangeRule
	{
		/// <summary>
		/// ElementPropertyChanged is called whenever a property value changes in an existing model element.
		/// </summary>
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			if (e == null) throw new ArgumentNullException("e");

			// The rule fires at top-level commit, after the whole transaction has run, so the
			// element may already be deleted by then. A deleted element is skipped.
			if (e.ModelElement.IsDeleted)
				return;

			Guid propertyId = e.DomainProperty.Id;
			// Only properties that decorators display cause a redraw. A property newly shown on a
			// shape or connector must be added to this list, or its text stays stale until
			// something else repaints it.
			if (propertyId == NamedElement.NameDomainPropertyId
				|| propertyId == Comment.TextDomainPropertyId
				|| propertyId == Association.SourceMultiplicityDomainPropertyId
				|| propertyId == Association.TargetMultiplicityDomainPropertyId
				|| propertyId == Association.SourceRoleNameDomainPropertyId
				|| propertyId == Association.TargetRoleNameDomainPropertyId
				|| propertyId == MultipleAssociationRole.MultiplicityDomainPropertyId
				|| propertyId == MultipleAssociationRole.RoleNameDomainPropertyId)
			{
				// One element can have shapes on several diagrams, and each of them is redrawn.
				foreach (ShapeElement shape in PresentationViewsSubject.GetPresentation(e.ModelElement).OfType<ShapeElement>())
				{
					shape.Invalidate();
				}
			}
		}
	}

	/// <summary>
	/// Reconnects the connectors of a link to the shapes of its new role player.
	/// </summary>
	[RuleOn(typeof(UnidirectionalAssociation), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(BidirectionalAssociation), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(Aggregation), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(Composition), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(MultipleAssociationRole), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(AssociationClassRelationship), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(Generalization), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(Implementation), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(CommentReferencesSubjects), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	internal sealed class ConnectorRolePlayerChanged : RolePlayerChangeRule
	{
		/// <summary>
		/// RolePlayerChanged is called whenever a role player has changed in a relationship.
		/// </summary>
		public override void RolePlayerChanged(RolePlayerChangedEventArgs e)
		{
			if (e == null) throw new ArgumentNullException("e");

			ElementLink link = e.ElementLink;
			// Only a link with exactly two ends can be reattached. A deleted link, or one with any
			// other count, is left alone.
			if (link.IsDeleted || link.LinkedElements.Count != 2)
				return;

			// ToList copies the connectors first, because deleting a connector inside the loop
			// removes it from the presentation list being walked.
			foreach (BinaryLinkShape connector in PresentationViewsSubject.GetPresentation(link).OfType<BinaryLinkShape>().ToList())
			{
				Diagram diagram = connector.Diagram;
				// Index 0 becomes the from end and index 1 the to end. Either end may have no
				// shape on this diagram, and a connector with no diagram gets null for both.
				NodeShape fromShape = diagram == null ? null : diagram.FindShape(link.LinkedElements[0]);
				NodeShape toShape = diagram == null ? null : diagram.FindShape(link.LinkedElements[1]);
				if (fromShape == null || toShape == null)
				{
					// The new role player is not on the diagram: the connector has nothing to connect.
					connector.Delete();
				}
				else
				{
					connector.Connect(fromShape, toShape);
					connector.Invalidate();
				}
			}
		}
	}
}

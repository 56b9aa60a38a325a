namespace Company.Language4
{
	using System;
	using System.Diagnostics;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// This class is used to find and fix up any related model elements that have no corresponding shape on the diagram.
	/// </summary>
	internal class FixUpDiagramBase : AddRule
	{
		/// <summary>
		/// Returns true if the child element of an add rule should be skipped, rather than processed for diagram fixup.
		/// </summary>
		/// <param name="childElement">A model element involved in an add rule</param>
		/// <returns>True if the fixup for this element should be skipped</returns>
		protected virtual bool SkipFixup(ModelElement childElement)
		{
			// Always skip fixup for elements that have already been deleted.
			return childElement.IsDeleted;
		}
	}
	/// <summary>
	/// This class is used to find and fix up any related model elements that have no corresponding shape on the diagram.
	/// </summary>
	[RuleOn(typeof(UnidirectionalAssociation), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(MultipleAssociationRole), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(AssociationClassRelationship), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(Aggregation), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(BidirectionalAssociation), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(ModelClass), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(Generalization), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(Implementation), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(Comment), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(Composition), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(CommentReferencesSubjects), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(MultipleAssociation), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(ModelInterface), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	internal sealed class FixUpDiagram : FixUpDiagramBase
	{
		/// <summary>
		/// ElementAdded is called whenever a new model element has been added. If the model element is one that results
		/// in creation of a new presentation element, then a new presentation element should be created.
		/// </summary>
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			// In the RuleOn attributes, the node types use priority 300020 and the link types
			// 300100. GetParentForRelationship needs the shapes of both ends to exist already.
			if (e == null) throw new ArgumentNullException("e");

			ModelElement childElement = e.ModelElement;
			if (SkipFixup(childElement))
			{
				// Always skip an element that has been deleted already along a parallel code path
				return;
			}

			ModelElement parent;
			// The first matching branch wins. Links are tested before the node types, and
			// ModelInterface before ModelClass.
			if (childElement is ElementLink)
			{
				// Get the parent for links immediately.
				parent = GetParentForRelationship((ElementLink)childElement);
			}
			else if (childElement is MultipleAssociation)
			{
				parent = GetParentForMultipleAssociation((MultipleAssociation)childElement);
			}
			else if (childElement is ModelInterface)
			{
				parent = GetParentForModelInterface((ModelInterface)childElement);
			}
			else if (childElement is ModelClass)
			{
				parent = GetParentForModelClass((ModelClass)childElement);
			}
			else if (childElement is Comment)
			{
				parent = GetParentForComment((Comment)childElement);
			}
			else
			{
				// Other element types get no parent, and therefore no shape from this rule.
				parent = null;
			}
			if (parent != null)
			{
				Diagram.FixUpDiagram(parent, childElement);
			}
		}
		#region Customize diagram fixup
		/// <summary>
		/// Decide which element should be the parent of the given shape element.
		/// </summary>
		/// <param name="root">A class element.</param>
		/// <returns>An element of type ModelRoot.</returns>
		public static ModelRoot GetParentForModelClass(ModelType root)
		{
			// This is null while the type is not under a ModelRoot, and a null result makes
			// ElementAdded skip the fixup.
			ModelRoot retVal = root.ModelRoot;
			if (null == retVal)
				return null;
			return retVal;
		}

		/// <summary>
		/// Decide which element should be the parent of the given shape element.
		/// </summary>
		/// <param name="root">An interface element.</param>
		/// <returns>An element of type ModelRoot.</returns>
		public static ModelRoot GetParentForModelInterface(ModelType root)
		{
			ModelRoot retVal = root.ModelRoot;
			if (null == retVal)
				return null;
			return retVal;
		}

		/// <summary>
		/// Decide which element should be the parent of the given shape element.
		/// </summary>
		/// <param name="root">A comment element.</param>
		/// <returns>An element of type ModelRoot.</returns>
		public static ModelRoot GetParentForComment(Comment root)
		{
			ModelRoot retVal = root.ModelRoot;
			if (null == retVal)
				return null;
			return retVal;
		}

		/// <summary>
		/// Decide which element should be the parent of the given shape element.
		/// </summary>
		/// <param name="root">A multiple association element.</param>
		/// <returns>An element of type ModelRoot.</returns>
		public static ModelRoot GetParentForMultipleAssociation(ModelType root)
		{
			ModelRoot retVal = root.ModelRoot;
			if (null == retVal)
				return null;
			return retVal;
		}

		/// <summary>
		/// Decide which element should be the parent of the given relationship.
		/// </summary>
		/// <param name="elementLink">Relationship element to fixup.</param>
		private static ModelElement GetParentForRelationship(ElementLink elementLink)
		{
			// Only links with exactly two role players are handled; any other count returns null
			// and no shape is created.
			ReadOnlyCollection<ModelElement> linkedElements = elementLink.LinkedElements;
			if (2 == linkedElements.Count)
			{
				// A role player may already be a shape. Otherwise the first ShapeElement among its
				// presentation elements is used, so when an element has several views only the
				// first one found takes part.
				ShapeElement source = linkedElements[0] as ShapeElement;
				ShapeElement target = linkedElements[1] as ShapeElement;
				if (source == null)
				{
					LinkedElementCollection<PresentationElement> pels = PresentationViewsSubject.GetPresentation(linkedElements[0]);
					foreach (PresentationElement pel in pels)
					{
						source = pel as ShapeElement;
						if (source != null)
						{
							break;
						}
					}
				}
				if (target == null)
				{
					LinkedElementCollection<PresentationElement> pels = PresentationViewsSubject.GetPresentation(linkedElements[1]);
					foreach (PresentationElement pel in pels)
					{
						target = pel as ShapeElement;
						if (target != null)
						{
							break;
						}
					}
				}
				// Both ends need a shape. Without the Debug.Fail, as in release builds, the link
				// simply gets no parent and no shape.
				if (source == null || target == null)
				{
					Debug.Fail("Unable to find source and/or target shape for view fixup.");
					return null;
				}
				// A given shape can be nested in another shape. We want to find the lowest common parent,
				// which could even be the diagram itself.
				// Walk up from the target to the top-most container and cache the parents.
				// Then walk up from the source container, and use the first point where the target is found
				Stack<PresentationElement> parentChainStack = new Stack<PresentationElement>();
				// The walk starts at the target's parent rather than the target itself, so the
				// target never counts as its own container. The stack holds every ancestor of the
				// target up to the outermost one.
				ShapeElement currentParent = target.ParentShape;
				while (currentParent != null)
				{
					parentChainStack.Push(currentParent);
					currentParent = currentParent.ParentShape;
				}
				// The first ancestor of the source that is also in the target's chain is the
				// lowest common container. If the source chain never meets it, currentParent ends
				// up null.
				currentParent = source.ParentShape;
				while (currentParent != null)
				{
					if (parentChainStack.Contains(currentParent))
					{
						break;
					}
					currentParent = currentParent.ParentShape;
				}
				// From the lowest common ancestor, keep climbing until a Diagram or SwimlaneShape
				// is reached. The link is then parented there and never inside an ordinary nested
				// shape. For example, if both ends sit inside class shapes in one swimlane, the
				// swimlane's model element is returned.
				while (currentParent != null)
				{
					if (currentParent is Diagram || currentParent is SwimlaneShape)
					{
						break;
					}
					currentParent = currentParent.ParentShape;
				}
				Debug.Assert(currentParent != null && currentParent.ModelElement != null, "Unable to find common parent for view fixup.");
				return currentParent.ModelElement;
			}
			else
				return null;
		}
		#endregion // Customize diagram fixup
	}
}

namespace Company.Language4
{
	using System;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;

	/// <summary>
	/// An action that handles the gesture necessary to initiate a connection of type Company.Language4.MultipleAssociationRole.
	/// </summary>
	internal class MultipleAssociationRoleConnectAction : global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectAction
	{
		/// <summary>
		/// Built once by GetConnectionTypes and kept for the life of this action, so every query
		/// returns the same single connection type instance.
		/// </summary>
		private global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType[] connectionTypes;

		/// <summary>
		/// Initializes a new instance of the <see cref="MultipleAssociationRoleConnectAction"/> class.
		/// </summary>
		/// <param name="diagram">The diagram that this MultipleAssociationRoleConnectAction is being used with.</param>
		public MultipleAssociationRoleConnectAction(Diagram diagram) :
			base(diagram, true) 
		{
		}

		/// <summary>
		/// Returns the appropriate cursor for the possible connection.
		/// </summary>
		/// <param name="currentCursor">The cursor that is currently being used.</param>
		/// <param name="diagramClientView">The client view associated with the current diagram.</param>
		/// <param name="mousePosition">The current mouse position.</param>
		/// <returns>The appropriate cursor.</returns>
		public override Cursor GetCursor(Cursor currentCursor, global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramClientView diagramClientView, PointD mousePosition)
		{
			// Is this a simple hover as opposed to a mouse down/move/hover sequence?
			if (this.MouseDownHitShape == null && currentCursor != Cursors.No)
			{
				// Only the hovered shape is tested, as a possible source with no target, so the
				// cursor turns to No over any shape MultipleAssociationRoleBuilder will not accept
				// as a source. When the cursor is already No, this test is skipped.
				DiagramHitTestInfo hitTestInfo = new DiagramHitTestInfo(diagramClientView);
				Diagram.DoHitTest(mousePosition, hitTestInfo);
				ShapeElement hitShape = hitTestInfo.HitDiagramItem.Shape;
				// Indexing at 0 is always valid because GetConnectionTypes returns a one-element
				// array for any arguments.
				global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType connectionType = this.GetConnectionTypes(hitShape, null)[0];
				string connectionText = string.Empty;
				if (!connectionType.CanCreateConnection(hitShape, null, ref connectionText))
				{
					// Returning here bypasses the base cursor logic for a rejected source.
					return Cursors.No;
				}
			}
		
			// Reached during a drag, over an accepted shape, or when the cursor is already No. The
			// base class picks the cursor in those cases.
			return base.GetCursor(currentCursor, diagramClientView, mousePosition);
		}

		/// <summary>
		/// Returns a collection containing the connection type to use.
		/// </summary>
		/// <param name="sourceShapeElement">Source of possible connection.</param>
		/// <param name="targetShapeElement">Target of possible connection.</param>
		/// <returns>A collection containing the connection type to use.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType[] GetConnectionTypes(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
		{
			// The source and target arguments are not used, so every pair gets the same array.
			if (this.connectionTypes == null)
			{
				this.connectionTypes = new global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType[] {
					new MultipleAssociationRoleConnectionType()
				};
			}
			return this.connectionTypes;
		}

		/// <summary>
		/// Defines an action that handles creating a connection of type Company.Language4.MultipleAssociationRole.
		/// </summary>
		private class MultipleAssociationRoleConnectionTypeBase : ConnectionType
		{
			/// <summary>
			/// Protected so that instances come only from the nested
			/// MultipleAssociationRoleConnectionType subclass.
			/// </summary>
			protected MultipleAssociationRoleConnectionTypeBase()
			{
			}

			#region Helper methods

			/// <summary>
			/// Removes any pass-through shapes between the original shape and the logical datamodel shape.  Pass-through shapes are compartments and pure
			/// swimlane shapes.
			/// </summary>
			/// <param name="shape">Shape element to move past.</param>
			/// <returns>Parent shape if pass-through shapes are detected, otherwise the original shape.</returns>
			private static ShapeElement RemovePassThroughShapes(ShapeElement shape)
			{
				// Is this shape a Compartment, e.g. case where mouse-down occurs directly on a table?
				if (shape is Compartment)
				{
					// Only one level is removed. A compartment resolves to its immediate parent,
					// and that parent is used for both the base check and the model element
					// lookup.
					return shape.ParentShape;
				}
				else
				{
					// Is this shape a Swimlane with forwarding drag drop?
					SwimlaneShape swimlaneShape = shape as SwimlaneShape;
					// A swimlane that does not forward drag-drop counts as a real endpoint and is
					// returned as is.
					if (swimlaneShape != null && swimlaneShape.ForwardDragDropToParent)
					{
						return shape.ParentShape;
					}
				}
				// Any other shape stands for itself as the logical endpoint.
				return shape;
			}

			#endregion Helper methods

			#region OverriddenMethods

			/// <summary>
			/// Returns whether a connection can be created between the given source and target shapes.
			/// </summary>
			/// <param name="sourceShapeElement">Source of possible connection.</param>
			/// <param name="targetShapeElement">Target of possible connection.</param>
			/// <param name="connectionWarning">Ref string indicating why the connection cannot be made.</param>
			/// <returns>boolean.</returns>
			public override bool CanCreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, ref string connectionWarning)
			{
				// Initial value
				bool canCreateConnection = true;
				
				// A null source throws. A null target is a valid query that tests only the source,
				// which is how GetCursor calls this while hovering.
				if (sourceShapeElement == null) throw new ArgumentNullException("sourceShapeElement");
				
				// Remove any pass-through shapes between the original source and the logical shape
				sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
				
				// Grab the model element
				ModelElement sourceElement = sourceShapeElement.ModelElement;
				
				// Fallback to using shape as element if using a shape without model backing, or if backing is itself
				if (sourceElement == null) sourceElement = sourceShapeElement;
				
				// Left null when no target is given, and only read in the branch where a target
				// shape exists.
				ModelElement targetElement = null;
				
				// Target may not be known, e.g. dragging off to black space to create new element via a connection
				if (targetShapeElement != null) 
				{	
					// Remove any pass-through shapes between the original target and the logical shape
					targetShapeElement = RemovePassThroughShapes(targetShapeElement);
				
					// Grab the model element
					targetElement = targetShapeElement.ModelElement;
				
					// Fallback to using shape as element if using a shape without model backing, or if backing is itself
					if (targetElement == null) targetElement = targetShapeElement;
				
				}
				
				// Check for base connection
				canCreateConnection = base.CanCreateConnection(sourceShapeElement, targetShapeElement, ref connectionWarning);
				
				// Check for connection being valid
				if (canCreateConnection)
				{
					
					// Target may not be known, e.g. dragging off to black space to create new element via a connection
					if (targetShapeElement == null) 
					{ 
						// With no target, only the source is checked, so a drag may begin on any
						// element the builder accepts as a source.
						return MultipleAssociationRoleBuilder.CanAcceptSource(sourceElement);
					}
					else 
					{
						// The builder receives the resolved model elements, or the shapes
						// themselves when they have none, not the shapes that were hit. It is only
						// asked after the base check passes.
						return MultipleAssociationRoleBuilder.CanAcceptSourceAndTarget(sourceElement, targetElement);
					} 

				}
				
				// Return result
				return canCreateConnection;

			}

			/// <summary>
			/// Returns whether this is a valid source and target for a connection.
			/// </summary>
			/// <param name="sourceShapeElement">Source of possible connection.</param>
			/// <param name="targetShapeElement">Target of possible connection.</param>
			/// <returns>boolean.</returns>
			public override bool IsValidSourceAndTarget(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
			{
				// Accepts every pair, because all filtering happens in CanCreateConnection.
				return true;
			}

			/// <summary>
			/// Creates the connection.
			/// </summary>
			/// <param name="sourceShapeElement">Source of the connection.</param>
			/// <param name="targetShapeElement">Target of the connection.</param>
			/// <param name="paintFeedbackArgs">PaintFeedbackArgs to use for creating the connection.</param>
			public override void CreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, PaintFeedbackArgs paintFeedbackArgs)
			{
				// Argument validation
				if (sourceShapeElement == null) throw new ArgumentNullException("sourceShapeElement");
				// Unlike CanCreateConnection, a target is required here because the link always
				// joins two existing elements.
				if (targetShapeElement == null) throw new ArgumentNullException("targetShapeElement");
				
				// Remove any pass-through shapes between the original source/target and the logical shape
				sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
				// Both ends use the same resolution as CanCreateConnection, so the connected
				// elements match the ones that were checked.
				targetShapeElement = RemovePassThroughShapes(targetShapeElement);
				
				// Grab the model element
				ModelElement sourceModelElement = sourceShapeElement.ModelElement;
				
				// Fallback to using shape as element if using a shape without model backing, or if backing is itself
				if (sourceModelElement == null) sourceModelElement = sourceShapeElement;
				
				// Grab the model element
				ModelElement targetModelElement = targetShapeElement.ModelElement;
				
				// Fallback to using shape as element if using a shape without model backing, or if backing is itself
				if (targetModelElement == null) targetModelElement = targetShapeElement;
				
				// Connect
				MultipleAssociationRoleBuilder.Connect( sourceModelElement, targetModelElement );
			}
			#endregion OverriddenMethods
			
		}
		
		/// <summary>
		/// Defines an action that handles creating a connection of type Company.Language4.MultipleAssociationRole.
		/// </summary>
		private class MultipleAssociationRoleConnectionType : MultipleAssociationRoleConnectAction.MultipleAssociationRoleConnectionTypeBase
		{
			/// <summary>
			/// Nullary constructor.
			/// </summary>		
			public MultipleAssociationRoleConnectionType() : base()
			{
			}
		}
	}
}

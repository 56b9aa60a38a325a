using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using DslDiagrams = global::Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.Win32;


namespace Company.Language4
{
	#region CommentsReferenceTypesConnectAction connect action

	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
		Justification="Generated code.")]
	internal class CommentsReferenceTypesConnectAction : global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectAction
	{
		/// <summary>
		/// Initializes a new instance of <see cref="CommentsReferenceTypesConnectAction"/>.
		/// </summary>
		/// <param name="diagram">The diagram on which this action takes place.</param>
		public CommentsReferenceTypesConnectAction(Microsoft.VisualStudio.Modeling.Diagrams.Diagram diagram)
			: base (diagram, true)
		{
		}

		/// <summary>
		/// Returns the cursor that should be displayed when the mouse hovers
		/// over a particular shape in the diagram.
		/// </summary>
		public override global::System.Windows.Forms.Cursor GetCursor(global::System.Windows.Forms.Cursor currentCursor, Microsoft.VisualStudio.Modeling.Diagrams.DiagramClientView diagramClientView, Microsoft.VisualStudio.Modeling.Diagrams.PointD mousePosition)
		{
			// Implementation of GetCursor can get tricky - there are many possible behaviors. The structure of the code is:
			// - if we're not connecting, leave it to base.GetCursor to figure out the correct behavior and return it
			// - if we are connecting
			//		- if we don't have a source then call a helper virtual function to return the cursor
			//		- otherwise, call a helper virtual function to return the cursor

			// If we haven't yet got a current source shape, then we need to make sure
			// we're displaying an appropriate cursor. Otherwise, default to the behavior
			// in the base class
			if (MouseDownHitShape == null && currentCursor != Cursors.No)
			{
				DiagramHitTestInfo hitInfo = new DiagramHitTestInfo(diagramClientView);
				Diagram.DoHitTest(mousePosition, hitInfo);
				ShapeElement newSourceShape = hitInfo.HitDiagramItem.Shape;
				// The cached array holds a single type, so index 0 is the only choice. The null
				// target sends CanCreateConnection down its source-only path, which calls
				// CanAcceptSource.
				ConnectionType connectionType = GetConnectionTypes(newSourceShape, null)[0];
				string warningMessage = string.Empty; 
				if (!connectionType.CanCreateConnection(newSourceShape, null, ref warningMessage))
				{
					// Refuses before the mouse is pressed when the hovered shape cannot start a
					// comment reference.
					return Cursors.No;
				}
			}
			// After a source is pressed, or when the cursor is already No, the base behaviour
			// applies.
			return base.GetCursor(currentCursor, diagramClientView, mousePosition);

		}

		private ConnectionType[] connectionTypes;

		/// <summary>
		/// Returns the array of connection types that are allowed. This method
		/// is called during the connection process to determine whether a valid
		/// connection link can still be formed given the current source and mouse
		/// position.
		/// 
		/// Note: sourceShapeElement may be null.
		/// </summary>
		protected override ConnectionType[] GetConnectionTypes(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
		{
			// The set of connection types cannot change over the lifetime of the diagram, so we
			// are free to cache them.
			if (connectionTypes == null)
			{
				// The source and target are not consulted. Each call returns this one array,
				// created on the first call for this action instance.
				connectionTypes = new ConnectionType[]
				{
					// The link creation is delegated to the merged link.
					new CommentsReferenceTypesConnectionType()
				};
			}

			return connectionTypes;
		}

		private class CommentsReferenceTypesConnectionTypeBase : ConnectionType
		{
			protected CommentsReferenceTypesConnectionTypeBase()
			{
			}

			/// <summary>
			/// Removes pass-through shapes such as compartments or swimlanes and returns
			/// the shape that stands behind them.
			/// </summary>
			private static ShapeElement RemovePassThroughShapes(ShapeElement shape)
			{
				if (shape is Compartment)
				{
					// The shape owning the compartment becomes the end, both here and when the
					// link is created.
					return shape.ParentShape;
				}
				
				SwimlaneShape swimlane = shape as SwimlaneShape;
				// A swimlane gives way to its parent only if it forwards drag and drop. Otherwise
				// it remains the end.
				if (swimlane != null && swimlane.ForwardDragDropToParent)
				{
					return shape.ParentShape;
				}

				return shape;
			}

			/// <summary>
			/// Determines if the domain classes of the specified source and target can
			/// be used to make a connection (according to base mechanism) and then
			/// asks the connect builder whether the link may be created.
			/// </summary>
			public override bool CanCreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, ref string connectionWarning)
			{
				bool returnValue = true;

				if (sourceShapeElement == null)
				{
					throw new ArgumentNullException("sourceShapeElement");
				}

				sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
				ModelElement sourceElement = sourceShapeElement.ModelElement;
				if (sourceElement == null)
				{
					// A shape without a model element is itself passed to the builder instead of
					// null.
					sourceElement = sourceShapeElement;
				}

				// The target can be null...that indicates a source-only action.
				ModelElement targetElement = null;
				if (targetShapeElement != null)
				{
					targetShapeElement = RemovePassThroughShapes(targetShapeElement);
					targetElement = targetShapeElement.ModelElement;
					if (targetElement == null)
					{
						targetElement = targetShapeElement;
					}
				}

				// The base rule is applied to the mapped shapes first. Only if it accepts does the
				// builder get asked, and a base refusal is returned as is.
				returnValue = base.CanCreateConnection(sourceShapeElement, targetShapeElement, ref connectionWarning);
				if (returnValue)
				{
					if (targetShapeElement == null)
					{
						// A null target means only the source is judged, as when GetCursor hovers
						// before a drag.
						return CommentReferencesSubjectsBuilder.CanAcceptSource(sourceElement);
					}

					return CommentReferencesSubjectsBuilder.CanAcceptSourceAndTarget(sourceElement, targetElement);
				}

				return returnValue;
			}

			/// <summary>
			/// Determines if the domain classes of the specified source and target can
			/// be used to make a connection (according to base mechanism).
			/// </summary>
			public override bool IsValidSourceAndTarget(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
			{
				// The general philosophy of this callback is to return 'true' if there's
				// any way we can reasonably make a connection between the source and
				// target, however the target could be null. All of the heavy lifting
				// work is done in the CanCreateConnection callback.
				return true;
			}

			/// <summary>
			/// Calls into the connect builder to create the link.
			/// </summary>
			public override void CreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, PaintFeedbackArgs paintFeedbackArgs)
			{
				if (sourceShapeElement == null)
				{
					throw new ArgumentNullException("sourceShapeElement");
				}

				// Creating the link needs both ends, although CanCreateConnection accepts a null
				// target.
				if (targetShapeElement == null)
				{
					throw new ArgumentNullException("targetShapeElement");
				}

				// The mapping matches CanCreateConnection, so the elements connected are the ones
				// that were checked.
				sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
				targetShapeElement = RemovePassThroughShapes(targetShapeElement);
				ModelElement sourceElement = sourceShapeElement.ModelElement;
				if (sourceElement == null)
				{
					sourceElement = sourceShapeElement;
				}

				ModelElement targetElement = targetShapeElement.ModelElement;
				if (targetElement == null)
				{
					targetElement = targetShapeElement;
				}

				// Create the merged link
				CommentReferencesSubjectsBuilder.Connect(sourceElement, targetElement);
			}
		}

		// These versions will create a merged link to connect the
		// same partition as the link.
		private class CommentsReferenceTypesConnectionType : CommentsReferenceTypesConnectionTypeBase
		{
			public CommentsReferenceTypesConnectionType()
			{
			}
		}
	}
	#endregion // CommentsReferenceTypesConnectAction connect action
}

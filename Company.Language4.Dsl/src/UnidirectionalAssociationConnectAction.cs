using System;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;

namespace Company.Language4
{
    internal class UnidirectionalAssociationConnectAction : ConnectAction   
    {	
		private ConnectionType[] connectionTypes;

        public UnidirectionalAssociationConnectAction( Diagram diagram )
            : base(diagram, true)      
        {
	    }
	
	    public override Cursor GetCursor(Cursor currentCursor, DiagramClientView diagramClientView, PointD mousePosition)	
	    {		
		    // This applies only before a source is chosen, when the mouse-down hit nothing. Once a
		    // source is chosen, the base cursor logic is used unchanged.
		    if (this.MouseDownHitShape == null)		
		    {			
			    // If the mouse down did not hit something, we can override the no drop cursor			
			    // by querying what types of connections we can create			
			    // and what the error messages would be.			
			
			    if (currentCursor != Cursors.No)			
			    {				
				    // Find out what we are hitting now				
				    DiagramHitTestInfo hitTestForMove = new DiagramHitTestInfo(diagramClientView);								
				    base.Diagram.DoHitTest(
						mousePosition,								
						hitTestForMove);				
				    // GetConnectionTypes ignores its arguments and always returns the same
				    // one-element array, so indexing [0] below always finds the single connection
				    // type.
				    ShapeElement hitShapeForMove = hitTestForMove.HitDiagramItem.Shape;				
				    // Figure out what kind of connection would be created	
						
                    ConnectionType connectionTypeForMove = this.GetConnectionTypes(hitShapeForMove, null)[0];     
				    string hitConnectionTypeSpecificError = String.Empty;				
				    // A null target makes CanCreateConnection test only whether the hovered shape
				    // can act as a source. A rejected source shows the No cursor at once instead
				    // of the base cursor.
				    if (!connectionTypeForMove.CanCreateConnection(hitShapeForMove, null, ref hitConnectionTypeSpecificError))				
				    {					
					    return Cursors.No;				
				    }			
			    }		
		    }		
		
		    return base.GetCursor(currentCursor, diagramClientView, mousePosition);	
	    }

        protected override ConnectionType[] GetConnectionTypes(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)	
	    {		
		    // The array is built once per action and reused for every source and target pair.
		    if(connectionTypes == null)		
		    {
                connectionTypes = new ConnectionType[] { new UnidirectionalAssociationConnectionType() };
		    }
		    return connectionTypes;	
	    }				

        private class UnidirectionalAssociationConnectionTypeBase : ConnectionType
        {
		    protected UnidirectionalAssociationConnectionTypeBase()
		    {
		    }

            /// <summary>
            /// This maps a shape that cannot end a link to its parent. Only one level is removed,
            /// so a compartment is replaced by its immediate parent shape.
            /// </summary>
            private static ShapeElement RemovePassThroughShapes(ShapeElement shape)
            {
                // compartments can never be the source or target of a link
			    if(shape is Compartment)
			    {
				    return shape.ParentShape;	
			    }
			
			    // swimlanes can never be the source or target of a link if they are set to
			    // forward drag drops to the parent
			    SwimlaneShape swimlane = shape as SwimlaneShape;
			    if(swimlane != null && swimlane.ForwardDragDropToParent)
			    {
				    return shape.ParentShape;
			    }
			
			    return shape;
            }

		    public override bool CanCreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement,	ref string connectionWarning)
		    {
			    bool returnValue = true;
			
			    // If the shape could not be found under the mouse down, we should have never
			    // entered this code path
			    if(sourceShapeElement == null)
				    throw new ArgumentNullException("sourceShapeElement");

                // This mapping must run before ModelElement is read, so that pointing at a
                // compartment or a forwarding swimlane tests the enclosing shape's element rather
                // than the inner shape's.
                sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
			    ModelElement sourceElement = sourceShapeElement.ModelElement;
			    // A shape without a model element stands in for itself, since a ShapeElement is
			    // also a ModelElement.
			    if(sourceElement == null)
				    sourceElement = sourceShapeElement;
			
			    ModelElement targetElement = null;
			    if(targetShapeElement != null)
			    {
                    targetShapeElement = RemovePassThroughShapes(targetShapeElement);
				    targetElement = targetShapeElement.ModelElement;
				    if(targetElement == null)
					    targetElement = targetShapeElement;
			    }

			    // Test to see if the source can be connected to the target using this link			
                returnValue = base.CanCreateConnection(sourceShapeElement, targetShapeElement, ref connectionWarning);

			    // The builder is consulted only after the base check accepts. A base refusal
			    // returns false, with whatever warning the base wrote left in connectionWarning.
			    if (returnValue)			
			    {				
				    // If we do not have a target yet, test to see if our source is valid				
				    if( targetShapeElement == null )				
				    {					                        
                        return UnidirectionalAssociationBuilder.CanAcceptSource(sourceElement);                                            
				    }				
				    // Test to see if the source can be connected to the target using this link				
				    else				
				    {
                        return UnidirectionalAssociationBuilder.CanAcceptSourceAndTarget(sourceElement, targetElement);
				    }			
			    }			
			
			    return returnValue;
		    }

            /// <summary>
            /// This always accepts. All filtering of sources and targets happens in
            /// CanCreateConnection.
            /// </summary>
            public override bool IsValidSourceAndTarget(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
		    {
			    return true;
		    }
			
		    public override void CreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement,	PaintFeedbackArgs paintFeedbackArgs)
		    {
			    // Verify there's a source shape
			    if(sourceShapeElement == null) 
				    throw new ArgumentNullException("sourceShapeElement");				
			
			    // Verify there's a target shape
			    if(targetShapeElement == null) 
				    throw new ArgumentNullException("targetShapeElement");

                // This applies the same mapping as CanCreateConnection, so the link is created
                // between the elements that were validated, not the inner shapes under the
                // pointer.
                sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
                targetShapeElement = RemovePassThroughShapes(targetShapeElement);

			    ModelElement sourceElement = sourceShapeElement.ModelElement;
			    if(sourceElement == null)
				    sourceElement = sourceShapeElement;
			    ModelElement targetElement = targetShapeElement.ModelElement;
			    if(targetElement == null)
				    targetElement = targetShapeElement;

                UnidirectionalAssociationBuilder.Connect(sourceElement, targetElement);
            }
	    }
	    
	    private class UnidirectionalAssociationConnectionType : UnidirectionalAssociationConnectionTypeBase
	    {
		    public UnidirectionalAssociationConnectionType()
		    {
		    }
	    }	
    }
}

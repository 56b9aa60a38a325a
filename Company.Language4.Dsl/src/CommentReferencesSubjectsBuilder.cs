using System;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling; // For ModelElement.
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Integration;
using Microsoft.VisualStudio.Modeling.Shell;

namespace Company.Language4
{
	public static class CommentReferencesSubjectsBuilder
	{
		public static bool CanAcceptSource( ModelElement candidate )
		{
			if( candidate == null )
				return false;

			if( candidate is Comment )
			{				
				return true;
			}

			return false;
		}

		public static bool CanAcceptTarget( ModelElement candidate )
		{
			if( candidate == null )
				return false;

			if( candidate is MultipleAssociation )
			{				
				return true;
			}

			if( candidate is ModelInterface )
			{				
				return true;
			}

			if( candidate is ModelClass )
			{				
				return true;
			}

			return false;
		}
		
		public static bool CanAcceptSourceAndTarget( ModelElement candidateSource, ModelElement candidateTarget )
		{
			if( candidateSource == null)
			{
				if( candidateTarget != null )
				{
					throw new ArgumentNullException("candidateSource");
				}
				else
				{
					return false;
				}
			}

			if( ! CanAcceptSource(candidateSource) )
				return false;

			if( candidateTarget == null )
				return true;

			if( candidateSource is Comment )
			{
				if( candidateTarget is MultipleAssociation )
				{					
					Comment typedSource = (Comment)candidateSource;
					MultipleAssociation typedTarget = (MultipleAssociation)candidateTarget;
					if (typedTarget == null || typedSource == null || CommentReferencesSubjects.GetLinks(typedSource, typedTarget).Count > 0) return false;
					return true;
				}
				if( candidateTarget is ModelInterface )
				{					
					Comment typedSource1 = (Comment)candidateSource;
					ModelInterface typedTarget1 = (ModelInterface)candidateTarget;
					if (typedTarget1 == null || typedSource1 == null || CommentReferencesSubjects.GetLinks(typedSource1, typedTarget1).Count > 0) return false;
					return true;
				}
				if( candidateTarget is ModelClass )
				{					
					Comment typedSource2 = (Comment)candidateSource;
					ModelClass typedTarget2 = (ModelClass)candidateTarget;
					if (typedTarget2 == null || typedSource2 == null || CommentReferencesSubjects.GetLinks(typedSource2, typedTarget2).Count > 0) return false;
					return true;
				}
			}

			return false;
		}

		public static ElementLink Connect( ModelElement source, ModelElement target )
		{
			if( source == null )
			{
				throw new ArgumentNullException( "source" );
			}

			if( target == null )
			{
				throw new ArgumentNullException( "target" );
			}

			if( CanAcceptSourceAndTarget( source, target ) )
			{
				if( source is Comment )
				{
					if( target is MultipleAssociation )
					{
						
						Comment typedCommentSource = (Comment)source;
						MultipleAssociation typedModelType3 = (MultipleAssociation)target;
                        ElementLink multipleAssociation = new CommentReferencesSubjects(typedCommentSource, typedModelType3);
                        if (DomainClassInfo.HasNameProperty(multipleAssociation))
                            DomainClassInfo.SetUniqueName(multipleAssociation);
                        return multipleAssociation;
					}
					if( target is ModelInterface )
					{
						
						Comment typedCommentSource1 = (Comment)source;
						ModelInterface typedModelType4 = (ModelInterface)target;
                        ElementLink modelInterface = new CommentReferencesSubjects(typedCommentSource1, typedModelType4);
                        if (DomainClassInfo.HasNameProperty(modelInterface))
                            DomainClassInfo.SetUniqueName(modelInterface);
                        return modelInterface;
					}
					if( target is ModelClass )
					{
						
						Comment typedCommentSource2 = (Comment)source;
						ModelClass typedModelType5 = (ModelClass)target;
                        ElementLink modelClass = new CommentReferencesSubjects(typedCommentSource2, typedModelType5);
                        if (DomainClassInfo.HasNameProperty(modelClass))
                            DomainClassInfo.SetUniqueName(modelClass);
                        return modelClass;
					}
				}
			}
 
			Debug.Fail( "Having agreed that the connection can be accepted we should never fail to make one." );
			throw new InvalidOperationException();
		}
	}

}

/*
 * Validates and creates CommentReferencesSubjects links from a Comment to a subject. A subject can
 * be a MultipleAssociation, a ModelInterface or a ModelClass. CanAcceptTarget admits exactly those
 * three types. CanAcceptSourceAndTarget tests them in that order, and Connect uses the same order
 * to pick which typed pair to pass to the link constructor. The first matching type decides the
 * branch. A comment can reference many subjects and a subject can be referenced by many comments,
 * but each comment and subject pair is linked at most once.
 */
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

		/// <summary>
		/// The order of the type tests does not change the result here, because any one match
		/// returns true.
		/// </summary>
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
		
		/// <summary>
		/// With a Comment source and a null target this returns true, which lets a drag start
		/// before a subject is chosen. A null source throws when a target exists and returns false
		/// when neither end exists.
		/// </summary>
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
					// Refuses the pair when this comment already references this
					// MultipleAssociation. For example, the first Comment X to MultipleAssociation
					// Y link is allowed, and a second attempt for X and Y returns false because
					// GetLinks finds one link.
					if (typedTarget == null || typedSource == null || CommentReferencesSubjects.GetLinks(typedSource, typedTarget).Count > 0) return false;
					return true;
				}
				// This branch is reached only when the target is not a MultipleAssociation,
				// because the earlier branch always returns.
				if( candidateTarget is ModelInterface )
				{					
					Comment typedSource = (Comment)candidateSource;
					ModelInterface typedTarget = (ModelInterface)candidateTarget;
					if (typedTarget == null || typedSource == null || CommentReferencesSubjects.GetLinks(typedSource, typedTarget).Count > 0) return false;
					return true;
				}
				if( candidateTarget is ModelClass )
				{					
					Comment typedSource = (Comment)candidateSource;
					ModelClass typedTarget = (ModelClass)candidateTarget;
					// Any element that matches none of the three subject types falls through and
					// yields false.
					if (typedTarget == null || typedSource == null || CommentReferencesSubjects.GetLinks(typedSource, typedTarget).Count > 0) return false;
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

			// Connect accepts only pairs that CanAcceptSourceAndTarget accepts. The branches below
			// repeat its type order, so the constructor overload chosen matches the case that was
			// checked.
			if( CanAcceptSourceAndTarget( source, target ) )
			{
				if( source is Comment )
				{
					if( target is MultipleAssociation )
					{
						
						Comment typedSource = (Comment)source;
						MultipleAssociation typedTarget = (MultipleAssociation)target;
                        ElementLink element = new CommentReferencesSubjects(typedSource, typedTarget);
                        // The link gets a generated unique name only when its domain class has a
                        // name property.
                        if (DomainClassInfo.HasNameProperty(element))
                            DomainClassInfo.SetUniqueName(element);
                        return element;
					}
					if( target is ModelInterface )
					{
						
						Comment typedSource = (Comment)source;
						ModelInterface typedTarget = (ModelInterface)target;
                        ElementLink element = new CommentReferencesSubjects(typedSource, typedTarget);
                        if (DomainClassInfo.HasNameProperty(element))
                            DomainClassInfo.SetUniqueName(element);
                        return element;
					}
					if( target is ModelClass )
					{
						
						Comment typedSource = (Comment)source;
						ModelClass typedTarget = (ModelClass)target;
                        ElementLink element = new CommentReferencesSubjects(typedSource, typedTarget);
                        if (DomainClassInfo.HasNameProperty(element))
                            DomainClassInfo.SetUniqueName(element);
                        return element;
					}
				}
			}
 
			// Reached when the pair test fails, such as for a duplicate link or an unsupported
			// subject. Debug builds assert, and every build throws InvalidOperationException.
			Debug.Fail( "Having agreed that the connection can be accepted we should never fail to make one." );
			throw new InvalidOperationException();
		}
	}

}

/*
 * Serves one connection gesture that can yield two link kinds. A ModelInterface source with a
 * ModelType target becomes an Implementation link. A ModelClass source with a ModelClass target
 * becomes a Generalization link. CanAcceptSource and CanAcceptTarget admit the union of the
 * possible end types. CanAcceptSourceAndTarget decides which pairing applies, and Connect tries
 * the same two branches in the same order to choose which link to construct. A pair that passes
 * both single-end tests can still be refused. For example, a ModelClass source with a target that
 * is a ModelType but not a ModelClass returns false.
 */
using System;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling; // For ModelElement.
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Integration;
using Microsoft.VisualStudio.Modeling.Shell;

namespace Company.Language4
{
	public static class GeneralizationBuilder
	{
		public static bool CanAcceptSource( ModelElement candidate )
		{
			if( candidate == null )
				return false;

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

		public static bool CanAcceptTarget( ModelElement candidate )
		{
			if( candidate == null )
				return false;

			if( candidate is ModelClass )
			{				
				return true;
			}

			if( candidate is ModelType )
			{				
				return true;
			}

			return false;
		}
		
		/// <summary>
		/// A valid source with a null target returns true so that the source can be checked alone.
		/// A null source throws when a target is given and returns false when both ends are null.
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

			if( candidateSource is ModelInterface )
			{
				if( candidateTarget is ModelType )
				{					
					ModelInterface typedSource = (ModelInterface)candidateSource;
					ModelType typedTarget = (ModelType)candidateTarget;
					// Refuses the pair when an Implementation link already joins this interface
					// and type, so each such pair is linked at most once.
					if (typedTarget == null || typedSource == null || Implementation.GetLinks(typedSource, typedTarget).Count > 0) return false;
					return true;
				}
			}

			// This branch is reached when the source is not a ModelInterface, or when it is one
			// but the target is not a ModelType.
			if( candidateSource is ModelClass )
			{
				if( candidateTarget is ModelClass )
				{					
					ModelClass typedSource = (ModelClass)candidateSource;
					ModelClass typedTarget = (ModelClass)candidateTarget;
					// Refuses any target for which GetLinkToSuperclass already returns a
					// Generalization link. Once that lookup finds a link for a class, no further
					// source can be paired with that class through this builder.
					if (typedTarget == null || Generalization.GetLinkToSuperclass(typedTarget) != null) return false;
					// Also refuses a source and target pair that a Generalization link already
					// joins.
					if (typedTarget == null || typedSource == null || Generalization.GetLinks(typedSource, typedTarget).Count > 0) return false;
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
				// The interface branch is tried first. If the target is not a ModelType, control
				// falls through to the class branch, as it does in the pair test.
				if( source is ModelInterface )
				{
					if( target is ModelType )
					{
						
						ModelInterface typedModelInterfaceSource = (ModelInterface)source;
						ModelType typedModelTypeTarget = (ModelType)target;
                        ElementLink element = new Implementation(typedModelInterfaceSource, typedModelTypeTarget);
                        // Whichever link kind is built, it receives a generated unique name only
                        // if its domain class has a name property.
                        if (DomainClassInfo.HasNameProperty(element))
                            DomainClassInfo.SetUniqueName(element);
                        return element;
					}
				}
				if( source is ModelClass )
				{
					if( target is ModelClass )
					{
						
						ModelClass typedModelClassSource = (ModelClass)source;
						ModelClass typedModelClassTarget = (ModelClass)target;
                        ElementLink element = new Generalization(typedModelClassSource, typedModelClassTarget);
                        if (DomainClassInfo.HasNameProperty(element))
                            DomainClassInfo.SetUniqueName(element);
                        return element;
					}
				}
			}
 
			// Reached when neither typed branch matched a pair that the test accepted, or when the
			// test refused the pair. Debug builds assert, and every build throws
			// InvalidOperationException.
			Debug.Fail( "Having agreed that the connection can be accepted we should never fail to make one." );
			throw new InvalidOperationException();
		}
	}

}

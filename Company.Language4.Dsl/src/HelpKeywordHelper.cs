using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;

namespace Company.Language4
{
	#region Language4HelpKeywordHelper class

	/// <summary>
	/// Gives the F1 help keyword of a model element: the keyword of its domain class or of the nearest base class that has one.
	/// </summary>
	public sealed class Language4HelpKeywordHelper
	{
		/// <summary>
		/// Created lazily on first access to Instance.
		/// </summary>
		private static Language4HelpKeywordHelper instance;
		private readonly Dictionary<Guid, string> helpKeywords = new Dictionary<Guid, string>();

		private Language4HelpKeywordHelper()
		{
			// The keywords of the domain classes are those of the toolbox items that create them.
			this.helpKeywords.Add(ModelClass.DomainClassId, "ModelClassF1Keyword");
			// Dictionary.Add throws on a duplicate key, so each domain class id may be listed only
			// once.
			this.helpKeywords.Add(ModelAttribute.DomainClassId, "AttributeF1Keyword");
			this.helpKeywords.Add(ClassOperation.DomainClassId, "ClassOperationF1Keyword");
			this.helpKeywords.Add(ModelInterface.DomainClassId, "ModelInterfaceF1Keyword");
			this.helpKeywords.Add(InterfaceOperation.DomainClassId, "InterfaceOperationF1Keyword");
			this.helpKeywords.Add(MultipleAssociation.DomainClassId, "MultipleAssociationF1Keyword");
			this.helpKeywords.Add(Comment.DomainClassId, "CommentF1Keyword");
			this.helpKeywords.Add(UnidirectionalAssociation.DomainClassId, "ConnectUnidirectionalAssociationF1Keyword");
			this.helpKeywords.Add(BidirectionalAssociation.DomainClassId, "ConnectBidirectionalAssociationF1Keyword");
			this.helpKeywords.Add(Aggregation.DomainClassId, "AggregationF1Keyword");
			this.helpKeywords.Add(Composition.DomainClassId, "CompositionF1Keyword");
			this.helpKeywords.Add(Generalization.DomainClassId, "GeneralizationF1Keyword");
			this.helpKeywords.Add(MultipleAssociationRole.DomainClassId, "MultipleAssociationRoleF1Keyword");
			this.helpKeywords.Add(AssociationClassRelationship.DomainClassId, "AssociationClassRelationshipF1Keyword");
			this.helpKeywords.Add(CommentReferencesSubjects.DomainClassId, "CommentsReferenceTypesF1Keyword");
		}

		/// <summary>
		/// Gets the singleton instance of this class.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static Language4HelpKeywordHelper Instance
		{
			[DebuggerStepThrough]
			get
			{
				if (instance == null)
					instance = new Language4HelpKeywordHelper();
				return instance;
			}
		}

		/// <summary>
		/// Returns the help keyword of the element's domain class, walking up its base classes; null when none has one.
		/// </summary>
		public string GetHelpKeyword(ModelElement modelElement)
		{
			if (modelElement == null) throw new ArgumentNullException("modelElement");
			// Walks from the element's own class up through its base classes, and the first
			// keyword found wins. For example, a class derived from ModelClass with no entry of
			// its own gets "ModelClassF1Keyword".
			for (DomainClassInfo domainClass = modelElement.GetDomainClass(); domainClass != null; domainClass = domainClass.BaseDomainClass)
			{
				string keyword;
				if (this.helpKeywords.TryGetValue(domainClass.Id, out keyword))
				{
					return keyword;
				}
			}
			// Null when no class in the chain has a keyword.
			return null;
		}
	}

	#endregion
}

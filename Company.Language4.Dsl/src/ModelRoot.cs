using System;
using System.Collections.Generic;
using System.ComponentModel; // for DefaultValue attribute
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Microsoft.VisualStudio.Modeling.Design; // for DisplayNameResource and DescriptionResource attributes
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Validation; // for Custom Code

namespace Company.Language4
{
	/// <summary>
	/// Instance methods that are overridden
	/// from the base class should not be global suppressed
	/// as it will hide potential problems in derived classes.
	/// </summary>
	[DomainObjectId("243cee5b-f705-430f-bc29-3e09b370be61")]
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
	[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]

	[DescriptionResource(@"Company.Language4.ModelRoot.Description", typeof(Company.Language4.Language4DomainModel), @"Company.Language4.GeneratedCode.DomainModelResx")]
	[DisplayNameResource(@"Company.Language4.ModelRoot.DisplayName", typeof(global::Company.Language4.Language4DomainModel), @"Company.Language4.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]

	[DomainModelOwner(typeof(Language4DomainModel))]
	[ValidationState(ValidationState.Enabled)]
	public class ModelRoot : NamedElement
	{
		#region Constructors, domain class Id

		/// <summary>
		/// Domain class Id for ModelRoot.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x243cee5b, 0xf705, 0x430f, 0xbc, 0x29, 0x3e, 0x09, 0xb3, 0x70, 0xbe, 0x61);

		/// <summary>
		/// Creates a ModelRoot in the default partition of the given store.
		/// </summary>
		/// <param name="store">Store where the new element is created.</param>
		/// <param name="propertyAssignments">Initial property values of the new element.</param>
		public ModelRoot(Store store, params PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}

		/// <summary>
		/// Creates a ModelRoot in the given partition.
		/// </summary>
		/// <param name="partition">Partition where the new element is created.</param>
		/// <param name="propertyAssignments">Initial property values of the new element.</param>
		public ModelRoot(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion

		#region Role accessors

		/// <summary>
		/// The comments embedded in this model root.
		/// </summary>
		public virtual LinkedElementCollection<Comment> Comments
		{
			[DebuggerStepThrough]
			get
			{
				return GetRoleCollection<LinkedElementCollection<Comment>, Comment>(ModelRootHasComments.ModelRootDomainRoleId);
			}
		}

		/// <summary>
		/// The types embedded in this model root.
		/// </summary>
		public virtual LinkedElementCollection<ModelType> Types
		{
			[DebuggerStepThrough]
			get
			{
				return GetRoleCollection<LinkedElementCollection<ModelType>, ModelType>(ModelRootHasTypes.ModelRootDomainRoleId);
			}
		}

		#endregion

		#region Merge

		/// <summary>
		/// Tells whether the given prototype root element can be merged into this model root.
		/// </summary>
		protected override bool CanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype)
		{
			// A null prototype throws even when rootElement alone would have been accepted.
			if (elementGroupPrototype == null) throw new ArgumentNullException("elementGroupPrototype");

			if (rootElement != null)
			{
				// IsDerivedFrom also accepts subclasses of ModelType and Comment, so they merge
				// here too.
				DomainClassInfo rootElementDomainInfo = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);

				if (rootElementDomainInfo.IsDerivedFrom(ModelType.DomainClassId))
				{
					return true;
				}

				if (rootElementDomainInfo.IsDerivedFrom(Comment.DomainClassId))
				{
					return true;
				}
			}
			// A null rootElement, or a class other than ModelType or Comment, is left to the base
			// class to decide.
			return base.CanMerge(rootElement, elementGroupPrototype);
		}

		/// <summary>
		/// Links a merged element to this model root through its embedding relationship.
		/// </summary>
		protected override void MergeRelate(ModelElement sourceElement, ElementGroup elementGroup)
		{
			if (sourceElement == null) throw new ArgumentNullException("sourceElement");

			// The checks follow the same order as CanMerge. Each branch returns, so a merged
			// element is linked through exactly one embedding relationship.
			ModelType sourceModelType = sourceElement as ModelType;
			if (sourceModelType != null)
			{
				this.Types.Add(sourceModelType);
				return;
			}

			Comment sourceComment = sourceElement as Comment;
			if (sourceComment != null)
			{
				this.Comments.Add(sourceComment);
				return;
			}

			// Extension elements are left unlinked while the context flag is set.
			if (sourceElement is ExtensionElement
				&& sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}"))
			{
				return;
			}

			// Elements of any other class, and extension elements when the top-level transaction's
			// context lacks the key, go to the base class.
			base.MergeRelate(sourceElement, elementGroup);
		}

		/// <summary>
		/// Removes the links between this model root and an element being disconnected.
		/// </summary>
		protected override void MergeDisconnect(ModelElement sourceElement)
		{
			if (sourceElement == null) throw new ArgumentNullException("sourceElement");

			ModelType sourceModelType = sourceElement as ModelType;
			if (sourceModelType != null)
			{
				// Deletes every link between this root and the type. If there is none, nothing
				// happens and the base class is still not called.
				foreach (ElementLink link in ModelRootHasTypes.GetLinks(this, sourceModelType))
				{
					link.Delete(ModelRootHasTypes.ModelRootDomainRoleId, ModelRootHasTypes.TypeDomainRoleId);
				}
				return;
			}

			Comment sourceComment = sourceElement as Comment;
			if (sourceComment != null)
			{
				// Same rule as for types: every ModelRootHasComments link to this comment is
				// removed.
				foreach (ElementLink link in ModelRootHasComments.GetLinks(this, sourceComment))
				{
					link.Delete(ModelRootHasComments.ModelRootDomainRoleId, ModelRootHasComments.CommentDomainRoleId);
				}
				return;
			}

			base.MergeDisconnect(sourceElement);
		}

		#endregion

		/// <summary>
		/// Verifies that there are no ambiguous monikers.
		/// </summary>
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Menu | ValidationCategories.Custom)]
		private void ValidateMonikerAmbiguity(ValidationContext context)
		{
			// Verify if we are currently loading, we should not execute this code since this is an extremely expensive process.
			if(Store.InSerializationTransaction) return;

			// Resolvers are keyed by domain model Id. Each element goes to the resolver of the
			// model that defines its class.
			IDictionary<Guid, IMonikerResolver> monikerTable = Language4SerializationHelper.Instance.GetMonikerResolvers(this.Store);
			foreach (ModelElement element in this.Store.ElementDirectory.AllElements)
			{
				Guid key = element.GetDomainClass().DomainModel.Id;
				IMonikerResolver monikerResolver = null;
				// Models with no entry or a null entry are skipped, as are resolvers that are not
				// SimpleMonikerResolver.
				if (monikerTable.TryGetValue(key, out monikerResolver) && monikerResolver != null)
				{
					SimpleMonikerResolver dictionaryMonikerResolver = monikerResolver as SimpleMonikerResolver;
					if (dictionaryMonikerResolver != null)
					{
						try
						{
							// Feeding each element registers its moniker. A clash throws, and it
							// is logged as an error naming both elements. The loop then goes on,
							// so every clash in the store is reported in one run.
							dictionaryMonikerResolver.ProcessAddedElement(element);
						}
						catch (AmbiguousMonikerException ex)
						{
							context.LogError(string.Format(CultureInfo.CurrentCulture, global::Company.Language4.Language4DomainModel.SingletonResourceManager.GetString("AmbiguousMoniker"), ex.Moniker, SerializationUtilities.GetElementName(element), SerializationUtilities.GetElementName(ex.Element)), "AmbiguousMoniker", this, ex.Element);
						}
					}
				}
			}

			// Reset isLoaded on DictionaryMonikerResolvers
			foreach (IMonikerResolver tableMonikerResolver in monikerTable.Values)
			{
				// Runs for every simple resolver in the table, including ones that no element
				// reached.
				SimpleMonikerResolver dictionaryMonikerResolver = tableMonikerResolver as SimpleMonikerResolver;
				if (dictionaryMonikerResolver != null) dictionaryMonikerResolver.Reset();
			}
			// Release monikerResolvers
			monikerTable.Clear();
		}
	}
}

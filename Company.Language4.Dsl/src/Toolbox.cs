/*
 * Builds the Language4 designer's toolbox items on demand and returns their data in a requested
 * clipboard format. GetToolboxItemData asks the private overload for an item by id. That overload
 * checks a per-instance cache, and on a miss builds the item inside a transaction on a lazily
 * created private Store, through the public GetToolboxItem. Items that create an element carry a
 * prototype made by CreateElementToolPrototype; the others carry none. The cache and the Store
 * belong to one helper instance, and the Store is disposed on process exit or AppDomain unload.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.CodeGeneration;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;


namespace Company.Language4
{
	#region Language4ToolboxHelper class
	/// <summary>
	/// Language4ToolboxHelperBase
	/// </summary>
	public abstract class Language4ToolboxHelperBase
	{
		// Constants
		/// <summary>
		/// The Language4 filter string.
		/// </summary>
		public const string ToolboxFilterString = "Language4.1.0";

		/// <summary>
		/// The unidirectional association filter string.
		/// </summary>
		public const string UnidirectionalAssociationFilterString = "UnidirectionalAssociation.1.0";

		/// <summary>
		/// The bidirectional association filter string.
		/// </summary>
		public const string BidirectionalAssociationFilterString = "BidirectionalAssociation.1.0";

		/// <summary>
		/// The aggregation filter string.
		/// </summary>
		public const string AggregationFilterString = "Aggregation.1.0";

		/// <summary>
		/// The composition filter string.
		/// </summary>
		public const string CompositionFilterString = "Composition.1.0";

		/// <summary>
		/// The generalization filter string.
		/// </summary>
		public const string GeneralizationFilterString = "Generalization.1.0";

		/// <summary>
		/// The multiple association role filter string.
		/// </summary>
		public const string MultipleAssociationRoleFilterString = "MultipleAssociationRole.1.0";

		/// <summary>
		/// The association class relationship filter string.
		/// </summary>
		public const string AssociationClassRelationshipFilterString = "AssociationClassRelationship.1.0";

		/// <summary>
		/// The comments reference types filter string.
		/// </summary>
		public const string CommentsReferenceTypesFilterString = "CommentsReferenceTypes.1.0";

		/// <summary>
		/// Created by the ToolboxStore getter on first use and set back to null by its cleanup
		/// handler; read it only through that property.
		/// </summary>
		private Store toolboxStore;
		/// <summary>
		/// Holds the service provider given to the constructor. It is non-null after construction
		/// and is passed to the Store that the ToolboxStore getter creates.
		/// </summary>
		private IServiceProvider sp;
		/// <summary>
		/// Maps item id to the built item, including null for ids GetToolboxItem didn't recognize.
		/// After a lookup completes, later calls for the same id return the cached value. Entries
		/// are never removed, even when the store is cleaned up.
		/// </summary>
		private Dictionary<string, ModelingToolboxItem> toolboxItemCache = new Dictionary<string, ModelingToolboxItem>();

		/// <summary>
		/// Creates a new Language4ToolboxHelperBase instance.
		/// </summary>
		/// <param name="serviceProvider">The serviceProvider parameter</param>
		protected Language4ToolboxHelperBase(IServiceProvider serviceProvider)
		{
			// Failing here keeps ServiceProvider non-null for every later use, so the Store
			// created in ToolboxStore never receives null from this class.
			if (serviceProvider == null)
			{
				throw new ArgumentNullException("serviceProvider");
			}
			this.sp = serviceProvider;
		}

		/// <summary>
		/// Gets the ServiceProvider property value.
		/// </summary>
		protected IServiceProvider ServiceProvider
		{
			get
			{
				return this.sp;
			}
		}

		#region Default Tab and Item Information

		/// <summary>
		/// Returns the name of the default toolbox tab for this domain model
		/// </summary>
		/// <value>String containing the name of the default toolbox tab</value>
		public static string DefaultToolboxTabName
		{
			get
			{
				// Uses the same resource key that every item in GetToolboxItem uses for its tab
				// display name, so this name matches the tab the items go on. It is looked up in
				// the current UI culture on each call.
				return Language4DomainModel.SingletonResourceManager.GetString("Class DiagramsToolboxTab", CultureInfo.CurrentUICulture);
			}
		}

		/// <summary>
		/// Returns the number of default items on the DefaultToolboxTab
		/// </summary>
		/// <value>Integer equal to expected number of items on the DefaultToolboxTab</value>
		public static int DefaultToolboxTabToolboxItemsCount
		{
			get
			{
				// Fixed count matching the fifteen cases in GetToolboxItem, whose position
				// arguments run from 1 to 15. Adding or removing a case there needs this number
				// changed too.
				return 15;
			}
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// Creates the default ModelingToolboxItems given the current store.
		/// </summary>
		/// <returns>IList of ModelingToolboxItems.</returns>
		public virtual IList<ModelingToolboxItem> CreateToolboxItems()
		{
			// A new empty list is returned on each call. This base implementation builds no items,
			// and Language4ToolboxHelper below doesn't override it, so items are obtained by id
			// through GetToolboxItem instead.
			List<ModelingToolboxItem> toolboxItems = new List<ModelingToolboxItem>();
			return toolboxItems;
		}


		#endregion
		/// <summary>
		/// Creates a prototype element to be used by the given toolboxItem. When items are
		/// dropped onto a design surface, the prototype element is used by the base ToolboxItem.CreateElements()
		/// method to construct an array of ElementOperations that will create the element and it's
		/// related domain model links.
		/// </summary>
		/// <param name="store">The store from which the element will come from.</param>
		/// <param name="domainClassId">The DomainClassId of the class to be instanced in the prototype element.</param>
		/// <returns>A prototype element comprising the supplied type.</returns>
		protected virtual ElementGroupPrototype CreateElementToolPrototype(Store store, Guid domainClassId)
		{
			// The element factory builds an instance of whatever domain class the id names.
			// Creating it changes the store, so the caller must have a transaction open, as the
			// private GetToolboxItem overload does.
			ModelElement element = store.ElementFactory.CreateElement(domainClassId);
			// The group lives in the store's default partition and collects the element together
			// with its related graph.
			ElementGroup group = new ElementGroup(store.DefaultPartition);
			// Passing true registers the new element as a root of the group, so it is included
			// when the prototype is made.
			group.AddGraph(element, /*registerNewRoots*/true);
			// Only the prototype is handed back to the caller; the element and the group are not
			// referenced again here.
			return group.CreatePrototype();
		}


		/// <summary>
		/// Gets a ModelingToolboxItem for the specified item ID.
		/// </summary>
		/// <param name="itemId">The item ID.</param>
		/// <param name="store">The DSL store containing the domain model</param>
		/// <returns>A ModelingToolboxItem.</returns>
		public virtual ModelingToolboxItem GetToolboxItem(string itemId, Store store)
		{
			// Stays null when no case matches, so an unknown id returns null rather than throwing.
			ModelingToolboxItem item = null;
			// An empty id returns null before any resource is read; the private overload caches
			// that null like any other result.
			if (string.IsNullOrEmpty(itemId))
			{
				return null;
			}
			// A null store returns null too, since the element prototypes below need a store to
			// create elements in.
			if (store == null)
			{
				return null;
			}
			// Every display string, bitmap and tooltip below comes from this resource manager in
			// the current UI culture at build time. Cached items keep the culture they were built
			// in.
			ResourceManager resourceManager = Language4DomainModel.SingletonResourceManager;
			CultureInfo culture = CultureInfo.CurrentUICulture;
			// Each case passes, in order: the id, a position from 1 to 15, display name, bitmap,
			// tab id, tab name, F1 keyword, tooltip, an optional prototype and one or more filter
			// attributes. Every item requires the Language4 filter string.
			switch (itemId)
			{
				case "Company.Language4.ModelClassToolboxItem":
					// Items that create a model element, like this one, get a prototype built from
					// a domain class id and only the required Language4 filter. Seven cases follow
					// this pattern.
					item = new ModelingToolboxItem("Company.Language4.ModelClassToolboxItem", 1, resourceManager.GetString("ModelClassToolboxItem", culture), (Bitmap)ImageHelper.GetImage(resourceManager.GetObject("ModelClassToolboxBitmap", culture)), "Company.Language4.Class DiagramsToolboxTab", resourceManager.GetString("Class DiagramsToolboxTab", culture), "ModelClassF1Keyword", resourceManager.GetString("ModelClassToolboxTooltip", culture), this.CreateElementToolPrototype(store, /*DomainClassId:*/ ModelClass.DomainClassId), new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require));
					break;
				case "Company.Language4.AttributeToolboxItem":
					item = new ModelingToolboxItem("Company.Language4.AttributeToolboxItem", 2, resourceManager.GetString("AttributeToolboxItem", culture), (Bitmap)ImageHelper.GetImage(resourceManager.GetObject("AttributeToolboxBitmap", culture)), "Company.Language4.Class DiagramsToolboxTab", resourceManager.GetString("Class DiagramsToolboxTab", culture), "AttributeF1Keyword", resourceManager.GetString("AttributeToolboxTooltip", culture), this.CreateElementToolPrototype(store, /*DomainClassId:*/ ModelAttribute.DomainClassId), new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require));
					break;
				case "Company.Language4.ClassOperationToolboxItem":
					item = new ModelingToolboxItem("Company.Language4.ClassOperationToolboxItem", 3, resourceManager.GetString("ClassOperationToolboxItem", culture), (Bitmap)ImageHelper.GetImage(resourceManager.GetObject("ClassOperationToolboxBitmap", culture)), "Company.Language4.Class DiagramsToolboxTab", resourceManager.GetString("Class DiagramsToolboxTab", culture), "ClassOperationF1Keyword", resourceManager.GetString("ClassOperationToolboxTooltip", culture), this.CreateElementToolPrototype(store, /*DomainClassId:*/ ClassOperation.DomainClassId), new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require));
					break;
				case "Company.Language4.ModelInterfaceToolboxItem":
					item = new ModelingToolboxItem("Company.Language4.ModelInterfaceToolboxItem", 4, resourceManager.GetString("ModelInterfaceToolboxItem", culture), (Bitmap)ImageHelper.GetImage(resourceManager.GetObject("ModelInterfaceToolboxBitmap", culture)), "Company.Language4.Class DiagramsToolboxTab", resourceManager.GetString("Class DiagramsToolboxTab", culture), "ModelInterfaceF1Keyword", resourceManager.GetString("ModelInterfaceToolboxTooltip", culture), this.CreateElementToolPrototype(store, /*DomainClassId:*/ ModelInterface.DomainClassId), new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require));
					break;
				case "Company.Language4.InterfaceOperationToolboxItem":
					item = new ModelingToolboxItem("Company.Language4.InterfaceOperationToolboxItem", 5, resourceManager.GetString("InterfaceOperationToolboxItem", culture), (Bitmap)ImageHelper.GetImage(resourceManager.GetObject("InterfaceOperationToolboxBitmap", culture)), "Company.Language4.Class DiagramsToolboxTab", resourceManager.GetString("Class DiagramsToolboxTab", culture), "InterfaceOperationF1Keyword", resourceManager.GetString("InterfaceOperationToolboxTooltip", culture), this.CreateElementToolPrototype(store, /*DomainClassId:*/ InterfaceOperation.DomainClassId), new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require));
					break;
				case "Company.Language4.UnidirectionalAssociationToolboxItem":
					// This case and seven others pass null for the prototype. Alongside the
					// required Language4 filter, they add a second filter attribute built from
					// their own filter string constant, with no filter type given. The F1 keyword
					// here begins with Connect.
					item = new ModelingToolboxItem("Company.Language4.UnidirectionalAssociationToolboxItem", 6, resourceManager.GetString("UnidirectionalAssociationToolboxItem", culture), (Bitmap)ImageHelper.GetImage(resourceManager.GetObject("UnidirectionalAssociationToolboxBitmap", culture)), "Company.Language4.Class DiagramsToolboxTab", resourceManager.GetString("Class DiagramsToolboxTab", culture), "ConnectUnidirectionalAssociationF1Keyword", resourceManager.GetString("UnidirectionalAssociationToolboxTooltip", culture), null, new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require), new ToolboxItemFilterAttribute(UnidirectionalAssociationFilterString));
					break;
				case "Company.Language4.BidirectionalAssociationToolboxItem":
					item = new ModelingToolboxItem("Company.Language4.BidirectionalAssociationToolboxItem", 7, resourceManager.GetString("BidirectionalAssociationToolboxItem", culture), (Bitmap)ImageHelper.GetImage(resourceManager.GetObject("BidirectionalAssociationToolboxBitmap", culture)), "Company.Language4.Class DiagramsToolboxTab", resourceManager.GetString("Class DiagramsToolboxTab", culture), "ConnectBidirectionalAssociationF1Keyword", resourceManager.GetString("BidirectionalAssociationToolboxTooltip", culture), null, new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require), new ToolboxItemFilterAttribute(BidirectionalAssociationFilterString));
					break;
				case "Company.Language4.AggregationToolboxItem":
					item = new ModelingToolboxItem("Company.Language4.AggregationToolboxItem", 8, resourceManager.GetString("AggregationToolboxItem", culture), (Bitmap)ImageHelper.GetImage(resourceManager.GetObject("AggregationToolboxBitmap", culture)), "Company.Language4.Class DiagramsToolboxTab", resourceManager.GetString("Class DiagramsToolboxTab", culture), "AggregationF1Keyword", resourceManager.GetString("AggregationToolboxTooltip", culture), null, new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require), new ToolboxItemFilterAttribute(AggregationFilterString));
					break;
				case "Company.Language4.CompositionToolboxItem":
					item = new ModelingToolboxItem("Company.Language4.CompositionToolboxItem", 9, resourceManager.GetString("CompositionToolboxItem", culture), (Bitmap)ImageHelper.GetImage(resourceManager.GetObject("CompositionToolboxBitmap", culture)), "Company.Language4.Class DiagramsToolboxTab", resourceManager.GetString("Class DiagramsToolboxTab", culture), "CompositionF1Keyword", resourceManager.GetString("CompositionToolboxTooltip", culture), null, new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require), new ToolboxItemFilterAttribute(CompositionFilterString));
					break;
				case "Company.Language4.GeneralizationToolboxItem":
					item = new ModelingToolboxItem("Company.Language4.GeneralizationToolboxItem", 10, resourceManager.GetString("GeneralizationToolboxItem", culture), (Bitmap)ImageHelper.GetImage(resourceManager.GetObject("GeneralizationToolboxBitmap", culture)), "Company.Language4.Class DiagramsToolboxTab", resourceManager.GetString("Class DiagramsToolboxTab", culture), "GeneralizationF1Keyword", resourceManager.GetString("GeneralizationToolboxTooltip", culture), null, new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require), new ToolboxItemFilterAttribute(GeneralizationFilterString));
					break;
				case "Company.Language4.MultipleAssociationToolboxItem":
					// Although named like an association, this item is built like the element
					// items, with a MultipleAssociation prototype and no second filter. Its role
					// counterpart below is one of the null-prototype items.
					item = new ModelingToolboxItem("Company.Language4.MultipleAssociationToolboxItem", 11, resourceManager.GetString("MultipleAssociationToolboxItem", culture), (Bitmap)ImageHelper.GetImage(resourceManager.GetObject("MultipleAssociationToolboxBitmap", culture)), "Company.Language4.Class DiagramsToolboxTab", resourceManager.GetString("Class DiagramsToolboxTab", culture), "MultipleAssociationF1Keyword", resourceManager.GetString("MultipleAssociationToolboxTooltip", culture), this.CreateElementToolPrototype(store, /*DomainClassId:*/ MultipleAssociation.DomainClassId), new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require));
					break;
				case "Company.Language4.MultipleAssociationRoleToolboxItem":
					item = new ModelingToolboxItem("Company.Language4.MultipleAssociationRoleToolboxItem", 12, resourceManager.GetString("MultipleAssociationRoleToolboxItem", culture), (Bitmap)ImageHelper.GetImage(resourceManager.GetObject("MultipleAssociationRoleToolboxBitmap", culture)), "Company.Language4.Class DiagramsToolboxTab", resourceManager.GetString("Class DiagramsToolboxTab", culture), "MultipleAssociationRoleF1Keyword", resourceManager.GetString("MultipleAssociationRoleToolboxTooltip", culture), null, new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require), new ToolboxItemFilterAttribute(MultipleAssociationRoleFilterString));
					break;
				case "Company.Language4.AssociationClassRelationshipToolboxItem":
					item = new ModelingToolboxItem("Company.Language4.AssociationClassRelationshipToolboxItem", 13, resourceManager.GetString("AssociationClassRelationshipToolboxItem", culture), (Bitmap)ImageHelper.GetImage(resourceManager.GetObject("AssociationClassRelationshipToolboxBitmap", culture)), "Company.Language4.Class DiagramsToolboxTab", resourceManager.GetString("Class DiagramsToolboxTab", culture), "AssociationClassRelationshipF1Keyword", resourceManager.GetString("AssociationClassRelationshipToolboxTooltip", culture), null, new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require), new ToolboxItemFilterAttribute(AssociationClassRelationshipFilterString));
					break;
				case "Company.Language4.CommentToolboxItem":
					item = new ModelingToolboxItem("Company.Language4.CommentToolboxItem", 14, resourceManager.GetString("CommentToolboxItem", culture), (Bitmap)ImageHelper.GetImage(resourceManager.GetObject("CommentToolboxBitmap", culture)), "Company.Language4.Class DiagramsToolboxTab", resourceManager.GetString("Class DiagramsToolboxTab", culture), "CommentF1Keyword", resourceManager.GetString("CommentToolboxTooltip", culture), this.CreateElementToolPrototype(store, /*DomainClassId:*/ Comment.DomainClassId), new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require));
					break;
				case "Company.Language4.CommentsReferenceTypesToolboxItem":
					item = new ModelingToolboxItem("Company.Language4.CommentsReferenceTypesToolboxItem", 15, resourceManager.GetString("CommentsReferenceTypesToolboxItem", culture), (Bitmap)ImageHelper.GetImage(resourceManager.GetObject("CommentsReferenceTypesToolboxBitmap", culture)), "Company.Language4.Class DiagramsToolboxTab", resourceManager.GetString("Class DiagramsToolboxTab", culture), "CommentsReferenceTypesF1Keyword", resourceManager.GetString("CommentsReferenceTypesToolboxTooltip", culture), null, new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require), new ToolboxItemFilterAttribute(CommentsReferenceTypesFilterString));
					break;
			}
			// Null here means the id matched no case.
			return item;
		}
		/// <summary>
		/// Gets the ToolboxStore property value.
		/// This property provides cached access to a DSL Store instance for use in toolbox plugin.
		/// </summary>
		protected Store ToolboxStore
		{
			get
			{
				// Built lazily on first access, and built again if the cleanup handler has cleared
				// the field.
				if (this.toolboxStore == null)
				{
					// The Store gets the helper's service provider. Domain models are loaded into
					// it only after the cleanup handlers are attached.
					this.toolboxStore = new Store(this.ServiceProvider);
					// Declared before assignment so the lambda could refer to itself; the same
					// delegate instance is attached to both events.
					EventHandler cleanup = null;
					cleanup = (o, e) =>
					{
						// The null check matters because both ProcessExit and DomainUnload may
						// fire; the second call finds the field already null and skips Dispose.
						if (this.toolboxStore != null)
						{
							this.toolboxStore.Dispose();
						}
						this.toolboxStore = null;
					};
					// The handlers stay attached to the AppDomain, and through them this helper
					// instance stays reachable for the AppDomain's lifetime.
					AppDomain.CurrentDomain.ProcessExit += cleanup;
					AppDomain.CurrentDomain.DomainUnload += cleanup;
					// Loading the Language4 domain model is what lets ElementFactory.CreateElement
					// in CreateElementToolPrototype resolve the domain class ids used by
					// GetToolboxItem in this store.
					this.toolboxStore.LoadDomainModels(typeof(Language4DomainModel));
				}
				return this.toolboxStore;
			}
		}

		/// <summary>
		/// Cached overload used by GetToolboxItemData. A null itemId makes Dictionary.TryGetValue
		/// throw ArgumentNullException before any lookup.
		/// </summary>
		private ModelingToolboxItem GetToolboxItem(string itemId)
		{
			ModelingToolboxItem item;
			// On a hit, the cached value is returned without touching the store; that value may be
			// null for an unrecognized id.
			if (!this.toolboxItemCache.TryGetValue(itemId, out item))
			{
				var store = this.ToolboxStore;
				// Creating prototype elements changes the store, which needs an open transaction.
				// The scope is disposed without a Commit call once the item is built.
				using (var tx = store.TransactionManager.BeginTransaction("CreateToolboxItems"))
				{
					// The public virtual overload does the building, so a subclass override also
					// decides what gets cached. Both null and non-null results are stored.
					this.toolboxItemCache[itemId] = item = this.GetToolboxItem(itemId, store);
				}
			}
			return item;
		}

		/// <summary>
		/// Gets data from the ModelingToolboxItem with the specified itemId using the specified data format.
		/// </summary>
		/// <param name="itemId">The itemId.</param>
		/// <param name="format">The format.</param>
		/// <returns>The data.</returns>
		public virtual object GetToolboxItemData(string itemId, System.Windows.Forms.DataFormats.Format format)
		{
			// The resource manager and culture are only needed for the two error messages below.
			var resourceManager = Language4DomainModel.SingletonResourceManager;
			var culture = CultureInfo.CurrentUICulture;
			ModelingToolboxItem item = null;
			// Resolves through the cache, so repeated requests for the same id in different
			// formats reuse one item.
			item = GetToolboxItem(itemId);
			if (item != null)
			{
				// The container turns the item into an IDataObject, and the requested format is
				// matched by its Name string.
				var container = new ToolboxItemContainer(item);
				IDataObject dataObject = container.ToolboxData;
				// If the data object holds that format, its data is returned as is; otherwise
				// execution falls through to the error.
				if (dataObject.GetDataPresent(format.Name))
				{
					return dataObject.GetData(format.Name);
				}
				// The UnsupportedToolboxFormat resource serves as a format template, with the
				// format name as its only argument, in the current UI culture.
				var template = resourceManager.GetString("UnsupportedToolboxFormat", culture);
				throw new InvalidOperationException(string.Format(culture, template, format.Name));
			}
			else
			{
				// An id that resolved to null, whether unknown or empty, ends here with the
				// UnresolvedToolboxItem message formatted with the id.
				var template = resourceManager.GetString("UnresolvedToolboxItem", culture);
				throw new InvalidOperationException(string.Format(culture, template, itemId));
			}
		}
	}
	#endregion

	#region Language4Toolbox factory class
	/// <summary>
	/// Language4 toolbox support, including registration for Toolbox plug-ins.
	/// </summary>
	public class Language4ToolboxHelper : Language4ToolboxHelperBase
	{
		/// <summary>
		/// Creates a new Language4ToolboxHelper instance.
		/// </summary>
		/// <param name="serviceProvider">The serviceProvider parameter</param>
		public Language4ToolboxHelper(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}

	}
	#endregion


}

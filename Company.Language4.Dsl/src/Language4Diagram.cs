/*
 * Maps a model's elements to diagram shapes and its links to connectors, and wires up the
 * diagram's interactive parts. A static constructor hooks each connector class's
 * decorator-initialization event, so the text decorators on association ends show the multiplicity
 * and role-name properties. CreateChildShape picks the shape class from the element's type.
 * OnViewMouseEnter uses a lazily built table of connect actions, keyed by toolbox filter string,
 * to arm the connection tool the user has selected. SubscribeCompartmentItemsEvents registers
 * store event handlers for the attribute and operation relationships and item classes, keeping the
 * delegates in fields so UnsubscribeCompartmentItemsEvents can remove the same ones.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using DslModeling = global::Microsoft.VisualStudio.Modeling;
using DslDiagrams = global::Microsoft.VisualStudio.Modeling.Diagrams;

namespace Company.Language4
{
	#region Language4Diagram

	/// <summary>
	/// Language4Diagram is the class diagram of a model root: it maps the model's elements to shapes and its links to connectors.
	/// </summary>
	[DslModeling::DomainObjectId("0b7ec810-b3b7-4fff-80f8-7384f5aa737e")]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.Language4Diagram.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.Language4Diagram.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
	public class Language4Diagram : DslDiagrams::Diagram
	{
		#region Constructor, domain class Id

		/// <summary>
		/// Language4Diagram domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x0b7ec810, 0xb3b7, 0x4fff, 0x80, 0xf8, 0x73, 0x84, 0xf5, 0xaa, 0x73, 0x7e);

		/// <summary>
		/// Initializes a new instance of <see cref="Language4Diagram"/>.
		/// </summary>
		/// <param name="store">Store in which instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		public Language4Diagram(DslModeling::Store store, params DslModeling::PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="Language4Diagram"/>.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		public Language4Diagram(DslModeling::Partition partition, params DslModeling::PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region Decorator bindings

		/// <summary>
		/// Binds the connectors' decorators to the properties they show once each connector class has made them.
		/// </summary>
		static Language4Diagram()
		{
			// Each handler takes the store from the sender cast to ModelElement, and passes the
			// same connector class's Find...Decorator method so decorators are looked up by name
			// on that connector class.
			UnidirectionalConnector.DecoratorsInitialized += (s, e) => AssociateAssociationDecorators(((DslModeling::ModelElement)s).Store, UnidirectionalConnector.FindUnidirectionalConnectorDecorator);
			BidirectionalConnector.DecoratorsInitialized += (s, e) => AssociateAssociationDecorators(((DslModeling::ModelElement)s).Store, BidirectionalConnector.FindBidirectionalConnectorDecorator);
			AggregationConnector.DecoratorsInitialized += (s, e) => AssociateAssociationDecorators(((DslModeling::ModelElement)s).Store, AggregationConnector.FindAggregationConnectorDecorator);
			CompositionConnector.DecoratorsInitialized += (s, e) => AssociateAssociationDecorators(((DslModeling::ModelElement)s).Store, CompositionConnector.FindCompositionConnectorDecorator);
			// Role connectors bind only the target end, and they bind it to the
			// MultipleAssociationRole properties rather than the Association ones.
			MultipleAssociationRoleConnector.DecoratorsInitialized += (s, e) =>
			{
				AssociateDecorator(((DslModeling::ModelElement)s).Store, MultipleAssociationRoleConnector.FindMultipleAssociationRoleConnectorDecorator("TargetMultiplicity"), MultipleAssociationRole.MultiplicityDomainPropertyId);
				AssociateDecorator(((DslModeling::ModelElement)s).Store, MultipleAssociationRoleConnector.FindMultipleAssociationRoleConnectorDecorator("TargetRoleName"), MultipleAssociationRole.RoleNameDomainPropertyId);
			};
		}

		/// <summary>
		/// Binds the four end decorators of an association connector: source and target
		/// multiplicity and role name. Because the decorator is found through findDecorator by
		/// name, one helper serves the four connector classes that use these names.
		/// </summary>
		private static void AssociateAssociationDecorators(DslModeling::Store store, Func<string, DslDiagrams::Decorator> findDecorator)
		{
			AssociateDecorator(store, findDecorator("SourceMultiplicity"), Association.SourceMultiplicityDomainPropertyId);
			AssociateDecorator(store, findDecorator("TargetMultiplicity"), Association.TargetMultiplicityDomainPropertyId);
			AssociateDecorator(store, findDecorator("SourceRoleName"), Association.SourceRoleNameDomainPropertyId);
			AssociateDecorator(store, findDecorator("TargetRoleName"), Association.TargetRoleNameDomainPropertyId);
		}

		private static void AssociateDecorator(DslModeling::Store store, DslDiagrams::Decorator decorator, global::System.Guid domainPropertyId)
		{
			// A missing decorator, or one whose field is not a TextField, is skipped without
			// error, so a connector lacking one of the names still initializes.
			DslDiagrams::TextField field = decorator == null ? null : decorator.Field as DslDiagrams::TextField;
			if (field != null)
			{
				// Ties the text field's value to the domain property with the given id, so the
				// decorator shows that property of the element behind the connector.
				field.AssociateValueWith(store, domainPropertyId);
			}
		}
		#endregion

		#region Shape mapping

		/// <summary>
		/// Creates the shape of a model element, or the connector of a link, that this diagram shows.
		/// </summary>
		protected override DslDiagrams::ShapeElement CreateChildShape(DslModeling::ModelElement element)
		{
			// The tests run in order and the first match wins, so an element whose class derives
			// from several listed classes gets the shape of the earliest test. Classes,
			// interfaces, comments and multiple associations get node shapes; the relationship
			// classes get connectors.
			if (element is ModelClass)
			{
				return new ClassShape(this.Partition);
			}
			if (element is ModelInterface)
			{
				return new InterfaceShape(this.Partition);
			}
			if (element is Comment)
			{
				return new CommentBoxShape(this.Partition);
			}
			if (element is MultipleAssociation)
			{
				return new MultipleAssociationShape(this.Partition);
			}
			if (element is UnidirectionalAssociation)
			{
				return new UnidirectionalConnector(this.Partition);
			}
			if (element is BidirectionalAssociation)
			{
				return new BidirectionalConnector(this.Partition);
			}
			if (element is Aggregation)
			{
				return new AggregationConnector(this.Partition);
			}
			if (element is Composition)
			{
				return new CompositionConnector(this.Partition);
			}
			if (element is MultipleAssociationRole)
			{
				return new MultipleAssociationRoleConnector(this.Partition);
			}
			if (element is AssociationClassRelationship)
			{
				return new AssociationClassConnector(this.Partition);
			}
			if (element is Generalization)
			{
				return new GeneralizationConnector(this.Partition);
			}
			if (element is Implementation)
			{
				return new ImplementationConnector(this.Partition);
			}
			if (element is CommentReferencesSubjects)
			{
				return new CommentConnector(this.Partition);
			}
			// Any other element falls back to the base diagram's mapping.
			return base.CreateChildShape(element);
		}
		#endregion

		#region Connect actions

		/// <summary>
		/// Built on first use by ConnectActions and then reused for the lifetime of this diagram.
		/// </summary>
		private Dictionary<string, DslDiagrams::ConnectAction> connectActions;

		/// <summary>
		/// The connect action of each connection tool, by the tool's filter string.
		/// </summary>
		private Dictionary<string, DslDiagrams::ConnectAction> ConnectActions
		{
			get
			{
				// Each action is constructed with this diagram. Dictionary.Add throws
				// ArgumentException on a repeated key, so every filter string listed here must be
				// distinct.
				if (this.connectActions == null)
				{
					this.connectActions = new Dictionary<string, DslDiagrams::ConnectAction>();
					this.connectActions.Add(Language4ToolboxHelperBase.UnidirectionalAssociationFilterString, new UnidirectionalAssociationConnectAction(this));
					this.connectActions.Add(Language4ToolboxHelperBase.BidirectionalAssociationFilterString, new BidirectionalAssociationConnectAction(this));
					this.connectActions.Add(Language4ToolboxHelperBase.AggregationFilterString, new AggregationConnectAction(this));
					this.connectActions.Add(Language4ToolboxHelperBase.CompositionFilterString, new CompositionConnectAction(this));
					this.connectActions.Add(Language4ToolboxHelperBase.GeneralizationFilterString, new GeneralizationConnectAction(this));
					this.connectActions.Add(Language4ToolboxHelperBase.MultipleAssociationRoleFilterString, new MultipleAssociationRoleConnectAction(this));
					this.connectActions.Add(Language4ToolboxHelperBase.AssociationClassRelationshipFilterString, new AssociationClassRelationshipConnectAction(this));
					this.connectActions.Add(Language4ToolboxHelperBase.CommentsReferenceTypesFilterString, new CommentsReferenceTypesConnectAction(this));
				}
				return this.connectActions;
			}
		}

		/// <summary>
		/// Makes the connect action of the selected connection tool the view's active mouse action.
		/// </summary>
		public override void OnViewMouseEnter(DslDiagrams::DiagramPointEventArgs e)
		{
			// Throws on a null argument before the base handler runs.
			if (e == null) throw new global::System.ArgumentNullException("e");
			base.OnViewMouseEnter(e);
			DslDiagrams::DiagramView activeView = e.DiagramClientView.DiagramView;
			// The loop returns at the first action whose filter string the selected toolbox item
			// supports, so at most one action is armed per mouse entry.
			foreach (KeyValuePair<string, DslDiagrams::ConnectAction> pair in this.ConnectActions)
			{
				if (activeView.SelectedToolboxItemSupportsFilterString(pair.Key))
				{
					e.DiagramClientView.ActiveMouseAction = pair.Value;
					return;
				}
			}
			// When no connection tool matches, only a connect action left from an earlier tool is
			// cleared; other kinds of mouse action stay in place.
			if (e.DiagramClientView.ActiveMouseAction is DslDiagrams::ConnectAction)
			{
				e.DiagramClientView.ActiveMouseAction = null;
			}
		}
		#endregion

		#region Compartment item events

		/// <summary>
		/// The five handlers are stored so that UnsubscribeCompartmentItemsEvents can pass the same
		/// delegates that were added.
		/// </summary>
		private global::System.EventHandler<DslModeling::ElementAddedEventArgs> compartmentItemAdded;
		private global::System.EventHandler<DslModeling::ElementDeletedEventArgs> compartmentItemDeleted;
		private global::System.EventHandler<DslModeling::RolePlayerChangedEventArgs> compartmentItemRolePlayerChanged;
		private global::System.EventHandler<DslModeling::RolePlayerOrderChangedEventArgs> compartmentItemRolePlayerOrderChanged;
		private global::System.EventHandler<DslModeling::ElementPropertyChangedEventArgs> compartmentItemPropertyChanged;

		/// <summary>
		/// Subscribes to the store events that repaint the compartments when their items change.
		/// </summary>
		public void SubscribeCompartmentItemsEvents()
		{
			DslModeling::Store store = this.Store;
			DslModeling::DomainDataDirectory directory = store.DomainDataDirectory;
			DslModeling::EventManagerDirectory events = store.EventManagerDirectory;
			// Removing any earlier subscription first means that calling this twice does not
			// register each handler twice.
			this.UnsubscribeCompartmentItemsEvents();
			// Each handler forwards the store event to the matching compartment-item rule, passing
			// true as its second argument.
			this.compartmentItemAdded = (s, e) => CompartmentItemAddRule.ElementAdded(e, true);
			this.compartmentItemDeleted = (s, e) => CompartmentItemDeleteRule.ElementDeleted(e, true);
			this.compartmentItemRolePlayerChanged = (s, e) => CompartmentItemRolePlayerChangeRule.RolePlayerChanged(e, true);
			this.compartmentItemRolePlayerOrderChanged = (s, e) => CompartmentItemRolePlayerPositionChangeRule.RolePlayerPositionChanged(e, true);
			this.compartmentItemPropertyChanged = (s, e) => CompartmentItemChangeRule.ElementPropertyChanged(e, true);
			// Structural changes (add, delete, role-player change, reorder) are watched on the
			// three relationships that place attributes and operations inside classes and
			// interfaces.
			foreach (global::System.Guid relationshipId in new global::System.Guid[] { ClassHasAttributes.DomainClassId, ClassHasOperations.DomainClassId, InterfaceHasOperation.DomainClassId })
			{
				DslModeling::DomainClassInfo relationship = directory.GetDomainClass(relationshipId);
				events.ElementAdded.Add(relationship, this.compartmentItemAdded);
				events.ElementDeleted.Add(relationship, this.compartmentItemDeleted);
				events.RolePlayerChanged.Add(relationship, this.compartmentItemRolePlayerChanged);
				events.RolePlayerOrderChanged.Add(relationship, this.compartmentItemRolePlayerOrderChanged);
			}
			// Property changes are watched on the item classes themselves, so editing an attribute
			// or operation also reaches the change rule.
			foreach (global::System.Guid classId in new global::System.Guid[] { ModelAttribute.DomainClassId, ClassOperation.DomainClassId, InterfaceOperation.DomainClassId })
			{
				events.ElementPropertyChanged.Add(directory.GetDomainClass(classId), this.compartmentItemPropertyChanged);
			}
		}

		private void UnsubscribeCompartmentItemsEvents()
		{
			// Subscribe sets all five fields together, so a null added handler means nothing was
			// subscribed and there is nothing to remove.
			if (this.compartmentItemAdded == null)
			{
				return;
			}
			DslModeling::DomainDataDirectory directory = this.Store.DomainDataDirectory;
			DslModeling::EventManagerDirectory events = this.Store.EventManagerDirectory;
			// This uses the same relationship and class ids as SubscribeCompartmentItemsEvents.
			// The two lists must stay in step, or handlers would remain registered after
			// unsubscribing.
			foreach (global::System.Guid relationshipId in new global::System.Guid[] { ClassHasAttributes.DomainClassId, ClassHasOperations.DomainClassId, InterfaceHasOperation.DomainClassId })
			{
				DslModeling::DomainClassInfo relationship = directory.GetDomainClass(relationshipId);
				events.ElementAdded.Remove(relationship, this.compartmentItemAdded);
				events.ElementDeleted.Remove(relationship, this.compartmentItemDeleted);
				events.RolePlayerChanged.Remove(relationship, this.compartmentItemRolePlayerChanged);
				events.RolePlayerOrderChanged.Remove(relationship, this.compartmentItemRolePlayerOrderChanged);
			}
			foreach (global::System.Guid classId in new global::System.Guid[] { ModelAttribute.DomainClassId, ClassOperation.DomainClassId, InterfaceOperation.DomainClassId })
			{
				events.ElementPropertyChanged.Remove(directory.GetDomainClass(classId), this.compartmentItemPropertyChanged);
			}
		}
		#endregion
	}
	#endregion
}

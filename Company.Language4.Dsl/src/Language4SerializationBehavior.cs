/*
 * Supplies the XML serialization behavior for the Language4 domain model: a list that pairs each
 * domain class id with the serializer type that reads and writes it, and the list of XML
 * namespaces the model uses. Both lists are built on the first read of AllSerializers or
 * AllNamespaces. They are kept in static fields and returned as read-only wrappers on every later
 * read. A subclass can add extra serializer entries through CustomSerializerTypes, which is read
 * only while the serializer list is first built. The sealed Language4SerializationBehavior exposes
 * one lazily created shared instance through Instance.
 */
#pragma warning disable 1591

namespace Company.Language4
{

	/// <summary>
	/// Serialization Behavior class for Language4.
	/// </summary>
	public abstract class Language4SerializationBehaviorBase : global::Microsoft.VisualStudio.Modeling.DomainXmlSerializationBehavior
	{
		/// <summary>
		/// MetaModel XML namespace
		/// </summary>
		public const string DomainModelXmlNamespace = @"http://schemas.microsoft.com/dsltools/Language4";
		/// <summary>
		/// Static cache behind AllSerializers, null until the first read. Because it is static, it
		/// is shared by every instance of every subclass, so whichever instance reads
		/// AllSerializers first decides which custom entries the cache holds.
		/// </summary>
		private static global::System.Collections.Generic.List<global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry> serializerTypes;
		/// <summary>
		/// Static cache behind AllNamespaces, null until the first read and then shared by all
		/// instances of all subclasses.
		/// </summary>
		private static global::System.Collections.Generic.List<global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerNamespaceEntry> namespaceEntries;
		/// <summary>
		/// Initializes a new instance of <see cref="Language4SerializationBehaviorBase"/>.
		/// </summary>
		protected Language4SerializationBehaviorBase()
		{
		}

		/// <summary>
		/// Virtual method for customizing the additional dynamic serializer types to be added to the directory.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected virtual global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry> CustomSerializerTypes
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returning null means there are no custom entries: AllSerializers counts a null
				// collection as zero and skips the AddRange. An override that returns entries only
				// takes effect if it is in place before the first read of AllSerializers, because
				// this property is read only once.
				return null;
			}
		}

		/// <summary>
		/// Returns a cached copy of all serializers for the Language4 domain model.
		/// Used by the <see cref="global::Microsoft.VisualStudio.Modeling.Shell.DomainModelDirectory"/> to ensure
		/// that all serializers are up to date.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry> AllSerializers
		{
			get
			{
				// Only the first read builds the list. Every later read skips this block and
				// reuses the cached entries, so CustomSerializerTypes is never consulted again.
				if (serializerTypes == null)
				{
					// Read once into a local, so the virtual property is evaluated a single time
					// for both the count and the AddRange below.
					global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry> customSerializerTypes = CustomSerializerTypes;
					// A null collection counts as zero. For example, null gives a capacity of 42
					// and no AddRange, while three custom entries give a capacity of 45.
					int customSerializerTypeCount = customSerializerTypes == null ? 0 : customSerializerTypes.Count;
					// 42 is the number of built-in Add calls that follow. With the custom count
					// added, the list is sized exactly and does not grow while it is being filled.
					serializerTypes = new global::System.Collections.Generic.List<global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry>(42 + customSerializerTypeCount); // non-extension / non-custom serializers only.
					// Each entry pairs a domain class id with the serializer type registered for
					// it. Callers see the entries of AllSerializers in this order.
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.NamedElement.DomainClassId, typeof(global::Company.Language4.NamedElementSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.ModelRoot.DomainClassId, typeof(global::Company.Language4.ModelRootSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.ModelClass.DomainClassId, typeof(global::Company.Language4.ModelClassSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.ModelAttribute.DomainClassId, typeof(global::Company.Language4.ModelAttributeSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.Comment.DomainClassId, typeof(global::Company.Language4.CommentSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.Operation.DomainClassId, typeof(global::Company.Language4.OperationSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.ClassOperation.DomainClassId, typeof(global::Company.Language4.ClassOperationSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.ModelInterface.DomainClassId, typeof(global::Company.Language4.ModelInterfaceSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.InterfaceOperation.DomainClassId, typeof(global::Company.Language4.InterfaceOperationSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.MultipleAssociation.DomainClassId, typeof(global::Company.Language4.MultipleAssociationSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.ModelType.DomainClassId, typeof(global::Company.Language4.ModelTypeSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.ClassModelElement.DomainClassId, typeof(global::Company.Language4.ClassModelElementSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.Association.DomainClassId, typeof(global::Company.Language4.AssociationSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.UnidirectionalAssociation.DomainClassId, typeof(global::Company.Language4.UnidirectionalAssociationSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.ClassHasAttributes.DomainClassId, typeof(global::Company.Language4.ClassHasAttributesSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.ModelRootHasComments.DomainClassId, typeof(global::Company.Language4.ModelRootHasCommentsSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.ClassHasOperations.DomainClassId, typeof(global::Company.Language4.ClassHasOperationsSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.Generalization.DomainClassId, typeof(global::Company.Language4.GeneralizationSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.BidirectionalAssociation.DomainClassId, typeof(global::Company.Language4.BidirectionalAssociationSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.InterfaceHasOperation.DomainClassId, typeof(global::Company.Language4.InterfaceHasOperationSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.MultipleAssociationRole.DomainClassId, typeof(global::Company.Language4.MultipleAssociationRoleSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.AssociationClassRelationship.DomainClassId, typeof(global::Company.Language4.AssociationClassRelationshipSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.Aggregation.DomainClassId, typeof(global::Company.Language4.AggregationSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.Composition.DomainClassId, typeof(global::Company.Language4.CompositionSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.ModelRootHasTypes.DomainClassId, typeof(global::Company.Language4.ModelRootHasTypesSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.CommentReferencesSubjects.DomainClassId, typeof(global::Company.Language4.CommentReferencesSubjectsSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.Implementation.DomainClassId, typeof(global::Company.Language4.ImplementationSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.ClassShape.DomainClassId, typeof(global::Company.Language4.ClassShapeSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.InterfaceShape.DomainClassId, typeof(global::Company.Language4.InterfaceShapeSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.CommentBoxShape.DomainClassId, typeof(global::Company.Language4.CommentBoxShapeSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.MultipleAssociationShape.DomainClassId, typeof(global::Company.Language4.MultipleAssociationShapeSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.AssociationConnector.DomainClassId, typeof(global::Company.Language4.AssociationConnectorSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.UnidirectionalConnector.DomainClassId, typeof(global::Company.Language4.UnidirectionalConnectorSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.BidirectionalConnector.DomainClassId, typeof(global::Company.Language4.BidirectionalConnectorSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.AggregationConnector.DomainClassId, typeof(global::Company.Language4.AggregationConnectorSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.CompositionConnector.DomainClassId, typeof(global::Company.Language4.CompositionConnectorSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.MultipleAssociationRoleConnector.DomainClassId, typeof(global::Company.Language4.MultipleAssociationRoleConnectorSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.AssociationClassConnector.DomainClassId, typeof(global::Company.Language4.AssociationClassConnectorSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.GeneralizationConnector.DomainClassId, typeof(global::Company.Language4.GeneralizationConnectorSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.ImplementationConnector.DomainClassId, typeof(global::Company.Language4.ImplementationConnectorSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.CommentConnector.DomainClassId, typeof(global::Company.Language4.CommentConnectorSerializer)));
					// Registers Language4DiagramSerializer for the diagram class. That
					// serializer's TryCreateInstance and TryCreateMonikerInstance fetch
					// serializers for derived diagram classes from the serialization directory by
					// domain class id and cast them to Language4DiagramSerializer.
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Company.Language4.Language4Diagram.DomainClassId, typeof(global::Company.Language4.Language4DiagramSerializer)));
					// Custom entries are appended after all the built-in ones. A custom entry for
					// a class id already listed above becomes a second entry for that id in this
					// list; it does not replace the first one.
					if (customSerializerTypeCount > 0)
					{
						serializerTypes.AddRange(customSerializerTypes);
					}
					
				}
				
				
				// AsReadOnly wraps the cached list itself on each call, so every caller sees the
				// same underlying entries but cannot add or remove any through the wrapper.
				return serializerTypes.AsReadOnly();
				
			}
			
		}

		/// <summary>
		/// Returns a cached copy of all namespaces supported by the Language4 domain model.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerNamespaceEntry> AllNamespaces
		{
			get
			{
				// Built on first read in the same way as AllSerializers, but there is no
				// customization hook here, so the list holds exactly the one entry added below.
				if (namespaceEntries == null)
				{
					namespaceEntries = new global::System.Collections.Generic.List<global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerNamespaceEntry>();
					// Maps the DomainModelXmlNamespace constant to the Language4DomainModel type.
					// No other namespace is registered.
					namespaceEntries.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerNamespaceEntry(DomainModelXmlNamespace, typeof(global::Company.Language4.Language4DomainModel)));
					
				}
				
				// As with AllSerializers, each call returns a new read-only wrapper over the same
				// cached list.
				return namespaceEntries.AsReadOnly();
			}
		}
	}
    /// <summary>
	/// Serialization Behavior class for Language4.
	/// </summary>
	public sealed class Language4SerializationBehavior : Language4SerializationBehaviorBase
	{
		/// <summary>
		/// Holds the single shared instance. It is created on the first read of Instance and is
		/// never reset by the code here.
		/// </summary>
		private static Language4SerializationBehavior instance;
		/// <summary>
		/// Returns an instance of this serialization behavior class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public static Language4SerializationBehavior Instance
		{
			get
			{
				// Created on the first read only; every later read returns this same object.
				if (instance == null)
					instance = new Language4SerializationBehavior();
				return instance;
			}
		}
		/// <summary>
		/// Private, so outside code can obtain this sealed class only through Instance. Since this
		/// class does not override CustomSerializerTypes, if it is the first to read
		/// AllSerializers, the shared cache holds only the 42 built-in entries.
		/// </summary>
		private Language4SerializationBehavior()
		{
		}
	}
}
#pragma warning restore 1591

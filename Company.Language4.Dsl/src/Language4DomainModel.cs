/*
 * Defines the Language4 domain model for the Visual Studio Modeling SDK store: a DomainModel
 * subclass that declares which element, relationship, diagram, shape, connector and rule types it
 * contributes, which domain properties and roles those types carry, and how to build instances
 * from a Type. The base DomainModel reads the three reflection tables through the GetGenerated
 * overrides. CreateElement and CreateElementLink each build an object from its Type by looking it
 * up in a lazily built static Type-to-index map and then switching on the index. One lazily
 * created ResourceManager serves the ResourceManager property and the error messages of both
 * factories. Copy and delete closures are built once as chained visitor filters and handed out by
 * GetClosureFilter, and two static methods switch a fixed set of eight diagram rules on or off in
 * a given store's RuleManager.
 */
using DslModeling = global::Microsoft.VisualStudio.Modeling;
using DslDesign = global::Microsoft.VisualStudio.Modeling.Design;
using DslDiagrams = global::Microsoft.VisualStudio.Modeling.Diagrams;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;

namespace Company.Language4
{
	#region Language4DomainModel domain model

	/// <summary>
	/// The display name and description keys are looked up under the same resource base as
	/// ResourceBaseName, so renaming the resource file means changing both attributes and that
	/// constant together. The DomainObjectId string and the DomainModelId field spell the same GUID
	/// and must stay equal. The two DependsOnDomainModel attributes name the core modeling and
	/// design-surface domain models that a store needs alongside this one.
	/// </summary>
	[CLSCompliant(true)]
	[DslDesign::DisplayNameResource("Company.Language4.Language4DomainModel.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[DslDesign::DescriptionResource("Company.Language4.Language4DomainModel.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[DslModeling::DomainObjectId("df0d8215-7c7e-4d7c-a37b-e58e5aa86610")]
	[DslModeling::DependsOnDomainModel(typeof(global::Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceDomainModel))]
	[DslModeling::DependsOnDomainModel(typeof(global::Microsoft.VisualStudio.Modeling.CoreDomainModel))]
	public class Language4DomainModel : DslModeling::DomainModel
	{
		/// <summary>
		/// A domain-specific unique identifier (GUID) for the domain model, returned
		/// by the <see cref="DomainModelId"/> member of the class.  Can be used whenever
		/// you need to specify the domain model.
		/// </summary>
		public static readonly Guid DomainModelId = new Guid(0xdf0d8215, 0x7c7e, 0x4d7c, 0xa3, 0x7b, 0xe5, 0x8e, 0x5a, 0xa8, 0x66, 0x10);
		
		/// <summary>
		/// Base path for resources in this domain model.
		/// </summary>
		public const string ResourceBaseName = "Company.Language4.GeneratedCode.DomainModelResx";

		#region Constructor

		/// <summary>
		/// Domain model constructor
		/// </summary>
		public Language4DomainModel(DslModeling::Store store) : 
				base(store, DomainModelId)
		{
		// Runs after the base constructor has received the store and DomainModelId; every
		// construction of this model for a store passes that store on to the serialization
		// helper's setup.
		this.InitializeSerialization(store);
		}
		
		/// <summary>
		/// Takes the same store the constructor was given and keeps no state of its own; all the
		/// work is delegated to the shared Instance of Language4SerializationHelper.
		/// </summary>
		private void InitializeSerialization(global::Microsoft.VisualStudio.Modeling.Store store)
		{
			Company.Language4.Language4SerializationHelper.Instance.InitializeSerialization(store);
		}
		#endregion

		#region Domain model reflection

		#region GetGenerated<X> methods

		/// <summary>
		/// Returns all domain element types defined in this domain model, including sub-types.
		/// Called the first time the information is requested and the results cached for future use.
		/// </summary>
		protected sealed override Type[] GetGeneratedDomainModelTypes()
		{
			// The array size is fixed at 50 and must equal the number of assignments below. Adding
			// a type without raising it throws IndexOutOfRangeException, and raising it without
			// filling the new slot leaves a null entry in the returned array. Entries cover plain
			// elements (0–11), relationships (12–26), the diagram, connectors and shapes (27–41)
			// and rule types (42–49).
			Type[] types = new Type[50];
			// Listing a type here is separate from making it creatable: NamedElement, Operation,
			// ModelType and ClassModelElement appear here but have no entry in createElementMap,
			// so CreateElement rejects them with ArgumentException.
			types[0] = typeof(global::Company.Language4.NamedElement);
			types[1] = typeof(global::Company.Language4.ModelRoot);
			types[2] = typeof(global::Company.Language4.ModelClass);
			types[3] = typeof(global::Company.Language4.ModelAttribute);
			types[4] = typeof(global::Company.Language4.Comment);
			types[5] = typeof(global::Company.Language4.Operation);
			types[6] = typeof(global::Company.Language4.ClassOperation);
			types[7] = typeof(global::Company.Language4.ModelInterface);
			types[8] = typeof(global::Company.Language4.InterfaceOperation);
			types[9] = typeof(global::Company.Language4.MultipleAssociation);
			types[10] = typeof(global::Company.Language4.ModelType);
			types[11] = typeof(global::Company.Language4.ClassModelElement);
			types[12] = typeof(global::Company.Language4.Association);
			types[13] = typeof(global::Company.Language4.UnidirectionalAssociation);
			types[14] = typeof(global::Company.Language4.ClassHasAttributes);
			types[15] = typeof(global::Company.Language4.ModelRootHasComments);
			types[16] = typeof(global::Company.Language4.ClassHasOperations);
			types[17] = typeof(global::Company.Language4.Generalization);
			types[18] = typeof(global::Company.Language4.BidirectionalAssociation);
			types[19] = typeof(global::Company.Language4.InterfaceHasOperation);
			types[20] = typeof(global::Company.Language4.MultipleAssociationRole);
			types[21] = typeof(global::Company.Language4.AssociationClassRelationship);
			types[22] = typeof(global::Company.Language4.Aggregation);
			types[23] = typeof(global::Company.Language4.Composition);
			types[24] = typeof(global::Company.Language4.ModelRootHasTypes);
			types[25] = typeof(global::Company.Language4.CommentReferencesSubjects);
			types[26] = typeof(global::Company.Language4.Implementation);
			types[27] = typeof(global::Company.Language4.Language4Diagram);
			types[28] = typeof(global::Company.Language4.AssociationConnector);
			types[29] = typeof(global::Company.Language4.UnidirectionalConnector);
			types[30] = typeof(global::Company.Language4.BidirectionalConnector);
			types[31] = typeof(global::Company.Language4.AggregationConnector);
			types[32] = typeof(global::Company.Language4.CompositionConnector);
			types[33] = typeof(global::Company.Language4.MultipleAssociationRoleConnector);
			types[34] = typeof(global::Company.Language4.AssociationClassConnector);
			types[35] = typeof(global::Company.Language4.GeneralizationConnector);
			types[36] = typeof(global::Company.Language4.ImplementationConnector);
			types[37] = typeof(global::Company.Language4.CommentConnector);
			types[38] = typeof(global::Company.Language4.CommentBoxShape);
			types[39] = typeof(global::Company.Language4.ClassShape);
			types[40] = typeof(global::Company.Language4.InterfaceShape);
			types[41] = typeof(global::Company.Language4.MultipleAssociationShape);
			// Indices 42–49 are the eight rule types that EnableDiagramRules and
			// DisableDiagramRules toggle; a new rule of that kind needs an entry here and a line
			// in both of those methods.
			types[42] = typeof(global::Company.Language4.FixUpDiagram);
			types[43] = typeof(global::Company.Language4.DecoratorPropertyChanged);
			types[44] = typeof(global::Company.Language4.ConnectorRolePlayerChanged);
			types[45] = typeof(global::Company.Language4.CompartmentItemAddRule);
			types[46] = typeof(global::Company.Language4.CompartmentItemDeleteRule);
			types[47] = typeof(global::Company.Language4.CompartmentItemRolePlayerChangeRule);
			types[48] = typeof(global::Company.Language4.CompartmentItemRolePlayerPositionChangeRule);
			types[49] = typeof(global::Company.Language4.CompartmentItemChangeRule);
			return types;
		}

		/// <summary>
		/// Returns all domain properties defined in this domain model, including those on subtypes.
		/// Called the first time the information is requested and the results cached for future use.
		/// </summary>
		protected sealed override DslModeling::DomainModel.DomainMemberInfo[] GetGeneratedDomainProperties()
		{
			// Twenty entries, one per domain property, and as with the types array the size must
			// match the assignments exactly. Each DomainMemberInfo ties together an owning type,
			// the property name, that property's id constant and its nested PropertyHandler type.
			DslModeling::DomainModel.DomainMemberInfo[] properties = new DslModeling::DomainModel.DomainMemberInfo[20];
			properties[0] = new DslModeling::DomainModel.DomainMemberInfo(typeof(global::Company.Language4.NamedElement), "Name", global::Company.Language4.NamedElement.NameDomainPropertyId, typeof(global::Company.Language4.NamedElement.NamePropertyHandler));
			properties[1] = new DslModeling::DomainModel.DomainMemberInfo(typeof(global::Company.Language4.ModelClass), "Kind", global::Company.Language4.ModelClass.KindDomainPropertyId, typeof(global::Company.Language4.ModelClass.KindPropertyHandler));
			properties[2] = new DslModeling::DomainModel.DomainMemberInfo(typeof(global::Company.Language4.ModelClass), "IsAbstract", global::Company.Language4.ModelClass.IsAbstractDomainPropertyId, typeof(global::Company.Language4.ModelClass.IsAbstractPropertyHandler));
			properties[3] = new DslModeling::DomainModel.DomainMemberInfo(typeof(global::Company.Language4.ModelAttribute), "Type", global::Company.Language4.ModelAttribute.TypeDomainPropertyId, typeof(global::Company.Language4.ModelAttribute.TypePropertyHandler));
			properties[4] = new DslModeling::DomainModel.DomainMemberInfo(typeof(global::Company.Language4.ModelAttribute), "InitialValue", global::Company.Language4.ModelAttribute.InitialValueDomainPropertyId, typeof(global::Company.Language4.ModelAttribute.InitialValuePropertyHandler));
			properties[5] = new DslModeling::DomainModel.DomainMemberInfo(typeof(global::Company.Language4.ModelAttribute), "Multiplicity", global::Company.Language4.ModelAttribute.MultiplicityDomainPropertyId, typeof(global::Company.Language4.ModelAttribute.MultiplicityPropertyHandler));
			properties[6] = new DslModeling::DomainModel.DomainMemberInfo(typeof(global::Company.Language4.Comment), "Text", global::Company.Language4.Comment.TextDomainPropertyId, typeof(global::Company.Language4.Comment.TextPropertyHandler));
			properties[7] = new DslModeling::DomainModel.DomainMemberInfo(typeof(global::Company.Language4.Operation), "Signature", global::Company.Language4.Operation.SignatureDomainPropertyId, typeof(global::Company.Language4.Operation.SignaturePropertyHandler));
			properties[8] = new DslModeling::DomainModel.DomainMemberInfo(typeof(global::Company.Language4.Operation), "Concurrency", global::Company.Language4.Operation.ConcurrencyDomainPropertyId, typeof(global::Company.Language4.Operation.ConcurrencyPropertyHandler));
			properties[9] = new DslModeling::DomainModel.DomainMemberInfo(typeof(global::Company.Language4.Operation), "Precondition", global::Company.Language4.Operation.PreconditionDomainPropertyId, typeof(global::Company.Language4.Operation.PreconditionPropertyHandler));
			properties[10] = new DslModeling::DomainModel.DomainMemberInfo(typeof(global::Company.Language4.Operation), "Postcondition", global::Company.Language4.Operation.PostconditionDomainPropertyId, typeof(global::Company.Language4.Operation.PostconditionPropertyHandler));
			// IsAbstract is listed a second time with ClassOperation as owner. The two IsAbstract
			// entries differ in owning type, id and handler. Multiplicity repeats the same way for
			// ModelAttribute and MultipleAssociationRole.
			properties[11] = new DslModeling::DomainModel.DomainMemberInfo(typeof(global::Company.Language4.ClassOperation), "IsAbstract", global::Company.Language4.ClassOperation.IsAbstractDomainPropertyId, typeof(global::Company.Language4.ClassOperation.IsAbstractPropertyHandler));
			properties[12] = new DslModeling::DomainModel.DomainMemberInfo(typeof(global::Company.Language4.ClassModelElement), "Description", global::Company.Language4.ClassModelElement.DescriptionDomainPropertyId, typeof(global::Company.Language4.ClassModelElement.DescriptionPropertyHandler));
			properties[13] = new DslModeling::DomainModel.DomainMemberInfo(typeof(global::Company.Language4.Association), "SourceMultiplicity", global::Company.Language4.Association.SourceMultiplicityDomainPropertyId, typeof(global::Company.Language4.Association.SourceMultiplicityPropertyHandler));
			properties[14] = new DslModeling::DomainModel.DomainMemberInfo(typeof(global::Company.Language4.Association), "SourceRoleName", global::Company.Language4.Association.SourceRoleNameDomainPropertyId, typeof(global::Company.Language4.Association.SourceRoleNamePropertyHandler));
			properties[15] = new DslModeling::DomainModel.DomainMemberInfo(typeof(global::Company.Language4.Association), "TargetMultiplicity", global::Company.Language4.Association.TargetMultiplicityDomainPropertyId, typeof(global::Company.Language4.Association.TargetMultiplicityPropertyHandler));
			properties[16] = new DslModeling::DomainModel.DomainMemberInfo(typeof(global::Company.Language4.Association), "TargetRoleName", global::Company.Language4.Association.TargetRoleNameDomainPropertyId, typeof(global::Company.Language4.Association.TargetRoleNamePropertyHandler));
			properties[17] = new DslModeling::DomainModel.DomainMemberInfo(typeof(global::Company.Language4.Generalization), "Discriminator", global::Company.Language4.Generalization.DiscriminatorDomainPropertyId, typeof(global::Company.Language4.Generalization.DiscriminatorPropertyHandler));
			// MultipleAssociationRole also appears in the roles table and the link map, so it is a
			// relationship that carries its own Multiplicity and RoleName properties.
			properties[18] = new DslModeling::DomainModel.DomainMemberInfo(typeof(global::Company.Language4.MultipleAssociationRole), "Multiplicity", global::Company.Language4.MultipleAssociationRole.MultiplicityDomainPropertyId, typeof(global::Company.Language4.MultipleAssociationRole.MultiplicityPropertyHandler));
			properties[19] = new DslModeling::DomainModel.DomainMemberInfo(typeof(global::Company.Language4.MultipleAssociationRole), "RoleName", global::Company.Language4.MultipleAssociationRole.RoleNameDomainPropertyId, typeof(global::Company.Language4.MultipleAssociationRole.RoleNamePropertyHandler));
			return properties;
		}

		/// <summary>
		/// Returns all domain relationships defined in this domain model, including sub-types.
		/// Called the first time the information is requested and the results cached for future use.
		/// </summary>
		protected sealed override DslModeling::DomainModel.DomainRolePlayerInfo[] GetGeneratedDomainRoles()
		{
			// Thirty entries for fifteen relationships, with two consecutive entries per
			// relationship, one for each of its roles. Adding a relationship means raising the
			// size by two and adding both of its role entries.
			DslModeling::DomainModel.DomainRolePlayerInfo[] roles = new DslModeling::DomainModel.DomainRolePlayerInfo[30];
			// Association's Source and Target are its own roles. UnidirectionalAssociation,
			// BidirectionalAssociation, Aggregation and Composition each declare their own
			// differently named roles further down.
			roles[0] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.Association), "Source", global::Company.Language4.Association.SourceDomainRoleId);
			roles[1] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.Association), "Target", global::Company.Language4.Association.TargetDomainRoleId);
			roles[2] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.UnidirectionalAssociation), "UnidirectionalSource", global::Company.Language4.UnidirectionalAssociation.UnidirectionalSourceDomainRoleId);
			roles[3] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.UnidirectionalAssociation), "UnidirectionalTarget", global::Company.Language4.UnidirectionalAssociation.UnidirectionalTargetDomainRoleId);
			roles[4] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.ClassHasAttributes), "ModelClass", global::Company.Language4.ClassHasAttributes.ModelClassDomainRoleId);
			roles[5] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.ClassHasAttributes), "Attribute", global::Company.Language4.ClassHasAttributes.AttributeDomainRoleId);
			roles[6] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.ModelRootHasComments), "ModelRoot", global::Company.Language4.ModelRootHasComments.ModelRootDomainRoleId);
			roles[7] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.ModelRootHasComments), "Comment", global::Company.Language4.ModelRootHasComments.CommentDomainRoleId);
			roles[8] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.ClassHasOperations), "ModelClass", global::Company.Language4.ClassHasOperations.ModelClassDomainRoleId);
			roles[9] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.ClassHasOperations), "Operation", global::Company.Language4.ClassHasOperations.OperationDomainRoleId);
			roles[10] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.Generalization), "Superclass", global::Company.Language4.Generalization.SuperclassDomainRoleId);
			roles[11] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.Generalization), "Subclass", global::Company.Language4.Generalization.SubclassDomainRoleId);
			roles[12] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.BidirectionalAssociation), "BidirectionalSource", global::Company.Language4.BidirectionalAssociation.BidirectionalSourceDomainRoleId);
			roles[13] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.BidirectionalAssociation), "BidirectionalTarget", global::Company.Language4.BidirectionalAssociation.BidirectionalTargetDomainRoleId);
			roles[14] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.InterfaceHasOperation), "Interface", global::Company.Language4.InterfaceHasOperation.InterfaceDomainRoleId);
			roles[15] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.InterfaceHasOperation), "Operation", global::Company.Language4.InterfaceHasOperation.OperationDomainRoleId);
			roles[16] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.MultipleAssociationRole), "MultipleAssociation", global::Company.Language4.MultipleAssociationRole.MultipleAssociationDomainRoleId);
			roles[17] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.MultipleAssociationRole), "Type", global::Company.Language4.MultipleAssociationRole.TypeDomainRoleId);
			roles[18] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.AssociationClassRelationship), "MultipleAssociation", global::Company.Language4.AssociationClassRelationship.MultipleAssociationDomainRoleId);
			roles[19] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.AssociationClassRelationship), "AssociationClass", global::Company.Language4.AssociationClassRelationship.AssociationClassDomainRoleId);
			roles[20] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.Aggregation), "AggregationSource", global::Company.Language4.Aggregation.AggregationSourceDomainRoleId);
			roles[21] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.Aggregation), "AggregationTarget", global::Company.Language4.Aggregation.AggregationTargetDomainRoleId);
			roles[22] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.Composition), "CompositionSource", global::Company.Language4.Composition.CompositionSourceDomainRoleId);
			roles[23] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.Composition), "CompositionTarget", global::Company.Language4.Composition.CompositionTargetDomainRoleId);
			roles[24] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.ModelRootHasTypes), "ModelRoot", global::Company.Language4.ModelRootHasTypes.ModelRootDomainRoleId);
			roles[25] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.ModelRootHasTypes), "Type", global::Company.Language4.ModelRootHasTypes.TypeDomainRoleId);
			roles[26] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.CommentReferencesSubjects), "Comment", global::Company.Language4.CommentReferencesSubjects.CommentDomainRoleId);
			roles[27] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.CommentReferencesSubjects), "Subject", global::Company.Language4.CommentReferencesSubjects.SubjectDomainRoleId);
			roles[28] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.Implementation), "Implement", global::Company.Language4.Implementation.ImplementDomainRoleId);
			roles[29] = new DslModeling::DomainModel.DomainRolePlayerInfo(typeof(global::Company.Language4.Implementation), "Implementor", global::Company.Language4.Implementation.ImplementorDomainRoleId);
			return roles;
		}
		#endregion
		#endregion

		#region Factory methods

		/// <summary>
		/// Static lookup from element Type to a case number in CreateElement's switch. It is null
		/// until the first call, then shared by every instance of this class in the process.
		/// </summary>
		private static Dictionary<Type, int> createElementMap;
		/// <summary>
		/// The same scheme for CreateElementLink, mapping relationship Type to a case number in its
		/// switch.
		/// </summary>
		private static Dictionary<Type, int> createElementLinkMap;
		
		/// <summary>
		/// Creates and returns an element of the specified type.
		/// </summary>
		/// <param name="partition">Partition where the new element is to be  created.</param>
		/// <param name="elementType">The type of element to create</param>
		/// <param name="propertyAssignments">The property assignments. Can be null</param>
		/// <returns>A new ModelElement</returns>
		public sealed override DslModeling::ModelElement CreateElement(DslModeling::Partition partition, Type elementType, DslModeling::PropertyAssignment[] propertyAssignments)
		{ 
			// A null type is rejected before the map is touched; Dictionary lookups throw on a
			// null key anyway, but this check reports the parameter by name.
			if (elementType == null)
			{ 
				throw new ArgumentNullException("elementType"); 
			}
			// The first call builds the map and stores it in the static field, and later calls
			// reuse it. The numbers added here must match the case labels below exactly:
			// ClassShape maps to 19, so case 19 must construct ClassShape.
			if (Language4DomainModel.createElementMap == null)
			{
				// The 27 is only an initial capacity; the map ends up with 22 entries, numbered 0
				// to 21.
				Dictionary<Type, int> map = new Dictionary<Type, int>(27);
				map.Add(typeof(ModelRoot), 0);
				map.Add(typeof(ModelClass), 1);
				map.Add(typeof(ModelAttribute), 2);
				map.Add(typeof(Comment), 3);
				map.Add(typeof(ClassOperation), 4);
				map.Add(typeof(ModelInterface), 5);
				map.Add(typeof(InterfaceOperation), 6);
				map.Add(typeof(MultipleAssociation), 7);
				map.Add(typeof(Language4Diagram), 8);
				map.Add(typeof(UnidirectionalConnector), 9);
				map.Add(typeof(BidirectionalConnector), 10);
				map.Add(typeof(AggregationConnector), 11);
				map.Add(typeof(CompositionConnector), 12);
				map.Add(typeof(MultipleAssociationRoleConnector), 13);
				map.Add(typeof(AssociationClassConnector), 14);
				map.Add(typeof(GeneralizationConnector), 15);
				map.Add(typeof(ImplementationConnector), 16);
				map.Add(typeof(CommentConnector), 17);
				map.Add(typeof(CommentBoxShape), 18);
				map.Add(typeof(ClassShape), 19);
				map.Add(typeof(InterfaceShape), 20);
				map.Add(typeof(MultipleAssociationShape), 21);
				Language4DomainModel.createElementMap = map;
			}
			int index;
			// Lookup is by exact Type. A class derived from a listed type, or any type left out of
			// the map such as a rule type, falls into the error branch rather than being created
			// as its base type.
			if ((Language4DomainModel.createElementMap.TryGetValue(elementType, out index) == false))
			{
				// The message comes from the UnrecognizedElementType resource string, formatted in
				// the current culture with the type's short Name as the first argument.
				string error = string.Format(CultureInfo.CurrentCulture, Language4DomainModel.SingletonResourceManager.GetString("UnrecognizedElementType"), elementType.Name);
				throw new ArgumentException(error, "elementType");
			}
			// Each case passes the partition and the possibly null propertyAssignments straight to
			// the element's constructor; this method applies no property values itself.
			switch (index)
			{
				case 0:
					return new ModelRoot(partition, propertyAssignments);
				case 1:
					return new ModelClass(partition, propertyAssignments);
				case 2:
					return new ModelAttribute(partition, propertyAssignments);
				case 3:
					return new Comment(partition, propertyAssignments);
				case 4:
					return new ClassOperation(partition, propertyAssignments);
				case 5:
					return new ModelInterface(partition, propertyAssignments);
				case 6:
					return new InterfaceOperation(partition, propertyAssignments);
				case 7:
					return new MultipleAssociation(partition, propertyAssignments);
				case 8:
					return new Language4Diagram(partition, propertyAssignments);
				case 9:
					return new UnidirectionalConnector(partition, propertyAssignments);
				case 10:
					return new BidirectionalConnector(partition, propertyAssignments);
				case 11:
					return new AggregationConnector(partition, propertyAssignments);
				case 12:
					return new CompositionConnector(partition, propertyAssignments);
				case 13:
					return new MultipleAssociationRoleConnector(partition, propertyAssignments);
				case 14:
					return new AssociationClassConnector(partition, propertyAssignments);
				case 15:
					return new GeneralizationConnector(partition, propertyAssignments);
				case 16:
					return new ImplementationConnector(partition, propertyAssignments);
				case 17:
					return new CommentConnector(partition, propertyAssignments);
				case 18:
					return new CommentBoxShape(partition, propertyAssignments);
				case 19:
					return new ClassShape(partition, propertyAssignments);
				case 20:
					return new InterfaceShape(partition, propertyAssignments);
				case 21:
					return new MultipleAssociationShape(partition, propertyAssignments);
				// Every index the map can yield, 0 through 21, has a case above, so this null
				// return is reached only if the map and the switch fall out of step.
				default:
					return null;
			}
		}
	
		/// <summary>
		/// Creates and returns an element link of the specified type.
		/// </summary>
		/// <param name="partition">partition where the new element link is to be created</param>
		/// <param name="elementLinkType">The type of ElementLink to create</param>
		/// <param name="roleAssignments">new element source and target. Cannot be null</param>
		/// <param name="propertyAssignments">The property assignments. Can be null</param>
		/// <returns>A new ElementLink</returns>
		public sealed override DslModeling::ElementLink CreateElementLink(DslModeling::Partition partition, Type elementLinkType, DslModeling::RoleAssignment[] roleAssignments, DslModeling::PropertyAssignment[] propertyAssignments)
		{ 
			// Both the link type and roleAssignments must be non-null, while propertyAssignments
			// may be null and is passed through unchanged.
			if (elementLinkType == null) throw new ArgumentNullException("elementLinkType");
			if (roleAssignments == null) throw new ArgumentNullException("roleAssignments");
			// Built on first use like createElementMap. It holds 14 entries, numbered 0 to 13:
			// every relationship in the domain types list except Association, which therefore
			// can't be created through this method.
			if (Language4DomainModel.createElementLinkMap == null)
			{
				// 15 is an initial capacity for the 14 entries.
				Dictionary<Type, int> map = new Dictionary<Type, int>(15);
				map.Add(typeof(UnidirectionalAssociation), 0);
				map.Add(typeof(ClassHasAttributes), 1);
				map.Add(typeof(ModelRootHasComments), 2);
				map.Add(typeof(ClassHasOperations), 3);
				map.Add(typeof(Generalization), 4);
				map.Add(typeof(BidirectionalAssociation), 5);
				map.Add(typeof(InterfaceHasOperation), 6);
				map.Add(typeof(MultipleAssociationRole), 7);
				map.Add(typeof(AssociationClassRelationship), 8);
				map.Add(typeof(Aggregation), 9);
				map.Add(typeof(Composition), 10);
				map.Add(typeof(ModelRootHasTypes), 11);
				map.Add(typeof(CommentReferencesSubjects), 12);
				map.Add(typeof(Implementation), 13);
				Language4DomainModel.createElementLinkMap = map;
			}
			int index;
			if ((Language4DomainModel.createElementLinkMap.TryGetValue(elementLinkType, out index) == false))
			{
				// Formatted from the UnrecognizedElementLinkType resource with the link type's
				// Name, so an unmapped or derived type ends here with ArgumentException.
				string error = string.Format(CultureInfo.CurrentCulture, Language4DomainModel.SingletonResourceManager.GetString("UnrecognizedElementLinkType"), elementLinkType.Name);
				throw new ArgumentException(error, "elementLinkType");
			}
			// Each case hands the partition, the role assignments that name the link's role
			// players and the property assignments to the link's constructor.
			switch (index)
			{
				case 0:
					return new UnidirectionalAssociation(partition, roleAssignments, propertyAssignments);
				case 1:
					return new ClassHasAttributes(partition, roleAssignments, propertyAssignments);
				case 2:
					return new ModelRootHasComments(partition, roleAssignments, propertyAssignments);
				case 3:
					return new ClassHasOperations(partition, roleAssignments, propertyAssignments);
				case 4:
					return new Generalization(partition, roleAssignments, propertyAssignments);
				case 5:
					return new BidirectionalAssociation(partition, roleAssignments, propertyAssignments);
				case 6:
					return new InterfaceHasOperation(partition, roleAssignments, propertyAssignments);
				case 7:
					return new MultipleAssociationRole(partition, roleAssignments, propertyAssignments);
				case 8:
					return new AssociationClassRelationship(partition, roleAssignments, propertyAssignments);
				case 9:
					return new Aggregation(partition, roleAssignments, propertyAssignments);
				case 10:
					return new Composition(partition, roleAssignments, propertyAssignments);
				case 11:
					return new ModelRootHasTypes(partition, roleAssignments, propertyAssignments);
				case 12:
					return new CommentReferencesSubjects(partition, roleAssignments, propertyAssignments);
				case 13:
					return new Implementation(partition, roleAssignments, propertyAssignments);
				// Reachable only if a map index lacked a case; indices 0–13 are all covered above.
				default:
					return null;
			}
		}
		#endregion

		#region ResourceManager property

		/// <summary>
		/// Returns the ResourceManager to use to retrieve culture-specific/globalizable resources.
		/// Subclasses can override this property to change its value.
		/// </summary>
		public override ResourceManager ResourceManager
		{
			// Keeps the debugger from stepping into this getter.
			[DebuggerStepThrough]
			get
			{
				// Every instance returns the one static manager instead of building its own.
				// Overriding this property in a subclass changes what is read through it, but not
				// SingletonResourceManager, which the factory error messages use directly.
				return Language4DomainModel.SingletonResourceManager;
			}
		}
		#endregion

		#region Utility methods

		/// <summary>
		/// Backing field for SingletonResourceManager; it is null until the first read.
		/// </summary>
		private static ResourceManager resourceManager;
		
		/// <summary>
		/// A convenience property that returns the statically constructed ResourceManager for the
		/// current domain. The name reflects the fact that there is one singleton ResourceManager 
		/// for any given domain.
		/// </summary>
		public static ResourceManager SingletonResourceManager
		{
			[DebuggerStepThrough]
			get
			{
				// Created on first access from ResourceBaseName and this class's own assembly,
				// then reused. Lookups for keys such as UnrecognizedElementType and
				// UnrecognizedElementLinkType all go through this one manager.
				if ((Language4DomainModel.resourceManager == null))
				{
					Language4DomainModel.resourceManager = new ResourceManager(Language4DomainModel.ResourceBaseName, typeof(Language4DomainModel).Assembly);
				}
				return Language4DomainModel.resourceManager;
			}
		}
		#endregion

		#region ClosureCache and ClosureDirection metadata members

		/// <summary>
		/// Returns the element visitor filter, if any, for the given ClosureType and set of root elements.
		/// </summary>
		/// <param name="type">The ClosureType</param>
		/// <param name="rootElements">the set of root elements</param>
		/// <returns>an IElementVisitorFilter</returns>
		public override DslModeling::IElementVisitorFilter GetClosureFilter(DslModeling::ClosureType type, ICollection<DslModeling::ModelElement> rootElements)
		{
			// Only copy and delete closures get the custom filters. Those filters are cached
			// statically and ignore rootElements, so the same filter object serves every call of
			// that closure type.
			switch (type)
			{
				case DslModeling::ClosureType.CopyClosure:
					return Language4DomainModel.CopyClosure;
				case DslModeling::ClosureType.DeleteClosure:
					return Language4DomainModel.DeleteClosure;
			}
			// Any other closure type falls back to the base DomainModel behaviour, which does
			// receive rootElements.
			return base.GetClosureFilter(type, rootElements);
		}
		
		/// <summary>
		/// Cache for the chained copy filter; it is built on the first request and reused
		/// afterwards.
		/// </summary>
		private static DslModeling::IElementVisitorFilter copyClosure;
		
		private static DslModeling::IElementVisitorFilter CopyClosure
		{
			get
			{
				if ((Language4DomainModel.copyClosure == null))
				{
					// Three filters go into the chain in this order: the Language4 copy closure,
					// the core modeling copy closure, then the design-surface copy closure. All
					// three are held in the one filter returned for every copy.
					DslModeling::ChainingElementVisitorFilter copyFilter = new DslModeling::ChainingElementVisitorFilter();
					copyFilter.AddFilter(new Language4CopyClosure());
					copyFilter.AddFilter(new DslModeling::CoreCopyClosure());
					copyFilter.AddFilter(new global::Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceCopyClosure());
					Language4DomainModel.copyClosure = copyFilter;
				}
				return Language4DomainModel.copyClosure;
			}
		}
		
		/// <summary>
		/// Despite its name, this field backs the DeleteClosure property only; it is null until the
		/// first delete closure is requested.
		/// </summary>
		private static DslModeling::IElementVisitorFilter removeClosure;
		
		private static DslModeling::IElementVisitorFilter DeleteClosure
		{
			get
			{
				if ((Language4DomainModel.removeClosure == null))
				{
					// Mirrors CopyClosure: the Language4 delete closure, then the core delete
					// closure, then the design-surface delete closure, chained into one filter
					// that is cached and reused.
					DslModeling::ChainingElementVisitorFilter deleteFilter = new DslModeling::ChainingElementVisitorFilter();
					deleteFilter.AddFilter(new Language4DeleteClosure());
					deleteFilter.AddFilter(new DslModeling::CoreDeleteClosure());
					deleteFilter.AddFilter(new global::Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceDeleteClosure());
					Language4DomainModel.removeClosure = deleteFilter;
				}
				return Language4DomainModel.removeClosure;
			}
		}
		#endregion

		#region Rule-related methods

		/// <summary>
		/// Enables all domain rules that are disabled by default.
		/// </summary>
		/// <param name="store">A store.</param>
		public static void EnableDiagramRules(DslModeling::Store store)
		{
			// A null store is rejected up front; otherwise reading store.RuleManager would fail
			// with a less specific NullReferenceException.
			if ((store == null))
			{
				throw new ArgumentNullException("store");
			}
			// Rules are enabled on this store's RuleManager only. The list must stay the same as
			// the one in DisableDiagramRules and as entries 42–49 of GetGeneratedDomainModelTypes.
			DslModeling::RuleManager ruleManager = store.RuleManager;
			ruleManager.EnableRule(typeof(global::Company.Language4.FixUpDiagram));
			ruleManager.EnableRule(typeof(global::Company.Language4.DecoratorPropertyChanged));
			ruleManager.EnableRule(typeof(global::Company.Language4.ConnectorRolePlayerChanged));
			ruleManager.EnableRule(typeof(global::Company.Language4.CompartmentItemAddRule));
			ruleManager.EnableRule(typeof(global::Company.Language4.CompartmentItemDeleteRule));
			ruleManager.EnableRule(typeof(global::Company.Language4.CompartmentItemRolePlayerChangeRule));
			ruleManager.EnableRule(typeof(global::Company.Language4.CompartmentItemRolePlayerPositionChangeRule));
			ruleManager.EnableRule(typeof(global::Company.Language4.CompartmentItemChangeRule));
		}
		
		/// <summary>
		/// Disables all domain rules that are disabled by default.
		/// </summary>
		/// <param name="store">A store.</param>
		public static void DisableDiagramRules(DslModeling::Store store)
		{
			// Same null check as EnableDiagramRules, for the same reason.
			if ((store == null))
			{
				throw new ArgumentNullException("store");
			}
			// Turns off, for this store's RuleManager, the same eight rule types in the same order
			// that EnableDiagramRules turns on.
			DslModeling::RuleManager ruleManager = store.RuleManager;
			ruleManager.DisableRule(typeof(global::Company.Language4.FixUpDiagram));
			ruleManager.DisableRule(typeof(global::Company.Language4.DecoratorPropertyChanged));
			ruleManager.DisableRule(typeof(global::Company.Language4.ConnectorRolePlayerChanged));
			ruleManager.DisableRule(typeof(global::Company.Language4.CompartmentItemAddRule));
			ruleManager.DisableRule(typeof(global::Company.Language4.CompartmentItemDeleteRule));
			ruleManager.DisableRule(typeof(global::Company.Language4.CompartmentItemRolePlayerChangeRule));
			ruleManager.DisableRule(typeof(global::Company.Language4.CompartmentItemRolePlayerPositionChangeRule));
			ruleManager.DisableRule(typeof(global::Company.Language4.CompartmentItemChangeRule));
		}
		#endregion
	}
	#endregion
}

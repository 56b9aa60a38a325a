/*
 * Defines two typed links for a Visual Studio Modeling SDK model. InterfaceHasOperation is an
 * embedding relationship from a ModelInterface to its InterfaceOperation elements.
 * MultipleAssociationRole is a reference relationship from a MultipleAssociation to ModelClass
 * elements, and it carries its own Multiplicity and RoleName values. Each link class exposes
 * static role Guids, and every accessor passes one of them to DomainRoleInfo or ModelElement to
 * find role players and links in the store. Property writes on MultipleAssociationRole go through
 * one shared handler object per property, which raises change notifications around the write to a
 * private field.
 */
using System;
using Microsoft.VisualStudio.Modeling;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Diagnostics;
namespace Company.Language4
{
	/// <summary>
	/// ElementLink InterfaceHasOperation.
	/// </summary>
	[CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("b728aaaf-7e6c-4066-b53c-3ba8b67dee51")]
	[Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding = true)]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.InterfaceHasOperation.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.InterfaceHasOperation.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	public partial class InterfaceHasOperation : ElementLink
	{
		#region Constructor, domain class Id
		/// <summary>
		/// InterfaceHasOperation domain class Id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0xb728aaaf, 0x7e6c, 0x4066, 0xb5, 0x3c, 0x3b, 0xa8, 0xb6, 0x7d, 0xee, 0x51);
		/// <summary>
		/// InterfaceHasOperation domain role 'Interface' Id.
		/// </summary>
		public static readonly Guid InterfaceDomainRoleId = new Guid(0xbeb02df2, 0x4bdb, 0x4486, 0xaf, 0xa8, 0xd3, 0xb1, 0x02, 0x38, 0xd4, 0x1f);
		/// <summary>
		/// InterfaceHasOperation domain role 'Operation' Id.
		/// </summary>
		public static readonly Guid OperationDomainRoleId = new Guid(0x7009fbb6, 0xcfcb, 0x43a0, 0x83, 0xb4, 0x52, 0x24, 0xa4, 0x94, 0x5b, 0x07);
		/// <summary>
		/// Constructor for InterfaceHasOperation. 
		/// </summary>
		public InterfaceHasOperation(global::Company.Language4.ModelInterface source, global::Company.Language4.InterfaceOperation target)
			: base((source == null) ? null : source.Partition, new RoleAssignment[] { new RoleAssignment(InterfaceDomainRoleId, source), new RoleAssignment(OperationDomainRoleId, target) }, null) { }
		/// <summary>
		/// Constructor for InterfaceHasOperation. 
		/// </summary>
		public InterfaceHasOperation(Store store, params RoleAssignment[] roleAssignments)
			: this((store == null) ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, null) { }
		/// <summary>
		/// Constructor for InterfaceHasOperation.
		/// </summary>
		public InterfaceHasOperation(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: this((store == null) ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, propertyAssignments) { }
		/// <summary>
		/// Constructor for InterfaceHasOperation. 
		/// </summary>
		public InterfaceHasOperation(Partition partition, params RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null) { }
		/// <summary>
		/// Constructor for InterfaceHasOperation.
		/// </summary>
		public InterfaceHasOperation(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments) { }
		#endregion

		#region Properties
		#region Interface

		/// <summary>
		/// Role 'Interface'.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("beb02df2-4bdb-4486-afa8-d3b10238d41f")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="Operations", PropertyDisplayNameKey="Company.Language4.InterfaceHasOperation/Interface.PropertyDisplayName", PropagatesCopy=PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.InterfaceHasOperation/Interface.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.InterfaceHasOperation/Interface.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		public virtual global::Company.Language4.ModelInterface Interface
		{
			// DebuggerStepThrough makes the debugger step over this accessor instead of stopping
			// in it.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the element playing the Interface role on this link. The explicit cast
				// throws if the store holds a player of another type, whereas the static
				// GetInterface uses 'as' and yields null instead.
				return (global::Company.Language4.ModelInterface)DomainRoleInfo.GetRolePlayer(this, InterfaceDomainRoleId);
			}
			// Rebinding is done through the store by role Id rather than through a field, so the
			// link and both role players stay consistent.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Moves this link's Interface end to the given element while the same operation
				// stays at the other end.
				DomainRoleInfo.SetRolePlayer(this, InterfaceDomainRoleId, value);
			}
		}

		/// <summary>
		/// Returns the 'Interface' element for the referenced <see cref="global::Company.Language4.InterfaceOperation"/>.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Company.Language4.ModelInterface GetInterface(global::Company.Language4.InterfaceOperation element)
		{
			// Starts from the operation's side, so it passes OperationDomainRoleId, the role the
			// argument plays, and gets back the element on the opposite role. It returns null when
			// no link exists or when the linked element is not a ModelInterface.
			return DomainRoleInfo.GetLinkedElement(element, OperationDomainRoleId) as global::Company.Language4.ModelInterface;
		}

		/// <summary>
		/// Attach another <see cref="global::Company.Language4.ModelInterface"/> instance as the 'Interface' for this element.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetInterface(global::Company.Language4.InterfaceOperation element, global::Company.Language4.ModelInterface newInterface)
		{
			// Because the Operation role allows at most one link, this sets the single interface
			// owning the operation, keyed on the role the operation plays.
			DomainRoleInfo.SetLinkedElement(element, OperationDomainRoleId, newInterface);
		}

		#endregion // Interface
		#region Operation

		/// <summary>
		/// Role 'Operation'.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("7009fbb6-cfcb-43a0-83b4-5224a4945b07")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="Interface", PropertyDisplayNameKey="Company.Language4.InterfaceHasOperation/Operation.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.InterfaceHasOperation/Operation.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.InterfaceHasOperation/Operation.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		public virtual global::Company.Language4.InterfaceOperation Operation
		{
			// Like the Interface accessor, this only reads and writes through the store by role
			// Id.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Casts the Operation role player. A player of another type throws here rather
				// than returning null.
				return (global::Company.Language4.InterfaceOperation)DomainRoleInfo.GetRolePlayer(this, OperationDomainRoleId);
			}
			// Setter counterpart of the getter above. The role is declared with PropagatesDelete,
			// so the element bound here goes with the link when the link is deleted.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Replaces the operation at the Target end of this existing link.
				DomainRoleInfo.SetRolePlayer(this, OperationDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the <see cref="LinkedElementCollection{InterfaceOperation}"/> for the role collection 'Operations'.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.InterfaceOperation> GetOperations(global::Company.Language4.ModelInterface element)
		{
			// Passes InterfaceDomainRoleId because the interface plays the Interface role. The
			// returned collection holds every operation across all of the interface's links, and
			// it is typed to InterfaceOperation.
			return ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.InterfaceOperation>, global::Company.Language4.InterfaceOperation>(element, InterfaceDomainRoleId);
		}

		#endregion // Operation
		#region Links

		/// <summary>
		/// Gets a read-only list of links of type <see cref="global::Company.Language4.InterfaceHasOperation"/> for which the specified <see cref="global::Company.Language4.ModelInterface"/> instance
		/// plays the role of 'Interface'.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.InterfaceHasOperation> GetLinksToOperations(global::Company.Language4.ModelInterface interfaceInstance)
		{
			// Returns the links themselves rather than the operations, so callers can reach each
			// link object. An interface with no operations gives an empty list.
			return DomainRoleInfo.GetElementLinks<global::Company.Language4.InterfaceHasOperation>(interfaceInstance, InterfaceDomainRoleId);
		}


		/// <summary>
		/// Gets the link of type <see cref="global::Company.Language4.InterfaceHasOperation"/> for which the specified <see cref="global::Company.Language4.InterfaceOperation"/> instance
		/// plays the role of 'Operation'.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Company.Language4.InterfaceHasOperation GetLinkToInterface(global::Company.Language4.InterfaceOperation operationInstance)
		{
			// Fetches links where the operation plays the Operation role. The ZeroOne multiplicity
			// on that role means the list should have zero or one entry.
			IList<global::Company.Language4.InterfaceHasOperation> elementLinks = DomainRoleInfo.GetElementLinks<global::Company.Language4.InterfaceHasOperation>(operationInstance, OperationDomainRoleId);
			// Debug.Assert only fires in debug builds. In a release build a second link is not
			// reported, and the first one is returned.
			Debug.Assert(elementLinks.Count <= 1, "Multiplicity of Operation not obeyed.");
			// An operation with no owning interface has no link, so the method returns null
			// instead of indexing an empty list.
			if (elementLinks.Count == 0)
				return null;
			else
				return elementLinks[0];
		}


		/// <summary>
		/// Gets a read-only list of <see cref="global::Company.Language4.InterfaceHasOperation"/> links between specified <see cref="global::Company.Language4.ModelInterface"/> and
		/// <see cref="global::Company.Language4.InterfaceOperation"/> instances.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.InterfaceHasOperation> GetLinks(global::Company.Language4.ModelInterface source, global::Company.Language4.InterfaceOperation target)
		{
			// Collects every match, unlike GetLink, which stops at the first one. The result is a
			// fresh list, so later model changes do not alter it.
			List<global::Company.Language4.InterfaceHasOperation> links = new List<global::Company.Language4.InterfaceHasOperation>();
			// Only the source's outgoing links are scanned, so the cost grows with the number of
			// operations on that interface, not with the store size.
			IList<global::Company.Language4.InterfaceHasOperation> sourceLinks = DomainRoleInfo.GetElementLinks<global::Company.Language4.InterfaceHasOperation>(source, InterfaceDomainRoleId);
			// Each link is checked against the target. For three links where only the second
			// points at the target, the result holds exactly that one link.
			foreach (global::Company.Language4.InterfaceHasOperation sourceLink in sourceLinks)
			{
				// Calls Equals on target, so a null target throws once the source has at least one
				// link. With no links, the loop never runs and an empty list comes back.
				if (target.Equals(sourceLink.Operation))
				{
					// Order follows the order in which the store returned the source's links.
					links.Add(sourceLink);
				}
			}
			// Wraps the list so callers cannot add to or remove from it. An empty match set gives
			// an empty, non-null collection.
			return links.AsReadOnly();
		}

		/// <summary>
		/// Gets the <see cref="global::Company.Language4.InterfaceHasOperation"/> for which the specified <see cref="global::Company.Language4.ModelInterface"/> and
		/// <see cref="global::Company.Language4.InterfaceOperation"/> instances play the role of 'Interface' and 'Operation'.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Company.Language4.InterfaceHasOperation GetLink(global::Company.Language4.ModelInterface source, global::Company.Language4.InterfaceOperation target)
		{
			// Same scan as GetLinks, but it returns on the first hit, so it does no extra work
			// once a match is found.
			IList<global::Company.Language4.InterfaceHasOperation> sourceLinks = DomainRoleInfo.GetElementLinks<global::Company.Language4.InterfaceHasOperation>(source, InterfaceDomainRoleId);
			// Links are checked in store order. With links A, B and C where B and C both reach the
			// target, B is returned and C is never examined.
			foreach (global::Company.Language4.InterfaceHasOperation sourceLink in sourceLinks)
			{
				// A null target throws here as soon as one link exists.
				if (target.Equals(sourceLink.Operation))
				{
					// Returning early means that any later duplicate links to the same operation
					// are ignored.
					return sourceLink;
				}
			}
			// Returns null when the source has no link to the target, including when it has no
			// links at all.
			return null;
		}
		#endregion // Links
		#endregion // Properties


	}

	/// <summary>
	/// ElementLink MultipleAssociationRole.
	/// </summary>
	[CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("6210d243-3014-4492-bb93-42133dc6591f")]
	[Microsoft.VisualStudio.Modeling.DomainRelationship]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.MultipleAssociationRole.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.MultipleAssociationRole.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	public partial class MultipleAssociationRole : ElementLink
	{
		#region Constructor, domain class Id

		/// <summary>
		/// MultipleAssociationRole domain class Id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x6210d243, 0x3014, 0x4492, 0xbb, 0x93, 0x42, 0x13, 0x3d, 0xc6, 0x59, 0x1f);
		/// <summary>
		/// MultipleAssociationRole domain role 'MultipleAssociation' Id.
		/// </summary>
		public static readonly Guid MultipleAssociationDomainRoleId = new Guid(0xe054cf9a, 0xac46, 0x4d54, 0x9c, 0x5b, 0x54, 0x75, 0xcd, 0x2a, 0xe5, 0xaf);
		/// <summary>
		/// MultipleAssociationRole domain role 'Type' Id.
		/// </summary>
		public static readonly Guid TypeDomainRoleId = new Guid(0x0d99b042, 0xfeb5, 0x4ed9, 0xaf, 0x05, 0x67, 0x40, 0xa5, 0xe8, 0x32, 0x65);
		/// <summary>
		/// MultipleAssociationRole domain property 'Multiplicity' Id.
		/// </summary>
		public static readonly Guid MultiplicityDomainPropertyId = new Guid(0x18311df8, 0xb7f2, 0x4534, 0x99, 0xd4, 0x05, 0xa5, 0xe9, 0x22, 0x29, 0xc0);
		/// <summary>
		/// MultipleAssociationRole domain property 'RoleName' Id.
		/// </summary>
		public static readonly Guid RoleNameDomainPropertyId = new Guid(0x9e44c614, 0x8921, 0x4a1b, 0x96, 0x68, 0xd4, 0x21, 0x53, 0xb0, 0xa2, 0x25);

		/// <summary>
		/// Constructor for MultipleAssociationRole. 
		/// </summary>
		public MultipleAssociationRole(global::Company.Language4.MultipleAssociation source, global::Company.Language4.ModelClass target)
			: base((source == null) ? null : source.Partition, new RoleAssignment[] { new RoleAssignment(MultipleAssociationDomainRoleId, source), new RoleAssignment(TypeDomainRoleId, target) }, null) { }
		/// <summary>
		/// Constructor for MultipleAssociationRole. 
		/// </summary>
		public MultipleAssociationRole(Store store, params RoleAssignment[] roleAssignments)
			: this((store == null) ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, null) { }
		/// <summary>
		/// Constructor for MultipleAssociationRole.
		/// </summary>
		public MultipleAssociationRole(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: this((store == null) ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, propertyAssignments) { }
		/// <summary>
		/// Constructor for MultipleAssociationRole. 
		/// </summary>
		public MultipleAssociationRole(Partition partition, params RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null) { }
		/// <summary>
		/// Constructor for MultipleAssociationRole.
		/// </summary>
		public MultipleAssociationRole(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments) { }
		#endregion // Constructor


		#region Properties

		#region MultipleAssociation

		/// <summary>
		/// Role 'MultipleAssociation'.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("e054cf9a-ac46-4d54-9c5b-5475cd2ae5af")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="Types", PropertyDisplayNameKey="Company.Language4.MultipleAssociationRole/MultipleAssociation.PropertyDisplayName", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.MultipleAssociationRole/MultipleAssociation.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.MultipleAssociationRole/MultipleAssociation.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		public virtual global::Company.Language4.MultipleAssociation MultipleAssociation
		{
			// The debugger skips over this role accessor.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the MultipleAssociation at the Source end. A player of another type makes
				// the cast throw.
				return (global::Company.Language4.MultipleAssociation)DomainRoleInfo.GetRolePlayer(this, MultipleAssociationDomainRoleId);
			}
			// Writes go through the store so that the relationship stays registered under the role
			// Id.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Re-points this link's Source end. The ModelClass at the Type end is unchanged.
				DomainRoleInfo.SetRolePlayer(this, MultipleAssociationDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the <see cref="LinkedElementCollection{MultipleAssociation}"/> for the role collection 'MultipleAssociations'.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.MultipleAssociation> GetMultipleAssociations(global::Company.Language4.ModelClass element)
		{
			// The ModelClass plays the Type role, so TypeDomainRoleId is passed. The collection
			// lists every MultipleAssociation that refers to this class, and a class may appear in
			// many of them because both roles are ZeroMany.
			return ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.MultipleAssociation>, global::Company.Language4.MultipleAssociation>(element, TypeDomainRoleId);
		}

		#endregion // MultipleAssociation
		#region Type

		/// <summary>
		/// Role 'Type'.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("0d99b042-feb5-4ed9-af05-6740a5e83265")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="MultipleAssociations", PropertyDisplayNameKey="Company.Language4.MultipleAssociationRole/Type.PropertyDisplayName", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.MultipleAssociationRole/Type.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.MultipleAssociationRole/Type.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		public virtual global::Company.Language4.ModelClass Type
		{
			// Like the other role accessors, it is skipped by the debugger.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Casts the Type role player to ModelClass. This cast throws on a mismatch instead
				// of returning null.
				return (global::Company.Language4.ModelClass)DomainRoleInfo.GetRolePlayer(this, TypeDomainRoleId);
			}
			// The setter changes only which class this link refers to.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Retargets the Type end. Neither role propagates delete, so replacing or removing
				// a class here deletes nothing else.
				DomainRoleInfo.SetRolePlayer(this, TypeDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the <see cref="LinkedElementCollection{ModelClass}"/> for the role collection 'Types'.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass> GetTypes(global::Company.Language4.MultipleAssociation element)
		{
			// Keyed on MultipleAssociationDomainRoleId because the association plays that role. It
			// yields the ModelClass elements across all of its links.
			return ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass>, global::Company.Language4.ModelClass>(element, MultipleAssociationDomainRoleId);
		}

		#endregion // Type
		#region Multiplicity
		/// <summary>
		/// Backing field for Multiplicity. Its starting value, ZeroMany, matches the DefaultValue
		/// attribute on the property below, so a fresh link reports the default.
		/// </summary>
		private Multiplicity multiplicityPropertyStorage = Multiplicity.ZeroMany;

		/// <summary>
		/// Stateless handler that the store-side property machinery uses to read and write
		/// Multiplicity. The element is always passed in rather than held.
		/// </summary>
		internal sealed class MultiplicityPropertyHandler : DomainPropertyValueHandler<MultipleAssociationRole, Multiplicity>
		{
			/// <summary>
			/// The private constructor leaves Instance as the only handler object, shared by every
			/// MultipleAssociationRole.
			/// </summary>
			private MultiplicityPropertyHandler() { }
			/// <summary>
			/// Created once with the class and used by the Multiplicity setter.
			/// </summary>
			public static readonly MultiplicityPropertyHandler Instance = new MultiplicityPropertyHandler();

			/// <summary>
			/// MultiplicityDomainPropertyId
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				// Ties this handler to the Multiplicity property by its Guid.
				[DebuggerStepThrough]
				get { return MultiplicityDomainPropertyId; }
			}

			/// <summary>
			/// Reads the field directly, with no notification, since nothing changes.
			/// </summary>
			public sealed override Multiplicity GetValue(MultipleAssociationRole element)
			{
				// Rejects a null element before the field is touched.
				if (element == null) throw new ArgumentNullException("element");
				// Returns the stored value. A link that has never been set returns ZeroMany.
				return element.multiplicityPropertyStorage;
			}

			/// <summary>
			/// Writes go through here so that a change is bracketed by notifications and the store
			/// can observe it.
			/// </summary>
			public sealed override void SetValue(MultipleAssociationRole element, Multiplicity newValue)
			{
				// Guard against null, checked before the old value is read.
				if (element == null) throw new ArgumentNullException("element");
				// The current value is read so the write can be skipped when nothing changes.
				Multiplicity oldValue = GetValue(element);
				// Equal values are skipped entirely. Setting ZeroMany on a link already at
				// ZeroMany raises no ValueChanging or ValueChanged.
				if (newValue != oldValue)
				{
					// Runs while the field still holds the old value, so listeners here see the
					// state before the change.
					ValueChanging(element, oldValue, newValue);
					// The field is written only between the two notifications. Writing it anywhere
					// else would bypass both of them.
					element.multiplicityPropertyStorage = newValue;
					// Runs after the field holds the new value, passing both values.
					ValueChanged(element, oldValue, newValue);
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of the 'Multiplicity' domain property.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("18311df8-b7f2-4534-99d4-05a5e92229c0")]
		[global::System.ComponentModel.DefaultValue(Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.MultipleAssociationRole/Multiplicity.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.MultipleAssociationRole/Multiplicity.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		public Multiplicity Multiplicity
		{
			// The debugger skips over this property.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The getter reads the field directly, because only writes need to go through the
				// handler.
				return this.multiplicityPropertyStorage;
			}
			// The setter is routed through the handler rather than assigning the field itself.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Delegates to the shared handler so the unchanged-value check and both
				// notifications apply to ordinary property sets.
				MultiplicityPropertyHandler.Instance.SetValue(this, value);
			}
		}

		#endregion // Multiplicity
		#region RoleName
		/// <summary>
		/// Backing field for RoleName. It starts as an empty string, matching DefaultValue("")
		/// below, so a new link's value is not null.
		/// </summary>
		private string roleNamePropertyStorage = string.Empty;

		/// <summary>
		/// Same pattern as the Multiplicity handler, applied to the string-typed RoleName.
		/// </summary>
		internal sealed class RoleNamePropertyHandler : DomainPropertyValueHandler<MultipleAssociationRole, string>
		{
			/// <summary>
			/// The private constructor keeps Instance as the only handler.
			/// </summary>
			private RoleNamePropertyHandler() { }
			/// <summary>
			/// Shared by all MultipleAssociationRole instances. The element is passed in on each
			/// call.
			/// </summary>
			public static readonly RoleNamePropertyHandler Instance = new RoleNamePropertyHandler();

			/// <summary>
			/// RoleNameDomainPropertyId
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				// Binds this handler to RoleNameDomainPropertyId.
				[DebuggerStepThrough]
				get { return RoleNameDomainPropertyId; }
			}

			/// <summary>
			/// Read-only access, with no notification.
			/// </summary>
			public sealed override string GetValue(MultipleAssociationRole element)
			{
				// A null element throws before any access.
				if (element == null) throw new ArgumentNullException("element");
				// Returns the stored string, an empty string until it is first set.
				return element.roleNamePropertyStorage;
			}

			/// <summary>
			/// Routes RoleName writes so they raise change notifications.
			/// </summary>
			public sealed override void SetValue(MultipleAssociationRole element, string newValue)
			{
				// Checked before the old value is read.
				if (element == null) throw new ArgumentNullException("element");
				// The previous name is captured for the comparison and for both notifications.
				string oldValue = GetValue(element);
				// String != compares contents, so assigning an equal but distinct string instance
				// raises nothing. Going from "" to null does count as a change.
				if (newValue != oldValue)
				{
					// Listeners run here before the field changes.
					ValueChanging(element, oldValue, newValue);
					// The new name is stored only after ValueChanging has returned.
					element.roleNamePropertyStorage = newValue;
					// Listeners run here after the new name is in place.
					ValueChanged(element, oldValue, newValue);
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of the 'RoleName' domain property.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("9e44c614-8921-4a1b-9668-d42153b0a225")]
		[global::System.ComponentModel.DefaultValue("")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.MultipleAssociationRole/RoleName.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.MultipleAssociationRole/RoleName.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		public string RoleName
		{
			// The debugger skips over this accessor.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns the backing field without going through the handler.
				return this.roleNamePropertyStorage;
			}
			// All writes go through the handler below.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Uses the singleton handler so that same-value assignments are ignored and real
				// changes are announced.
				RoleNamePropertyHandler.Instance.SetValue(this, value);
			}
		}

		#endregion // RoleName

		#region Links

		/// <summary>
		/// Gets a read-only list of links of type <see cref="global::Company.Language4.MultipleAssociationRole"/> for which the specified <see cref="global::Company.Language4.MultipleAssociation"/> instance
		/// plays the role of 'MultipleAssociation'.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.MultipleAssociationRole> GetLinksToTypes(global::Company.Language4.MultipleAssociation multipleAssociationInstance)
		{
			// Lists the association's outgoing links, so callers can read each link's Multiplicity
			// and RoleName. With no links, the list is empty.
			return DomainRoleInfo.GetElementLinks<global::Company.Language4.MultipleAssociationRole>(multipleAssociationInstance, MultipleAssociationDomainRoleId);
		}


		/// <summary>
		/// Gets a read-only list of links of type <see cref="global::Company.Language4.MultipleAssociationRole"/> for which the specified <see cref="global::Company.Language4.ModelClass"/> instance
		/// plays the role of 'Type'.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.MultipleAssociationRole> GetLinksToMultipleAssociations(global::Company.Language4.ModelClass typeInstance)
		{
			// Starts from a ModelClass and lists every link that targets it. Because Type is
			// ZeroMany, the result may hold several links from different associations.
			return DomainRoleInfo.GetElementLinks<global::Company.Language4.MultipleAssociationRole>(typeInstance, TypeDomainRoleId);
		}


		/// <summary>
		/// Gets a read-only list of <see cref="global::Company.Language4.MultipleAssociationRole"/> links between specified <see cref="global::Company.Language4.MultipleAssociation"/> and
		/// <see cref="global::Company.Language4.ModelClass"/> instances.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.MultipleAssociationRole> GetLinks(global::Company.Language4.MultipleAssociation source, global::Company.Language4.ModelClass target)
		{
			// A new list receives the matches, so the returned collection is a snapshot.
			List<global::Company.Language4.MultipleAssociationRole> links = new List<global::Company.Language4.MultipleAssociationRole>();
			// Only links leaving the source are fetched, and the target is matched against them.
			IList<global::Company.Language4.MultipleAssociationRole> sourceLinks = DomainRoleInfo.GetElementLinks<global::Company.Language4.MultipleAssociationRole>(source, MultipleAssociationDomainRoleId);
			// Both roles are ZeroMany, so a source may link the same class more than once. Each
			// such link is kept.
			foreach (global::Company.Language4.MultipleAssociationRole sourceLink in sourceLinks)
			{
				// Matches on the Type role player. A null target throws if the source has any
				// link.
				if (target.Equals(sourceLink.Type))
				{
					// Each matching link is added in store order. For example, two links from one
					// association to the same class, with different RoleName values, both end up
					// here.
					links.Add(sourceLink);
				}
			}
			// Returned as a read-only wrapper, which is empty rather than null when nothing
			// matches.
			return links.AsReadOnly();
		}

		/// <summary>
		/// Gets the <see cref="global::Company.Language4.MultipleAssociationRole"/> for which the specified <see cref="global::Company.Language4.MultipleAssociation"/> and
		/// <see cref="global::Company.Language4.ModelClass"/> instances play the role of 'MultipleAssociation' and 'Type'.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Company.Language4.MultipleAssociationRole GetLink(global::Company.Language4.MultipleAssociation source, global::Company.Language4.ModelClass target)
		{
			// Same source-side scan as GetLinks, but it stops at the first match.
			IList<global::Company.Language4.MultipleAssociationRole> sourceLinks = DomainRoleInfo.GetElementLinks<global::Company.Language4.MultipleAssociationRole>(source, MultipleAssociationDomainRoleId);
			// Links are walked in store order, which decides which duplicate is returned.
			foreach (global::Company.Language4.MultipleAssociationRole sourceLink in sourceLinks)
			{
				// A null target throws once the source has a link.
				if (target.Equals(sourceLink.Type))
				{
					// The first matching link wins. When one association links a class twice, the
					// second link cannot be reached through this method, though GetLinks still
					// returns it.
					return sourceLink;
				}
			}
			// Returns null when the association does not refer to this class.
			return null;
		}
		#endregion // Links

		#endregion // Properties
	}
}

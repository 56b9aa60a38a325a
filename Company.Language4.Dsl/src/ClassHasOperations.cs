using System;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
namespace Company.Language4
{
	// MetaRelationship ClassHasOperations.
	/// <summary>
	/// ClassHasOperations embedding relationship.
	/// </summary>
	[DomainObjectId("56b1461c-c8cb-4917-8035-ebb016eaf824")]
	[DomainRelationship(IsEmbedding=true)]
	[DescriptionResource("Company.Language4.ClassHasOperations.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("Company.Language4.ClassHasOperations.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
	[CLSCompliant(true)]
	public class ClassHasOperations : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain class Id

		/// <summary>
		/// ClassHasOperations domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x56b1461c, 0xc8cb, 0x4917, 0x80, 0x35, 0xeb, 0xb0, 0x16, 0xea, 0xf8, 0x24);
		/// <summary>
		/// ClassHasOperations domain role ModelClass id.
		/// </summary>
		public static readonly global::System.Guid ModelClassDomainRoleId = new global::System.Guid(0x5502a2bf, 0xc788, 0x4c5f, 0x93, 0x63, 0x66, 0x22, 0x79, 0xf0, 0x39, 0x83);
		/// <summary>
		/// ClassHasOperations domain role Operation id.
		/// </summary>
		public static readonly global::System.Guid OperationDomainRoleId = new global::System.Guid(0x8ccf553e, 0x5362, 0x4fe5, 0x8b, 0xfd, 0x8f, 0x73, 0x84, 0xaf, 0xcf, 0x5c);
		/// <summary>
		/// Relationship between ModelClass (ModelClass) and ClassOperation (Operation).
		/// One ClassOperation instance plays the role of Operation.
		/// One ModelClass instance plays the role of ModelClass.
		/// </summary>
		/// <param name="source">ModelClass instance to fill the ModelClass role.</param>
		/// <param name="target">ClassOperation instance to fill the Operation role.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage","CA2214:DoNotCallOverridableMethodsInConstructors")]
		public ClassHasOperations(global::Company.Language4.ModelClass source, global::Company.Language4.ClassOperation target)
			: base(
				  source != null ? source.Partition : null,
				  new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] {
					  new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.Language4.ClassHasOperations.ModelClassDomainRoleId, source),
					  new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.Language4.ClassHasOperations.OperationDomainRoleId, target) },
				  null
			)
		{
		}
		/// <summary>
		/// ClassHasOperations relationship constructor.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage","CA2214:DoNotCallOverridableMethodsInConstructors")]
		public ClassHasOperations(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), roleAssignments, null)
		{
		}
		/// <summary>
		/// ClassHasOperations relationship constructor.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="propertyAssignments">A list of relationship properties assignments for the new link.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage","CA2214:DoNotCallOverridableMethodsInConstructors")]
		public ClassHasOperations(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// ClassHasOperations relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage","CA2214:DoNotCallOverridableMethodsInConstructors")]
		public ClassHasOperations(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}
		/// <summary>
		/// ClassHasOperations relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="propertyAssignments">A list of relationship properties assignments for the new link.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage","CA2214:DoNotCallOverridableMethodsInConstructors")]
		public ClassHasOperations(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion //Constructor, domain class Id
		#region Accessor methods for ModelClass

		/// <summary>
		/// Source end of the embedding. A ModelClass owns any number of operations (ZeroMany).
		/// Copying a ModelClass copies the link and the operation at the other end with it.
		/// </summary>
		[DisplayNameResource("Company.Language4.ClassHasOperations/ModelClass.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Company.Language4.ClassHasOperations/ModelClass.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		/// <summary>
		/// ClassHasOperations domain role ModelClass.
		/// </summary>
		[DomainObjectId("5502a2bf-c788-4c5f-9363-662279f03983")]
		[DomainRole(DomainRoleOrder.Source, PropertyName="Operations", PropagatesCopy=PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany, PropertyDisplayNameKey="Company.Language4.ClassHasOperations/ModelClass.PropertyDisplayName")]
		public virtual global::Company.Language4.ModelClass ModelClass
		{
			[DebuggerStepThrough]
			get
			{
				// Direct cast. ModelClassDomainRoleId must stay equal to the DomainObjectId string
				// on this property.
				return (global::Company.Language4.ModelClass)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Company.Language4.ClassHasOperations.ModelClassDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Assigning moves this link, and so the embedded operation, to another ModelClass.
				// The operation itself is kept.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Company.Language4.ClassHasOperations.ModelClassDomainRoleId, value);
			}
		}
		#endregion //Accessor methods for ModelClass
		#region Accessor methods for Operation

		/// <summary>
		/// Target end. ZeroOne means an operation is embedded in at most one ModelClass.
		/// PropagatesDelete removes the operation together with its embedding link, so deleting a
		/// ModelClass takes its operations with it. Copying an operation does not copy its owner.
		/// </summary>
		[DisplayNameResource("Company.Language4.ClassHasOperations/Operation.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Company.Language4.ClassHasOperations/Operation.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		/// <summary>
		/// ClassHasOperations domain role Operation.
		/// </summary>
		[DomainObjectId("8ccf553e-5362-4fe5-8bfd-8f7384afcf5c")]
		[DomainRole(DomainRoleOrder.Target, PropertyName="ModelClass", PropagatesDelete=true, PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne, PropertyDisplayNameKey="Company.Language4.ClassHasOperations/Operation.PropertyDisplayName")]
		public virtual global::Company.Language4.ClassOperation Operation
		{
			[DebuggerStepThrough]
			get
			{
				// Direct cast. OperationDomainRoleId must stay equal to the DomainObjectId string
				// on this property.
				return (global::Company.Language4.ClassOperation)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Company.Language4.ClassHasOperations.OperationDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Assigning swaps the child held by this link. The ZeroOne rule still has to hold
				// for the new operation.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Company.Language4.ClassHasOperations.OperationDomainRoleId, value);
			}
		}
		#endregion //Accessor methods for Operation
		#region Static helper methods for source role

		/// <summary>
		/// Finds ClassHasOperations relationships pointing to this instance of ModelClass.
		/// </summary>
		/// <param name="modelClassInstance">The source element of a ClassHasOperations relationship.</param>
		/// <returns>The collection of relationships very likely of type ClassHasOperations which point to this element.</returns>
		[DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.ClassHasOperations> GetLinksToOperations(global::Company.Language4.ModelClass modelClassInstance)
		{
			// Returns one link per owned operation. A class without operations gives an empty
			// collection.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.ClassHasOperations>(modelClassInstance, global::Company.Language4.ClassHasOperations.ModelClassDomainRoleId);
		}
		#endregion //Static helper methods for source role

		#region Static helper methods for finding relationships

		/// <summary>
		/// Finds ClassHasOperations relationships from source to target.
		/// </summary>
		/// <param name="source">Source of a ClassHasOperations relationship.</param>
		/// <param name="target">Target of a ClassHasOperations relationship.</param>
		/// <returns>The collection of relationships which point from source to target.</returns>
		[DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.ClassHasOperations> GetLinks(global::Company.Language4.ModelClass source, global::Company.Language4.ClassOperation target)
		{
			// Each operation has at most one embedding link, so the result holds zero or one link.
			global::System.Collections.Generic.List<global::Company.Language4.ClassHasOperations> links = new global::System.Collections.Generic.List<global::Company.Language4.ClassHasOperations>();
			global::System.Collections.Generic.IList<global::Company.Language4.ClassHasOperations> sourceLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.ClassHasOperations>(source, global::Company.Language4.ClassHasOperations.ModelClassDomainRoleId);
			foreach (global::Company.Language4.ClassHasOperations link in sourceLinks)
			{
				// target is dereferenced here, so a null target throws NullReferenceException once
				// source owns any operation.
				if (target.Equals(link.Operation))
				{
					links.Add(link);
				}
			}
			// The list is local and never changed afterwards, so the result does not follow later
			// changes.
			return links.AsReadOnly();
		}
		#endregion //Static helper methods for finding relationships
	}
}

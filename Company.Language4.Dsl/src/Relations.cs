using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
namespace Company.Language4
{
	// MetaRelationship UnidirectionalAssociation.
	/// <summary>
	/// UnidirectionalAssociation domain relationship.
	/// </summary>
	[DomainObjectId("d87490a0-34b7-4342-9a2d-6077b9acefaa")]
	[CLSCompliant(true)]
    [DomainRelationship(AllowsDuplicates=true)]
	[DisplayNameResource("Company.Language4.UnidirectionalAssociation.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[DescriptionResource("Company.Language4.UnidirectionalAssociation.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
	public class UnidirectionalAssociation : global::Company.Language4.Association
	{
		#region Constructor, domain class Id

		/// <summary>
		/// UnidirectionalAssociation domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xd87490a0, 0x34b7, 0x4342, 0x9a, 0x2d, 0x60, 0x77, 0xb9, 0xac, 0xef, 0xaa);
		/// <summary>
		/// UnidirectionalAssociation domain role UnidirectionalSource id.
		/// </summary>
		public static readonly global::System.Guid UnidirectionalSourceDomainRoleId = new global::System.Guid(0x4b398d77, 0x5ce1, 0x4140, 0xaa, 0x5f, 0x16, 0x66, 0x0e, 0x81, 0x88, 0x33);
		/// <summary>
		/// UnidirectionalAssociation domain role UnidirectionalTarget id.
		/// </summary>
		public static readonly global::System.Guid UnidirectionalTargetDomainRoleId = new global::System.Guid(0x2705de8e, 0x1ff0, 0x4b09, 0x87, 0xa0, 0x69, 0xb0, 0x1f, 0xcd, 0x99, 0x38);
		/// <summary>
		/// Relationship between ModelClass (UnidirectionalSource) and ModelClass (UnidirectionalTarget).
		/// One ModelClass instance plays the role of UnidirectionalSource.
		/// One ModelClass instance plays the role of UnidirectionalTarget.
		/// </summary>
		/// <param name="source">ModelClass instance to fill the UnidirectionalSource role.</param>
		/// <param name="target">ModelClass instance to fill the UnidirectionalTarget role.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage","CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UnidirectionalAssociation(global::Company.Language4.ModelClass source, global::Company.Language4.ModelClass target)
			: base(source != null ? source.Partition : null,
				new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] {
					new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.Language4.UnidirectionalAssociation.UnidirectionalSourceDomainRoleId, source),
					new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.Language4.UnidirectionalAssociation.UnidirectionalTargetDomainRoleId, target) },
				null)
		{
		}
		/// <summary>
		/// UnidirectionalAssociation relationship constructor.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage","CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UnidirectionalAssociation(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), roleAssignments, null)
		{
		}
		/// <summary>
		/// UnidirectionalAssociation relationship constructor.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="propertyAssignments">A list of relationship properties assignments for the new link.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage","CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UnidirectionalAssociation(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// UnidirectionalAssociation relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage","CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UnidirectionalAssociation(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}
		/// <summary>
		/// UnidirectionalAssociation relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="propertyAssignments">A list of relationship properties assignments for the new link.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage","CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UnidirectionalAssociation(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion //Constructor, domain class Id
		#region Accessor methods for UnidirectionalSource

		/// <summary>
		/// The UnidirectionalSource role sits on the source end. Its PropertyName,
		/// UnidirectionalTargets, names the collection a source ModelClass sees, so the property is
		/// named after the opposite role. ZeroMany lets one source link to any number of targets.
		/// DoNotPropagateCopy means copying a ModelClass does not carry its outgoing associations
		/// along.
		/// </summary>
		[DisplayNameResource("Company.Language4.UnidirectionalAssociation/UnidirectionalSource.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Company.Language4.UnidirectionalAssociation/UnidirectionalSource.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		/// <summary>
		/// UnidirectionalAssociation domain role UnidirectionalSource.
		/// </summary>
		[DomainObjectId("4b398d77-5ce1-4140-aa5f-16660e818833")]
		[DomainRole(DomainRoleOrder.Source, PropertyName="UnidirectionalTargets", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany, PropertyDisplayNameKey="Company.Language4.UnidirectionalAssociation/UnidirectionalSource.PropertyDisplayName")]
		public virtual global::Company.Language4.ModelClass UnidirectionalSource
		{
			[DebuggerStepThrough]
			get
			{
				// The role player is declared as ModelClass, so a direct cast is used rather than
				// "as". A player of another type would throw here instead of yielding null.
				return (global::Company.Language4.ModelClass)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Company.Language4.UnidirectionalAssociation.UnidirectionalSourceDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Changing the role player re-points this existing link. No new link is created,
				// and the old player simply loses this link.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Company.Language4.UnidirectionalAssociation.UnidirectionalSourceDomainRoleId, value);
			}
		}
		/// <summary>
		/// Gets the collection of UnidirectionalSources that point to the specified element via the UnidirectionalTarget role.
		/// </summary>
		/// <param name="element">The target of a UnidirectionalAssociation relationship.</param>
		/// <returns>The collection of all UnidirectionalAssociation sources of the specified element.</returns>
		[DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass> GetUnidirectionalSources(global::Company.Language4.ModelClass element)
		{
			// The query passes UnidirectionalTargetDomainRoleId because it names the role that
			// element plays. The collection holds the players at the opposite (source) end. With
			// duplicates allowed, a source linked twice to the element can appear twice.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass>, global::Company.Language4.ModelClass>(element, global::Company.Language4.UnidirectionalAssociation.UnidirectionalTargetDomainRoleId);
		}
		#endregion //Accessor methods for UnidirectionalSource
		#region Accessor methods for Source role
		/// <summary>
		/// Gets and sets the source for UnidirectionalAssociation.
		/// </summary>
		public override global::Company.Language4.ModelClass Source
		{
			[DebuggerStepThrough]
			get
			{
				// This maps the Source inherited from Association onto the UnidirectionalSource
				// role. Code that works through the base type then reads and writes the same role
				// player.
				return this.UnidirectionalSource;
			}
			[DebuggerStepThrough]
			set
			{
				// Setting Source re-points the link through the role setter. It keeps the base
				// property and the role in step.
				this.UnidirectionalSource = value;
			}
		}
		#endregion //Accessor methods for Source role
		#region Accessor methods for UnidirectionalTarget

		/// <summary>
		/// The UnidirectionalTarget role sits on the target end. Its PropertyName,
		/// UnidirectionalSources, names the collection a target ModelClass sees. ZeroMany on both
		/// ends plus AllowsDuplicates on the relationship means the same source–target pair may be
		/// joined by several links.
		/// </summary>
		[DisplayNameResource("Company.Language4.UnidirectionalAssociation/UnidirectionalTarget.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Company.Language4.UnidirectionalAssociation/UnidirectionalTarget.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		/// <summary>
		/// UnidirectionalAssociation domain role UnidirectionalTarget.
		/// </summary>
		[DomainObjectId("2705de8e-1ff0-4b09-87a0-69b01fcd9938")]
		[DomainRole(DomainRoleOrder.Target, PropertyName="UnidirectionalSources", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany, PropertyDisplayNameKey="Company.Language4.UnidirectionalAssociation/UnidirectionalTarget.PropertyDisplayName")]
		public virtual global::Company.Language4.ModelClass UnidirectionalTarget
		{
			[DebuggerStepThrough]
			get
			{
				// A direct cast, as in the source getter. A role player that is not a ModelClass
				// throws.
				return (global::Company.Language4.ModelClass)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Company.Language4.UnidirectionalAssociation.UnidirectionalTargetDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Company.Language4.UnidirectionalAssociation.UnidirectionalTargetDomainRoleId, value);
			}
		}
		/// <summary>
		/// Gets the collection of UnidirectionalTargets that the specified element points to via the UnidirectionalSource role.
		/// </summary>
		/// <param name="element">The source of a UnidirectionalAssociation relationship.</param>
		/// <returns>The collection of all UnidirectionalAssociation targets of the specified element.</returns>
		[DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass> GetUnidirectionalTargets(global::Company.Language4.ModelClass element)
		{
			// The element plays the source role here, so UnidirectionalSourceDomainRoleId is
			// passed. The collection yields the ModelClass instances at the target end.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass>, global::Company.Language4.ModelClass>(element, global::Company.Language4.UnidirectionalAssociation.UnidirectionalSourceDomainRoleId);
		}
		#endregion //Accessor methods for UnidirectionalTarget
		#region Accessor methods for Target role
		/// <summary>
		/// Target property accessor.
		/// </summary>
		public override global::Company.Language4.ModelClass Target
		{
			[DebuggerStepThrough]
			get
			{
				// This maps the Target inherited from Association onto the UnidirectionalTarget
				// role, just as Source is mapped above.
				return this.UnidirectionalTarget;
			}
			[DebuggerStepThrough]
			set
			{
				this.UnidirectionalTarget = value;
			}
		}
		#endregion //Accessor methods for Target role
		#region Static helper methods for source role

		/// <summary>
		/// Finds UnidirectionalAssociation relationships in which this instance plays the UnidirectionalSource role.
		/// </summary>
		/// <param name="unidirectionalSourceInstance">The source element of a UnidirectionalAssociation relationship.</param>
		/// <returns>The collection of relationships very likely of type UnidirectionalAssociation which start at this element.</returns>
		[DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.UnidirectionalAssociation> GetLinksToUnidirectionalTargets(global::Company.Language4.ModelClass unidirectionalSourceInstance)
		{
			// Only links in which the instance plays the source role are returned. Links where the
			// same ModelClass is a target are left out, even for a self-association.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.UnidirectionalAssociation>(unidirectionalSourceInstance, global::Company.Language4.UnidirectionalAssociation.UnidirectionalSourceDomainRoleId);
		}
		#endregion //Static helper methods for source role

		#region Static helper methods for target role

		/// <summary>
		/// Finds UnidirectionalAssociation relationships in which this instance plays the UnidirectionalTarget role.
		/// </summary>
		/// <param name="unidirectionalTargetInstance">The target element of a UnidirectionalAssociation relationship.</param>
		/// <returns>The collection of relationships very likely of type UnidirectionalAssociation which point to this element.</returns>
		[DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.UnidirectionalAssociation> GetLinksToUnidirectionalSources(global::Company.Language4.ModelClass unidirectionalTargetInstance)
		{
			// This is the mirror of GetLinksToUnidirectionalTargets. It returns only links in
			// which the instance plays the target role.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.UnidirectionalAssociation>(unidirectionalTargetInstance, global::Company.Language4.UnidirectionalAssociation.UnidirectionalTargetDomainRoleId);
		}
		#endregion //Static helper methods for target role

		#region Static helper methods for finding relationships

		/// <summary>
		/// Finds UnidirectionalAssociation relationships from source to target.
		/// </summary>
		/// <param name="source">Source of a UnidirectionalAssociation relationship.</param>
		/// <param name="target">Target of a UnidirectionalAssociation relationship.</param>
		/// <returns>The collection of relationships which point from source to target.</returns>
		[DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.UnidirectionalAssociation> GetLinks(global::Company.Language4.ModelClass source, global::Company.Language4.ModelClass target)
		{
			// Matches are collected into a fresh list, so callers get a snapshot. When no link
			// joins the pair, the result is an empty collection, never null.
			global::System.Collections.Generic.List<global::Company.Language4.UnidirectionalAssociation> links = new global::System.Collections.Generic.List<global::Company.Language4.UnidirectionalAssociation>();
			// Only the links leaving source are scanned. The cost grows with the number of
			// source's outgoing associations, not with the size of the store.
			global::System.Collections.Generic.IList<global::Company.Language4.UnidirectionalAssociation> sourceLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.UnidirectionalAssociation>(source, global::Company.Language4.UnidirectionalAssociation.UnidirectionalSourceDomainRoleId);
			foreach (global::Company.Language4.UnidirectionalAssociation link in sourceLinks)
			{
				// target.Equals is called on target itself, so target must not be null. Every
				// match is kept, because duplicates are allowed. For example, two links from A to
				// B give a result of two entries.
				if (target.Equals(link.UnidirectionalTarget))
				{
					links.Add(link);
				}
			}
			// The caller gets a read-only view and cannot add links through it. New links have to
			// be created as relationship instances.
			return links.AsReadOnly();
		}
		#endregion //Static helper methods for finding relationships
	}
	// MetaRelationship ClassHasAttributes.
	/// <summary>
	/// ClassHasAttributes embedding relationship.
	/// </summary>
	[DomainObjectId("17ccd052-dbc3-4e14-87f2-3dc8ce0e7bd4")]
	[DomainRelationship(IsEmbedding=true)]
	[DescriptionResource("Company.Language4.ClassHasAttributes.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("Company.Language4.ClassHasAttributes.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
	[CLSCompliant(true)]
	public class ClassHasAttributes : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain class Id

		/// <summary>
		/// ClassHasAttributes domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x17ccd052, 0xdbc3, 0x4e14, 0x87, 0xf2, 0x3d, 0xc8, 0xce, 0x0e, 0x7b, 0xd4);
		/// <summary>
		/// ClassHasAttributes domain role ModelClass id.
		/// </summary>
		public static readonly global::System.Guid ModelClassDomainRoleId = new global::System.Guid(0xdd437b55, 0x7b1e, 0x4d59, 0x83, 0x61, 0xa3, 0xd1, 0x59, 0xc5, 0xe8, 0xdc);
		/// <summary>
		/// ClassHasAttributes domain role Attribute id.
		/// </summary>
		public static readonly global::System.Guid AttributeDomainRoleId = new global::System.Guid(0x0d175c2b, 0xc00f, 0x44c2, 0x86, 0x7b, 0x21, 0x95, 0x27, 0xb7, 0x10, 0xaf);
		/// <summary>
		/// Relationship between ModelClass (ModelClass) and ModelAttribute (Attribute).
		/// One ModelAttribute instance plays the role of Attribute.
		/// One ModelClass instance plays the role of ModelClass.
		/// </summary>
		/// <param name="source">ModelClass instance to fill the ModelClass role.</param>
		/// <param name="target">ModelAttribute instance to fill the Attribute role.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage","CA2214:DoNotCallOverridableMethodsInConstructors")]
		public ClassHasAttributes(global::Company.Language4.ModelClass source, global::Company.Language4.ModelAttribute target)
			: base(
				  source != null ? source.Partition : null,
				  new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] {
					  new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.Language4.ClassHasAttributes.ModelClassDomainRoleId, source),
					  new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.Language4.ClassHasAttributes.AttributeDomainRoleId, target) },
				  null
			)
		{
		}
		/// <summary>
		/// ClassHasAttributes relationship constructor.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage","CA2214:DoNotCallOverridableMethodsInConstructors")]
		public ClassHasAttributes(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), roleAssignments, null)
		{
		}
		/// <summary>
		/// ClassHasAttributes relationship constructor.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="propertyAssignments">A list of relationship properties assignments for the new link.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage","CA2214:DoNotCallOverridableMethodsInConstructors")]
		public ClassHasAttributes(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// ClassHasAttributes relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage","CA2214:DoNotCallOverridableMethodsInConstructors")]
		public ClassHasAttributes(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}
		/// <summary>
		/// ClassHasAttributes relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="propertyAssignments">A list of relationship properties assignments for the new link.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage","CA2214:DoNotCallOverridableMethodsInConstructors")]
		public ClassHasAttributes(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion //Constructor, domain class Id
		#region Accessor methods for ModelClass

		/// <summary>
		/// The ModelClass role is the embedding parent. PropagatesCopyToLinkAndOppositeRolePlayer
		/// makes copying a ModelClass also copy each ClassHasAttributes link and the ModelAttribute
		/// it embeds. ZeroMany allows any number of attributes per class.
		/// </summary>
		[DisplayNameResource("Company.Language4.ClassHasAttributes/ModelClass.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Company.Language4.ClassHasAttributes/ModelClass.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		/// <summary>
		/// ClassHasAttributes domain role ModelClass.
		/// </summary>
		[DomainObjectId("dd437b55-7b1e-4d59-8361-a3d159c5e8dc")]
		[DomainRole(DomainRoleOrder.Source, PropertyName="Attributes", PropagatesCopy=PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany, PropertyDisplayNameKey="Company.Language4.ClassHasAttributes/ModelClass.PropertyDisplayName")]
		public virtual global::Company.Language4.ModelClass ModelClass
		{
			[DebuggerStepThrough]
			get
			{
				// A direct cast, so a role player of another type throws rather than returning
				// null.
				return (global::Company.Language4.ModelClass)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Company.Language4.ClassHasAttributes.ModelClassDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Re-pointing the parent moves this attribute under another ModelClass through the
				// same link object.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Company.Language4.ClassHasAttributes.ModelClassDomainRoleId, value);
			}
		}
		/// <summary>
		/// Gets the element which plays the role ModelClass from relationship ClassHasAttributes for the Attribute element.
		/// </summary>
		/// <param name="element">The Attribute element of a ClassHasAttributes relationship.</param>
		/// <returns>The ModelClass which points from the specified Attribute element via ClassHasAttributes.</returns>
		[DebuggerStepThrough]
		public static global::Company.Language4.ModelClass GetModelClass(global::Company.Language4.ModelAttribute element)
		{
			// AttributeDomainRoleId names the role the element plays. The result is the parent at
			// the opposite end. "as" turns a missing parent into null.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::Company.Language4.ClassHasAttributes.AttributeDomainRoleId) as global::Company.Language4.ModelClass;
		}
		/// <summary>
		/// Sets the element which plays the ModelClass role for the specified Attribute element.
		/// </summary>
		/// <param name="element">The Attribute instance which plays the Attribute role of ModelClass.</param>
		/// <param name="newModelClass">The newModelClass which plays the ModelClass role of Attribute.</param>
		[DebuggerStepThrough]
		public static void SetModelClass(global::Company.Language4.ModelAttribute element, global::Company.Language4.ModelClass newModelClass)
		{
			// The element's own role id is passed, and the ModelClass is supplied for the opposite
			// end. Because the Attribute role is ZeroOne, the attribute ends up with at most this
			// one parent.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::Company.Language4.ClassHasAttributes.AttributeDomainRoleId, newModelClass);
		}
		/// <summary>
		/// Gets the collection of Attributes (ClassHasAttributes relationships) pointing to ModelClass via the ModelClass role.
		/// </summary>
		/// <param name="element">The ModelClass element of a ClassHasAttributes relationship.</param>
		/// <returns>The collection of all ClassHasAttributes relationship targets of the specified element.</returns>
		[DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelAttribute> GetAttributes(global::Company.Language4.ModelClass element)
		{
			// The element plays the ModelClass role, so ModelClassDomainRoleId is passed. The
			// collection yields the embedded ModelAttribute instances.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelAttribute>, global::Company.Language4.ModelAttribute>(element, global::Company.Language4.ClassHasAttributes.ModelClassDomainRoleId);
		}
		#endregion //Accessor methods for ModelClass
		#region Accessor methods for Attribute

		/// <summary>
		/// The Attribute role is the embedded child. PropagatesDelete=true makes deleting the link
		/// also delete the ModelAttribute, so deleting the parent class removes its attributes.
		/// ZeroOne gives each attribute at most one owning class. That is the rule
		/// GetLinkToModelClass asserts. DoNotPropagateCopy keeps a copied attribute from pulling
		/// its parent along.
		/// </summary>
		[DisplayNameResource("Company.Language4.ClassHasAttributes/Attribute.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Company.Language4.ClassHasAttributes/Attribute.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		/// <summary>
		/// ClassHasAttributes domain role Attribute.
		/// </summary>
		[DomainObjectId("0d175c2b-c00f-44c2-867b-219527b710af")]
		[DomainRole(DomainRoleOrder.Target, PropertyName="ModelClass", PropagatesDelete=true, PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne, PropertyDisplayNameKey="Company.Language4.ClassHasAttributes/Attribute.PropertyDisplayName")]
		public virtual global::Company.Language4.ModelAttribute Attribute
		{
			[DebuggerStepThrough]
			get
			{
				// A direct cast, so a player that is not a ModelAttribute throws.
				return (global::Company.Language4.ModelAttribute)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Company.Language4.ClassHasAttributes.AttributeDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Setting a different attribute swaps the child held by this link. The ZeroOne
				// multiplicity still applies to the new attribute.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Company.Language4.ClassHasAttributes.AttributeDomainRoleId, value);
			}
		}
		#endregion //Accessor methods for Attribute
		#region Static helper methods for source role

		/// <summary>
		/// Finds ClassHasAttributes relationships pointing to this instance of ModelClass.
		/// </summary>
		/// <param name="modelClassInstance">The source element of a ClassHasAttributes relationship.</param>
		/// <returns>The collection of relationships very likely of type ClassHasAttributes which point to this element.</returns>
		[DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.ClassHasAttributes> GetLinksToAttributes(global::Company.Language4.ModelClass modelClassInstance)
		{
			// This returns every embedding link under the given class, one per attribute.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.ClassHasAttributes>(modelClassInstance, global::Company.Language4.ClassHasAttributes.ModelClassDomainRoleId);
		}
		#endregion //Static helper methods for source role

		#region Static helper methods for target role

		/// <summary>
		/// Finds the ClassHasAttributes relationship pointing to this instance of Attribute.
		/// </summary>
		/// <param name="attributeInstance">The target element of a ClassHasAttributes relationship.</param>
		/// <returns>The ClassHasAttributes relationship which points to this element, or null if there is none.</returns>
		[DebuggerStepThrough]
		public static global::Company.Language4.ClassHasAttributes GetLinkToModelClass(global::Company.Language4.ModelAttribute attributeInstance)
		{
			// A ZeroOne role should give at most one link. The list is still fetched so that a
			// broken model can be detected below.
			global::System.Collections.Generic.IList<global::Company.Language4.ClassHasAttributes> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.ClassHasAttributes>(attributeInstance, global::Company.Language4.ClassHasAttributes.AttributeDomainRoleId);
			// Debug.Assert is active only in debug builds. In other builds a second link passes
			// unreported, and the first one is returned.
			global::System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of Attribute not obeyed.");
			// An attribute with no owning class yields null rather than throwing.
			if (links.Count == 0)
			{
				return null;
			}
			else
			{
				// The first link is taken. Under the ZeroOne rule it is the only one.
				return links[0];
			}
		}
		#endregion //Static helper methods for target role

		#region Static helper methods for finding relationships

		/// <summary>
		/// Finds ClassHasAttributes relationships from source to target.
		/// </summary>
		/// <param name="source">Source of a ClassHasAttributes relationship.</param>
		/// <param name="target">Target of a ClassHasAttributes relationship.</param>
		/// <returns>The collection of relationships which point from source to target.</returns>
		[DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.ClassHasAttributes> GetLinks(global::Company.Language4.ModelClass source, global::Company.Language4.ModelAttribute target)
		{
			// A fresh list is built so the caller gets a snapshot. The result is an empty
			// collection, never null, when nothing matches.
			global::System.Collections.Generic.List<global::Company.Language4.ClassHasAttributes> links = new global::System.Collections.Generic.List<global::Company.Language4.ClassHasAttributes>();
			// Only the links under source are scanned, so the cost grows with that class's
			// attribute count.
			global::System.Collections.Generic.IList<global::Company.Language4.ClassHasAttributes> sourceLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.ClassHasAttributes>(source, global::Company.Language4.ClassHasAttributes.ModelClassDomainRoleId);
			foreach (global::Company.Language4.ClassHasAttributes link in sourceLinks)
			{
				// target.Equals is called on target itself, so target must not be null.
				if (target.Equals(link.Attribute))
				{
					links.Add(link);
				}
			}
			// The list is returned read-only. Links must be added or removed through the
			// relationship itself.
			return links.AsReadOnly();
		}
		/// <summary>
		/// Finds an instance of ClassHasAttributes from source to target.
		/// </summary>
		/// <param name="source">Source of a ClassHasAttributes relationship.</param>
		/// <param name="target">Target of a ClassHasAttributes relationship.</param>
		/// <returns>The instance of ClassHasAttributes which point from source to target.</returns>
		[DebuggerStepThrough]
		public static global::Company.Language4.ClassHasAttributes GetLink(global::Company.Language4.ModelClass source, global::Company.Language4.ModelAttribute target)
		{
			// This scans the same source links as GetLinks, but it stops at the first match
			// instead of collecting them all.
			global::System.Collections.Generic.IList<global::Company.Language4.ClassHasAttributes> sourceLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.ClassHasAttributes>(source, global::Company.Language4.ClassHasAttributes.ModelClassDomainRoleId);
			foreach (global::Company.Language4.ClassHasAttributes link in sourceLinks)
			{
				// target must not be null, since Equals is called on it. The first link whose
				// Attribute equals target is returned.
				if (target.Equals(link.Attribute))
				{
					return link;
				}
			}
			// Returns null when source has no link to target, including when target belongs to
			// another class.
			return null;
		}
		#endregion //Static helper methods for finding relationships
	}
}

/*
 * Defines AssociationClassRelationship, a link type that ties a MultipleAssociation to a
 * ModelClass, with multiplicity One declared on both roles. That makes the pairing one-to-one: a
 * MultipleAssociation has a single class in the AssociationClass role, and that class has a single
 * MultipleAssociation. It derives straight from ElementLink, not from Association, so it has no
 * Source or Target overrides. Its two role ID fields are the keys passed to DomainRoleInfo to read
 * players, follow the link from either end, or relink an element. Single-valued static getters and
 * setters work from either end, and the link helpers return link objects, checking the one-link
 * rule with Debug.Assert. AllowsDuplicates is not set on the relationship attribute.
 */
#pragma warning disable 1591

namespace Company.Language4
{
	/// <summary>
	/// AssociationClassRelationship domain class.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("6d24edf6-e993-4002-8ded-0a073adeb242")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Company.Language4.AssociationClassRelationship.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::Company.Language4.Language4DomainModel))]
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Company.Language4.AssociationClassRelationship.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute()]
	public class AssociationClassRelationship : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain properties

		/// <summary>
		/// AssociationClassRelationship domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x6d24edf6, 0xe993, 0x4002, 0x8d, 0xed, 0x0a, 0x07, 0x3a, 0xde, 0xb2, 0x42);

		/// <summary>
		/// Relationship constructor
		/// </summary>
		/// <param name="source">Role player for the MultipleAssociation domain role.</param>
		/// <param name="target">Role player for the AssociationClass domain role.</param>
		public AssociationClassRelationship(global::Company.Language4.MultipleAssociation source, global::Company.Language4.ModelClass target)
			: base((source != null) ? source.Partition : null, new global::Microsoft.VisualStudio.Modeling.RoleAssignment[]{new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.Language4.AssociationClassRelationship.MultipleAssociationDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.Language4.AssociationClassRelationship.AssociationClassDomainRoleId, target)}, null){
		}

		/// <summary>
		/// AssociationClassRelationship relationship constructor
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the new link.</param>
		public AssociationClassRelationship(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base((store != null) ? store.DefaultPartitionForClass(AssociationClassRelationship.DomainClassId) : null, roleAssignments, null){
		}

		/// <summary>
		/// AssociationClassRelationship relationship constructor
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the new link.</param>
		/// <param name="propertyAssignments">Property assignments for the new link.</param>
		public AssociationClassRelationship(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base((store != null) ? store.DefaultPartitionForClass(AssociationClassRelationship.DomainClassId) : null, roleAssignments, propertyAssignments){
		}

		/// <summary>
		/// AssociationClassRelationship relationship constructor
		/// </summary>
		/// <param name="partition">Partition where the new element is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the new link.</param>
		public AssociationClassRelationship(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null){
		}

		/// <summary>
		/// AssociationClassRelationship relationship constructor
		/// </summary>
		/// <param name="partition">Partition where the new element is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the new link.</param>
		/// <param name="propertyAssignments">Property assignments for the new link.</param>
		public AssociationClassRelationship(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments){
		}

		#region MultipleAssociation domain role

		/// <summary>
		/// AssociationClassRelationship domain role MultipleAssociation Id.
		/// </summary>
		public static readonly global::System.Guid MultipleAssociationDomainRoleId = new global::System.Guid(0xd65f170c, 0x1999, 0x4301, 0x91, 0x67, 0x55, 0x24, 0xc2, 0xea, 0x3b, 0x29);
		/// <summary>
		/// Gets or sets the MultipleAssociation domain role for this object.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="AssociationClass", PropertyDisplayNameKey="Company.Language4.AssociationClassRelationship/MultipleAssociation.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Company.Language4.AssociationClassRelationship/MultipleAssociation.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Company.Language4.AssociationClassRelationship/MultipleAssociation.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("d65f170c-1999-4301-9167-5524c2ea3b29")]
		public virtual global::Company.Language4.MultipleAssociation MultipleAssociation
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the player of the MultipleAssociation role of this link and casts it to
				// MultipleAssociation, the type the role is declared with.
				return (global::Company.Language4.MultipleAssociation)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Company.Language4.AssociationClassRelationship.MultipleAssociationDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Moves the MultipleAssociation end of this existing link to value. The
				// AssociationClass end stays where it is.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Company.Language4.AssociationClassRelationship.MultipleAssociationDomainRoleId, value);
			}
		}
	
		/// <summary>
		/// Gets the MultipleAssociation linked to the given association class.
		/// </summary>
		/// <param name="element">The role player in the AssociationClass domain role.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Company.Language4.MultipleAssociation GetMultipleAssociation(global::Company.Language4.ModelClass element)
		{
			// Element plays the AssociationClass role, so that role ID is passed and the library
			// follows the link to the player at the other end. The as-cast gives null rather than
			// throwing if the result is null or of another type.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::Company.Language4.AssociationClassRelationship.AssociationClassDomainRoleId) as global::Company.Language4.MultipleAssociation;
		}
	

		/// <summary>
		/// Sets the MultipleAssociation linked to the given association class.
		/// </summary>
		/// <param name="element">The role player in the AssociationClass domain role.</param>
		/// <param name="newMultipleAssociation">The new MultipleAssociation role player.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetMultipleAssociation(global::Company.Language4.ModelClass element, global::Company.Language4.MultipleAssociation newMultipleAssociation)
		{
			// Works from the ModelClass end. Element keeps the AssociationClass role, and
			// newMultipleAssociation becomes the player at the other end of its link, so callers
			// need not find or build the link themselves.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::Company.Language4.AssociationClassRelationship.AssociationClassDomainRoleId, newMultipleAssociation);
		}
	

		#endregion
		
		#region AssociationClass domain role

		/// <summary>
		/// AssociationClassRelationship domain role AssociationClass Id.
		/// </summary>
		public static readonly global::System.Guid AssociationClassDomainRoleId = new global::System.Guid(0xea8fd749, 0x1217, 0x48cb, 0x81, 0xc9, 0xb6, 0x5e, 0xb3, 0x34, 0x63, 0x81);
		/// <summary>
		/// Gets or sets the AssociationClass domain role for this object.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="MultipleAssociation", PropertyDisplayNameKey="Company.Language4.AssociationClassRelationship/AssociationClass.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Company.Language4.AssociationClassRelationship/AssociationClass.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Company.Language4.AssociationClassRelationship/AssociationClass.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("ea8fd749-1217-48cb-81c9-b65eb3346381")]
		public virtual global::Company.Language4.ModelClass AssociationClass
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the player of the AssociationClass role of this link and casts it to
				// ModelClass.
				return (global::Company.Language4.ModelClass)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Company.Language4.AssociationClassRelationship.AssociationClassDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Moves the AssociationClass end of this link to value. The MultipleAssociation
				// end is unchanged.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Company.Language4.AssociationClassRelationship.AssociationClassDomainRoleId, value);
			}
		}
	
		/// <summary>
		/// Gets the association class linked to the given MultipleAssociation.
		/// </summary>
		/// <param name="element">The role player in the MultipleAssociation domain role.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Company.Language4.ModelClass GetAssociationClass(global::Company.Language4.MultipleAssociation element)
		{
			// Mirrors GetMultipleAssociation. Element plays the MultipleAssociation role, so that
			// role ID is passed, and the as-cast yields null rather than throwing if the result is
			// null or not a ModelClass.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::Company.Language4.AssociationClassRelationship.MultipleAssociationDomainRoleId) as global::Company.Language4.ModelClass;
		}
	

		/// <summary>
		/// Sets the association class linked to the given MultipleAssociation.
		/// </summary>
		/// <param name="element">The role player in the MultipleAssociation domain role.</param>
		/// <param name="newAssociationClass">The new AssociationClass role player.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetAssociationClass(global::Company.Language4.MultipleAssociation element, global::Company.Language4.ModelClass newAssociationClass)
		{
			// Works from the MultipleAssociation end. Element keeps its role, and
			// newAssociationClass becomes the class at the other end of its link.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::Company.Language4.AssociationClassRelationship.MultipleAssociationDomainRoleId, newAssociationClass);
		}
	

		#endregion
		#endregion
		#region Convenience Methods

		/// <summary>Helper Method</summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Company.Language4.AssociationClassRelationship GetLinkToAssociationClass(global::Company.Language4.MultipleAssociation multipleAssociationInstance)
		{
			// Collects every link in which the instance plays the MultipleAssociation role. Under
			// the declared One multiplicity this list is expected to hold zero or one entry.
			global::System.Collections.Generic.IList < global::Company.Language4.AssociationClassRelationship > linksList =
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.AssociationClassRelationship>(multipleAssociationInstance, global::Company.Language4.AssociationClassRelationship.MultipleAssociationDomainRoleId);
			// Debug.Assert is only compiled into debug builds. In a release build, a list with two
			// or more links passes this line without notice, and the next line returns the first
			// link.
			global::System.Diagnostics.Debug.Assert(linksList.Count <= 1, "Multiplicity of MultipleAssociation not obeyed.");
			// An empty list means the instance has no link, so null is returned instead of reading
			// index 0, which would throw on an empty list.
			return (linksList.Count != 0) ? linksList[0] : null;
		}

		/// <summary>Helper Method</summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Company.Language4.AssociationClassRelationship GetLinkToMultipleAssociation(global::Company.Language4.ModelClass associationClassInstance)
		{
			// Collects the links in which the given class plays the AssociationClass role. One
			// multiplicity expects zero or one.
			global::System.Collections.Generic.IList < global::Company.Language4.AssociationClassRelationship > linksList =
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.AssociationClassRelationship>(associationClassInstance, global::Company.Language4.AssociationClassRelationship.AssociationClassDomainRoleId);
			// Checked only in debug builds. Release builds go on and return the first link even if
			// there are several.
			global::System.Diagnostics.Debug.Assert(linksList.Count <= 1, "Multiplicity of AssociationClass not obeyed.");
			// Returns null when the class has no link, otherwise the first link in the list.
			return (linksList.Count != 0) ? linksList[0] : null;
		}

		/// <summary>Helper Method</summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Company.Language4.AssociationClassRelationship GetLink(global::Company.Language4.MultipleAssociation source, global::Company.Language4.ModelClass target)
		{
			// Scans the links from the MultipleAssociation end, then keeps the one whose
			// AssociationClass equals target.
			global::System.Collections.Generic.IList < global::Company.Language4.AssociationClassRelationship > linksList =
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.AssociationClassRelationship>(source, global::Company.Language4.AssociationClassRelationship.MultipleAssociationDomainRoleId);
			foreach (global::Company.Language4.AssociationClassRelationship link in linksList)
			{
				// Equals is called on target, so target must not be null whenever source has at
				// least one link.
				if (target.Equals(link.AssociationClass))
				{
					// Returns the first match and stops, so any later matching links are never
					// examined.
					return link;
				}
			}
			// Reached when source has no link, or when its link leads to a class other than
			// target.
			return null;
		}

		/// <summary>Helper Method</summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.AssociationClassRelationship> GetLinks(global::Company.Language4.MultipleAssociation source, global::Company.Language4.ModelClass target)
		{
			// Uses the same filter as GetLink but keeps every match instead of stopping at the
			// first. Under One multiplicity the result should hold at most one link.
			global::System.Collections.Generic.List<global::Company.Language4.AssociationClassRelationship> links = new System.Collections.Generic.List<global::Company.Language4.AssociationClassRelationship>();
			global::System.Collections.Generic.IList < global::Company.Language4.AssociationClassRelationship > linksList =
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.AssociationClassRelationship>(source, global::Company.Language4.AssociationClassRelationship.MultipleAssociationDomainRoleId);
			foreach (global::Company.Language4.AssociationClassRelationship link in linksList)
			{
				// As in GetLink, target must not be null when source has any link, because Equals
				// is called on it.
				if (target.Equals(link.AssociationClass))
				{
					links.Add(link);
				}
			}
			// Returns a read-only wrapper. When nothing matches, it is empty rather than null.
			return links.AsReadOnly();
		}
		#endregion

	}
}
#pragma warning restore 1591

#pragma warning disable 219, 162

namespace Company.Language4
{
	#region ModelRootHasComments domain relationship

	/// <summary>
	/// DomainRelationship ModelRootHasComments.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("d488200b-b0f0-4d22-b2e6-c2838b6b27a6")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.ModelRootHasComments.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.ModelRootHasComments.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]	[Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding = true)]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
	[global::System.CLSCompliant(true)]
	public class ModelRootHasComments : Microsoft.VisualStudio.Modeling.ElementLink
	{
		/// <summary>
		/// ModelRootHasComments domain relationship constructor.
		/// </summary>
		public ModelRootHasComments(global::Company.Language4.ModelRoot source, global::Company.Language4.Comment target)
			:
				base((source != null ? source.Partition : null), new Microsoft.VisualStudio.Modeling.RoleAssignment[] { new Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.Language4.ModelRootHasComments.ModelRootDomainRoleId, source), new Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.Language4.ModelRootHasComments.CommentDomainRoleId, target) }, null)
		{
		}
		/// <summary>
		/// ModelRootHasComments domain relationship constructor.
		/// </summary>
		public ModelRootHasComments(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: 
				base((store != null ? store.DefaultPartitionForClass(ModelRootHasComments.DomainClassId) : null), roleAssignments, null)
		{
		}
		/// <summary>
		/// ModelRootHasComments domain relationship constructor.
		/// </summary>
		public ModelRootHasComments(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base((store != null ? store.DefaultPartitionForClass(ModelRootHasComments.DomainClassId) : null), roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// ModelRootHasComments domain relationship constructor.
		/// </summary>
		public ModelRootHasComments(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: 
				base(partition, roleAssignments, null)
		{
		}
		/// <summary>
		/// ModelRootHasComments domain relationship constructor.
		/// </summary>
		public ModelRootHasComments(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// DomainRelationship MemberId.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0xd488200b,0xb0f0,0x4d22,0xb2,0xe6,0xc2,0x83,0x8b,0x6b,0x27,0xa6);

		#region Role ModelRoot

		/// <summary>
		/// Getter for property ModelRoot.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.ModelRootHasComments/ModelRoot.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.ModelRootHasComments/ModelRoot.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("c67e0a13-c287-4dc6-bf15-56c8c0f2af33")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany, PropagatesCopy = Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, PropertyName = "Comments", PropertyDisplayNameKey = "Company.Language4.ModelRootHasComments/ModelRoot.PropertyDisplayName")]
		public virtual global::Company.Language4.ModelRoot ModelRoot
		{
			// DebuggerStepThrough makes the debugger step over this one-line accessor instead of
			// into it.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The role id picks the source end. The cast holds because only a ModelRoot may
				// play this role.
				return (global::Company.Language4.ModelRoot)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Company.Language4.ModelRootHasComments.ModelRootDomainRoleId);
			}
			// The setter carries the same attribute so stepping through role assignment stays in
			// the caller.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Re-points this link to another ModelRoot. Because the relationship is embedding,
				// the Comment then becomes embedded by the new root.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Company.Language4.ModelRootHasComments.ModelRootDomainRoleId, value);
			}
		}
		/// <summary>
		/// RoleId for ModelRoot.
		/// </summary>
		public static readonly System.Guid ModelRootDomainRoleId = new System.Guid(0xc67e0a13,0xc287,0x4dc6,0xbf,0x15,0x56,0xc8,0xc0,0xf2,0xaf,0x33);
		#endregion
		#region Role Comment

		/// <summary>
		/// Getter for property Comment.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.ModelRootHasComments/Comment.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.ModelRootHasComments/Comment.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("d5ab45b6-cf57-482c-ab4e-0427a01468b3")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne, PropagatesDelete = true, PropagatesCopy = Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, PropertyName = "ModelRoot")]
		public virtual global::Company.Language4.Comment Comment
		{
			// The Comment role propagates delete, so deleting this link also deletes its Comment;
			// copying the Comment alone does not copy this link.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The role id picks the target end. The cast holds because only a Comment may play
				// this role.
				return (global::Company.Language4.Comment)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Company.Language4.ModelRootHasComments.CommentDomainRoleId);
			}
			// Kept as step-through like the other role accessors.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Replaces the Comment end of this existing link. The Comment role is ZeroOne, so
				// a Comment may sit under at most one ModelRoot.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Company.Language4.ModelRootHasComments.CommentDomainRoleId, value);
			}
		}
		/// <summary>
		/// RoleId for Comment.
		/// </summary>
		public static readonly System.Guid CommentDomainRoleId = new System.Guid(0xd5ab45b6,0xcf57,0x482c,0xab,0x4e,0x04,0x27,0xa0,0x14,0x68,0xb3);
		#endregion
		#region Link helper methods

		/// <summary>
		/// Get all instances of ModelRootHasComments that link to toModelRoot.
		/// </summary>
		/// <param name="modelRootInstance">ModelRoot instance to use as target of the link.</param>
		/// <returns>Returned read only list</returns>
		/// <devdoc>
		/// In order to match generated code style, this method returns a
		/// ReadOnlyCollection<ModelRootHasComments> object for
		/// the instance passed in. If you need to manipulate this
		/// return value, use a List<ModelRootHasComments> or a
		/// LinkedElementCollection<ModelRootHasComments> instead of a Collection<ModelRootHasComments>.
		/// </devdoc>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.ModelRootHasComments> GetLinksToComments(global::Company.Language4.ModelRoot modelRootInstance)
		{
			// Despite the parameter text, the instance is matched against the ModelRoot (source)
			// role, giving one link per Comment that this root embeds.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.ModelRootHasComments>(modelRootInstance, global::Company.Language4.ModelRootHasComments.ModelRootDomainRoleId);
		}
		/// <summary>
		/// Get all instances of ModelRootHasComments that relate sourceInstance and targetInstance.
		/// </summary>
		/// <param name="source">ModelRoot used as source for the link search.</param>
		/// <param name="target">Comment used as target for the link search.</param>
		/// <returns>Returned list of ModelRootHasComments links.</returns>
		/// <devdoc>
		/// Searches the links attached to the source and returns the list based
		/// on the target being the same as the link's target. This method does a
		/// linear search using the Equals() method for comparison on each member.
		/// </devdoc>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.ModelRootHasComments> GetLinks(global::Company.Language4.ModelRoot source, global::Company.Language4.Comment target)
		{
			// Only links where source plays the ModelRoot role are scanned, so the cost grows with
			// the number of comments that root embeds, not with the store size.
			global::System.Collections.Generic.IList<global::Company.Language4.ModelRootHasComments> mainList =
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.ModelRootHasComments>(source, global::Company.Language4.ModelRootHasComments.ModelRootDomainRoleId);
			// A new list is filled rather than filtering the store's list in place, so the result
			// is a snapshot that later link changes do not alter.
			global::System.Collections.Generic.List<global::Company.Language4.ModelRootHasComments> returnList =
				new global::System.Collections.Generic.List<global::Company.Language4.ModelRootHasComments>();
			// The scan is linear and keeps the store's link order.
			foreach (global::Company.Language4.ModelRootHasComments item in mainList)
			{
				// A link is kept when its Comment equals target. Every matching link is returned,
				// so duplicates of the same pair all come back.
				if (target.Equals(item.Comment))
				{
					// The link itself is added, not the Comment, so callers can delete or inspect
					// the link.
					returnList.Add(item);
				}
			}
			// The list is wrapped read-only, so callers cannot add to it. It is empty, not null,
			// when no link matches.
			return returnList.AsReadOnly();
		}
		#endregion
	}
	#endregion
}

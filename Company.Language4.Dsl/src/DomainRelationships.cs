#pragma warning disable 219, 162

namespace Company.Language4
{
	#region ModelRootHasTypes domain relationship

	/// <summary>
	/// DomainRelationship ModelRootHasTypes.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("af73b340-2783-404b-8da1-8e048d0664e2")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.ModelRootHasTypes.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.ModelRootHasTypes.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]	[Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding = true)]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
	[global::System.CLSCompliant(true)]
	public class ModelRootHasTypes : Microsoft.VisualStudio.Modeling.ElementLink
	{
		/// <summary>
		/// ModelRootHasTypes domain relationship constructor.
		/// </summary>
		public ModelRootHasTypes(global::Company.Language4.ModelRoot source, global::Company.Language4.ModelType target)
			:
				base((source != null ? source.Partition : null), new Microsoft.VisualStudio.Modeling.RoleAssignment[] { new Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.Language4.ModelRootHasTypes.ModelRootDomainRoleId, source), new Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.Language4.ModelRootHasTypes.TypeDomainRoleId, target) }, null)
		{
		}
		/// <summary>
		/// ModelRootHasTypes domain relationship constructor.
		/// </summary>
		public ModelRootHasTypes(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: 
				base((store != null ? store.DefaultPartitionForClass(ModelRootHasTypes.DomainClassId) : null), roleAssignments, null)
		{
		}
		/// <summary>
		/// ModelRootHasTypes domain relationship constructor.
		/// </summary>
		public ModelRootHasTypes(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base((store != null ? store.DefaultPartitionForClass(ModelRootHasTypes.DomainClassId) : null), roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// ModelRootHasTypes domain relationship constructor.
		/// </summary>
		public ModelRootHasTypes(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: 
				base(partition, roleAssignments, null)
		{
		}
		/// <summary>
		/// ModelRootHasTypes domain relationship constructor.
		/// </summary>
		public ModelRootHasTypes(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// DomainRelationship MemberId.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0xaf73b340,0x2783,0x404b,0x8d,0xa1,0x8e,0x04,0x8d,0x06,0x64,0xe2);

		#region Role ModelRoot

		/// <summary>
		/// Getter for property ModelRoot.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.ModelRootHasTypes/ModelRoot.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.ModelRootHasTypes/ModelRoot.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("315d75b4-4f5f-4d53-9d01-4fa9a2a3cbe4")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany, PropagatesCopy = Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, PropertyName = "Types", PropertyDisplayNameKey = "Company.Language4.ModelRootHasTypes/ModelRoot.PropertyDisplayName")]
		public virtual global::Company.Language4.ModelRoot ModelRoot
		{
			// DebuggerStepThrough makes the debugger skip this accessor during stepping.
			// Breakpoints set inside it are not hit while stepping.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This is a direct cast, unlike the "as" in the static getters. A role player of
				// another type throws InvalidCastException here instead of coming back as null.
				return (global::Company.Language4.ModelRoot)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Company.Language4.ModelRootHasTypes.ModelRootDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning a new player re-points this existing link rather than creating another
				// one. The change goes through the store, so it needs an open transaction.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Company.Language4.ModelRootHasTypes.ModelRootDomainRoleId, value);
			}
		}
		/// <summary>
		/// Static getter for role ModelRoot.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Company.Language4.ModelRoot GetModelRoot(global::Company.Language4.ModelType element)
		{
			// The role id passed is the one the given ModelType plays, not the ModelRoot role. The
			// store walks from that side to the opposite role player. The "as" cast yields null
			// both when there is no parent and when the player is not a ModelRoot, so these two
			// cases cannot be told apart here.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::Company.Language4.ModelRootHasTypes.TypeDomainRoleId) as global::Company.Language4.ModelRoot;
		}
		/// <summary>
		/// Static setter for role ModelRoot.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetModelRoot(global::Company.Language4.ModelType element, global::Company.Language4.ModelRoot newModelRoot)
		{
			// The link is found through the role the ModelType plays. Because that role allows at
			// most one link, this changes which ModelRoot owns the element rather than adding a
			// second owner. Like any store change, it has to run inside a store transaction.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::Company.Language4.ModelRootHasTypes.TypeDomainRoleId, newModelRoot);
		}
		/// <summary>
		/// RoleId for ModelRoot.
		/// </summary>
		public static readonly System.Guid ModelRootDomainRoleId = new System.Guid(0x315d75b4,0x4f5f,0x4d53,0x9d,0x01,0x4f,0xa9,0xa2,0xa3,0xcb,0xe4);
		#endregion
		#region Role Type

		/// <summary>
		/// Getter for property Type.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.ModelRootHasTypes/Type.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.ModelRootHasTypes/Type.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("d83fcdd2-5389-4f78-9ffb-72c0efaded8d")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne, PropagatesDelete = true, PropagatesCopy = Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, PropertyName = "ModelRoot")]
		public virtual global::Company.Language4.ModelType Type
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// A direct cast, so a target that is not a ModelType throws instead of yielding
				// null.
				return (global::Company.Language4.ModelType)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Company.Language4.ModelRootHasTypes.TypeDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Re-targets this embedding link to another ModelType inside the store. It
				// requires a transaction, like every other store write.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Company.Language4.ModelRootHasTypes.TypeDomainRoleId, value);
			}
		}
		/// <summary>
		/// Static getter for role Type.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelType> GetTypes(global::Company.Language4.ModelRoot element)
		{
			// The key is the role the ModelRoot plays. The result holds the opposite players, one
			// entry for each embedding link from this root, and it is empty when the root owns no
			// types.
			return Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelType>, global::Company.Language4.ModelType>(element, global::Company.Language4.ModelRootHasTypes.ModelRootDomainRoleId);
		}
		/// <summary>
		/// RoleId for Type.
		/// </summary>
		public static readonly System.Guid TypeDomainRoleId = new System.Guid(0xd83fcdd2,0x5389,0x4f78,0x9f,0xfb,0x72,0xc0,0xef,0xad,0xed,0x8d);
		#endregion
		#region Link helper methods

		/// <summary>
		/// Get all instances of ModelRootHasTypes that link to toModelRoot.
		/// </summary>
		/// <param name="modelRootInstance">ModelRoot instance to use as target of the link.</param>
		/// <returns>Returned read only list</returns>
		/// <devdoc>
		/// In order to match generated code style, this method returns a
		/// ReadOnlyCollection<ModelRootHasTypes> object for
		/// the instance passed in. If you need to manipulate this
		/// return value, use a List<ModelRootHasTypes> or a
		/// LinkedElementCollection<ModelRootHasTypes> instead of a Collection<ModelRootHasTypes>.
		/// </devdoc>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.ModelRootHasTypes> GetLinksToTypes(global::Company.Language4.ModelRoot modelRootInstance)
		{
			// The links returned are the ones where this ModelRoot plays the source role, one for
			// each embedded ModelType. The list is empty when the root embeds nothing.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.ModelRootHasTypes>(modelRootInstance, global::Company.Language4.ModelRootHasTypes.ModelRootDomainRoleId);
		}
		/// <summary>
		/// Get all instances of ModelRootHasTypes that link to fromModelRootInstance.
		/// </summary>
		/// <param name="typeInstance">ModelType instance to use as target of the link.</param>
		/// <returns>Instance of ModelRootHasTypes. Null if no instances exist.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Company.Language4.ModelRootHasTypes GetLinkToModelRoot(global::Company.Language4.ModelType typeInstance)
		{
			// The lookup is keyed on the Type role. It therefore only finds the link that embeds
			// this element, never links that it sources.
			global::System.Collections.Generic.IList<global::Company.Language4.ModelRootHasTypes> linksToSelf =
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.ModelRootHasTypes>(typeInstance, global::Company.Language4.ModelRootHasTypes.TypeDomainRoleId);
			// The ZeroOne multiplicity on the Type role is why at most one link is expected here.
			// Debug.Assert only runs in debug builds. In a release build a second link raises
			// nothing, and the method quietly returns whichever link the store lists first.
			System.Diagnostics.Debug.Assert(linksToSelf.Count <= 1, "Multiplicity of Type not obeyed.");
			// Null means the ModelType is not embedded under any ModelRoot. Callers must check for
			// it before reading the link's roles.
			return ((linksToSelf.Count == 0) ? null : linksToSelf[0]);
		}
		/// <summary>
		/// Get all instances of ModelRootHasTypes that relate sourceInstance and targetInstance.
		/// </summary>
		/// <param name="source">ModelRoot used as source for the link search.</param>
		/// <param name="target">Type used as target for the link search.</param>
		/// <returns>Returned list of ModelRootHasTypes links.</returns>
		/// <devdoc>
		/// Searches the links attached to the source and returns the list based
		/// on the target being the same as the link's target. This method does a
		/// linear search using the Equals() method for comparison on each member.
		/// </devdoc>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.ModelRootHasTypes> GetLinks(global::Company.Language4.ModelRoot source, global::Company.Language4.ModelType target)
		{
			global::System.Collections.Generic.IList<global::Company.Language4.ModelRootHasTypes> mainList =
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.ModelRootHasTypes>(source, global::Company.Language4.ModelRootHasTypes.ModelRootDomainRoleId);
			global::System.Collections.Generic.List<global::Company.Language4.ModelRootHasTypes> returnList =
				new global::System.Collections.Generic.List<global::Company.Language4.ModelRootHasTypes>();
			// This scan is linear in the number of links the source holds. Every link is inspected
			// even after a match, so repeated calls cost more on roots with many types.
			foreach (global::Company.Language4.ModelRootHasTypes item in mainList)
			{
				// The target is the receiver of Equals, so a null target throws before any
				// comparison. Links whose Type is null are skipped, because Equals(null) is false.
				if (target.Equals(item.Type))
				{
					returnList.Add(item);
				}
			}
			// The read-only wrapper sits over a list built on this call alone. It does not follow
			// later changes in the store, and it is empty, not null, when nothing matches.
			return returnList.AsReadOnly();
		}
		/// <summary>
		/// Get the instance of ModelRootHasTypes that relates sourceInstance and targetInstance.
		/// </summary>
		/// <param name="source">ModelRoot used as source for the link search.</param>
		/// <param name="target">Type used as target for the link search.</param>
		/// <returns>Instance of ModelRootHasTypes link. Null is returned if the instance is not found.</returns>
		/// <devdoc>
		/// Searches the links attached to the source and returns the instance
		/// based on the target being the same as the link's target. This method
		/// does a linear search using the Equals() method for comparison on each
		/// member.
		/// </devdoc>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Company.Language4.ModelRootHasTypes GetLink(global::Company.Language4.ModelRoot source, global::Company.Language4.ModelType target)
		{
			global::System.Collections.Generic.IList<global::Company.Language4.ModelRootHasTypes> mainList =
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.ModelRootHasTypes>(source, global::Company.Language4.ModelRootHasTypes.ModelRootDomainRoleId);
			foreach (global::Company.Language4.ModelRootHasTypes item in mainList)
			{
				if (target.Equals(item.Type))
				{
					// Only the first matching link, in the order the store lists them, is
					// returned. Any later link to the same target is ignored.
					return item;
				}
			}
			// Null means the source holds no link to this target. The same result comes back when
			// the source has no ModelRootHasTypes links at all.
			return null;
		}
		#endregion
	}
	#endregion
}
namespace Company.Language4
{
	#region CommentReferencesSubjects domain relationship

	/// <summary>
	/// DomainRelationship CommentReferencesSubjects.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("5a62b1f8-29ee-4a58-b600-9e1cc123e482")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.CommentReferencesSubjects.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.CommentReferencesSubjects.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]	[Microsoft.VisualStudio.Modeling.DomainRelationship]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
	[global::System.CLSCompliant(true)]
	public class CommentReferencesSubjects : Microsoft.VisualStudio.Modeling.ElementLink
	{
		/// <summary>
		/// CommentReferencesSubjects domain relationship constructor.
		/// </summary>
		public CommentReferencesSubjects(global::Company.Language4.Comment source, global::Company.Language4.ModelType target)
			:
				base((source != null ? source.Partition : null), new Microsoft.VisualStudio.Modeling.RoleAssignment[] { new Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.Language4.CommentReferencesSubjects.CommentDomainRoleId, source), new Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.Language4.CommentReferencesSubjects.SubjectDomainRoleId, target) }, null)
		{
		}
		/// <summary>
		/// CommentReferencesSubjects domain relationship constructor.
		/// </summary>
		public CommentReferencesSubjects(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: 
				base((store != null ? store.DefaultPartitionForClass(CommentReferencesSubjects.DomainClassId) : null), roleAssignments, null)
		{
		}
		/// <summary>
		/// CommentReferencesSubjects domain relationship constructor.
		/// </summary>
		public CommentReferencesSubjects(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base((store != null ? store.DefaultPartitionForClass(CommentReferencesSubjects.DomainClassId) : null), roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// CommentReferencesSubjects domain relationship constructor.
		/// </summary>
		public CommentReferencesSubjects(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: 
				base(partition, roleAssignments, null)
		{
		}
		/// <summary>
		/// CommentReferencesSubjects domain relationship constructor.
		/// </summary>
		public CommentReferencesSubjects(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// DomainRelationship MemberId.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x5a62b1f8,0x29ee,0x4a58,0xb6,0x00,0x9e,0x1c,0xc1,0x23,0xe4,0x82);

		#region Role Comment

		/// <summary>
		/// Getter for property Comment.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.CommentReferencesSubjects/Comment.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.CommentReferencesSubjects/Comment.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("8511795d-553d-4bb9-aca4-d01d920f7ef6")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany, PropagatesCopy = Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, PropertyName = "Subjects", PropertyDisplayNameKey = "Company.Language4.CommentReferencesSubjects/Comment.PropertyDisplayName")]
		public virtual global::Company.Language4.Comment Comment
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// A direct cast, so a player of another type throws InvalidCastException rather
				// than giving null.
				return (global::Company.Language4.Comment)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Company.Language4.CommentReferencesSubjects.CommentDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Moves this reference link to another Comment inside the store. It needs an open
				// transaction.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Company.Language4.CommentReferencesSubjects.CommentDomainRoleId, value);
			}
		}
		/// <summary>
		/// Static getter for role Comment.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.Comment> GetComments(global::Company.Language4.ModelType element)
		{
			// The key is the role the ModelType plays as Subject. Passing CommentDomainRoleId here
			// would read the relationship from the wrong side and return nothing useful.
			return Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.Comment>, global::Company.Language4.Comment>(element, global::Company.Language4.CommentReferencesSubjects.SubjectDomainRoleId);
		}
		/// <summary>
		/// RoleId for Comment.
		/// </summary>
		public static readonly System.Guid CommentDomainRoleId = new System.Guid(0x8511795d,0x553d,0x4bb9,0xac,0xa4,0xd0,0x1d,0x92,0x0f,0x7e,0xf6);
		#endregion
		#region Role Subject

		/// <summary>
		/// Getter for property Subject.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.CommentReferencesSubjects/Subject.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.CommentReferencesSubjects/Subject.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("95248929-c734-4fd6-b927-8c545b01e4d1")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany, PropagatesCopy = Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, PropertyName = "Comments", PropertyDisplayNameKey = "Company.Language4.CommentReferencesSubjects/Subject.PropertyDisplayName")]
		public virtual global::Company.Language4.ModelType Subject
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// A direct cast, so a player that is not a ModelType throws.
				return (global::Company.Language4.ModelType)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Company.Language4.CommentReferencesSubjects.SubjectDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Re-points the reference to another ModelType. It needs an open transaction.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Company.Language4.CommentReferencesSubjects.SubjectDomainRoleId, value);
			}
		}
		/// <summary>
		/// Static getter for role Subject.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelType> GetSubjects(global::Company.Language4.Comment element)
		{
			// The key is the Comment role, and the result holds the referenced ModelTypes. Both
			// roles of this relationship are ZeroMany, so one type can appear under many comments.
			return Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelType>, global::Company.Language4.ModelType>(element, global::Company.Language4.CommentReferencesSubjects.CommentDomainRoleId);
		}
		/// <summary>
		/// RoleId for Subject.
		/// </summary>
		public static readonly System.Guid SubjectDomainRoleId = new System.Guid(0x95248929,0xc734,0x4fd6,0xb9,0x27,0x8c,0x54,0x5b,0x01,0xe4,0xd1);
		#endregion
		#region Link helper methods

		/// <summary>
		/// Get all instances of CommentReferencesSubjects that link to toComment.
		/// </summary>
		/// <param name="commentInstance">Comment instance to use as target of the link.</param>
		/// <returns>Returned read only list</returns>
		/// <devdoc>
		/// In order to match generated code style, this method returns a
		/// ReadOnlyCollection<CommentReferencesSubjects> object for
		/// the instance passed in. If you need to manipulate this
		/// return value, use a List<CommentReferencesSubjects> or a
		/// LinkedElementCollection<CommentReferencesSubjects> instead of a Collection<CommentReferencesSubjects>.
		/// </devdoc>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.CommentReferencesSubjects> GetLinksToSubjects(global::Company.Language4.Comment commentInstance)
		{
			// The links returned are those where this Comment plays the source role. The list is
			// empty when the comment refers to no subject.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.CommentReferencesSubjects>(commentInstance, global::Company.Language4.CommentReferencesSubjects.CommentDomainRoleId);
		}
		/// <summary>
		/// Get all instances of CommentReferencesSubjects that link to fromComment.
		/// </summary>
		/// <param name="subjectInstance">ModelType instance to use as target of the link.</param>
		/// <returns>Returned read only list</returns>
		/// <devdoc>
		/// In order to match generated code style, this method returns a
		/// ReadOnlyCollection<CommentReferencesSubjects> object for
		/// the instance passed in. If you need to manipulate this
		/// return value, use a List<CommentReferencesSubjects> or a
		/// LinkedElementCollection<CommentReferencesSubjects> instead of a Collection<CommentReferencesSubjects>.
		/// </devdoc>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.CommentReferencesSubjects> GetLinksToComments(global::Company.Language4.ModelType subjectInstance)
		{
			// Both ends are ZeroMany and the relationship is not an embedding. So there is no
			// single-link lookup as there is for ModelRootHasTypes, and a list is returned from
			// the subject side as well. It is empty when no comment refers to the type.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.CommentReferencesSubjects>(subjectInstance, global::Company.Language4.CommentReferencesSubjects.SubjectDomainRoleId);
		}
		/// <summary>
		/// Get all instances of CommentReferencesSubjects that relate sourceInstance and targetInstance.
		/// </summary>
		/// <param name="source">Comment used as source for the link search.</param>
		/// <param name="target">Subject used as target for the link search.</param>
		/// <returns>Returned list of CommentReferencesSubjects links.</returns>
		/// <devdoc>
		/// Searches the links attached to the source and returns the list based
		/// on the target being the same as the link's target. This method does a
		/// linear search using the Equals() method for comparison on each member.
		/// </devdoc>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.CommentReferencesSubjects> GetLinks(global::Company.Language4.Comment source, global::Company.Language4.ModelType target)
		{
			global::System.Collections.Generic.IList<global::Company.Language4.CommentReferencesSubjects> mainList =
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.CommentReferencesSubjects>(source, global::Company.Language4.CommentReferencesSubjects.CommentDomainRoleId);
			global::System.Collections.Generic.List<global::Company.Language4.CommentReferencesSubjects> returnList =
				new global::System.Collections.Generic.List<global::Company.Language4.CommentReferencesSubjects>();
			// This is a linear pass over every reference the comment holds, and it keeps going
			// after the first match.
			foreach (global::Company.Language4.CommentReferencesSubjects item in mainList)
			{
				// Calling Equals on a null target throws. A non-null target never matches a link
				// whose Subject is null.
				if (target.Equals(item.Subject))
				{
					returnList.Add(item);
				}
			}
			// The result is a snapshot of matching links taken at call time. It is empty, not
			// null, when there are none.
			return returnList.AsReadOnly();
		}
		/// <summary>
		/// Get the instance of CommentReferencesSubjects that relates sourceInstance and targetInstance.
		/// </summary>
		/// <param name="source">Comment used as source for the link search.</param>
		/// <param name="target">Subject used as target for the link search.</param>
		/// <returns>Instance of CommentReferencesSubjects link. Null is returned if the instance is not found.</returns>
		/// <devdoc>
		/// Searches the links attached to the source and returns the instance
		/// based on the target being the same as the link's target. This method
		/// does a linear search using the Equals() method for comparison on each
		/// member.
		/// </devdoc>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Company.Language4.CommentReferencesSubjects GetLink(global::Company.Language4.Comment source, global::Company.Language4.ModelType target)
		{
			global::System.Collections.Generic.IList<global::Company.Language4.CommentReferencesSubjects> mainList =
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.CommentReferencesSubjects>(source, global::Company.Language4.CommentReferencesSubjects.CommentDomainRoleId);
			foreach (global::Company.Language4.CommentReferencesSubjects item in mainList)
			{
				if (target.Equals(item.Subject))
				{
					// Returns the first matching reference in store order. Any further links to
					// the same subject are not reported.
					return item;
				}
			}
			// Null means this comment does not reference the given type.
			return null;
		}
		#endregion
	}
	#endregion
}
namespace Company.Language4
{
	#region Implementation domain relationship

	/// <summary>
	/// DomainRelationship Implementation.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("7e501537-e253-46a7-99f1-4a09f5809948")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.Implementation.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.Implementation.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]	[Microsoft.VisualStudio.Modeling.DomainRelationship]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
	[global::System.CLSCompliant(true)]
	public class Implementation : Microsoft.VisualStudio.Modeling.ElementLink
	{
		/// <summary>
		/// Implementation domain relationship constructor.
		/// </summary>
		public Implementation(global::Company.Language4.ModelInterface source, global::Company.Language4.ModelType target)
			:
				base((source != null ? source.Partition : null), new Microsoft.VisualStudio.Modeling.RoleAssignment[] { new Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.Language4.Implementation.ImplementDomainRoleId, source), new Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.Language4.Implementation.ImplementorDomainRoleId, target) }, null)
		{
		}
		/// <summary>
		/// Implementation domain relationship constructor.
		/// </summary>
		public Implementation(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: 
				base((store != null ? store.DefaultPartitionForClass(Implementation.DomainClassId) : null), roleAssignments, null)
		{
		}
		/// <summary>
		/// Implementation domain relationship constructor.
		/// </summary>
		public Implementation(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base((store != null ? store.DefaultPartitionForClass(Implementation.DomainClassId) : null), roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// Implementation domain relationship constructor.
		/// </summary>
		public Implementation(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: 
				base(partition, roleAssignments, null)
		{
		}
		/// <summary>
		/// Implementation domain relationship constructor.
		/// </summary>
		public Implementation(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// DomainRelationship MemberId.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x7e501537,0xe253,0x46a7,0x99,0xf1,0x4a,0x09,0xf5,0x80,0x99,0x48);

		#region Role Implement

		/// <summary>
		/// Getter for property Implement.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.Implementation/Implement.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.Implementation/Implement.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("a76f1458-2082-4c76-8822-a55bca36fbcd")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany, PropagatesCopy = Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, PropertyName = "Implementors", PropertyDisplayNameKey = "Company.Language4.Implementation/Implement.PropertyDisplayName")]
		public virtual global::Company.Language4.ModelInterface Implement
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// A direct cast, so a player that is not a ModelInterface throws
				// InvalidCastException.
				return (global::Company.Language4.ModelInterface)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Company.Language4.Implementation.ImplementDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Re-points this link to another interface inside the store. It needs a
				// transaction.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Company.Language4.Implementation.ImplementDomainRoleId, value);
			}
		}
		/// <summary>
		/// Static getter for role Implement.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelInterface> GetImplements(global::Company.Language4.ModelType element)
		{
			// The key is the role the ModelType plays as Implementor. The result holds the
			// interfaces it implements.
			return Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelInterface>, global::Company.Language4.ModelInterface>(element, global::Company.Language4.Implementation.ImplementorDomainRoleId);
		}
		/// <summary>
		/// RoleId for Implement.
		/// </summary>
		public static readonly System.Guid ImplementDomainRoleId = new System.Guid(0xa76f1458,0x2082,0x4c76,0x88,0x22,0xa5,0x5b,0xca,0x36,0xfb,0xcd);
		#endregion
		#region Role Implementor

		/// <summary>
		/// Getter for property Implementor.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.Implementation/Implementor.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.Implementation/Implementor.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("2729f431-fb11-480e-ab39-27b179e0d644")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany, PropagatesCopy = Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, PropertyName = "Implements", PropertyDisplayNameKey = "Company.Language4.Implementation/Implementor.PropertyDisplayName")]
		public virtual global::Company.Language4.ModelType Implementor
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// A direct cast, so a player that is not a ModelType throws.
				return (global::Company.Language4.ModelType)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Company.Language4.Implementation.ImplementorDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Re-points this link to another implementing type. It needs a transaction.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Company.Language4.Implementation.ImplementorDomainRoleId, value);
			}
		}
		/// <summary>
		/// Static getter for role Implementor.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelType> GetImplementors(global::Company.Language4.ModelInterface element)
		{
			// The key is the role the ModelInterface plays as Implement. The result holds the
			// types that implement it, and it is empty when none do.
			return Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelType>, global::Company.Language4.ModelType>(element, global::Company.Language4.Implementation.ImplementDomainRoleId);
		}
		/// <summary>
		/// RoleId for Implementor.
		/// </summary>
		public static readonly System.Guid ImplementorDomainRoleId = new System.Guid(0x2729f431,0xfb11,0x480e,0xab,0x39,0x27,0xb1,0x79,0xe0,0xd6,0x44);
		#endregion
		#region Link helper methods

		/// <summary>
		/// Get all instances of Implementation that link to toModelInterface.
		/// </summary>
		/// <param name="implementInstance">ModelInterface instance to use as target of the link.</param>
		/// <returns>Returned read only list</returns>
		/// <devdoc>
		/// In order to match generated code style, this method returns a
		/// ReadOnlyCollection<Implementation> object for
		/// the instance passed in. If you need to manipulate this
		/// return value, use a List<Implementation> or a
		/// LinkedElementCollection<Implementation> instead of a Collection<Implementation>.
		/// </devdoc>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.Implementation> GetLinksToImplementors(global::Company.Language4.ModelInterface implementInstance)
		{
			// The links returned are those where this interface is the source. The list is empty
			// when no type implements it.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.Implementation>(implementInstance, global::Company.Language4.Implementation.ImplementDomainRoleId);
		}
		/// <summary>
		/// Get all instances of Implementation that link to fromModelInterface.
		/// </summary>
		/// <param name="implementorInstance">ModelType instance to use as target of the link.</param>
		/// <returns>Returned read only list</returns>
		/// <devdoc>
		/// In order to match generated code style, this method returns a
		/// ReadOnlyCollection<Implementation> object for
		/// the instance passed in. If you need to manipulate this
		/// return value, use a List<Implementation> or a
		/// LinkedElementCollection<Implementation> instead of a Collection<Implementation>.
		/// </devdoc>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.Implementation> GetLinksToImplements(global::Company.Language4.ModelType implementorInstance)
		{
			// The lookup is from the ModelType side. One type may implement many interfaces, so a
			// list is returned.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.Implementation>(implementorInstance, global::Company.Language4.Implementation.ImplementorDomainRoleId);
		}
		/// <summary>
		/// Get all instances of Implementation that relate sourceInstance and targetInstance.
		/// </summary>
		/// <param name="source">ModelInterface used as source for the link search.</param>
		/// <param name="target">Implementor used as target for the link search.</param>
		/// <returns>Returned list of Implementation links.</returns>
		/// <devdoc>
		/// Searches the links attached to the source and returns the list based
		/// on the target being the same as the link's target. This method does a
		/// linear search using the Equals() method for comparison on each member.
		/// </devdoc>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.Implementation> GetLinks(global::Company.Language4.ModelInterface source, global::Company.Language4.ModelType target)
		{
			global::System.Collections.Generic.IList<global::Company.Language4.Implementation> mainList =
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.Implementation>(source, global::Company.Language4.Implementation.ImplementDomainRoleId);
			global::System.Collections.Generic.List<global::Company.Language4.Implementation> returnList =
				new global::System.Collections.Generic.List<global::Company.Language4.Implementation>();
			// This is a linear scan over all links from the interface, with no early exit.
			foreach (global::Company.Language4.Implementation item in mainList)
			{
				// A null target throws on Equals. A non-null target never matches a link whose
				// Implementor is null.
				if (target.Equals(item.Implementor))
				{
					returnList.Add(item);
				}
			}
			// Read-only snapshot of the matches found. It is empty, not null, when the pair is
			// unrelated.
			return returnList.AsReadOnly();
		}
		/// <summary>
		/// Get the instance of Implementation that relates sourceInstance and targetInstance.
		/// </summary>
		/// <param name="source">ModelInterface used as source for the link search.</param>
		/// <param name="target">Implementor used as target for the link search.</param>
		/// <returns>Instance of Implementation link. Null is returned if the instance is not found.</returns>
		/// <devdoc>
		/// Searches the links attached to the source and returns the instance
		/// based on the target being the same as the link's target. This method
		/// does a linear search using the Equals() method for comparison on each
		/// member.
		/// </devdoc>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Company.Language4.Implementation GetLink(global::Company.Language4.ModelInterface source, global::Company.Language4.ModelType target)
		{
			global::System.Collections.Generic.IList<global::Company.Language4.Implementation> mainList =
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.Implementation>(source, global::Company.Language4.Implementation.ImplementDomainRoleId);
			foreach (global::Company.Language4.Implementation item in mainList)
			{
				if (target.Equals(item.Implementor))
				{
					// Returns the first match in store order only.
					return item;
				}
			}
			// Null means the interface has no Implementation link to this type.
			return null;
		}
		#endregion
	}
	#endregion
}
#pragma warning restore 219, 162

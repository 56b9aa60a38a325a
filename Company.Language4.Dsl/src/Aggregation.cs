/*
 * Defines Composition, a link type in a Visual Studio DSL store that joins one ModelClass in the
 * source role to one ModelClass in the target role, with zero or many links allowed at each end.
 * It shares the Association base with Aggregation, and its overridden Source and Target properties
 * point at the Composition-specific role properties. The two role ID fields are the keys that
 * DomainRoleInfo and ModelElement use to read or change a link's players and to walk from a class
 * to its links or to the classes at their far end. AllowsDuplicates is true, so one pair of
 * classes can be joined by several links, and the pair lookup returns a collection. Static helpers
 * take an element and the role it plays. Instance properties act on one existing link.
 */
#pragma warning disable 1591

namespace Company.Language4
{
	/// <summary>
	/// Association: Aggregation.
	/// </summary>
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Company.Language4.Aggregation.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::Company.Language4.Language4DomainModel))]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Company.Language4.Aggregation.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("c1a5d7d3-752e-4481-aafc-d65efd2248d3")]
	[Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute(AllowsDuplicates=true)]
	public class Aggregation : global::Company.Language4.Association
	{
		#region Constructor, domain properties
		/// <summary>
		/// Aggregation domain class Id.
		/// </summary>
		public static new readonly global::System.Guid DomainClassId = new global::System.Guid(0xc1a5d7d3, 0x752e, 0x4481, 0xaa, 0xfc, 0xd6, 0x5e, 0xfd, 0x22, 0x48, 0xd3);
		/// <summary>
		/// Relationship constructor
		/// </summary>
		/// <param name="source">Role player for Source</param>
		/// <param name="target">Role player for Target</param>
		public Aggregation(global::Company.Language4.ModelClass source, global::Company.Language4.ModelClass target)
			: base((source != null) ? source.Partition : null, new global::Microsoft.VisualStudio.Modeling.RoleAssignment[]{new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.Language4.Aggregation.AggregationSourceDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.Language4.Aggregation.AggregationTargetDomainRoleId, target)}, null){
		}

		/// <summary>
		/// Aggregation relationship constructor
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the new link.</param>
		public Aggregation(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base((store != null) ? store.DefaultPartitionForClass(Aggregation.DomainClassId) : null, roleAssignments, null){
		}

		/// <summary>
		/// Aggregation relationship constructor
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the new link.</param>
		/// <param name="propertyAssignments">Property assignments for the new link.</param>
		public Aggregation(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base((store != null) ? store.DefaultPartitionForClass(Aggregation.DomainClassId) : null, roleAssignments, propertyAssignments){
		}

		/// <summary>
		/// Aggregation relationship constructor
		/// </summary>
		/// <param name="partition">Partition where the new element is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the new link.</param>
		public Aggregation(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null){
		}

		/// <summary>
		/// Aggregation relationship constructor
		/// </summary>
		/// <param name="partition">Partition where the new element is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the new link.</param>
		/// <param name="propertyAssignments">Property assignments for the new link.</param>
		public Aggregation(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments){
		}
		#region AggregationSource domain role

		/// <summary>
		/// Aggregation domain role AggregationSource Id.
		/// </summary>
		public static readonly global::System.Guid AggregationSourceDomainRoleId = new global::System.Guid(0x4d355975, 0x588f, 0x4a50, 0xb2, 0x3d, 0x89, 0x50, 0xec, 0xb4, 0x4a, 0x79);
		/// <summary>
		/// Gets or sets the AggregationSource domain role for this object.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="AggregationTargets", PropertyDisplayNameKey="Company.Language4.Aggregation/AggregationSource.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Company.Language4.Aggregation/AggregationSource.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Company.Language4.Aggregation/AggregationSource.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("4d355975-588f-4a50-b23d-8950ecb44a79")]
		public virtual global::Company.Language4.ModelClass AggregationSource
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the player of the source role of this link from the store and casts it to
				// ModelClass, the type this role is declared with.
				return (global::Company.Language4.ModelClass)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Company.Language4.Aggregation.AggregationSourceDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Replaces the source-role player of this existing link instead of creating a new
				// link, so the same link object then joins value to the unchanged target.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Company.Language4.Aggregation.AggregationSourceDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the AggregationSources of the given aggregation target.
		/// </summary>
		/// <param name="element">The role player in the AggregationTarget domain role.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass> GetAggregationSources(global::Company.Language4.ModelClass element)
		{
			// The role ID passed is the role the given element plays, not the role being returned.
			// Because element sits in the target role, the result holds the ModelClass elements at
			// the source end of its Aggregation links.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass>, global::Company.Language4.ModelClass>(element, global::Company.Language4.Aggregation.AggregationTargetDomainRoleId);
		}
	
		#endregion
		#region AggregationTarget domain role

		/// <summary>
		/// Aggregation domain role AggregationTarget Id.
		/// </summary>
		public static readonly global::System.Guid AggregationTargetDomainRoleId = new global::System.Guid(0xbdccd2bc, 0xde29, 0x4295, 0xb9, 0xbd, 0xf4, 0xdd, 0xfa, 0x11, 0x6c, 0x0a);
		/// <summary>
		/// Gets or sets the AggregationTarget domain role for this object.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="AggregationSources", PropertyDisplayNameKey="Company.Language4.Aggregation/AggregationTarget.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Company.Language4.Aggregation/AggregationTarget.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Company.Language4.Aggregation/AggregationTarget.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("bdccd2bc-de29-4295-b9bd-f4ddfa116c0a")]
		public virtual global::Company.Language4.ModelClass AggregationTarget
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the player of the target role of this link from the store and casts it to
				// ModelClass, the type this role is declared with.
				return (global::Company.Language4.ModelClass)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Company.Language4.Aggregation.AggregationTargetDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Moves the target end of this link to value and keeps its source, so the link
				// object and its identity stay the same.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Company.Language4.Aggregation.AggregationTargetDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the AggregationTargets of the given aggregation source.
		/// </summary>
		/// <param name="element">The role player in the AggregationSource domain role.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass> GetAggregationTargets(global::Company.Language4.ModelClass element)
		{
			// Mirrors GetAggregationSources. Element plays the source role, so passing the source
			// role ID returns the ModelClass elements at the target end of its links.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass>, global::Company.Language4.ModelClass>(element, global::Company.Language4.Aggregation.AggregationSourceDomainRoleId);
		}
	
		#endregion
		#endregion
		#region Convenience Properties

		/// <summary>
		/// Convenience Property
		/// </summary>
		public override global::Company.Language4.ModelClass Source
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Forwards the Association-level Source to AggregationSource, so code that holds
				// the base type reads the same role player.
				return this.AggregationSource;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning Source goes through AggregationSource, so it reassigns the role player
				// on this link in the store.
				this.AggregationSource = value;
			}
		}

		/// <summary>
		/// Convenience Property
		/// </summary>
		public override global::Company.Language4.ModelClass Target
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Forwards the Association-level Target to AggregationTarget, so base-typed
				// callers see the same player.
				return this.AggregationTarget;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning Target reassigns the target-role player of this link through
				// AggregationTarget.
				this.AggregationTarget = value;
			}
		}
		#endregion
		#region Convenience Methods

		/// <summary>Helper Method</summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.Aggregation> GetLinksToAggregationTargets(global::Company.Language4.ModelClass aggregationSourceInstance)
		{
			// Returns the link objects themselves, not the classes at their far end, for every
			// Aggregation in which the given instance plays the source role. Use this when a link
			// itself must be inspected or removed.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.Aggregation>(aggregationSourceInstance, global::Company.Language4.Aggregation.AggregationSourceDomainRoleId);
		}

		/// <summary>Helper Method</summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.Aggregation> GetLinksToAggregationSources(global::Company.Language4.ModelClass aggregationTargetInstance)
		{
			// Returns every Aggregation link in which the given instance plays the target role, as
			// link objects.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.Aggregation>(aggregationTargetInstance, global::Company.Language4.Aggregation.AggregationTargetDomainRoleId);
		}

		/// <summary>Helper Method</summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.Aggregation> GetLinks(global::Company.Language4.ModelClass source, global::Company.Language4.ModelClass target)
		{
			// Matches go into a new list because duplicates are allowed, so several links can join
			// the same source and target.
			global::System.Collections.Generic.List<global::Company.Language4.Aggregation> links = new System.Collections.Generic.List<global::Company.Language4.Aggregation>();
			// Starts from every Aggregation in which source plays the source role. The loop below
			// filters these by target.
			global::System.Collections.Generic.IList < global::Company.Language4.Aggregation > linksList =
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.Aggregation>(source, global::Company.Language4.Aggregation.AggregationSourceDomainRoleId);
			foreach (global::Company.Language4.Aggregation link in linksList)
			{
				// Equals is called on target, so target must not be null whenever source has at
				// least one link. If source has no links, the loop never runs. Example: if A links
				// to B, to C and again to B, then GetLinks(A, B) returns the two links to B.
				if (target.Equals(link.AggregationTarget))
				{
					links.Add(link);
				}
			}
			// Wraps the list as read-only so callers cannot change it. When nothing matches, the
			// result is an empty collection, not null.
			return links.AsReadOnly();
		}
		#endregion

	}
}
#pragma warning restore 1591

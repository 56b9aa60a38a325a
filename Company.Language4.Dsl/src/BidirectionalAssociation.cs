using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;

namespace Company.Language4
{
	#region BidirectionalAssociation domain class

	/// <summary>
	/// DomainClass BidirectionalAssociation.
	/// Bidirectional association relationship.
	/// </summary>
	[DomainRelationship(AllowsDuplicates=true)]
	[DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
	[DescriptionResource("Company.Language4.BidirectionalAssociation.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("Company.Language4.BidirectionalAssociation.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	[DomainObjectId("c905eae7-d41a-4e05-8b98-833eaff95ecf")]
	public class BidirectionalAssociation : global::Company.Language4.Association
	{
		#region Constructor, domain class Id
		
		/// <summary>
		/// DomainClass BidirectionalAssociation: Company.Language4.BidirectionalAssociation
		/// Bidirectional association relationship.
		/// </summary>
		/// <param name="source">Source element <see cref="ModelClass"/></param>
		/// <param name="target">Target element <see cref="ModelClass"/></param>
	    public BidirectionalAssociation(global::Company.Language4.ModelClass source, global::Company.Language4.ModelClass target)
            : base(source == null ? null : source.Partition,
		      new global::Microsoft.VisualStudio.Modeling.RoleAssignment[]{
                        new global::Microsoft.VisualStudio.Modeling.RoleAssignment(BidirectionalAssociation.BidirectionalSourceDomainRoleId, source),
                        new global::Microsoft.VisualStudio.Modeling.RoleAssignment(BidirectionalAssociation.BidirectionalTargetDomainRoleId, target)},
                      null)
		{
		}

		/// <summary>
		/// DomainClass BidirectionalAssociation: Company.Language4.BidirectionalAssociation
		/// Bidirectional association relationship.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="roleAssignments">List of relationships in which the new element should participate, and the other roles played in those relationships. May be null.</param>
		public BidirectionalAssociation(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(store, roleAssignments, null)
		{
		}
	
		/// <summary>
		/// DomainClass BidirectionalAssociation: Company.Language4.BidirectionalAssociation
		/// Bidirectional association relationship.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and respective values for the new element. May be null.</param>
		/// <param name="roleAssignments">List of relationships in which the new element should participate, and the other roles played in those relationships. May be null.</param>
		public BidirectionalAssociation(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(store == null ? null : store.DefaultPartitionForClass(BidirectionalAssociation.DomainClassId), roleAssignments, propertyAssignments)
		{
		}
		

		/// <summary>
		/// DomainClass BidirectionalAssociation: Company.Language4.BidirectionalAssociation
		/// Bidirectional association relationship.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="roleAssignments">List of relationships in which the new element should participate, and the other roles played in those relationships. May be null.</param>
		public BidirectionalAssociation(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}
	
		/// <summary>
		/// DomainClass BidirectionalAssociation: Company.Language4.BidirectionalAssociation
		/// Bidirectional association relationship.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and respective values for the new element. May be null.</param>
		/// <param name="roleAssignments">List of relationships in which the new element should participate, and the other roles played in those relationships. May be null.</param>
		public BidirectionalAssociation(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Domain Class Id for BidirectionalAssociation
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xc905eae7, 0xd41a, 0x4e05, 0x8b, 0x98, 0x83, 0x3e, 0xaf, 0xf9, 0x5e, 0xcf);

		/// <summary>
		/// Domain Role Id for BidirectionalAssociation.BidirectionalSource
		/// </summary>
		public static readonly global::System.Guid BidirectionalSourceDomainRoleId = new global::System.Guid(0xd5a8ac84, 0x95a7, 0x4df1, 0x8c, 0x39, 0xd, 0x8f, 0xbb, 0x59, 0xbe, 0xc2);
		/// <summary>
		/// Domain Role Id for BidirectionalAssociation.BidirectionalTarget
		/// </summary>
		public static readonly global::System.Guid BidirectionalTargetDomainRoleId = new global::System.Guid(0xcc01c279, 0x244d, 0x4c4c, 0xba, 0x78, 0x97, 0x95, 0x65, 0xae, 0xd6, 0x39);
		#endregion
		#region Association Role: BidirectionalSource
	
		/// <summary>
		/// Domain Role BidirectionalSource
		/// </summary>
		[DomainObjectId("d5a8ac84-95a7-4df1-8c39-0d8fbb59bec2")]
		[DisplayNameResource("Company.Language4.BidirectionalAssociation/BidirectionalSource.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Company.Language4.BidirectionalAssociation/BidirectionalSource.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Source, PropertyName="BidirectionalTargets", PropertyDisplayNameKey="Company.Language4.BidirectionalAssociation/BidirectionalSource.PropertyDisplayName", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		public virtual global::Company.Language4.ModelClass BidirectionalSource
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The cast is direct, so a player of another type throws InvalidCastException
				// rather than returning null. BidirectionalSourceDomainRoleId must stay equal to
				// the DomainObjectId string on this property.
				return ((global::Company.Language4.ModelClass)(DomainRoleInfo.GetRolePlayer(this, BidirectionalAssociation.BidirectionalSourceDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning reconnects this same link to another ModelClass. The relationship
				// allows duplicates and both ends are ZeroMany, so any number of links may join
				// the same pair.
				DomainRoleInfo.SetRolePlayer(this, BidirectionalAssociation.BidirectionalSourceDomainRoleId, value);
			}
		}
		
		
		#endregion
		#region Navigation for BidirectionalAssociation.BidirectionalSource using explicit role
		/// <summary>
		/// Collection Accessor for ModelClass.BidirectionalTargets.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass> GetBidirectionalTargets(global::Company.Language4.ModelClass element)
		{
			// Navigating from the source role yields the elements at the target end. For links A→B
			// and A→C, GetBidirectionalTargets(A) holds B and C.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass>, global::Company.Language4.ModelClass>(element, BidirectionalAssociation.BidirectionalSourceDomainRoleId);
		}
		/// <summary>
		/// Override for role player access
		/// </summary>
		public override global::Company.Language4.ModelClass Source
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Maps the base Association.Source onto the BidirectionalSource role, so code that
				// only knows Association reads the same end.
				return this.BidirectionalSource;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Writing through the base property reconnects this link exactly as setting
				// BidirectionalSource does.
				this.BidirectionalSource = value;
			}
		}
		#endregion
		#region Association Role: BidirectionalTarget
	
		/// <summary>
		/// Domain Role BidirectionalTarget
		/// </summary>
		[DomainObjectId("cc01c279-244d-4c4c-ba78-979565aed639")]
		[DisplayNameResource("Company.Language4.BidirectionalAssociation/BidirectionalTarget.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Company.Language4.BidirectionalAssociation/BidirectionalTarget.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Target, PropertyName="BidirectionalSources", PropertyDisplayNameKey="Company.Language4.BidirectionalAssociation/BidirectionalTarget.PropertyDisplayName", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		public virtual global::Company.Language4.ModelClass BidirectionalTarget
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Direct cast, as for the source. BidirectionalTargetDomainRoleId must stay equal
				// to the DomainObjectId string on this property.
				return ((global::Company.Language4.ModelClass)(DomainRoleInfo.GetRolePlayer(this, BidirectionalAssociation.BidirectionalTargetDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning reconnects this link's target end; the source end is left as it is.
				DomainRoleInfo.SetRolePlayer(this, BidirectionalAssociation.BidirectionalTargetDomainRoleId, value);
			}
		}
		
		
		#endregion
		#region Navigation for BidirectionalAssociation.BidirectionalTarget using explicit role
		/// <summary>
		/// Collection Accessor for ModelClass.BidirectionalSources.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass> GetBidirectionalSources(global::Company.Language4.ModelClass element)
		{
			// Navigating from the target role yields the source ends. For links A→B and C→B,
			// GetBidirectionalSources(B) holds A and C.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass>, global::Company.Language4.ModelClass>(element, BidirectionalAssociation.BidirectionalTargetDomainRoleId);
		}
		/// <summary>
		/// Override for role player access
		/// </summary>
		public override global::Company.Language4.ModelClass Target
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Maps the base Association.Target onto the BidirectionalTarget role.
				return this.BidirectionalTarget;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Writing through the base property reconnects the target end just as setting
				// BidirectionalTarget does.
				this.BidirectionalTarget = value;
			}
		}
		#endregion
		#region Featured link retrieval BidirectionalAssociation.BidirectionalSource using explicit role
		/// <summary>
		/// Gets all <see cref="BidirectionalAssociation">links</see> to the bidirectionalTargets of the specified <see cref="ModelClass">source</see> element.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.BidirectionalAssociation> GetLinksToBidirectionalTargets(global::Company.Language4.ModelClass bidirectionalSourceInstance)
		{
			// Returns the links themselves, one entry per link, so duplicate links between the
			// same pair appear separately.
			return DomainRoleInfo.GetElementLinks<global::Company.Language4.BidirectionalAssociation>(bidirectionalSourceInstance, BidirectionalAssociation.BidirectionalSourceDomainRoleId);
		}
		#endregion
		#region Featured link retrieval BidirectionalAssociation.BidirectionalTarget using explicit role
		/// <summary>
		/// Gets all <see cref="BidirectionalAssociation">links</see> to the bidirectionalSources of the specified <see cref="ModelClass">source</see> element.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.BidirectionalAssociation> GetLinksToBidirectionalSources(global::Company.Language4.ModelClass bidirectionalTargetInstance)
		{
			// The argument plays the target role here, and only links that end at it are returned.
			return DomainRoleInfo.GetElementLinks<global::Company.Language4.BidirectionalAssociation>(bidirectionalTargetInstance, BidirectionalAssociation.BidirectionalTargetDomainRoleId);
		}
		#endregion
		#region Featured links retrieval BidirectionalAssociation.BidirectionalSource
		///<summary>
		/// Gets all <see cref="BidirectionalAssociation">links</see> between two instances.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.BidirectionalAssociation> GetLinks(global::Company.Language4.ModelClass source, global::Company.Language4.ModelClass target)
		{
			// Collects only links running from source to target; a link from target back to source
			// is not included. With A→B twice and B→A once, GetLinks(A, B) returns two links and
			// GetLinks(B, A) returns one.
			System.Collections.Generic.List<global::Company.Language4.BidirectionalAssociation> links = new System.Collections.Generic.List<global::Company.Language4.BidirectionalAssociation>();
			System.Collections.Generic.IList<global::Company.Language4.BidirectionalAssociation> sourceLinks = DomainRoleInfo.GetElementLinks<global::Company.Language4.BidirectionalAssociation>(source, BidirectionalAssociation.BidirectionalSourceDomainRoleId);
			// Only the source's outgoing links are scanned, so the cost grows with the source's
			// link count.
			foreach (global::Company.Language4.BidirectionalAssociation current in sourceLinks)
			{
				// target is dereferenced here, so a null target throws NullReferenceException as
				// soon as source has an outgoing link. With no outgoing links the result is empty.
				if (target.Equals(current.BidirectionalTarget))
				{
					links.Add(current);
				}
			}
			// The wrapped list is local and never touched again, so the result does not follow
			// later link changes.
			return links.AsReadOnly();
		}
		#endregion
	}
	#endregion
}

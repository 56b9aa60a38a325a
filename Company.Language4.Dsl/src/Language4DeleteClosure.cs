using System;
using System.Collections.Specialized;
using Microsoft.VisualStudio.Modeling;
namespace Company.Language4
{
	/// <summary>
	/// DeleteClosure base class for the Language4 domain.
	/// </summary>
	[System.CLSCompliant(true)]
	public class Language4DeleteClosureBase : IElementVisitorFilter
	{
		#region Constructor
		/// <summary>
		///  Constructor
		/// </summary>
		public Language4DeleteClosureBase()
		{
			// These are the role ids whose players ShouldVisitRolePlayer accepts. Attributes,
			// comments, operations and types reached through these roles are taken into the delete
			// closure. Only the presence of the key is checked, and the true value is never read.
			this.DomainRoles.Add(ClassHasAttributes.AttributeDomainRoleId, true);
			this.DomainRoles.Add(ModelRootHasComments.CommentDomainRoleId, true);
			this.DomainRoles.Add(ClassHasOperations.OperationDomainRoleId, true);
			this.DomainRoles.Add(InterfaceHasOperation.OperationDomainRoleId, true);
			this.DomainRoles.Add(ModelRootHasTypes.TypeDomainRoleId, true);
		}
		#endregion
		#region Methods
		/// <summary>
		/// Called when relationship is about to be visited.
		/// </summary>
		/// <param name="walker">The walker.</param>
		/// <param name="sourceElement">Source element for the relationship</param>
		/// <param name="sourceRoleInfo">Role info for the source element</param>
		/// <param name="domainRelationshipInfo">Relationship about to be visited.</param>
		/// <param name="targetRelationship">Actual relationship instance about to be visited.</param>
		/// <returns>Result of the visit.</returns>
		public virtual VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			// Every relationship is walked. Filtering happens only at the role-player step.
			return VisitorFilterResult.Yes;
		}
		
		/// <summary>
		/// Called when role player is about to be visited.
		/// </summary>
		/// <param name="walker">The walker.</param>
		/// <param name="sourceElement">Source element for the role player</param>
		/// <param name="elementLink">The element link</param>
		/// <param name="targetDomainRole">Role player about to be visited.</param>
		/// <param name="targetRolePlayer">Actual model element instance about to be visited.</param>
		/// <returns>Result of the visit.</returns>
		public virtual VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			if (targetDomainRole == null)
			{
				throw new ArgumentNullException("targetDomainRole");
			}
			// A role that is not listed gets DoNotCare rather than No, which leaves the choice to
			// the walker or to other filters.
			return (this.DomainRoles.Contains(targetDomainRole.Id) ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare);
		}
		#endregion
		#region Properties
		/// <summary>
		/// Returns the DomainRoles that should participate in this closure.
		/// </summary>
		private HybridDictionary DomainRoles
		{
			get
			{
				if (this.domainRoles == null)
				{
					// The dictionary is created on first use, which is the constructor's first
					// Add.
					this.domainRoles = new HybridDictionary();
				}
				return this.domainRoles;
			}
		}
		#endregion
		#region Fields
		/// <summary>
		/// The keys are domain role Guids.
		/// </summary>
		private HybridDictionary domainRoles;//DomainRoleId --> bool
		#endregion
	}
	/// <summary>
	/// DeleteClosure class for the Language4 domain.
	/// </summary>
	[System.CLSCompliant(true)]
	public class Language4DeleteClosure : Language4DeleteClosureBase, IElementVisitorFilter
	{
		#region Constructor
		/// <summary>
		///  Constructor
		/// </summary>
		public Language4DeleteClosure()
		{
		}
		#endregion
	}
}

namespace Microsoft.VisualStudio.Modeling
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;

	#region Closures

	public interface IElementVisitor
	{
		void StartVisit(ElementWalker walker);
		bool Visit(ElementWalker walker, ModelElement element);
		void EndVisit(ElementWalker walker);
	}

	/// <summary>
	/// Decides which links and role players a walk goes on to.
	/// </summary>
	public interface IElementVisitorFilter
	{
		VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship);
		VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer);
	}

	/// <summary>
	/// Walks from elements through their links to the role players the filter lets it reach.
	/// </summary>
	public class ElementWalker
	{
		private readonly IElementVisitor visitor;
		private readonly IElementVisitorFilter filter;
		private readonly HashSet<ModelElement> visited = new HashSet<ModelElement>();

		public ElementWalker(IElementVisitor visitor, IElementVisitorFilter filter)
		{
			this.visitor = visitor;
			this.filter = filter;
		}

		public void DoVisitElement(ModelElement element)
		{
			this.DoVisitElements(new[] { element });
		}

		public void DoVisitElements(IEnumerable<ModelElement> elements)
		{
			this.visitor.StartVisit(this);
			foreach (ModelElement element in elements)
			{
				this.Walk(element);
			}
			this.visitor.EndVisit(this);
		}

		private void Walk(ModelElement element)
		{
			if (element == null || element.IsDeleted || !this.visited.Add(element) || !this.visitor.Visit(this, element))
			{
				return;
			}
			ElementLink self = element as ElementLink;
			if (self != null)
			{
				for (int i = 0; i < 2; i++)
				{
					ModelElement player = self.GetPlayer(i);
					if (player != null && this.filter.ShouldVisitRolePlayer(this, self, self, self.GetDomainRelationship().DomainRoles[i], player) == VisitorFilterResult.Yes)
					{
						this.Walk(player);
					}
				}
			}
			for (int index = 0; index < 2; index++)
			{
				foreach (ElementLink link in element.links[index].ToArray())
				{
					DomainRelationshipInfo relationship = link.GetDomainRelationship();
					DomainRoleInfo role = relationship.DomainRoles[index];
					if (this.filter.ShouldVisitRelationship(this, element, role, relationship, link) != VisitorFilterResult.Yes)
					{
						continue;
					}
					this.Walk(link);
					ModelElement opposite = link.GetPlayer(1 - index);
					if (opposite != null && this.filter.ShouldVisitRolePlayer(this, element, link, role.OppositeDomainRole, opposite) == VisitorFilterResult.Yes)
					{
						this.Walk(opposite);
					}
				}
			}
		}
	}

	internal sealed class CollectingVisitor : IElementVisitor
	{
		private readonly ICollection<ModelElement> elements;

		public CollectingVisitor(ICollection<ModelElement> elements)
		{
			this.elements = elements;
		}

		public void StartVisit(ElementWalker walker) { }
		public void EndVisit(ElementWalker walker) { }

		public bool Visit(ElementWalker walker, ModelElement element)
		{
			this.elements.Add(element);
			return true;
		}
	}

	/// <summary>
	/// Asks each of its filters; one that says Never wins, then one that says Yes.
	/// </summary>
	public class ChainingElementVisitorFilter : IElementVisitorFilter
	{
		private readonly List<IElementVisitorFilter> filters = new List<IElementVisitorFilter>();

		public void AddFilter(IElementVisitorFilter filter)
		{
			this.filters.Add(filter);
		}

		private static VisitorFilterResult Combine(IEnumerable<VisitorFilterResult> results)
		{
			VisitorFilterResult result = VisitorFilterResult.DoNotCare;
			foreach (VisitorFilterResult r in results)
			{
				if (r == VisitorFilterResult.Never) return r;
				if (r == VisitorFilterResult.Yes) result = r;
			}
			return result;
		}

		public VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return Combine(this.filters.Select(f => f.ShouldVisitRelationship(walker, sourceElement, sourceRoleInfo, domainRelationshipInfo, targetRelationship)).ToList());
		}

		public VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			return Combine(this.filters.Select(f => f.ShouldVisitRolePlayer(walker, sourceElement, elementLink, targetDomainRole, targetRolePlayer)).ToList());
		}
	}

	/// <summary>
	/// Copy closure by the roles' PropagatesCopy: a role that propagates copy takes its links and their other players along.
	/// </summary>
	public class CopyClosureFilter : IElementVisitorFilter
	{
		public virtual VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return sourceRoleInfo.PropagatesCopy == PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}

		public virtual VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			return sourceElement != elementLink && targetDomainRole.OppositeDomainRole.PropagatesCopy == PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}
	}

	public class CoreCopyClosure : CopyClosureFilter
	{
	}

	/// <summary>
	/// Delete closure by the roles' PropagatesDelete: deleting a role player deletes its links, and the other
	/// player of a link whose role propagates delete.
	/// </summary>
	public class CoreDeleteClosure : IElementVisitorFilter
	{
		public virtual VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return VisitorFilterResult.Yes;
		}

		public virtual VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			return targetDomainRole.PropagatesDelete ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}
	}

	#endregion

	#region Element groups and prototypes

	/// <summary>
	/// A set of elements (with root elements) that can be turned into a prototype.
	/// </summary>
	public class ElementGroup
	{
		private readonly List<ModelElement> elements = new List<ModelElement>();
		internal readonly List<ModelElement> rootElements = new List<ModelElement>();

		public ElementGroup(Partition partition)
		{
			this.Partition = partition;
		}

		public ElementGroup(Store store)
			: this(store.DefaultPartition)
		{
		}

		public Partition Partition { get; private set; }
		public ReadOnlyCollection<ModelElement> Elements { get { return this.elements.AsReadOnly(); } }
		public ReadOnlyCollection<ModelElement> RootElements { get { return this.rootElements.AsReadOnly(); } }

		public void Add(ModelElement element)
		{
			if (!this.elements.Contains(element)) this.elements.Add(element);
		}

		/// <summary>
		/// Adds the element and its copy closure (the domain models' copy filters decide what it takes along).
		/// </summary>
		public void AddGraph(ModelElement element, bool registerNewRoots)
		{
			if (registerNewRoots && !this.rootElements.Contains(element))
			{
				this.rootElements.Add(element);
			}
			List<ModelElement> closure = new List<ModelElement>();
			IElementVisitorFilter filter = element.Store.DomainModels.Select(m => m.GetClosureFilter(ClosureType.CopyClosure, new[] { element })).FirstOrDefault(f => f != null) ?? new CoreCopyClosure();
			new ElementWalker(new CollectingVisitor(closure), filter).DoVisitElement(element);
			foreach (ModelElement e in closure)
			{
				this.Add(e);
			}
		}

		public void AddGraph(ModelElement element)
		{
			this.AddGraph(element, false);
		}

		public ElementGroupPrototype CreatePrototype()
		{
			return new ElementGroupPrototype(this);
		}
	}

	/// <summary>
	/// A copy of an element group that outlives the group: classes, property values and links among its elements.
	/// </summary>
	[Serializable]
	public class ElementGroupPrototype
	{
		private readonly List<ProtoElement> protoElements = new List<ProtoElement>();
		private readonly List<ProtoLink> protoLinks = new List<ProtoLink>();

		internal ElementGroupPrototype(ElementGroup group)
		{
			foreach (ModelElement element in group.Elements)
			{
				ElementLink link = element as ElementLink;
				if (link == null)
				{
					this.protoElements.Add(new ProtoElement(element, group.RootElements.Contains(element)));
				}
				else if (group.Elements.Contains(link.GetPlayer(0)) && group.Elements.Contains(link.GetPlayer(1)))
				{
					this.protoLinks.Add(new ProtoLink(link));
				}
			}
		}

		public ReadOnlyCollection<ProtoElement> ProtoElements { get { return this.protoElements.AsReadOnly(); } }
		public ReadOnlyCollection<ProtoLink> ProtoLinks { get { return this.protoLinks.AsReadOnly(); } }
		public ReadOnlyCollection<ProtoElement> RootProtoElements { get { return this.protoElements.Where(p => p.IsRoot).ToList().AsReadOnly(); } }

		/// <summary>
		/// Makes new elements (with new ids) from the prototype in the given partition.
		/// </summary>
		internal ElementGroup CreateElements(Partition partition)
		{
			ElementGroup group = new ElementGroup(partition);
			Dictionary<Guid, ModelElement> created = new Dictionary<Guid, ModelElement>();
			DomainDataDirectory directory = partition.DomainDataDirectory;
			foreach (ProtoElement proto in this.protoElements)
			{
				ModelElement element = partition.Store.ElementFactory.CreateElement(partition, directory.GetDomainClass(proto.DomainClassId), proto.PropertyAssignments(directory));
				created[proto.ElementId] = element;
				group.Add(element);
				if (proto.IsRoot) group.rootElements.Add(element);
			}
			foreach (ProtoLink proto in this.protoLinks)
			{
				DomainRelationshipInfo relationship = directory.GetDomainRelationship(proto.DomainClassId);
				RoleAssignment[] roles =
				{
					new RoleAssignment(relationship.DomainRoles[0].Id, created[proto.SourceId]),
					new RoleAssignment(relationship.DomainRoles[1].Id, created[proto.TargetId]),
				};
				group.Add(partition.Store.ElementFactory.CreateElementLink(partition, relationship, roles, proto.PropertyAssignments(directory)));
			}
			return group;
		}
	}

	[Serializable]
	public abstract class ProtoElementBase
	{
		private readonly List<KeyValuePair<Guid, object>> values = new List<KeyValuePair<Guid, object>>();

		internal ProtoElementBase(ModelElement element)
		{
			this.DomainClassId = element.GetDomainClass().Id;
			this.ElementId = element.Id;
			foreach (DomainPropertyInfo property in element.GetDomainClass().AllDomainProperties)
			{
				this.values.Add(new KeyValuePair<Guid, object>(property.Id, property.GetValue(element)));
			}
		}

		public Guid DomainClassId { get; private set; }
		public Guid ElementId { get; private set; }

		internal PropertyAssignment[] PropertyAssignments(DomainDataDirectory directory)
		{
			return this.values.Select(v => new PropertyAssignment(v.Key, v.Value)).ToArray();
		}
	}

	[Serializable]
	public class ProtoElement : ProtoElementBase
	{
		internal ProtoElement(ModelElement element, bool isRoot)
			: base(element)
		{
			this.IsRoot = isRoot;
		}

		public bool IsRoot { get; private set; }
	}

	[Serializable]
	public class ProtoLink : ProtoElementBase
	{
		internal ProtoLink(ElementLink link)
			: base(link)
		{
			this.SourceId = link.GetPlayer(0).Id;
			this.TargetId = link.GetPlayer(1).Id;
		}

		public Guid SourceId { get; private set; }
		public Guid TargetId { get; private set; }
	}

	#endregion
}

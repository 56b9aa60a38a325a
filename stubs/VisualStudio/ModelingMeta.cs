namespace Microsoft.VisualStudio.Modeling
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Globalization;
	using System.Linq;
	using System.Reflection;
	using System.Resources;

	#region Domain models and their reflection

	/// <summary>
	/// A domain model: the classes, properties and relationships of one language, and its rules.
	/// </summary>
	public abstract class DomainModel
	{
		protected DomainModel(Store store, Guid id)
		{
			this.Store = store;
			this.Id = id;
		}

		public Store Store { get; private set; }
		public Guid Id { get; private set; }

		protected virtual Type[] GetGeneratedDomainModelTypes() { return new Type[0]; }
		protected virtual DomainMemberInfo[] GetGeneratedDomainProperties() { return new DomainMemberInfo[0]; }
		protected virtual DomainRolePlayerInfo[] GetGeneratedDomainRoles() { return new DomainRolePlayerInfo[0]; }

		internal Type[] Types { get { return this.GetGeneratedDomainModelTypes(); } }
		internal DomainMemberInfo[] Properties { get { return this.GetGeneratedDomainProperties(); } }
		internal DomainRolePlayerInfo[] Roles { get { return this.GetGeneratedDomainRoles(); } }

		public virtual IElementVisitorFilter GetClosureFilter(ClosureType type, ICollection<ModelElement> rootElements)
		{
			return null;
		}

		public virtual ResourceManager ResourceManager { get { return null; } }

		public virtual ModelElement CreateElement(Partition partition, Type elementType, PropertyAssignment[] propertyAssignments)
		{
			return (ModelElement)Activator.CreateInstance(elementType, new object[] { partition, propertyAssignments });
		}

		public virtual ElementLink CreateElementLink(Partition partition, Type elementLinkType, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			return (ElementLink)Activator.CreateInstance(elementLinkType, new object[] { partition, roleAssignments, propertyAssignments });
		}

		/// <summary>
		/// A domain property: its class, name, id and value handler.
		/// </summary>
		protected internal sealed class DomainMemberInfo
		{
			public DomainMemberInfo(Type implementationClass, string name, Guid id, Type handlerType)
			{
				this.ImplementationClass = implementationClass;
				this.Name = name;
				this.Id = id;
				this.HandlerType = handlerType;
			}

			public Type ImplementationClass { get; private set; }
			public string Name { get; private set; }
			public Guid Id { get; private set; }
			public Type HandlerType { get; private set; }
		}

		/// <summary>
		/// A domain role: its relationship, the name of its property on the relationship, and its id.
		/// </summary>
		protected internal sealed class DomainRolePlayerInfo
		{
			public DomainRolePlayerInfo(Type implementationClass, string propertyName, Guid id)
			{
				this.ImplementationClass = implementationClass;
				this.PropertyName = propertyName;
				this.Id = id;
			}

			public Type ImplementationClass { get; private set; }
			public string PropertyName { get; private set; }
			public Guid Id { get; private set; }
		}
	}

	/// <summary>
	/// The domain model of the store itself: elements and links.
	/// </summary>
	[DomainObjectId("2b4d4a3c-0c0b-4bb4-9d3a-6a1c0c1f0001")]
	public class CoreDomainModel : DomainModel
	{
		public static readonly Guid DomainModelId = new Guid("2b4d4a3c-0c0b-4bb4-9d3a-6a1c0c1f0001");

		public CoreDomainModel(Store store)
			: base(store, DomainModelId)
		{
		}

		protected override Type[] GetGeneratedDomainModelTypes()
		{
			return new[] { typeof(ModelElement), typeof(ElementLink) };
		}
	}

	public sealed class DomainModelInfo
	{
		internal DomainModelInfo(DomainModel model)
		{
			this.Model = model;
		}

		internal DomainModel Model { get; private set; }
		public Guid Id { get { return this.Model.Id; } }
	}

	/// <summary>
	/// What the store knows about its domain classes, relationships, roles and properties.
	/// </summary>
	public class DomainDataDirectory
	{
		private readonly Store store;
		private readonly Dictionary<Guid, DomainClassInfo> classes = new Dictionary<Guid, DomainClassInfo>();
		private readonly Dictionary<Type, DomainClassInfo> classesByType = new Dictionary<Type, DomainClassInfo>();
		private readonly Dictionary<Guid, DomainPropertyInfo> properties = new Dictionary<Guid, DomainPropertyInfo>();
		private readonly Dictionary<Guid, DomainRoleInfo> roles = new Dictionary<Guid, DomainRoleInfo>();

		internal DomainDataDirectory(Store store)
		{
			this.store = store;
		}

		internal void Add(DomainModel model)
		{
			DomainModelInfo modelInfo = new DomainModelInfo(model);
			foreach (Type type in model.Types.Where(t => typeof(ModelElement).IsAssignableFrom(t)))
			{
				DomainObjectIdAttribute id = (DomainObjectIdAttribute)Attribute.GetCustomAttribute(type, typeof(DomainObjectIdAttribute), false);
				DomainClassInfo info = typeof(ElementLink).IsAssignableFrom(type) ? new DomainRelationshipInfo(type, id.Id, modelInfo) : new DomainClassInfo(type, id.Id, modelInfo);
				this.classes[info.Id] = info;
				this.classesByType[type] = info;
			}
			foreach (DomainClassInfo info in this.classes.Values)
			{
				for (Type baseType = info.ImplementationClass.BaseType; baseType != null; baseType = baseType.BaseType)
				{
					DomainClassInfo baseInfo;
					if (this.classesByType.TryGetValue(baseType, out baseInfo))
					{
						info.BaseDomainClass = baseInfo;
						break;
					}
				}
			}
			foreach (DomainModel.DomainMemberInfo member in model.Properties)
			{
				DomainPropertyValueHandler handler = (DomainPropertyValueHandler)Activator.CreateInstance(member.HandlerType, true);
				PropertyInfo property = member.ImplementationClass.GetProperty(member.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				DomainPropertyInfo info = new DomainPropertyInfo(this.classesByType[member.ImplementationClass], member.Name, member.Id, handler, property);
				this.properties[info.Id] = info;
				info.DomainClass.localProperties.Add(info);
			}
			foreach (DomainModel.DomainRolePlayerInfo member in model.Roles)
			{
				PropertyInfo property = member.ImplementationClass.GetProperty(member.PropertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				DomainRoleAttribute attribute = (DomainRoleAttribute)Attribute.GetCustomAttribute(property, typeof(DomainRoleAttribute), true);
				DomainRelationshipInfo relationship = (DomainRelationshipInfo)this.classesByType[member.ImplementationClass];
				DomainRoleInfo role = new DomainRoleInfo(relationship, member.PropertyName, member.Id, attribute, property.PropertyType);
				relationship.domainRoles[attribute.Order == DomainRoleOrder.Source ? 0 : 1] = role;
				this.roles[role.Id] = role;
			}
		}

		public DomainClassInfo GetDomainClass(Guid domainClassId)
		{
			DomainClassInfo info = this.FindDomainClass(domainClassId);
			if (info == null) throw new ArgumentException("Unknown domain class " + domainClassId, "domainClassId");
			return info;
		}

		public DomainClassInfo FindDomainClass(Guid domainClassId)
		{
			DomainClassInfo info;
			return this.classes.TryGetValue(domainClassId, out info) ? info : null;
		}

		public DomainClassInfo GetDomainClass(Type implementationClass)
		{
			DomainClassInfo info;
			if (!this.classesByType.TryGetValue(implementationClass, out info))
			{
				throw new ArgumentException("Unknown domain class " + implementationClass.Name, "implementationClass");
			}
			return info;
		}

		public DomainRelationshipInfo GetDomainRelationship(Guid domainRelationshipId)
		{
			return (DomainRelationshipInfo)this.GetDomainClass(domainRelationshipId);
		}

		public DomainPropertyInfo GetDomainProperty(Guid domainPropertyId)
		{
			DomainPropertyInfo info;
			if (!this.properties.TryGetValue(domainPropertyId, out info)) throw new ArgumentException("Unknown domain property " + domainPropertyId, "domainPropertyId");
			return info;
		}

		public DomainRoleInfo GetDomainRole(Guid domainRoleId)
		{
			DomainRoleInfo info;
			if (!this.roles.TryGetValue(domainRoleId, out info)) throw new ArgumentException("Unknown domain role " + domainRoleId, "domainRoleId");
			return info;
		}

		internal IEnumerable<DomainClassInfo> DomainClasses { get { return this.classes.Values; } }
	}

	/// <summary>
	/// A domain class of a loaded domain model.
	/// </summary>
	public class DomainClassInfo
	{
		internal readonly List<DomainPropertyInfo> localProperties = new List<DomainPropertyInfo>();

		internal DomainClassInfo(Type implementationClass, Guid id, DomainModelInfo domainModel)
		{
			this.ImplementationClass = implementationClass;
			this.Id = id;
			this.DomainModel = domainModel;
		}

		public Guid Id { get; private set; }
		public string Name { get { return this.ImplementationClass.Name; } }
		public Type ImplementationClass { get; private set; }
		public DomainModelInfo DomainModel { get; private set; }
		public DomainClassInfo BaseDomainClass { get; internal set; }

		public ReadOnlyCollection<DomainClassInfo> AllDescendants
		{
			get
			{
				return this.DomainModel.Model.Store.DomainDataDirectory.DomainClasses.Where(c => c != this && c.IsDerivedFrom(this.Id)).ToList().AsReadOnly();
			}
		}

		public IEnumerable<DomainPropertyInfo> AllDomainProperties
		{
			get
			{
				return this.BaseDomainClass == null ? this.localProperties : this.BaseDomainClass.AllDomainProperties.Concat(this.localProperties);
			}
		}

		/// <summary>
		/// The property marked as the element's name, if any.
		/// </summary>
		public DomainPropertyInfo NameDomainProperty
		{
			get { return this.AllDomainProperties.FirstOrDefault(p => p.IsElementName); }
		}

		public bool IsDerivedFrom(Guid domainClassId)
		{
			for (DomainClassInfo info = this; info != null; info = info.BaseDomainClass)
			{
				if (info.Id == domainClassId) return true;
			}
			return false;
		}

		public bool IsDerivedFrom(DomainClassInfo domainClass)
		{
			return this.IsDerivedFrom(domainClass.Id);
		}

		/// <summary>
		/// The element that embeds the given one, through the source role of an embedding relationship.
		/// </summary>
		public static ModelElement FindEmbeddingElement(ModelElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			ElementLink link = element.links[1].FirstOrDefault(l => !l.IsDeleted && l.GetDomainRelationship().IsEmbedding);
			return link == null ? null : link.GetPlayer(0);
		}

		public static bool HasNameProperty(ModelElement element)
		{
			return element.GetDomainClass().NameDomainProperty != null;
		}

		/// <summary>
		/// Gives the element a name no sibling in its embedding element has: its class name and a number.
		/// </summary>
		public static void SetUniqueName(ModelElement element)
		{
			DomainPropertyInfo nameProperty = element.GetDomainClass().NameDomainProperty;
			ModelElement parent = FindEmbeddingElement(element);
			IEnumerable<ModelElement> siblings = parent == null
				? element.Partition.ElementDirectory.AllElements
				: parent.links[0].Where(l => l.GetDomainRelationship().IsEmbedding).Select(l => l.GetPlayer(1));
			HashSet<string> used = new HashSet<string>(siblings.Where(s => s != null && s != element && s.GetDomainClass().NameDomainProperty != null)
				.Select(s => (string)s.GetDomainClass().NameDomainProperty.GetValue(s)));
			string baseName = element.GetDomainClass().Name;
			int i = 1;
			while (used.Contains(baseName + i)) i++;
			nameProperty.SetValue(element, baseName + i);
		}
	}

	/// <summary>
	/// A domain relationship: a domain class whose instances are links with a source and a target role.
	/// </summary>
	public class DomainRelationshipInfo : DomainClassInfo
	{
		internal readonly DomainRoleInfo[] domainRoles = new DomainRoleInfo[2];

		internal DomainRelationshipInfo(Type implementationClass, Guid id, DomainModelInfo domainModel)
			: base(implementationClass, id, domainModel)
		{
			DomainRelationshipAttribute attribute = (DomainRelationshipAttribute)Attribute.GetCustomAttribute(implementationClass, typeof(DomainRelationshipAttribute), true);
			if (attribute != null)
			{
				this.IsEmbedding = attribute.IsEmbedding;
				this.AllowsDuplicates = attribute.AllowsDuplicates;
			}
		}

		public bool IsEmbedding { get; private set; }
		public bool AllowsDuplicates { get; private set; }

		/// <summary>
		/// The source and target roles; a derived relationship without roles of its own has its base's.
		/// </summary>
		public ReadOnlyCollection<DomainRoleInfo> DomainRoles
		{
			get
			{
				if (this.domainRoles[0] == null && this.BaseDomainClass is DomainRelationshipInfo)
				{
					return ((DomainRelationshipInfo)this.BaseDomainClass).DomainRoles;
				}
				return Array.AsReadOnly(this.domainRoles);
			}
		}
	}

	/// <summary>
	/// One of the two roles of a domain relationship.
	/// </summary>
	public class DomainRoleInfo
	{
		internal DomainRoleInfo(DomainRelationshipInfo relationship, string name, Guid id, DomainRoleAttribute attribute, Type rolePlayerType)
		{
			this.DomainRelationship = relationship;
			this.Name = name;
			this.Id = id;
			this.IsSource = attribute.Order == DomainRoleOrder.Source;
			this.Multiplicity = attribute.Multiplicity;
			this.PropagatesCopy = attribute.PropagatesCopy;
			this.PropagatesDelete = attribute.PropagatesDelete;
			this.PropertyName = attribute.PropertyName;
			this.RolePlayerType = rolePlayerType;
		}

		public Guid Id { get; private set; }
		public string Name { get; private set; }
		public bool IsSource { get; private set; }
		public DomainRelationshipInfo DomainRelationship { get; private set; }
		public Multiplicity Multiplicity { get; private set; }
		public PropagatesCopyOption PropagatesCopy { get; private set; }
		public bool PropagatesDelete { get; private set; }
		public string PropertyName { get; private set; }
		public Type RolePlayerType { get; private set; }
		public bool IsEmbedding { get { return this.IsSource && this.DomainRelationship.IsEmbedding; } }

		public DomainRoleInfo OppositeDomainRole
		{
			get { return this.DomainRelationship.domainRoles[this.IsSource ? 1 : 0]; }
		}

		public static ReadOnlyCollection<TLink> GetElementLinks<TLink>(ModelElement element, Guid domainRoleId) where TLink : ElementLink
		{
			if (element == null) throw new ArgumentNullException("element");
			DomainRoleInfo role = element.Store.DomainDataDirectory.GetDomainRole(domainRoleId);
			return element.links[role.IsSource ? 0 : 1].Where(l => !l.IsDeleted && l.GetDomainClass().IsDerivedFrom(role.DomainRelationship.Id)).OfType<TLink>().ToList().AsReadOnly();
		}

		/// <summary>
		/// The element at the other end of the element's first link through the given role.
		/// </summary>
		public static ModelElement GetLinkedElement(ModelElement element, Guid domainRoleId)
		{
			ElementLink link = GetElementLinks<ElementLink>(element, domainRoleId).FirstOrDefault();
			if (link == null) return null;
			DomainRoleInfo role = element.Store.DomainDataDirectory.GetDomainRole(domainRoleId);
			return link.GetPlayer(role.IsSource ? 1 : 0);
		}

		/// <summary>
		/// Replaces the element's links through the given role by one link to the new element (none if null).
		/// </summary>
		public static void SetLinkedElement(ModelElement element, Guid domainRoleId, ModelElement newRolePlayer)
		{
			if (element == null) throw new ArgumentNullException("element");
			if (GetLinkedElement(element, domainRoleId) == newRolePlayer) return;
			foreach (ElementLink link in GetElementLinks<ElementLink>(element, domainRoleId))
			{
				link.Delete();
			}
			if (newRolePlayer != null)
			{
				DomainRoleInfo role = element.Store.DomainDataDirectory.GetDomainRole(domainRoleId);
				RoleAssignment[] roles = { new RoleAssignment(role.Id, element), new RoleAssignment(role.OppositeDomainRole.Id, newRolePlayer) };
				element.Store.ElementFactory.CreateElementLink(element.Partition, role.DomainRelationship, roles);
			}
		}

		public static ModelElement GetRolePlayer(ElementLink link, Guid domainRoleId)
		{
			if (link == null) throw new ArgumentNullException("link");
			return link.GetPlayer(link.IndexOf(domainRoleId));
		}

		public static void SetRolePlayer(ElementLink link, Guid domainRoleId, ModelElement rolePlayer)
		{
			if (link == null) throw new ArgumentNullException("link");
			link.SetPlayer(link.IndexOf(domainRoleId), rolePlayer, -1);
		}

		/// <summary>
		/// Gives the link a role player to be found by moniker when the monikers are resolved.
		/// </summary>
		public static void SetRolePlayerMoniker(ElementLink link, Guid domainRoleId, Moniker moniker)
		{
			if (link == null) throw new ArgumentNullException("link");
			link.SetMoniker(link.IndexOf(domainRoleId), moniker);
		}
	}

	/// <summary>
	/// A domain property of a domain class.
	/// </summary>
	public class DomainPropertyInfo
	{
		private readonly DomainPropertyValueHandler handler;

		internal DomainPropertyInfo(DomainClassInfo domainClass, string name, Guid id, DomainPropertyValueHandler handler, PropertyInfo property)
		{
			this.DomainClass = domainClass;
			this.Name = name;
			this.Id = id;
			this.handler = handler;
			this.PropertyType = property != null ? property.PropertyType : typeof(object);
			this.IsElementName = property != null && Attribute.IsDefined(property, typeof(ElementNameAttribute));
		}

		public Guid Id { get; private set; }
		public string Name { get; private set; }
		public DomainClassInfo DomainClass { get; private set; }
		public Type PropertyType { get; private set; }
		internal bool IsElementName { get; private set; }

		public object GetValue(ModelElement element)
		{
			return this.handler.GetValueAsObject(element);
		}

		public void SetValue(ModelElement element, object value)
		{
			this.handler.SetValueAsObject(element, value);
		}
	}

	/// <summary>
	/// Reads and writes one domain property of its elements.
	/// </summary>
	public abstract class DomainPropertyValueHandler
	{
		public abstract Guid DomainPropertyId { get; }
		internal abstract object GetValueAsObject(ModelElement element);
		internal abstract void SetValueAsObject(ModelElement element, object value);
	}

	public abstract class DomainPropertyValueHandler<TElement, TValue> : DomainPropertyValueHandler where TElement : ModelElement
	{
		public abstract TValue GetValue(TElement element);
		public abstract void SetValue(TElement element, TValue newValue);

		internal override object GetValueAsObject(ModelElement element)
		{
			return this.GetValue((TElement)element);
		}

		internal override void SetValueAsObject(ModelElement element, object value)
		{
			this.SetValue((TElement)element, (TValue)value);
		}

		protected virtual void ValueChanging(TElement element, TValue oldValue, TValue newValue)
		{
			element.Store.RequireTransaction();
		}

		protected virtual void ValueChanged(TElement element, TValue oldValue, TValue newValue)
		{
			Store store = element.Store;
			store.Record(() => this.SetValue(element, oldValue));
			if (!element.Initializing)
			{
				store.RuleManager.PropertyChanged(element, store.DomainDataDirectory.GetDomainProperty(this.DomainPropertyId), oldValue, newValue);
			}
		}
	}

	#endregion
}

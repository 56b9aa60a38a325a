namespace Microsoft.VisualStudio.Modeling
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using System.Reflection;

	#region Transactions

	public class TransactionManager
	{
		private readonly Store store;
		private readonly Stack<Transaction> transactions = new Stack<Transaction>();

		internal TransactionManager(Store store)
		{
			this.store = store;
		}

		public Transaction CurrentTransaction { get { return this.transactions.Count > 0 ? this.transactions.Peek() : null; } }
		public bool InTransaction { get { return this.transactions.Count > 0; } }

		public Transaction BeginTransaction()
		{
			return this.BeginTransaction(string.Empty, false);
		}

		public Transaction BeginTransaction(string transactionName)
		{
			return this.BeginTransaction(transactionName, false);
		}

		/// <summary>
		/// Starts a transaction, nested in the current one if there is one.
		/// </summary>
		public Transaction BeginTransaction(string transactionName, bool isSerializing)
		{
			Transaction transaction = new Transaction(this.store, transactionName, this.CurrentTransaction, isSerializing);
			this.transactions.Push(transaction);
			return transaction;
		}

		internal void End(Transaction transaction)
		{
			if (this.CurrentTransaction != transaction)
			{
				throw new InvalidOperationException("Only the innermost transaction can end.");
			}
			this.transactions.Pop();
		}
	}

	/// <summary>
	/// A unit of change: committed, it fires the rules and events of its changes; disposed without commit, it undoes them.
	/// </summary>
	public class Transaction : IDisposable
	{
		private readonly Store store;
		internal readonly List<Action> undoActions = new List<Action>();
		internal readonly List<PendingRule> pendingRules = new List<PendingRule>();
		internal readonly List<Action> pendingEvents = new List<Action>();

		internal Transaction(Store store, string name, Transaction parent, bool isSerializing)
		{
			this.store = store;
			this.Name = name;
			this.Parent = parent;
			this.IsSerializing = isSerializing || (parent != null && parent.IsSerializing);
			this.Context = parent != null ? parent.Context : new TransactionContext();
			this.IsActive = true;
		}

		public string Name { get; private set; }
		public Transaction Parent { get; private set; }
		public bool IsSerializing { get; private set; }
		public bool IsActive { get; private set; }
		public TransactionContext Context { get; private set; }
		public Store Store { get { return this.store; } }

		public Transaction TopLevelTransaction
		{
			get { return this.Parent == null ? this : this.Parent.TopLevelTransaction; }
		}

		public void Commit()
		{
			if (!this.IsActive) throw new InvalidOperationException("The transaction has ended.");
			if (this.Parent != null)
			{
				this.Parent.undoActions.AddRange(this.undoActions);
				this.Parent.pendingRules.AddRange(this.pendingRules);
				this.Parent.pendingEvents.AddRange(this.pendingEvents);
			}
			else
			{
				// Rules may change the store again: fire until nothing is left, lowest priority number first.
				while (this.pendingRules.Count > 0)
				{
					List<PendingRule> batch = this.pendingRules.OrderBy(r => r.Priority).ToList();
					this.pendingRules.Clear();
					foreach (PendingRule rule in batch)
					{
						rule.Fire();
					}
				}
			}
			this.IsActive = false;
			this.store.TransactionManager.End(this);
			if (this.Parent == null)
			{
				foreach (Action raise in this.pendingEvents)
				{
					raise();
				}
			}
		}

		public void Rollback()
		{
			if (!this.IsActive) return;
			this.store.undoing++;
			try
			{
				for (int i = this.undoActions.Count - 1; i >= 0; i--)
				{
					this.undoActions[i]();
				}
			}
			finally
			{
				this.store.undoing--;
			}
			this.IsActive = false;
			this.store.TransactionManager.End(this);
		}

		public void Dispose()
		{
			if (this.IsActive)
			{
				this.Rollback();
			}
		}
	}

	public class TransactionContext
	{
		private readonly Dictionary<object, object> contextInfo = new Dictionary<object, object>();

		public IDictionary<object, object> ContextInfo { get { return this.contextInfo; } }
	}

	#endregion

	#region Rules and events

	public abstract class Rule
	{
	}

	public abstract class AddRule : Rule
	{
		public virtual void ElementAdded(ElementAddedEventArgs e) { }
	}

	public abstract class DeleteRule : Rule
	{
		public virtual void ElementDeleted(ElementDeletedEventArgs e) { }
	}

	public abstract class ChangeRule : Rule
	{
		public virtual void ElementPropertyChanged(ElementPropertyChangedEventArgs e) { }
	}

	public abstract class RolePlayerChangeRule : Rule
	{
		public virtual void RolePlayerChanged(RolePlayerChangedEventArgs e) { }
	}

	public abstract class RolePlayerPositionChangeRule : Rule
	{
		public virtual void RolePlayerPositionChanged(RolePlayerOrderChangedEventArgs e) { }
	}

	public class ElementAddedEventArgs : EventArgs
	{
		internal ElementAddedEventArgs(ModelElement element) { this.ModelElement = element; }
		public ModelElement ModelElement { get; private set; }
	}

	public class ElementDeletedEventArgs : EventArgs
	{
		internal ElementDeletedEventArgs(ModelElement element) { this.ModelElement = element; }
		public ModelElement ModelElement { get; private set; }
	}

	public class ElementPropertyChangedEventArgs : EventArgs
	{
		internal ElementPropertyChangedEventArgs(ModelElement element, DomainPropertyInfo property, object oldValue, object newValue)
		{
			this.ModelElement = element;
			this.DomainProperty = property;
			this.OldValue = oldValue;
			this.NewValue = newValue;
		}

		public ModelElement ModelElement { get; private set; }
		public DomainPropertyInfo DomainProperty { get; private set; }
		public object OldValue { get; private set; }
		public object NewValue { get; private set; }
	}

	public class RolePlayerChangedEventArgs : EventArgs
	{
		internal RolePlayerChangedEventArgs(ElementLink link, DomainRoleInfo role, ModelElement oldRolePlayer, ModelElement newRolePlayer)
		{
			this.ElementLink = link;
			this.DomainRole = role;
			this.OldRolePlayer = oldRolePlayer;
			this.NewRolePlayer = newRolePlayer;
		}

		public ElementLink ElementLink { get; private set; }
		public DomainRelationshipInfo DomainRelationship { get { return this.ElementLink.GetDomainRelationship(); } }
		public DomainRoleInfo DomainRole { get; private set; }
		public ModelElement OldRolePlayer { get; private set; }
		public ModelElement NewRolePlayer { get; private set; }
	}

	public class RolePlayerOrderChangedEventArgs : EventArgs
	{
		internal RolePlayerOrderChangedEventArgs(ElementLink link, DomainRoleInfo sourceRole, ModelElement sourceElement, int oldOrdinal, int newOrdinal)
		{
			this.ElementLink = link;
			this.SourceDomainRole = sourceRole;
			this.SourceElement = sourceElement;
			this.OldOrdinal = oldOrdinal;
			this.NewOrdinal = newOrdinal;
		}

		public ElementLink ElementLink { get; private set; }
		public DomainRelationshipInfo DomainRelationship { get { return this.ElementLink.GetDomainRelationship(); } }
		public DomainRoleInfo SourceDomainRole { get; private set; }
		public ModelElement SourceElement { get; private set; }
		public DomainRoleInfo CounterpartDomainRole { get { return this.SourceDomainRole.OppositeDomainRole; } }
		public ModelElement CounterpartRolePlayer { get { return this.ElementLink.GetPlayer(this.SourceDomainRole.IsSource ? 1 : 0); } }
		public int OldOrdinal { get; private set; }
		public int NewOrdinal { get; private set; }
	}

	internal sealed class PendingRule
	{
		public int Priority;
		public Action Fire;
	}

	/// <summary>
	/// Finds the rules of the loaded domain models, keeps them enabled or disabled, and queues them on changes.
	/// </summary>
	public class RuleManager
	{
		private readonly Store store;
		private readonly List<Registration> registrations = new List<Registration>();
		private readonly HashSet<Type> disabled = new HashSet<Type>();

		private sealed class Registration
		{
			public Rule Rule;
			public Type On;
			public int Priority;
		}

		internal RuleManager(Store store)
		{
			this.store = store;
		}

		internal void Add(DomainModel model)
		{
			foreach (Type type in model.Types.Where(t => typeof(Rule).IsAssignableFrom(t) && !t.IsAbstract))
			{
				Rule rule = (Rule)Activator.CreateInstance(type, true);
				foreach (RuleOnAttribute on in type.GetCustomAttributes(typeof(RuleOnAttribute), false))
				{
					this.registrations.Add(new Registration { Rule = rule, On = on.Type, Priority = on.Priority });
					if (on.InitiallyDisabled)
					{
						this.disabled.Add(type);
					}
				}
			}
		}

		public void EnableRule(Type ruleType)
		{
			this.disabled.Remove(ruleType);
		}

		public void DisableRule(Type ruleType)
		{
			this.disabled.Add(ruleType);
		}

		public bool IsRuleEnabled(Type ruleType)
		{
			return !this.disabled.Contains(ruleType);
		}

		private void Queue<TRule>(ModelElement element, Action<TRule> fire, Action raise) where TRule : Rule
		{
			Transaction transaction = this.store.TransactionManager.CurrentTransaction;
			if (transaction == null || this.store.undoing > 0)
			{
				return;
			}
			Type elementType = element.GetType();
			foreach (Registration registration in this.registrations)
			{
				TRule rule = registration.Rule as TRule;
				if (rule != null && registration.On.IsAssignableFrom(elementType) && this.IsRuleEnabled(rule.GetType()))
				{
					transaction.pendingRules.Add(new PendingRule { Priority = registration.Priority, Fire = () => fire(rule) });
				}
			}
			transaction.pendingEvents.Add(raise);
		}

		internal void ElementAdded(ModelElement element)
		{
			ElementAddedEventArgs e = new ElementAddedEventArgs(element);
			this.Queue<AddRule>(element, r => r.ElementAdded(e), () => this.store.EventManagerDirectory.ElementAdded.Raise(element, e));
		}

		internal void ElementDeleted(ModelElement element)
		{
			ElementDeletedEventArgs e = new ElementDeletedEventArgs(element);
			this.Queue<DeleteRule>(element, r => r.ElementDeleted(e), () => this.store.EventManagerDirectory.ElementDeleted.Raise(element, e));
		}

		internal void PropertyChanged(ModelElement element, DomainPropertyInfo property, object oldValue, object newValue)
		{
			ElementPropertyChangedEventArgs e = new ElementPropertyChangedEventArgs(element, property, oldValue, newValue);
			this.Queue<ChangeRule>(element, r => r.ElementPropertyChanged(e), () => this.store.EventManagerDirectory.ElementPropertyChanged.Raise(element, e));
		}

		internal void RolePlayerChanged(ElementLink link, int index, ModelElement oldPlayer, ModelElement newPlayer)
		{
			RolePlayerChangedEventArgs e = new RolePlayerChangedEventArgs(link, link.GetDomainRelationship().DomainRoles[index], oldPlayer, newPlayer);
			this.Queue<RolePlayerChangeRule>(link, r => r.RolePlayerChanged(e), () => this.store.EventManagerDirectory.RolePlayerChanged.Raise(link, e));
		}

		internal void RolePlayerOrderChanged(ElementLink link, DomainRoleInfo sourceRole, ModelElement sourceElement, int oldOrdinal, int newOrdinal)
		{
			RolePlayerOrderChangedEventArgs e = new RolePlayerOrderChangedEventArgs(link, sourceRole, sourceElement, oldOrdinal, newOrdinal);
			this.Queue<RolePlayerPositionChangeRule>(link, r => r.RolePlayerPositionChanged(e), () => this.store.EventManagerDirectory.RolePlayerOrderChanged.Raise(link, e));
		}
	}

	/// <summary>
	/// Store events, raised after the top-level transaction that made the changes has committed.
	/// </summary>
	public class EventManagerDirectory
	{
		public EventManagerDirectory()
		{
			this.ElementAdded = new StoreEventManager<ElementAddedEventArgs>();
			this.ElementDeleted = new StoreEventManager<ElementDeletedEventArgs>();
			this.ElementPropertyChanged = new StoreEventManager<ElementPropertyChangedEventArgs>();
			this.RolePlayerChanged = new StoreEventManager<RolePlayerChangedEventArgs>();
			this.RolePlayerOrderChanged = new StoreEventManager<RolePlayerOrderChangedEventArgs>();
		}

		public StoreEventManager<ElementAddedEventArgs> ElementAdded { get; private set; }
		public StoreEventManager<ElementDeletedEventArgs> ElementDeleted { get; private set; }
		public StoreEventManager<ElementPropertyChangedEventArgs> ElementPropertyChanged { get; private set; }
		public StoreEventManager<RolePlayerChangedEventArgs> RolePlayerChanged { get; private set; }
		public StoreEventManager<RolePlayerOrderChangedEventArgs> RolePlayerOrderChanged { get; private set; }
	}

	/// <summary>
	/// Handlers of one kind of store event, by the domain class of the element (or link) that changed.
	/// </summary>
	public class StoreEventManager<TArgs> where TArgs : EventArgs
	{
		private readonly List<KeyValuePair<DomainClassInfo, EventHandler<TArgs>>> handlers = new List<KeyValuePair<DomainClassInfo, EventHandler<TArgs>>>();

		public void Add(DomainClassInfo domainClass, EventHandler<TArgs> handler)
		{
			this.handlers.Add(new KeyValuePair<DomainClassInfo, EventHandler<TArgs>>(domainClass, handler));
		}

		public void Remove(DomainClassInfo domainClass, EventHandler<TArgs> handler)
		{
			this.handlers.RemoveAll(h => h.Key == domainClass && h.Value == handler);
		}

		internal void Raise(ModelElement element, TArgs e)
		{
			foreach (KeyValuePair<DomainClassInfo, EventHandler<TArgs>> handler in this.handlers.ToArray())
			{
				if (element.GetDomainClass().IsDerivedFrom(handler.Key))
				{
					handler.Value(element.Store, e);
				}
			}
		}
	}

	#endregion
}

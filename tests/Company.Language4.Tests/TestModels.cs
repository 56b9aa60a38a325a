/*
 * Gives tests a fresh store with the Language4 domain model loaded, a unique temporary directory
 * and the path of the sample model. It also builds a model covering every element and relationship
 * kind. Callers pass a store from NewStore to BuildFullModel, which turns on the diagram rules
 * before opening its transaction so that shapes appear for the new elements.
 */
using System;
using System.IO;
using Microsoft.VisualStudio.Modeling;
using Xunit;

// The designer runs on one (UI) thread: its generated code fills static caches lazily, without locks.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Company.Language4.Tests
{
	/// <summary>
	/// Stores and models the tests work on.
	/// </summary>
	internal static class TestModels
	{
		/// <summary>
		/// A new store per test keeps elements and transactions from leaking between tests.
		/// </summary>
		public static Store NewStore()
		{
			Store store = new Store(null);
			store.LoadDomainModels(typeof(Language4DomainModel));
			return store;
		}

		/// <summary>
		/// The GUID in "N" format has no hyphens, so each call gets a new directory and files from
		/// separate tests cannot collide.
		/// </summary>
		public static string TempDirectory()
		{
			string directory = Path.Combine(Path.GetTempPath(), "language4-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(directory);
			return directory;
		}

		public static string SampleModelPath
		{
			// Five levels up from the test output directory to the examples folder. This depends
			// on how deep the build output sits below the repository.
			get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "examples", "Sample.mydsl4"); }
		}

		/// <summary>
		/// A model with every element and relationship kind, with its diagram (made by the diagram rules).
		/// </summary>
		public static ModelRoot BuildFullModel(Store store, out Language4Diagram diagram)
		{
			// The rules must be on before the transaction commits, or the new elements get no
			// shapes.
			Language4DomainModel.EnableDiagramRules(store);
			using (Transaction t = store.TransactionManager.BeginTransaction("Build"))
			{
				ModelRoot root = new ModelRoot(store) { Name = "Shop" };
				diagram = new Language4Diagram(store);
				// Binding the diagram to the root lets the rules place shapes for the root's
				// elements on it.
				diagram.ModelElement = root;
				ModelClass customer = AddClass(root, "Customer");
				ModelClass order = AddClass(root, "Order");
				ModelClass special = AddClass(root, "SpecialOrder");
				ModelClass product = AddClass(root, "Product");
				ModelClass address = AddClass(root, "Address");
				ModelClass line = AddClass(root, "OrderLine");
				ModelClass purchase = AddClass(root, "PurchaseInfo");
				// Order is abstract and has a kind so that those properties appear in the model.
				order.IsAbstract = InheritanceModifier.Abstract;
				order.Kind = "entity";
				customer.Description = "A buyer";
				customer.Attributes.Add(new ModelAttribute(store) { Name = "name", Type = "string", InitialValue = "\"\"", Multiplicity = "1" });
				order.Operations.Add(new ClassOperation(store) { Name = "Pay", Signature = "void Pay()", Concurrency = OperationConcurrency.Guarded, IsAbstract = true });
				ModelInterface priced = new ModelInterface(store) { Name = "IPriced" };
				root.Types.Add(priced);
				priced.Operations.Add(new InterfaceOperation(store) { Name = "Price", Signature = "decimal Price()" });
				// Relationship constructors take the source first and the target second. Here the
				// interface is the source and Product implements it.
				new Implementation(priced, product);
				// Order is the base and SpecialOrder the subclass, so SpecialOrder appears in
				// Order's Subclasses.
				new Generalization(order, special) { Discriminator = "kind" };
				new UnidirectionalAssociation(customer, address) { TargetMultiplicity = Multiplicity.One, TargetRoleName = "home" };
				new BidirectionalAssociation(customer, order) { SourceMultiplicity = Multiplicity.One, TargetMultiplicity = Multiplicity.ZeroMany, SourceRoleName = "buyer", TargetRoleName = "orders" };
				new Aggregation(order, product) { TargetMultiplicity = Multiplicity.OneMany };
				new Composition(order, line) { TargetRoleName = "lines" };
				// The multiple association is a type of the root, links to Customer and Product
				// through roles and has PurchaseInfo as its association class.
				MultipleAssociation deal = new MultipleAssociation(store) { Name = "Deal" };
				root.Types.Add(deal);
				new MultipleAssociationRole(deal, customer) { Multiplicity = Multiplicity.One, RoleName = "buyer" };
				new MultipleAssociationRole(deal, product) { RoleName = "item" };
				new AssociationClassRelationship(deal, purchase);
				Comment comment = new Comment(store) { Text = "Orders are paid once." };
				root.Comments.Add(comment);
				// The comment is owned by the root and refers to Order as its subject.
				new CommentReferencesSubjects(comment, order);
				t.Commit();
				return root;
			}
		}

		/// <summary>
		/// Creates and embeds an element, so it needs the caller's open transaction.
		/// </summary>
		private static ModelClass AddClass(ModelRoot root, string name)
		{
			ModelClass modelClass = new ModelClass(root.Store) { Name = name };
			root.Types.Add(modelClass);
			return modelClass;
		}
	}
}

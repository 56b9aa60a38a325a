/*
 * Checks the domain model through the plain store API, with no diagram or package. One test builds
 * a small shop model in a transaction and reads back names, properties and embedding links from
 * both ends; the other asks the domain model to create an element of a type that is not a domain
 * class and checks that the error text comes from the model's resources.
 */
using System;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Xunit;

namespace Company.Language4.Tests
{
	/// <summary>
	/// Job 1: a model built through the domain API.
	/// </summary>
	public class DomainModelTests
	{
		[Fact]
		public void BuildsModelThroughDomainApi()
		{
			using (Store store = new Store(null))
			{
				store.LoadDomainModels(typeof(Language4DomainModel));
				ModelRoot root;
				using (Transaction t = store.TransactionManager.BeginTransaction("Build"))
				{
					// PropertyAssignment sets Name while the element is created, giving the same
					// result as the object initializers used for the other elements.
					root = new ModelRoot(store, new PropertyAssignment(NamedElement.NameDomainPropertyId, "Shop"));
					ModelClass order = new ModelClass(store) { Name = "Order", IsAbstract = InheritanceModifier.Abstract };
					ModelClass line = new ModelClass(store) { Name = "Line" };
					ModelInterface priced = new ModelInterface(store) { Name = "IPriced" };
					MultipleAssociation trade = new MultipleAssociation(store) { Name = "Trade" };
					root.Types.Add(order);
					root.Types.Add(line);
					root.Types.Add(priced);
					root.Types.Add(trade);
					order.Attributes.Add(new ModelAttribute(store) { Name = "total", Type = "decimal" });
					order.Operations.Add(new ClassOperation(store) { Name = "Pay", Signature = "void Pay()" });
					root.Comments.Add(new Comment(store) { Text = "orders" });
					t.Commit();
				}

				Assert.Equal("Shop", root.Name);
				// Types keeps the order of the Add calls.
				Assert.Equal(new[] { "Order", "Line", "IPriced", "Trade" }, root.Types.Select(x => x.Name).ToArray());
				ModelClass first = (ModelClass)root.Types[0];
				Assert.Equal(InheritanceModifier.Abstract, first.IsAbstract);
				Assert.Equal("decimal", first.Attributes.Single().Type);
				// Adding to Attributes creates the embedding link, so the attribute's ModelClass
				// points back to its owner and exactly one ClassHasAttributes link exists.
				Assert.Same(first, first.Attributes[0].ModelClass);
				Assert.Equal("void Pay()", first.Operations.Single().Signature);
				Assert.Same(root, root.Comments.Single().ModelRoot);
				Assert.Single(ClassHasAttributes.GetLinksToAttributes(first));
				Assert.Single(ModelRootHasComments.GetLinksToComments(root));
			}
		}

		[Fact]
		public void UnknownElementTypeFailsWithResourceText()
		{
			using (Store store = new Store(null))
			{
				store.LoadDomainModels(typeof(Language4DomainModel));
				DomainModel model = store.DomainModels.OfType<Language4DomainModel>().Single();
				// Never committed, so disposing the transaction rolls back anything created inside
				// it.
				using (store.TransactionManager.BeginTransaction("Bad"))
				{
					// string is not a domain class, so CreateElement throws; the expected text is
					// the UnrecognizedElementType resource filled with the type's short name,
					// String, and StartsWith allows for text that ArgumentException appends, such
					// as a parameter name.
					ArgumentException ex = Assert.Throws<ArgumentException>(() => model.CreateElement(store.DefaultPartition, typeof(string), null));
					string expected = string.Format(Language4DomainModel.SingletonResourceManager.GetString("UnrecognizedElementType"), "String");
					Assert.StartsWith(expected, ex.Message);
				}
			}
		}
	}
}

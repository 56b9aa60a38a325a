/*
 * Builds the package through the host and reads the toolbox item behind each id from its container
 * data. Toolbox prototypes are merged into a root, a class and an interface, and merges the
 * language forbids are refused. Unknown ids and formats raise errors whose messages come from the
 * resource strings. Other tests delete a class to check that its parts, links and shapes go with
 * it, and copy a class through an element group. Validation must flag two types with the same
 * name.
 */
using System;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Validation;
using Xunit;

namespace Company.Language4.Tests
{
	/// <summary>
	/// Job 7 (toolbox), merge of dropped prototypes, job 8 (closures) and job 9 (validation).
	/// </summary>
	public class ToolboxClosureValidationTests
	{
		/// <summary>
		/// This clipboard format yields a ToolboxItemContainer whose data holds the item under the
		/// format name plus "_CONTENTS".
		/// </summary>
		private const string Container = "CF_TOOLBOXITEMCONTAINER";

		private static ModelingToolboxItem ToolboxItem(ModelingPackage package, string itemId)
		{
			ToolboxItemContainer container = (ToolboxItemContainer)package.GetToolboxItemContent(itemId, Container);
			return (ModelingToolboxItem)container.ToolboxData.GetData(Container + "_CONTENTS");
		}

		/// <summary>
		/// Runs one change inside a transaction and commits it. The store rejects changes made
		/// outside a transaction.
		/// </summary>
		private static void Change(Store store, Action change)
		{
			using (Transaction t = store.TransactionManager.BeginTransaction())
			{
				change();
				t.Commit();
			}
		}

		[Fact]
		public void PackageGivesDataOfEachToolboxItem()
		{
			ModelingPackage package = Company.Language4.Host.Program.CreatePackage();
			// The package is expected to offer 15 toolbox items.
			Assert.Equal(15, package.ToolboxItemIds.Count);
			foreach (string id in package.ToolboxItemIds)
			{
				ModelingToolboxItem item = ToolboxItem(package, id);
				Assert.Equal(id, item.Id);
				Assert.Contains(Language4ToolboxHelperBase.ToolboxFilterString, item.FilterStrings);
				// ^ binds looser than != and ==, so exactly one must hold. Either the item has a
				// prototype, or it has two filter strings (the general one plus one more) and no
				// prototype.
				Assert.True(item.Prototype != null ^ item.FilterStrings.Length == 2, id);
			}
			Assert.Equal(ModelClass.DomainClassId, ToolboxItem(package, "Company.Language4.ModelClassToolboxItem").Prototype.RootProtoElements.Single().DomainClassId);
			Assert.Contains(Language4ToolboxHelperBase.GeneralizationFilterString, ToolboxItem(package, "Company.Language4.GeneralizationToolboxItem").FilterStrings);
		}

		[Fact]
		public void DroppedPrototypesMergeIntoRootClassAndInterface()
		{
			ModelingPackage package = Company.Language4.Host.Program.CreatePackage();
			Store store = TestModels.NewStore();
			ModelRoot root = null;
			// The root is created in its own transaction so the merges below work on a committed
			// element.
			Change(store, () => root = new ModelRoot(store) { Name = "M" });
			Change(store, () =>
			{
				root.MergeElementGroupPrototype(ToolboxItem(package, "Company.Language4.ModelClassToolboxItem").Prototype);
				// Merging the same class prototype twice gives unique names, ModelClass1 then
				// ModelClass2.
				root.MergeElementGroupPrototype(ToolboxItem(package, "Company.Language4.ModelClassToolboxItem").Prototype);
				root.MergeElementGroupPrototype(ToolboxItem(package, "Company.Language4.ModelInterfaceToolboxItem").Prototype);
				root.MergeElementGroupPrototype(ToolboxItem(package, "Company.Language4.CommentToolboxItem").Prototype);
			});
			Assert.Equal(new[] { "ModelClass1", "ModelClass2" }, root.Types.OfType<ModelClass>().Select(c => c.Name));
			ModelClass modelClass = root.Types.OfType<ModelClass>().First();
			ModelInterface modelInterface = root.Types.OfType<ModelInterface>().Single();
			Change(store, () =>
			{
				modelClass.MergeElementGroupPrototype(ToolboxItem(package, "Company.Language4.AttributeToolboxItem").Prototype);
				modelClass.MergeElementGroupPrototype(ToolboxItem(package, "Company.Language4.ClassOperationToolboxItem").Prototype);
				modelInterface.MergeElementGroupPrototype(ToolboxItem(package, "Company.Language4.InterfaceOperationToolboxItem").Prototype);
				// A comment dropped on the interface is still stored in the root's Comments, with
				// the interface as its subject; hence the count of 2 and the check that follows.
				modelInterface.MergeElementGroupPrototype(ToolboxItem(package, "Company.Language4.CommentToolboxItem").Prototype);
			});
			Assert.Single(modelClass.Attributes);
			Assert.Single(modelClass.Operations);
			Assert.Single(modelInterface.Operations);
			Assert.Equal(2, root.Comments.Count);
			Assert.Same(modelInterface, root.Comments[1].Subjects.Single());

			// Attributes go only into classes, interface operations only into interfaces, and
			// classes only into the root.
			Assert.False(root.CanMerge(ToolboxItem(package, "Company.Language4.AttributeToolboxItem").Prototype));
			Assert.False(modelClass.CanMerge(ToolboxItem(package, "Company.Language4.InterfaceOperationToolboxItem").Prototype));
			Assert.False(modelInterface.CanMerge(ToolboxItem(package, "Company.Language4.AttributeToolboxItem").Prototype));
			Assert.False(modelClass.CanMerge(ToolboxItem(package, "Company.Language4.ModelClassToolboxItem").Prototype));
		}

		[Fact]
		public void ToolboxRefusesUnknownItemsAndFormats()
		{
			ModelingPackage package = Company.Language4.Host.Program.CreatePackage();
			InvalidOperationException item = Assert.Throws<InvalidOperationException>(() => package.GetToolboxItemContent("Company.Language4.NoSuchItem", Container));
			// The expected text is the resource string formatted with the unresolved id in the
			// current UI culture.
			Assert.Equal(string.Format(CultureInfo.CurrentUICulture, Language4DomainModel.SingletonResourceManager.GetString("UnresolvedToolboxItem"), "Company.Language4.NoSuchItem"), item.Message);
			InvalidOperationException format = Assert.Throws<InvalidOperationException>(() => package.GetToolboxItemContent("Company.Language4.ModelClassToolboxItem", "CF_BITMAP_ONLY"));
			Assert.Equal(string.Format(CultureInfo.CurrentUICulture, Language4DomainModel.SingletonResourceManager.GetString("UnsupportedToolboxFormat"), "CF_BITMAP_ONLY"), format.Message);
		}

		[Fact]
		public void DeletingAClassTakesItsPartsLinksAndShapes()
		{
			Language4Diagram diagram;
			Store store = TestModels.NewStore();
			ModelRoot root = TestModels.BuildFullModel(store, out diagram);
			ModelClass customer = root.Types.OfType<ModelClass>().Single(c => c.Name == "Customer");
			ModelAttribute name = customer.Attributes.Single();
			// Customer's outgoing bidirectional and unidirectional links, gathered as plain
			// ElementLinks.
			ElementLink[] links = BidirectionalAssociation.GetLinksToBidirectionalTargets(customer).Cast<ElementLink>().Concat(UnidirectionalAssociation.GetLinksToUnidirectionalTargets(customer)).ToArray();
			ShapeElement[] shapes = PresentationViewsSubject.GetPresentation(customer).Concat(links.SelectMany(l => PresentationViewsSubject.GetPresentation(l))).OfType<ShapeElement>().ToArray();
			// Three shapes: Customer's own shape plus one connector for each of its two links.
			Assert.Equal(3, shapes.Length);

			Change(store, () => customer.Delete());

			Assert.True(name.IsDeleted);
			Assert.All(links, l => Assert.True(l.IsDeleted));
			Assert.All(shapes, s => Assert.True(s.IsDeleted));
			// Deleting the source of the association to Order does not delete Order itself.
			Assert.False(root.Types.OfType<ModelClass>().Single(c => c.Name == "Order").IsDeleted);
			// shapes[0] is Customer's shape, which must also be gone from the diagram's nested
			// children.
			Assert.DoesNotContain(shapes[0], diagram.NestedChildShapes);
		}

		[Fact]
		public void CopyingAClassTakesItsAttributesAndOperations()
		{
			Language4Diagram diagram;
			Store store = TestModels.NewStore();
			ModelRoot root = TestModels.BuildFullModel(store, out diagram);
			ModelClass order = root.Types.OfType<ModelClass>().Single(c => c.Name == "Order");
			Change(store, () => order.Attributes.Add(new ModelAttribute(store) { Name = "number" }));
			ElementGroup group = new ElementGroup(store.DefaultPartition);
			// Passing true adds the embedded children, so the attribute and operation come with
			// the class.
			group.AddGraph(order, true);
			// Links are left out of the comparison. The group must hold exactly the class, its
			// attribute and its operation, compared in Id order.
			Assert.Equal(new ModelElement[] { order, order.Attributes[0], order.Operations[0] }.OrderBy(e => e.Id), group.Elements.Where(e => !(e is ElementLink)).OrderBy(e => e.Id));

			// Merging into the same root gives the copy a new name, Order1. The generalization is
			// not embedded, so the copy has no subclasses.
			Change(store, () => root.MergeElementGroupPrototype(group.CreatePrototype()));
			ModelClass copy = (ModelClass)root.Types.Last();
			Assert.Equal("Order1", copy.Name);
			Assert.Equal("number", copy.Attributes.Single().Name);
			Assert.Equal("void Pay()", copy.Operations.Single().Signature);
			Assert.Empty(copy.Subclasses);
		}

		[Fact]
		public void ValidationReportsAmbiguousNames()
		{
			Store store = TestModels.NewStore();
			ModelRoot root = null;
			ModelClass second = null;
			Change(store, () =>
			{
				root = new ModelRoot(store) { Name = "M" };
				root.Types.Add(new ModelClass(store) { Name = "X" });
				root.Types.Add(second = new ModelClass(store) { Name = "Y" });
			});
			ValidationController controller = new ValidationController();
			// With distinct names, validation in the Menu category passes.
			Assert.True(controller.Validate(store, ValidationCategories.Menu));

			Change(store, () => second.Name = "X");
			// After the rename, validating in the Open category fails with a single error.
			Assert.False(controller.Validate(store, ValidationCategories.Open));
			ValidationMessage error = controller.ErrorMessages.Single();
			Assert.Equal("AmbiguousMoniker", error.Code);
			// The description is the AmbiguousMoniker resource formatted with the moniker "/M/X"
			// and the clashing name "X" given twice.
			Assert.Equal(string.Format(CultureInfo.CurrentCulture, Language4DomainModel.SingletonResourceManager.GetString("AmbiguousMoniker"), "/M/X", "X", "X"), error.Description);
			Assert.Contains(root, error.Elements);
		}
	}
}

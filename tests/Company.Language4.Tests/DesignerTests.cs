/*
 * Drives the Language4 package as its host would: each test opens a private copy of the sample
 * model and its diagram file through Program.OpenDocument, then checks the opened view, load
 * errors, a save and reopen round trip, the model explorer, the clipboard commands and help
 * keywords. Commands go through Program.Invoke, whose boolean result the tests assert on.
 * Selection is set either by element name with Program.Select or directly on the view. xUnit
 * builds a new instance for each test, so every test gets its own package and file copies, and
 * edits and saves in one test do not reach another.
 */
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Company.Language4.Host;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Xunit;

namespace Company.Language4.Tests
{
	/// <summary>
	/// Jobs 11 to 15: the package in its host — open, edit and save, explorer, clipboard and help keywords.
	/// </summary>
	public class DesignerTests
	{
		/// <summary>
		/// Field initializers run before the constructor body, so the package exists before the
		/// sample files are copied.
		/// </summary>
		private readonly ModelingPackage package = Program.CreatePackage();
		private readonly string fileName;

		public DesignerTests()
		{
			// File.Copy without an overwrite flag throws if the target already exists, so the
			// directory from TempDirectory must not already hold Sample.mydsl4; the diagram file
			// is copied beside it under the model's name plus .diagram.
			this.fileName = Path.Combine(TestModels.TempDirectory(), "Sample.mydsl4");
			File.Copy(TestModels.SampleModelPath, this.fileName);
			File.Copy(TestModels.SampleModelPath + ".diagram", this.fileName + ".diagram");
		}

		/// <summary>
		/// Fails the test at once when opening gives no view, so callers can use the view without
		/// null checks; OpenDocument can return null, as the broken-file test shows.
		/// </summary>
		private SingleDiagramDocView Open(out ModelingDocData docData)
		{
			SingleDiagramDocView view = Program.OpenDocument(this.package, this.fileName, out docData);
			Assert.NotNull(view);
			return view;
		}

		/// <summary>
		/// First throws if no class has the name, and with duplicate names it takes the earliest in
		/// Types.
		/// </summary>
		private static ModelClass Class(ModelingDocData docData, string name)
		{
			return ((ModelRoot)docData.RootElement).Types.OfType<ModelClass>().First(c => c.Name == name);
		}

		[Fact]
		public void OpensTheDocumentIntoAViewOfItsDiagram()
		{
			ModelingDocData docData;
			SingleDiagramDocView view = this.Open(out docData);
			Assert.IsType<Language4DocData>(docData);
			Assert.Empty(docData.ErrorListItems);
			Assert.Same(docData.RootElement, view.Diagram.ModelElement);
			// The 20 shapes directly on the diagram come from the sample files, so this count is
			// tied to their content.
			Assert.Equal(20, view.Diagram.NestedChildShapes.Count);
			Assert.Same(view.Diagram, view.CurrentDesigner.Diagram);
			Assert.IsAssignableFrom<Control>(view.Window);
		}

		[Fact]
		public void BrokenFileListsItsMessagesAndCannotBeOpened()
		{
			// Every "/Sample/Address" in the model file text is rewritten to "/Sample/Nowhere"
			// before opening; the open must then give null, yet docData still carries the error
			// list.
			File.WriteAllText(this.fileName, File.ReadAllText(this.fileName).Replace("/Sample/Address", "/Sample/Nowhere"));
			ModelingDocData docData;
			Assert.Null(Program.OpenDocument(this.package, this.fileName, out docData));
			Assert.Contains("Nowhere", docData.ErrorListItems[0].Text);
			Assert.Equal(Language4DomainModel.SingletonResourceManager.GetString("CannotOpenDocument"), docData.ErrorListItems.Last().Text);
		}

		[Fact]
		public void EditsAreSavedAndReopened()
		{
			ModelingDocData docData;
			this.Open(out docData);
			// The store change must run inside a transaction; Invoice exists only after Commit and
			// is then saved to this test's own copy of the file.
			using (Transaction t = docData.Store.TransactionManager.BeginTransaction())
			{
				((ModelRoot)docData.RootElement).Types.Add(new ModelClass(docData.Store) { Name = "Invoice" });
				t.Commit();
			}
			docData.SaveDocData(this.fileName);

			ModelingDocData reopened;
			// Reopening with a fresh package means nothing is reused from the first package's open
			// document; the reopened Invoice must have exactly one ClassShape, and it must sit on
			// the reopened view's diagram.
			SingleDiagramDocView view = Program.OpenDocument(Program.CreatePackage(), this.fileName, out reopened);
			ModelClass invoice = Class(reopened, "Invoice");
			Assert.Same(view.Diagram, PresentationViewsSubject.GetPresentation(invoice).OfType<ClassShape>().Single().Diagram);
			// Serializing the reopened model must give exactly the saved file text, so loading and
			// saving again changes nothing.
			Assert.Equal(File.ReadAllText(this.fileName), reopened.GetSerializedModel());
		}

		[Fact]
		public void ExplorerCommandShowsTheModelTree()
		{
			ModelingDocData docData;
			this.Open(out docData);
			// The explorer command must run and leave the package's tool window visible; Single()
			// also fails the test if the package has more than one tool window type.
			Assert.True(Program.Invoke(this.package, Program.ViewExplorerCommand));
			ModelExplorerToolWindow explorer = (ModelExplorerToolWindow)this.package.GetToolWindow(this.package.ToolWindowTypes.Single(), false);
			Assert.True(explorer.IsVisible);
			Assert.Equal(Language4DomainModel.SingletonResourceManager.GetString("ModelExplorerTitle"), explorer.WindowTitle);
			// The tree has one top node for the model root; its 10 children and Customer's first
			// child being its first attribute follow from the sample model.
			TreeNode root = explorer.TreeContainer.ObjectModelBrowser.Nodes.Cast<TreeNode>().Single();
			Assert.Same(docData.RootElement, root.Tag);
			Assert.Equal(10, root.Nodes.Count);
			TreeNode customer = root.Nodes.Cast<TreeNode>().Single(n => n.Tag == Class(docData, "Customer"));
			Assert.Same(Class(docData, "Customer").Attributes[0], customer.Nodes[0].Tag);

			// Setting SelectedNode alone must put the class's F1 keyword into the explorer's help
			// service.
			explorer.TreeContainer.ObjectModelBrowser.SelectedNode = customer;
			Assert.Contains("ModelClassF1Keyword", ((SelectionHelpService)explorer.SelectionHelpService).Keywords.Select(k => k.Key));
		}

		[Fact]
		public void CopyPasteAndCutActOnTheSelection()
		{
			ModelingDocData docData;
			SingleDiagramDocView view = this.Open(out docData);
			ModelRoot root = (ModelRoot)docData.RootElement;
			Program.Select(view, "Order");
			Assert.True(Program.Invoke(this.package, StandardCommands.Copy));
			// Paste runs with nothing selected; the pasted class is appended last to the root's
			// Types under the name Order1, and brings its Pay operation and exactly one shape with
			// it.
			view.SetSelectedComponents(null);
			Assert.True(Program.Invoke(this.package, StandardCommands.Paste));
			ModelClass copy = root.Types.OfType<ModelClass>().Last();
			Assert.Equal("Order1", copy.Name);
			Assert.Equal("Pay", copy.Operations.Single().Name);
			Assert.Single(PresentationViewsSubject.GetPresentation(copy).OfType<ClassShape>());

			// Selecting the copy's presentation elements makes Cut delete the copy itself, leaving
			// the original as the only Order; afterwards, with an empty selection, Cut must report
			// false.
			view.SetSelectedComponents(PresentationViewsSubject.GetPresentation(copy).ToArray());
			Assert.True(Program.Invoke(this.package, StandardCommands.Cut));
			Assert.True(copy.IsDeleted);
			Assert.Single(root.Types.Where(t => t.Name == "Order"));
			view.SetSelectedComponents(null);
			Assert.False(Program.Invoke(this.package, StandardCommands.Cut));
		}

		[Fact]
		public void SelectingAShapeGivesItsHelpKeyword()
		{
			ModelingDocData docData;
			SingleDiagramDocView view = this.Open(out docData);
			Program.Select(view, "IPriced");
			// A shape selected on the diagram must give exactly one keyword, that of its element,
			// here the interface.
			Assert.Equal(new[] { "ModelInterfaceF1Keyword" }, ((SelectionHelpService)view.SelectionHelpService).Keywords.Select(k => k.Key));
		}
	}
}

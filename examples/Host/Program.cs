// The start of Language4 outside Visual Studio: this host plays Visual Studio's part and no more.
// It creates Language4Package, sites it, lets Initialize run and prints what the package registered.
// Given a .mydsl4 file it opens it through the registered editor factory and shows the diagram; options
// do what a user would click: --add-class NAME, --select NAME, --copy NAME, --cut NAME, --explorer,
// --save, and --screenshot FILE.png (draws the window into the file and exits instead of showing it).
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell;

namespace Company.Language4.Host
{
	/// <summary>
	/// Drives the package only through its editor factories, services and tool windows, the way
	/// Visual Studio reaches it.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// The View Language4 Explorer command (Constants.ViewLanguage4ExplorerCommand of the package).
		/// </summary>
		public static readonly CommandID ViewExplorerCommand = new CommandID(new Guid("d700a670-3aff-4917-8f7a-fc8f7af5ee84"), 1);

		public static int Main(string[] args)
		{
			// A .tt first argument hands the whole run to TemplateHost, and no package is created.
			if (args.Length > 0 && args[0].EndsWith(".tt", StringComparison.OrdinalIgnoreCase))
			{
				return TemplateHost.Run(args[0]);
			}
			ModelingPackage package = CreatePackage();
			Console.WriteLine("Language4Package initialized.");
			foreach (object factory in package.EditorFactories)
			{
				Console.WriteLine("Editor factory: {0} {{{1}}}", factory.GetType().Name, factory.GetType().GUID);
			}
			// Both command sets put their commands into this service. Each listed id is reported
			// as registered or missing.
			IMenuCommandService commands = (IMenuCommandService)package.GetService(typeof(IMenuCommandService));
			foreach (CommandID id in new[] { ViewExplorerCommand, StandardCommands.Cut, StandardCommands.Copy, StandardCommands.Paste })
			{
				Console.WriteLine("Command {0}: {1}", id, commands.FindCommand(id) != null ? "registered" : "missing");
			}
			foreach (Type toolWindow in package.ToolWindowTypes)
			{
				Console.WriteLine("Tool window: {0}", toolWindow.Name);
			}
			Console.WriteLine("Toolbox items: {0}", string.Join(", ", package.ToolboxItemIds.ToArray()));
			// With no arguments, the host only prints the registrations and exits with 0.
			return args.Length == 0 ? 0 : Edit(package, args);
		}

		/// <summary>
		/// Opens the document of args[0] and does what the options ask.
		/// </summary>
		private static int Edit(ModelingPackage package, string[] args)
		{
			string fileName = Path.GetFullPath(args[0]);
			ModelingDocData docData;
			SingleDiagramDocView view = OpenDocument(package, fileName, out docData);
			// Errors are printed before the null check, so a failed open still shows why it
			// failed.
			foreach (ErrorListItem item in docData.ErrorListItems)
			{
				Console.WriteLine("Error list: {0}", item);
			}
			if (view == null)
			{
				return 1;
			}
			Console.WriteLine("Opened {0}: {1} shapes on the diagram.", fileName, view.Diagram.NestedChildShapes.Count);
			string screenshot = null;
			// Options run in the order given, and unknown ones are ignored. An option that takes a
			// value consumes the next argument through ++i.
			for (int i = 1; i < args.Length; i++)
			{
				switch (args[i])
				{
					case "--add-class":
						AddClass(docData, args[++i]);
						break;
					case "--select":
						Select(view, args[++i]);
						Console.WriteLine("Help keywords: {0}", string.Join(", ", ((SelectionHelpService)view.SelectionHelpService).Keywords.Select(k => k.Key + " (" + k.Value + ")").ToArray()));
						break;
					case "--copy":
					case "--cut":
						Select(view, args[++i]);
						// args[i - 1] is the option itself, because i has already moved on to its
						// value.
						Invoke(package, args[i - 1] == "--copy" ? StandardCommands.Copy : StandardCommands.Cut);
						// Paste runs with an empty selection, after the copy or cut has taken the
						// named shape.
						view.SetSelectedComponents(null);
						Invoke(package, StandardCommands.Paste);
						break;
					case "--explorer":
						Invoke(package, ViewExplorerCommand);
						// This relies on the explorer being the first tool window type the package
						// registered.
						PrintTree(((ModelExplorerToolWindow)package.GetToolWindow(package.ToolWindowTypes[0], false)).TreeContainer.ObjectModelBrowser.Nodes, string.Empty);
						break;
					case "--save":
						docData.SaveDocData(fileName);
						Console.WriteLine("Saved {0}.", fileName);
						break;
					case "--screenshot":
						screenshot = args[++i];
						break;
				}
			}
			// This is printed after all options have run, so it reflects added, cut and pasted
			// types.
			Console.WriteLine("Types: {0}", string.Join(", ", ((ModelRoot)docData.RootElement).Types.Select(t => t.Name).ToArray()));
			Show(view, screenshot);
			return 0;
		}

		/// <summary>
		/// Opens a file with the editor factory the package registered for its extension, and makes its view current.
		/// Returns null (with the errors in the document's error list) when the file cannot be opened.
		/// </summary>
		public static SingleDiagramDocView OpenDocument(ModelingPackage package, string fileName, out ModelingDocData docData)
		{
			object view, data;
			string caption;
			// Only a result of 0 counts as success. The doc data is still handed back on failure,
			// so its error list can be read.
			int hr = package.FindEditorFactory(Path.GetExtension(fileName)).CreateEditorInstance(fileName, null, 0, out view, out data, out caption);
			docData = (ModelingDocData)data;
			MonitorSelectionService monitor = (MonitorSelectionService)package.GetService(typeof(IMonitorSelectionService));
			// The selection monitor is pointed at the opened document and view, so commands treat
			// them as current. On failure both are cleared.
			monitor.CurrentDocument = hr == 0 ? data : null;
			monitor.CurrentDocumentView = hr == 0 ? view : null;
			return hr == 0 ? (SingleDiagramDocView)view : null;
		}

		/// <summary>
		/// Invokes a command through the package's menu command service, if its status enables it.
		/// </summary>
		public static bool Invoke(ModelingPackage package, CommandID id)
		{
			MenuCommand command = ((IMenuCommandService)package.GetService(typeof(IMenuCommandService))).FindCommand(id);
			if (command == null)
			{
				Console.WriteLine("Command {0} is not registered.", id);
				return false;
			}
			int status = command.OleStatus;
			if (!command.Enabled)
			{
				Console.WriteLine("Command {0} is disabled.", id);
				return false;
			}
			command.Invoke();
			return true;
		}

		/// <summary>
		/// Selects the shape of the named type in the view (what a click on it does).
		/// </summary>
		public static void Select(SingleDiagramDocView view, string typeName)
		{
			// First throws InvalidOperationException when no type has that name. With duplicate
			// names, the first one wins.
			ModelType type = ((ModelRoot)view.DocData.RootElement).Types.First(t => t.Name == typeName);
			// Every presentation of the type becomes selected, so all shapes showing it are
			// selected.
			view.SetSelectedComponents(PresentationViewsSubject.GetPresentation(type).ToArray());
		}

		private static void AddClass(ModelingDocData docData, string name)
		{
			// Store changes need a transaction. Disposing it without Commit rolls it back, so an
			// exception before Commit leaves the model unchanged.
			using (Transaction transaction = docData.Store.TransactionManager.BeginTransaction("Add class"))
			{
				((ModelRoot)docData.RootElement).Types.Add(new ModelClass(docData.Store) { Name = name });
				transaction.Commit();
			}
		}

		private static void PrintTree(TreeNodeCollection nodes, string indent)
		{
			foreach (TreeNode node in nodes)
			{
				Console.WriteLine("Explorer: {0}{1}", indent, node.Text);
				PrintTree(node.Nodes, indent + "  ");
			}
		}

		/// <summary>
		/// Shows the view in a window; with a screenshot file, draws the window into it and closes.
		/// </summary>
		private static void Show(SingleDiagramDocView view, string screenshot)
		{
			Form form = new Form { Text = "Language4 - " + view.DocData.FileName, Size = new Size(900, 700) };
			view.Window.Dock = DockStyle.Fill;
			form.Controls.Add(view.Window);
			if (screenshot == null)
			{
				Application.Run(form);
				return;
			}
			form.Show();
			// DoEvents lets the form lay out and paint the diagram once before it is captured.
			Application.DoEvents();
			Control surface = view.CurrentDesigner.DiagramClientView;
			// Only the diagram surface is captured, not the whole form.
			using (Bitmap bitmap = new Bitmap(surface.Width, surface.Height))
			{
				surface.DrawToBitmap(bitmap, new Rectangle(Point.Empty, surface.Size));
				bitmap.Save(screenshot);
			}
			Console.WriteLine("Screenshot: {0}", screenshot);
			form.Close();
		}

		/// <summary>
		/// Loads the package the way Visual Studio does: by its type in the package assembly; then sites it.
		/// </summary>
		public static ModelingPackage CreatePackage()
		{
			// The package is found by name at run time, so this host needs no compile-time
			// reference to the package type.
			Assembly assembly = Assembly.Load("Company.Language4.DslPackage");
			Type packageType = assembly.GetType("Company.Language4.Language4Package", true);
			// The true argument allows a non-public constructor. SetSite below is what runs the
			// package's Initialize, which registers the editor factory, commands and tool window.
			ModelingPackage package = (ModelingPackage)Activator.CreateInstance(packageType, true);
			package.SetSite(new ServiceContainer());
			return package;
		}
	}
}

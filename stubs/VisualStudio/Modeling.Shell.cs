// Stand-in for Visual Studio's Modeling SDK shell integration, namespace Microsoft.VisualStudio.Modeling.Shell.
// Written from the calls that Language4 makes; it is not Microsoft's code. Documents open and save through the
// project's own document data, views hold the diagram in a Windows Forms control, tool windows are made once,
// the model explorer is a TreeView of the embedding links, commands go to the menu command service, and the
// clipboard works through element group prototypes. Registry, source control and the error list UI are plain.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	#region Package

	/// <summary>
	/// A package of a domain-specific designer: tool windows made once by type, and a toolbox.
	/// </summary>
	public abstract class ModelingPackage : Package
	{
		private readonly Dictionary<Type, ToolWindow> toolWindows = new Dictionary<Type, ToolWindow>();
		private readonly List<Type> toolWindowTypes = new List<Type>();
		private readonly List<string> toolboxItemIds = new List<string>();

		protected ModelingPackage()
		{
			this.AddService(typeof(IMonitorSelectionService), new MonitorSelectionService());
		}

		public ReadOnlyCollection<Type> ToolWindowTypes { get { return this.toolWindowTypes.AsReadOnly(); } }

		/// <summary>
		/// Ids of the toolbox items: the static ones of the package's attributes and the dynamic ones it creates.
		/// </summary>
		public ReadOnlyCollection<string> ToolboxItemIds { get { return this.toolboxItemIds.AsReadOnly(); } }

		protected void AddToolWindow(Type toolWindowType)
		{
			this.toolWindowTypes.Add(toolWindowType);
		}

		/// <summary>
		/// The package's tool window of the type, made on first request when create is true.
		/// </summary>
		public ToolWindow GetToolWindow(Type toolWindowType, bool create)
		{
			ToolWindow window;
			if (!this.toolWindows.TryGetValue(toolWindowType, out window) && create && this.toolWindowTypes.Contains(toolWindowType))
			{
				window = (ToolWindow)Activator.CreateInstance(toolWindowType, new object[] { this });
				this.toolWindows.Add(toolWindowType, window);
			}
			return window;
		}

		protected void SetupDynamicToolbox()
		{
			this.toolboxItemIds.Clear();
			foreach (ProvideStaticToolboxItemAttribute attribute in this.GetType().GetCustomAttributes(typeof(ProvideStaticToolboxItemAttribute), true))
			{
				this.toolboxItemIds.Add(attribute.ItemId);
			}
			foreach (ModelingToolboxItem item in this.CreateToolboxItems())
			{
				this.toolboxItemIds.Add(item.Id);
			}
		}

		protected virtual IList<ModelingToolboxItem> CreateToolboxItems()
		{
			return new List<ModelingToolboxItem>();
		}

		protected virtual object GetToolboxItemData(string itemId, DataFormats.Format format)
		{
			return null;
		}

		/// <summary>
		/// What the toolbox asks the package for an item: its data in the named format.
		/// </summary>
		public object GetToolboxItemContent(string itemId, string formatName)
		{
			return this.GetToolboxItemData(itemId, DataFormats.GetFormat(formatName));
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideStaticToolboxItemAttribute : RegistrationAttribute
	{
		public ProvideStaticToolboxItemAttribute(string tabId, string displayName, string itemId, string formats, string helpKeyword, string bitmap, int transparentColor)
		{
			this.ItemId = itemId;
		}

		public string ItemId { get; private set; }
	}

	public sealed class ProvideStaticToolboxGroupAttribute : RegistrationAttribute
	{
		public ProvideStaticToolboxGroupAttribute(string displayName, string groupId) { }
	}

	public enum RelatedFileType { FileName }

	public sealed class ProvideRelatedFileAttribute : RegistrationAttribute
	{
		public ProvideRelatedFileAttribute(string primaryExtension, string relatedExtension) { }
		public string ProjectSystem { get; set; }
		public RelatedFileType FileOptions { get; set; }
	}

	public sealed class RegisterAsDslToolsEditorAttribute : RegistrationAttribute
	{
	}

	public sealed class ProvideXmlEditorChooserBlockSxSWithXmlEditorAttribute : RegistrationAttribute
	{
		public ProvideXmlEditorChooserBlockSxSWithXmlEditorAttribute(string name, Type factoryType) { }
	}

	#endregion

	#region Selection and help

	/// <summary>
	/// The shell's view of the current document and its view, set by the host when a document window is active.
	/// </summary>
	public interface IMonitorSelectionService
	{
		object CurrentDocument { get; }
		object CurrentDocumentView { get; }
	}

	public class MonitorSelectionService : IMonitorSelectionService
	{
		public object CurrentDocument { get; set; }
		public object CurrentDocumentView { get; set; }
	}

	/// <summary>
	/// Help service of a selection: it records the context attributes (F1 keywords) given to it.
	/// </summary>
	public class SelectionHelpService : IHelpService
	{
		private readonly List<KeyValuePair<string, HelpKeywordType>> keywords = new List<KeyValuePair<string, HelpKeywordType>>();

		public ReadOnlyCollection<KeyValuePair<string, HelpKeywordType>> Keywords { get { return this.keywords.AsReadOnly(); } }

		public void AddContextAttribute(string name, string value, HelpKeywordType keywordType)
		{
			this.keywords.Add(new KeyValuePair<string, HelpKeywordType>(value, keywordType));
		}

		public void ClearContextAttributes() { this.keywords.Clear(); }
		public void RemoveContextAttribute(string name, string value) { this.keywords.RemoveAll(k => k.Key == value); }
		public IHelpService CreateLocalContext(HelpContextType contextType) { return new SelectionHelpService(); }
		public void RemoveLocalContext(IHelpService localContext) { }
		public void ShowHelpFromKeyword(string helpKeyword) { }
		public void ShowHelpFromUrl(string helpUrl) { }
	}

	/// <summary>
	/// A window (document view or tool window) with a selection of its own.
	/// </summary>
	public abstract class ModelingWindowPane : IServiceProvider
	{
		private readonly SelectionHelpService selectionHelpService = new SelectionHelpService();
		private ICollection selection = new object[0];

		protected ModelingWindowPane(IServiceProvider serviceProvider)
		{
			this.ServiceProvider = serviceProvider;
		}

		public IServiceProvider ServiceProvider { get; private set; }
		public IHelpService SelectionHelpService { get { return this.selectionHelpService; } }

		public object PrimarySelection
		{
			get { return this.selection.Cast<object>().FirstOrDefault(); }
		}

		public ICollection GetSelectedComponents()
		{
			return this.selection;
		}

		/// <summary>
		/// Selects the objects (what a user's click does).
		/// </summary>
		public void SetSelectedComponents(ICollection components)
		{
			this.selection = components ?? new object[0];
			this.selectionHelpService.ClearContextAttributes();
			this.OnSelectionChanged(EventArgs.Empty);
		}

		protected virtual void OnSelectionChanged(EventArgs e)
		{
		}

		public object GetService(Type serviceType)
		{
			if (serviceType == typeof(IHelpService)) return this.SelectionHelpService;
			return this.ServiceProvider == null ? null : this.ServiceProvider.GetService(serviceType);
		}

		public abstract Control Window { get; }
	}

	#endregion

	#region Document data

	/// <summary>
	/// A document's data: the shell loads and saves it through its Load and Save.
	/// </summary>
	public abstract class DocData : IDisposable
	{
		private static uint nextCookie = 1;

		protected DocData()
		{
			this.Cookie = nextCookie++;
		}

		public string FileName { get; private set; }
		public uint Cookie { get; private set; }

		/// <summary>
		/// Loads the document from the file (what the shell does when the document is opened).
		/// </summary>
		public void LoadDocData(string fileName)
		{
			this.Load(fileName, false);
			this.FileName = fileName;
			this.OnDocumentLoaded(EventArgs.Empty);
		}

		/// <summary>
		/// Saves the document to the file (what the shell does on Save or Save As).
		/// </summary>
		public void SaveDocData(string fileName)
		{
			string oldFileName = this.FileName;
			this.Save(fileName);
			this.FileName = fileName;
			this.OnDocumentSaved(new DocumentSavedEventArgs(oldFileName, fileName));
		}

		protected abstract void Load(string fileName, bool isReload);
		protected abstract void Save(string fileName);
		protected virtual string FormatList { get { return string.Empty; } }

		protected virtual void OnDocumentLoaded(EventArgs e) { }
		protected virtual void OnDocumentReloaded(EventArgs e) { }
		protected virtual void OnDocumentSaved(EventArgs e) { }

		public virtual void MarkDocumentChangedForBackup()
		{
		}

		public void Dispose()
		{
			this.Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}

	public class DocumentSavedEventArgs : EventArgs
	{
		public DocumentSavedEventArgs(string oldFileName, string newFileName)
		{
			this.OldFileName = oldFileName;
			this.NewFileName = newFileName;
		}

		public string OldFileName { get; private set; }
		public string NewFileName { get; private set; }
	}

	/// <summary>
	/// The store that holds a modeling document, with the encoding the document is saved in.
	/// </summary>
	public class ModelingDocStore
	{
		public Encoding Encoding { get; private set; }

		public void SetEncoding(Encoding encoding)
		{
			this.Encoding = encoding;
		}
	}

	/// <summary>
	/// The data of a modeling document: its store, root element and error list.
	/// </summary>
	public abstract class ModelingDocData : DocData
	{
		private readonly List<ErrorListItem> errorListItems = new List<ErrorListItem>();
		private ModelingDocStore modelingDocStore = new ModelingDocStore();

		protected ModelingDocData(IServiceProvider serviceProvider, Guid editorFactoryId)
		{
			this.ServiceProvider = serviceProvider;
			this.EditorFactoryId = editorFactoryId;
		}

		public IServiceProvider ServiceProvider { get; private set; }
		public Guid EditorFactoryId { get; private set; }
		public Store Store { get; private set; }
		public ModelElement RootElement { get; private set; }
		public ModelingDocStore ModelingDocStore { get { return this.modelingDocStore; } }
		public Encoding Encoding { get { return this.modelingDocStore.Encoding ?? new UTF8Encoding(false); } }
		public IVsHierarchy Hierarchy { get; set; }
		public uint ItemId { get; set; }

		/// <summary>
		/// The error list of the document (the host prints it).
		/// </summary>
		public ReadOnlyCollection<ErrorListItem> ErrorListItems { get { return this.errorListItems.AsReadOnly(); } }

		/// <summary>
		/// Gives the document its store: the shared one, or a new one of its domain models.
		/// </summary>
		public virtual void Initialize(Store sharedStore)
		{
			this.Store = sharedStore ?? this.CreateStore();
		}

		protected virtual Store CreateStore()
		{
			Store store = new Store(this.ServiceProvider);
			store.LoadDomainModels(this.GetDomainModels().ToArray());
			return store;
		}

		protected virtual IList<Type> GetDomainModels()
		{
			return new List<Type>();
		}

		public void SetRootElement(ModelElement rootElement)
		{
			this.RootElement = rootElement;
		}

		public int SetDocDataDirty(int dirty)
		{
			return VSConstants.S_OK;
		}

		protected virtual string SerializedModel { get { return string.Empty; } }

		/// <summary>
		/// The document as the text of its file.
		/// </summary>
		public string GetSerializedModel()
		{
			return this.SerializedModel;
		}

		protected virtual void SaveSubordinateFile(DocData subordinateDocument, string fileName)
		{
		}

		public void SuspendFileChangeNotification(string fileName) { }
		public void ResumeFileChangeNotification(string fileName) { }
		public void SuspendErrorListRefresh() { }
		public void ResumeErrorListRefresh() { }

		public void AddErrorListItem(ErrorListItem item)
		{
			this.errorListItems.Add(item);
		}
	}

	public class ErrorListItem
	{
		public string Text { get; protected set; }
		public string Document { get; protected set; }
		public int Line { get; protected set; }
		public int Column { get; protected set; }
		public TaskErrorCategory ErrorCategory { get; protected set; }

		public override string ToString()
		{
			return string.Format("{0}({1},{2}): {3}: {4}", this.Document, this.Line, this.Column, this.ErrorCategory, this.Text);
		}
	}

	public class SimpleErrorListItem : ErrorListItem
	{
		public SimpleErrorListItem(string text, string document, TaskPriority priority, TaskErrorCategory category)
		{
			this.Text = text;
			this.Document = document;
			this.ErrorCategory = category;
		}
	}

	public class SerializationErrorListItem : ErrorListItem
	{
		public SerializationErrorListItem(IServiceProvider serviceProvider, SerializationMessage message)
		{
			this.Text = message.Message;
			this.Document = message.Location;
			this.Line = message.Line;
			this.Column = message.Column;
			this.ErrorCategory = message.Kind == SerializationMessageKind.Error ? TaskErrorCategory.Error : message.Kind == SerializationMessageKind.Warning ? TaskErrorCategory.Warning : TaskErrorCategory.Message;
		}
	}

	public class ModelingSchemaResolver : ISchemaResolver
	{
		public ModelingSchemaResolver(IServiceProvider serviceProvider)
		{
		}
	}

	/// <summary>
	/// The composition container of modeling extensions (none are installed here: it is empty).
	/// </summary>
	public static class ModelingCompositionContainer
	{
		private static readonly CompositionContainer container = new CompositionContainer();

		public static ICompositionService CompositionService { get { return container; } }
		public static ExportProvider ExportProvider { get { return container; } }
	}

	/// <summary>
	/// Locks of subordinate (diagram) files in projects; documents here are outside projects.
	/// </summary>
	public static class SubordinateFileHelper
	{
		public static uint GetChildProjectItemId(IVsHierarchy hierarchy, uint itemId, string extension)
		{
			return VSConstants.VSITEMID_NIL;
		}

		public static SubordinateDocumentLockHolder LockSubordinateDocument(IServiceProvider serviceProvider, DocData parentDocument, string fileName, uint itemId)
		{
			return null;
		}
	}

	public class SubordinateDocumentLockHolder : IDisposable
	{
		public DocData SubordinateDocData { get; private set; }

		public void Dispose()
		{
		}
	}

	#endregion

	#region Editor factory and views

	/// <summary>
	/// Makes a document's data (loaded from its file) and its view (showing it).
	/// </summary>
	public abstract class ModelingEditorFactory : IVsEditorFactory
	{
		private const int E_FAIL = unchecked((int)0x80004005);

		protected ModelingEditorFactory(IServiceProvider serviceProvider)
		{
			this.ServiceProvider = serviceProvider;
		}

		public IServiceProvider ServiceProvider { get; private set; }

		public virtual ModelingDocData CreateDocData(string fileName, IVsHierarchy hierarchy, uint itemId)
		{
			return null;
		}

		protected virtual ModelingDocView CreateDocView(ModelingDocData docData, string physicalView, out string editorCaption)
		{
			editorCaption = string.Empty;
			return null;
		}

		public int CreateEditorInstance(string fileName, IVsHierarchy hierarchy, uint itemId, out object docView, out object docData, out string editorCaption)
		{
			ModelingDocData data = this.CreateDocData(fileName, hierarchy, itemId);
			data.Hierarchy = hierarchy;
			data.ItemId = itemId;
			data.Initialize(null);
			docData = data;
			try
			{
				data.LoadDocData(fileName);
			}
			catch (InvalidOperationException ex)
			{
				// The shell reports a document that cannot be opened in its error list.
				data.AddErrorListItem(new SimpleErrorListItem(ex.Message, fileName, TaskPriority.High, TaskErrorCategory.Error));
				docView = null;
				editorCaption = null;
				return E_FAIL;
			}
			ModelingDocView view = this.CreateDocView(data, string.Empty, out editorCaption);
			if (!view.InitializeView())
			{
				throw new InvalidOperationException("The view cannot show " + fileName + ".");
			}
			docView = view;
			return VSConstants.S_OK;
		}
	}

	public abstract class ModelingDocView : ModelingWindowPane
	{
		protected ModelingDocView(ModelingDocData docData, IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
			this.DocData = docData;
		}

		public ModelingDocData DocData { get; private set; }

		internal bool InitializeView()
		{
			return this.LoadView();
		}

		protected virtual bool LoadView()
		{
			return true;
		}
	}

	public abstract class DiagramDocView : ModelingDocView
	{
		protected DiagramDocView(ModelingDocData docData, IServiceProvider serviceProvider)
			: base(docData, serviceProvider)
		{
		}

		protected virtual CommandID ContextMenuId { get { return null; } }
		protected virtual string DefaultToolboxTabName { get { return null; } }
		protected virtual int DefaultToolboxTabToolboxItemsCount { get { return 0; } }
	}

	/// <summary>
	/// A view of one diagram, drawn in a Windows Forms control.
	/// </summary>
	public abstract class SingleDiagramDocView : DiagramDocView
	{
		private readonly DiagramView diagramView = new DiagramView();

		protected SingleDiagramDocView(ModelingDocData docData, IServiceProvider serviceProvider)
			: base(docData, serviceProvider)
		{
		}

		public Diagram Diagram
		{
			get { return this.diagramView.Diagram; }
			set { this.diagramView.Diagram = value; }
		}

		public DiagramView CurrentDesigner { get { return this.diagramView; } }

		public override Control Window { get { return this.diagramView; } }
	}

	#endregion

	#region Tool windows and the model explorer

	public abstract class ToolWindow : ModelingWindowPane
	{
		protected ToolWindow(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}

		public virtual string WindowTitle { get { return string.Empty; } }
		protected virtual int BitmapResource { get { return 0; } }
		protected virtual int BitmapIndex { get { return 0; } }
		public bool IsVisible { get; private set; }

		public virtual void Show()
		{
			this.IsVisible = true;
			if (!this.Window.IsHandleCreated)
			{
				// The window exists from now on, so that its controls raise their events.
				IntPtr handle = this.Window.Handle;
			}
		}
	}

	/// <summary>
	/// The tool window of a model explorer: a tree of the current document's model.
	/// </summary>
	public abstract class ModelExplorerToolWindow : ToolWindow
	{
		private ModelExplorerTreeContainer treeContainer;

		protected ModelExplorerToolWindow(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}

		protected abstract ModelExplorerTreeContainer CreateTreeContainer();

		public ModelExplorerTreeContainer TreeContainer
		{
			get
			{
				if (this.treeContainer == null)
				{
					this.treeContainer = this.CreateTreeContainer();
					this.treeContainer.ObjectModelBrowser.AfterSelect += (s, e) => this.SetSelectedComponents(new[] { e.Node.Tag });
				}
				return this.treeContainer;
			}
		}

		public override Control Window { get { return this.TreeContainer; } }

		/// <summary>
		/// Shows the window with the tree of the current document's store.
		/// </summary>
		public override void Show()
		{
			IMonitorSelectionService monitor = this.ServiceProvider.GetService(typeof(IMonitorSelectionService)) as IMonitorSelectionService;
			ModelingDocData docData = monitor == null ? null : monitor.CurrentDocument as ModelingDocData;
			this.TreeContainer.Store = docData == null ? null : docData.Store;
			base.Show();
		}
	}

	/// <summary>
	/// The tree of a model: its root elements and, under each element, the elements it embeds.
	/// </summary>
	public abstract class ModelExplorerTreeContainer : UserControl
	{
		private Store store;

		protected ModelExplorerTreeContainer(IServiceProvider serviceProvider)
		{
			this.ServiceProvider = serviceProvider;
			this.ObjectModelBrowser = new TreeView { Dock = DockStyle.Fill };
			this.Controls.Add(this.ObjectModelBrowser);
		}

		public IServiceProvider ServiceProvider { get; private set; }
		public TreeView ObjectModelBrowser { get; private set; }

		protected abstract IElementVisitor CreateElementVisitor();
		protected abstract CommandID ContextMenuCommandId { get; }
		protected abstract Guid RootElementDomainClassId { get; }
		protected abstract IList FindRootElements(Store store);

		public Store Store
		{
			get { return this.store; }
			set { this.store = value; this.RefreshBrowserView(); }
		}

		/// <summary>
		/// Builds the tree again from the store.
		/// </summary>
		public void RefreshBrowserView()
		{
			this.ObjectModelBrowser.Nodes.Clear();
			if (this.store == null) return;
			foreach (ModelElement root in this.FindRootElements(this.store))
			{
				new ElementWalker(this.CreateElementVisitor(), new EmbeddingVisitorFilter()).DoVisitElement(root);
			}
		}

		internal TreeNode FindNode(ModelElement element)
		{
			return this.ObjectModelBrowser.Nodes.Cast<TreeNode>().SelectMany(Flatten).FirstOrDefault(n => n.Tag == element);
		}

		private static IEnumerable<TreeNode> Flatten(TreeNode node)
		{
			return new[] { node }.Concat(node.Nodes.Cast<TreeNode>().SelectMany(Flatten));
		}

		private sealed class EmbeddingVisitorFilter : IElementVisitorFilter
		{
			public VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
			{
				return sourceRoleInfo.IsEmbedding ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
			}

			public VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
			{
				return sourceElement != elementLink && targetDomainRole.OppositeDomainRole.IsEmbedding ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
			}
		}
	}

	/// <summary>
	/// Adds a tree node for each element it visits, under the node of the element that embeds it.
	/// </summary>
	public class ExplorerElementVisitor : IElementVisitor
	{
		private readonly ModelExplorerTreeContainer container;

		public ExplorerElementVisitor(ModelExplorerTreeContainer container)
		{
			this.container = container;
		}

		public void StartVisit(ElementWalker walker) { }
		public void EndVisit(ElementWalker walker) { }

		public bool Visit(ElementWalker walker, ModelElement element)
		{
			if (element is ElementLink) return true;
			ModelElement parent = DomainClassInfo.FindEmbeddingElement(element);
			TreeNode parentNode = parent == null ? null : this.container.FindNode(parent);
			TreeNode node = new TreeNode(element.GetDomainClass().Name + " " + SerializationUtilities.GetElementName(element)) { Tag = element };
			(parentNode == null ? this.container.ObjectModelBrowser.Nodes : parentNode.Nodes).Add(node);
			return true;
		}
	}

	#endregion

	#region Commands

	/// <summary>
	/// A set of menu commands that it adds to the menu command service.
	/// </summary>
	public abstract class CommandSet
	{
		protected CommandSet(IServiceProvider serviceProvider)
		{
			this.ServiceProvider = serviceProvider;
		}

		public IServiceProvider ServiceProvider { get; private set; }

		protected IMonitorSelectionService MonitorSelection
		{
			get { return (IMonitorSelectionService)this.ServiceProvider.GetService(typeof(IMonitorSelectionService)); }
		}

		public virtual void Initialize()
		{
			IMenuCommandService menuCommandService = (IMenuCommandService)this.ServiceProvider.GetService(typeof(IMenuCommandService));
			if (menuCommandService == null) throw new InvalidOperationException("The shell has no menu command service.");
			foreach (MenuCommand command in this.GetMenuCommands())
			{
				menuCommandService.AddCommand(command);
			}
		}

		protected virtual IList<MenuCommand> GetMenuCommands()
		{
			return new List<MenuCommand>();
		}
	}

	/// <summary>
	/// A menu command whose status a handler sets each time it is asked for.
	/// </summary>
	public class DynamicStatusMenuCommand : MenuCommand
	{
		private readonly EventHandler statusHandler;

		public DynamicStatusMenuCommand(EventHandler statusHandler, EventHandler invokeHandler, CommandID id)
			: base(invokeHandler, id)
		{
			this.statusHandler = statusHandler;
		}

		public override int OleStatus
		{
			get
			{
				this.statusHandler(this, EventArgs.Empty);
				return base.OleStatus;
			}
		}
	}

	/// <summary>
	/// A menu command enabled only while a document of one of the given editors is current.
	/// </summary>
	public class CommandContextBoundMenuCommand : MenuCommand
	{
		private readonly IServiceProvider serviceProvider;
		private readonly Guid[] contextGuids;

		public CommandContextBoundMenuCommand(IServiceProvider serviceProvider, EventHandler invokeHandler, CommandID id, Guid[] contextGuids)
			: base(invokeHandler, id)
		{
			this.serviceProvider = serviceProvider;
			this.contextGuids = contextGuids;
		}

		public override int OleStatus
		{
			get
			{
				IMonitorSelectionService monitor = this.serviceProvider.GetService(typeof(IMonitorSelectionService)) as IMonitorSelectionService;
				ModelingDocData docData = monitor == null ? null : monitor.CurrentDocument as ModelingDocData;
				this.Enabled = this.Visible = docData != null && this.contextGuids.Contains(docData.EditorFactoryId);
				return base.OleStatus;
			}
		}
	}

	/// <summary>
	/// Cut, copy and paste of the current view's selection, through element group prototypes.
	/// </summary>
	public abstract class ClipboardCommandSet : CommandSet
	{
		private const string PrototypeFormat = "Microsoft.VisualStudio.Modeling.ElementGroupPrototype";
		private static IDataObject clipboard;

		protected ClipboardCommandSet(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}

		private ModelingWindowPane CurrentView
		{
			get { return this.MonitorSelection == null ? null : this.MonitorSelection.CurrentDocumentView as ModelingWindowPane; }
		}

		// The model elements of the selection: shapes stand for their subjects; the diagram itself is not copied.
		private List<ModelElement> SelectedElements
		{
			get
			{
				ModelingWindowPane view = this.CurrentView;
				if (view == null) return new List<ModelElement>();
				return view.GetSelectedComponents().Cast<object>()
					.Select(o => o is PresentationElement ? (o is Diagram ? null : ((PresentationElement)o).ModelElement) : o as ModelElement)
					.Where(e => e != null && !e.IsDeleted).Distinct().ToList();
			}
		}

		private ModelElement PasteTarget
		{
			get
			{
				SingleDiagramDocView diagramView = this.CurrentView as SingleDiagramDocView;
				List<ModelElement> selected = this.SelectedElements;
				if (selected.Count == 1) return selected[0];
				return diagramView != null && diagramView.Diagram != null ? diagramView.Diagram.ModelElement : null;
			}
		}

		private ElementGroupPrototype ClipboardPrototype
		{
			get { return clipboard == null ? null : clipboard.GetData(PrototypeFormat) as ElementGroupPrototype; }
		}

		protected void ProcessOnStatusCutCommand(MenuCommand command)
		{
			command.Enabled = command.Visible = this.SelectedElements.Count > 0;
		}

		protected void ProcessOnStatusCopyCommand(MenuCommand command)
		{
			command.Enabled = command.Visible = this.SelectedElements.Count > 0;
		}

		protected void ProcessOnStatusPasteCommand(MenuCommand command)
		{
			ModelElement target = this.PasteTarget;
			ElementGroupPrototype prototype = this.ClipboardPrototype;
			command.Visible = true;
			command.Enabled = target != null && prototype != null && (target.CanMerge(prototype) || (DomainClassInfo.FindEmbeddingElement(target) != null && DomainClassInfo.FindEmbeddingElement(target).CanMerge(prototype)));
		}

		protected void ProcessOnMenuCopyCommand()
		{
			List<ModelElement> selected = this.SelectedElements;
			if (selected.Count == 0) return;
			ElementGroup group = new ElementGroup(selected[0].Partition);
			foreach (ModelElement element in selected)
			{
				group.AddGraph(element, true);
			}
			DataObject data = new DataObject();
			data.SetData(PrototypeFormat, group.CreatePrototype());
			clipboard = data;
		}

		protected void ProcessOnMenuCutCommand()
		{
			List<ModelElement> selected = this.SelectedElements;
			if (selected.Count == 0) return;
			this.ProcessOnMenuCopyCommand();
			using (Transaction transaction = selected[0].Store.TransactionManager.BeginTransaction("Cut"))
			{
				foreach (ModelElement element in selected)
				{
					element.Delete();
				}
				transaction.Commit();
			}
			this.CurrentView.SetSelectedComponents(null);
		}

		/// <summary>
		/// Merges the clipboard's prototype into the selected element, or into the element that embeds it, or into the diagram's subject.
		/// </summary>
		protected void ProcessOnMenuPasteCommand()
		{
			ModelElement target = this.PasteTarget;
			ElementGroupPrototype prototype = this.ClipboardPrototype;
			if (target == null || prototype == null) return;
			if (!target.CanMerge(prototype))
			{
				target = DomainClassInfo.FindEmbeddingElement(target);
				if (target == null || !target.CanMerge(prototype)) return;
			}
			using (Transaction transaction = target.Store.TransactionManager.BeginTransaction("Paste"))
			{
				target.MergeElementGroupPrototype(prototype);
				transaction.Commit();
			}
		}
	}

	#endregion
}

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Linq;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell;

namespace Company.Language4
{
	#region DocData class
	/// <summary>
	/// Overrides and implements methods needed to manipulate the DocData for the editor.
	/// </summary>
	/// <remarks>
	/// Adds shell integration and support for subordinate documents for diagrams.
	/// </remarks>
	internal abstract class Language4DocDataBase : ModelingDocData
	{
		#region Constants
		/// <summary>
		/// The extension to use for diagram files.
		/// </summary>
		protected virtual string DiagramExtension
		{
			get { return Constants.DefaultDiagramExtension; }
		}
		#endregion

		#region Fields
		/// <summary>
		/// If non-null this is when loaded a file lock on the subordinate
		/// file. Keeping the lock while loading is used to avoid a source control query
		/// that is requested in the two step subordinate loading that can be caused by
		/// the use of surrogate files.
		/// </summary>
		protected SubordinateDocumentLockHolder diagramDocumentLockHolder;
		#endregion

		#region Constructors
		/// <summary>
		/// DocData constructor.
		/// </summary>
		/// <param name="serviceProvider">Service provider.</param>
		/// <param name="editorFactoryId">The id of the editor factory.</param>
		protected Language4DocDataBase(IServiceProvider serviceProvider, Guid editorFactoryId)
			: base(serviceProvider, editorFactoryId)
		{
		}
		#endregion

		#region Serializer Locator methods
		private ISerializerLocator serializerLocator;

		/// <summary>
		/// Gets an instance of a serializer locator to be used with this DocData or null if this serializer locator service cannot be provided.
		/// </summary>
		protected ISerializerLocator SerializerLocator
		{
			get
			{
				// A null result is not cached, so CreateSerializerLocator runs again on every
				// access until it returns a value.
				if (serializerLocator == null)
				{
					serializerLocator = this.CreateSerializerLocator();
				}
				return serializerLocator;
			}
		}

		/// <summary>
		/// Creates and returns an instance of a serializer locator.
		/// </summary>
		/// <remarks>The default implementation of this method uses the MEF composition service to find all available serializers.
		/// Derived classes can override this method to provide their own serializer locator.</remarks>
		/// <returns>an instance of a serializer locator.</returns>
		protected virtual ISerializerLocator CreateSerializerLocator()
		{
			// Without a MEF export provider, no locator is available and callers receive null.
			if (ExportProvider == null)
			{
				return null;
			}
			return new StandardSerializerLocator(ExportProvider);
		}
		#endregion

		#region Extension Locator methods
		private IExtensionLocator extensionLocator;

		/// <summary>
		/// Gets an instance of an extension locator to be used with this DocData or null if this extension locator service cannot be provided.
		/// </summary>
		protected IExtensionLocator ExtensionLocator
		{
			get
			{
				// As with SerializerLocator, a null result is retried on each access.
				if (extensionLocator == null)
				{
					extensionLocator = CreateExtensionLocator();
				}
				return extensionLocator;
			}
		}

		/// <summary>
		/// Creates and returns an instance of an extension locator.
		/// </summary>
		/// <remarks>The default implementation of this method uses the MEF composition service to find all available extensions.
		/// Derived classes can override this method to provide their own extension locator.</remarks>
		/// <returns>an instance of an extension locator.</returns>
		protected virtual IExtensionLocator CreateExtensionLocator()
		{
			if (ExportProvider == null)
			{
				return null;
			}
			return new StandardExtensionLocator(ExportProvider);
		}
		#endregion

		#region Overide properties

		/// <summary>
		/// Gets the list of formats to be used to build and manage the doc data.
		/// </summary>
		/// <remarks>May return null to indicate that this editor does not support the
		/// FileNew command and does not work with the SLN and other project oriented
		/// file management capabilities.</remarks>
		protected override string FormatList
		{
			get
			{
			  return Language4DomainModel.SingletonResourceManager.GetString("FormatList");
			}
		}
		#endregion

		#region Overrides methods

		/// <summary>
		/// Creates an store to be used by the doc data.
		/// </summary>
		/// <returns>The store to be used by the doc data.</returns>
		/// <remarks>Adds the ICompositionService to the store's PropertyBag.
		/// This is provided to the DomainModels and extensions to locate services,
		/// such as serializers. It provides these services without knowledge about
		/// the services' implementation locations.</remarks>
		protected override Store CreateStore() 
		{
			Store store = base.CreateStore();
			ICompositionService compositionService = this.CompositionService;

			// We must pass through ICompositionService in the property bag to ensure
			// the store makes it available to the domain model and extensions.
			store.PropertyBag.Add("Microsoft.VisualStudio.Modeling.ExtensionEnablement.ContainerId", compositionService);

			return store;
		}

		/// <summary>
		/// Called to initialize the doc data.
		/// </summary>
		/// <param name="sharedStore">If non-null this is the store that is shared
		/// between multiple instances of the doc data that are being opened together
		/// using a project open mode.</param>
		public override void Initialize(Store sharedStore)
		{
			this.InitializeComposition();

			base.Initialize(sharedStore);
		}

		/// <summary>
		/// Gets the composition service for the current composition
		/// container.
		/// </summary>
		/// <value>A exposing MEF composition capabilities.</value>
		/// <remarks>This can be used to discover extensions, serializers, recognizers, or to do other MEF operations.</remarks>
		protected virtual ICompositionService CompositionService
		{
			get
			{
				return ModelingCompositionContainer.CompositionService;
			}
		}

		/// <summary>
		/// Gets the export provider for the current composition
		/// container.
		/// </summary>
		/// <value>An interface exposing MEF export provider capabilities.</value>
		/// <remarks>This can be used to discover extensions, serializers, recognizers or other parts via MEF imports.</remarks>
		protected virtual ExportProvider ExportProvider
		{
			get
			{
				return ModelingCompositionContainer.ExportProvider;
			}
		}

		/// <summary>
		/// Initializes the composition container.
		/// </summary>
		/// <remarks>Derived classes may override this method to inject their own
		/// composition behavior, such as populating additional parts.</remarks>
		protected virtual void InitializeComposition()
		{
			ICompositionService compositionService = this.CompositionService;
			if (compositionService != null)
			{
				try
				{
					compositionService.SatisfyImportsOnce(AttributedModelServices.CreatePart(this));
				}
				catch (Exception ex)
				{
					// The default handler reports the failure as an Error List warning and returns
					// true, so initialization continues. An override that returns false rethrows
					// the original exception.
					if (!HandleBindingFailure(ex))
					{
						throw;
					}
				}
			}
		}

		/// <summary>
		/// Write errors to the ErrorList.
		/// </summary>
		/// <param name="exception">A binding failure exception.</param>
		/// <returns>true if handled.</returns>
		protected virtual bool HandleBindingFailure(Exception exception)
		{
			string errorMsg =
				string.Format(
					CultureInfo.CurrentCulture,
					Language4DomainModel.SingletonResourceManager.GetString("BindingErrorOccurred"),
					exception.ToString());

			this.AddErrorListItem(new SimpleErrorListItem(errorMsg, this.FileName, TaskPriority.Normal, TaskErrorCategory.Warning));

			return true;  // Considered handled; therefore, we can continue.
		}


		/// <summary>
		/// Dispose this object
		/// </summary>
		/// <param name="disposing">If true Dispose everything, if false finalization
		/// has been run.</param>
		/// <remarks>Derived to release references and locks.</remarks>
		protected override void Dispose(bool disposing)
		{
			try
			{
				// The subordinate file lock is released before the base disposal. The finally
				// block makes base.Dispose run even if releasing the lock throws.
				if (diagramDocumentLockHolder != null)
				{
					diagramDocumentLockHolder.Dispose();
					diagramDocumentLockHolder = null;
				}
				// Clearing the id means a later GetDiagramPartition call creates a fresh partition
				// instead of looking up the old one.
				diagramPartitionId = Guid.Empty;
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
		#endregion

		#region Model Domain methods

		/// <summary>
		/// Gets the list of DomainModel types.
		/// </summary>
		/// <remarks>This list is used to initialize the initial store during the Initialize
		/// call. Derived classes must implement this method and return a list of
		/// DomainModel types needed for the editor. Using lazy loading of DomainModels
		/// is not allowed because the transaction logging system requires all
		/// DomainModels be loaded when a transaction log file with pending transactions
		/// is reloaded.</remarks>
		/// <returns>A list of DomainModel types.</returns>
		protected override IList<Type> GetDomainModels()
		{
			List<Type> domainModels = new List<Type>();
			domainModels.Add(typeof(Language4DomainModel));
			IEnumerable<Type> extendingDomainModels = GetExtensionDomainModels();
			// A null or empty result leaves the list with only Language4DomainModel.
			if (extendingDomainModels != null && extendingDomainModels.Count() > 0)
			{
				domainModels.AddRange(extendingDomainModels);
			}
			return domainModels;
		}

		/// <summary>
		/// Gets the list of extension DomainModel types.
		/// </summary>
		/// <returns>A list of Language4 extension DomainModel types.</returns>
		/// <remarks>
		/// Derived classes should implement this method if they require any extension DomainModels.
		/// </remarks>
		protected virtual IEnumerable<Type> GetExtensionDomainModels()
		{
			if (ExtensionLocator == null)
			{
				return null;
			}
			return ExtensionLocator.GetExtendingDomainModels(typeof(Language4DomainModel));
		}
		#endregion

		#region Subordinate Doc Support Methods

		/// <summary>
		/// Loads the model, and optionally the diagram.
		/// </summary>
		/// <param name="fileName">The model file to be loaded.</param>
		/// <param name="isReload">True if the file has been loaded and is now
		/// being reloaded.</param>
		/// <remarks>
		/// If there is a UI associated with this document, use WindowHelper.ShowErrorListDialog to
		/// asynchronously show failures to the user. This call should not return until loading has completed.
		/// </remarks>
		protected override void Load(String fileName, bool isReload)
		{
			SerializationResult serializationResult = new SerializationResult();
			ModelRoot rootElement = null;
			ISchemaResolver schemaResolver = new ModelingSchemaResolver(ServiceProvider);
			// The root is cleared before loading. If loading throws, the document is left without
			// a root element.
			this.SetRootElement(null);

			// Load diagram rules initially. Enabled diagram binding rules can be turned off by a model during load if settings
			// are set to do so when creating the store.
			Language4DomainModel.EnableDiagramRules(this.Store);

			// The diagram file is named after the model file, for example "Model.x" becomes
			// "Model.x" + DiagramExtension.
			string diagramFileName = fileName + DiagramExtension;

			// Use the helper's static instance instead of constructing an instance of
			// Language4SerializationHelper to do the work (the static instance is just an optimization,
			// the helper does not store instance state that needs to be cleared between different operations).
			rootElement = Language4SerializationHelper.Instance.LoadModelAndDiagram(serializationResult, GetModelPartition(), fileName,
				GetDiagramPartition(), diagramFileName, schemaResolver, null, SerializerLocator);

			// Disable error list refreshes because we only want to show new errors we got in this instance, we don't want
			// to clear old errors independently.
			SuspendErrorListRefresh();
			try
			{
				foreach (SerializationMessage message in serializationResult)
				{
					AddErrorListItem(new SerializationErrorListItem(ServiceProvider, message));
				}
			}
			finally
			{
				// Revert the suspend semaphore back (and re-show results)
				ResumeErrorListRefresh();
			}

			// Messages are added to the Error List before the throw, so the user still sees why
			// the document could not be opened.
			if (serializationResult.Failed)
			{
				throw new System.InvalidOperationException(Language4DomainModel.SingletonResourceManager.GetString("CannotOpenDocument")); // DO NOT LOCALIZE text
			}

			// Reset the root if it was reloaded.
			SetRootElement(rootElement);

			if (serializationResult.Encoding != null)
			{
				ModelingDocStore.SetEncoding(serializationResult.Encoding);
				// The dirty flag is cleared after adopting the file's encoding, so a freshly
				// loaded document is reported as unmodified.
				ErrorHandler.ThrowOnFailure(SetDocDataDirty(0));
			}

			// The diagram is locked only when the document belongs to a project hierarchy and the
			// diagram file exists on disk. An existing lock holder is kept, so a reload does not
			// lock the file a second time.
			if (this.Hierarchy != null && File.Exists(diagramFileName))
			{
				// If the model loaded a diagram, the diagram file might be part
				// of a project. Lock the file's surrogate if there is one.
				if (diagramDocumentLockHolder == null)
				{
					uint childItemId = SubordinateFileHelper.GetChildProjectItemId(this.Hierarchy, this.ItemId, DiagramExtension);
					// VSITEMID_NIL means the diagram is not a child item of the model in the
					// project, and then no lock is taken.
					if (childItemId != VSConstants.VSITEMID_NIL)
					{
						// The locker was not already set by SubordinateFileHelper.LoadFileCrossProject and
						// the subordinate file has an id in the file hierarchy item.
						diagramDocumentLockHolder = SubordinateFileHelper.LockSubordinateDocument(ServiceProvider, this, diagramFileName, childItemId);
						// If the lock cannot be acquired, the load is aborted after the model has
						// already been loaded and set as root.
						if (diagramDocumentLockHolder == null)
						{
							throw new System.InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Language4DomainModel.SingletonResourceManager.GetString("CannotCloseExistingDiagramDocument"), diagramFileName)); // DO NOT LOCALIZE text;
						}
					}
				}
			}
		}

		/// <summary>
		/// This method is called once the main document has been loaded. At this point
		/// the subordinate diagram document will be connected, so we can call methods
		/// on the View that require a fully initialized/connected state. We also need
		/// that before we can subscribe to certain events that are raised.
		/// </summary>
		/// <param name="e">The event args provided to the handler</param>
		protected override void OnDocumentLoaded(EventArgs e)
		{
			base.OnDocumentLoaded(e);
			this.OnDocumentLoaded();
		}

		/// <summary>
		/// This method gets called after the document has been reloaded. At this point
		/// the subordinate diagram document will be connected, so we can call methods
		/// on the View that require a fully initialized/connected state. We also need
		/// that before we can subscribe to certain events that are raised.
		/// </summary>
		/// <param name="e">The event args provided to the handler</param>
		protected override void OnDocumentReloaded(EventArgs e)
		{
			base.OnDocumentReloaded(e);
			this.OnDocumentLoaded();
		}

		/// <summary>
		/// Initializes all the properties of the view that require that the view and services
		/// be already loaded.
		/// </summary>
		protected virtual void OnDocumentLoaded()
		{
			ModelRoot root;
			
			if ((root = this.RootElement as ModelRoot) != null)
			{
				IList<PresentationElement> diagrams;
				Language4Diagram currentDiagram;
				// Only the first presentation of the root is used, and only if it is a
				// Language4Diagram.
				if ((diagrams = PresentationViewsSubject.GetPresentation(root)).Count > 0 &&
					(currentDiagram = diagrams[0] as Language4Diagram) != null)
				{
					// We need to set up or events again, that happens in SubscribeCompartmentItemsEvents().
					// This must be done explicitly since OnViewPropertyChanged (which gets automatically
					// called on all compartment shapes during load) will not get called again when the view
					// is reloaded again, even if the shape's ModelElement attribute is empty after a new load.
					currentDiagram.SubscribeCompartmentItemsEvents();
				}
			}
		}

		/// <summary>
		/// Hook on save to determine if the .diagram file should be
		/// saved (the model in the .dsl file will call this save to
		/// save the file)
		/// </summary>
		/// <param name="e">The event args provided to the handler</param>
		protected override void OnDocumentSaved(EventArgs e)
		{
			base.OnDocumentSaved(e);
			DocumentSavedEventArgs args = e as DocumentSavedEventArgs;
			if (args == null || ServiceProvider == null)
			{
				return;
			}

			NotifySubordinateDocumentSaved(args.OldFileName, args.NewFileName);
		}

		/// <summary>
		/// Notifies the subordinate document that it has been saved in the new location.
		/// </summary>
		/// <param name="oldFileName">Old name of the file.</param>
		/// <param name="newFileName">The new name of the file.</param>
		protected virtual void NotifySubordinateDocumentSaved(string oldFileName, string newFileName)
		{
			// The running document table is notified only when the file is saved in place,
			// compared by path and ignoring case. A save to a different name sends no notification
			// for the diagram.
			if (ServiceProvider != null && StringComparer.OrdinalIgnoreCase.Compare(oldFileName, newFileName) == 0)
			{
				IVsRunningDocumentTable runningDocumentTable = (IVsRunningDocumentTable)ServiceProvider.GetService(typeof(SVsRunningDocumentTable));
				if (runningDocumentTable != null && diagramDocumentLockHolder != null && diagramDocumentLockHolder.SubordinateDocData != null)
				{
					ErrorHandler.ThrowOnFailure(runningDocumentTable.NotifyOnAfterSave(diagramDocumentLockHolder.SubordinateDocData.Cookie));
				}
			}
		}

		/// <summary>
		/// Saves the .dsl file or .dsl and .diagram file together.
		/// </summary>
		/// <param name="fileName">The file to save.</param>
		protected override void Save(string fileName)
		{
			SerializationResult serializationResult = new SerializationResult();
			ModelRoot rootElement = (ModelRoot)this.RootElement;
			bool isRenameSave = StringComparer.OrdinalIgnoreCase.Compare(fileName, this.FileName) != 0;
			IList<PresentationElement> diagrams = PresentationViewsSubject.GetPresentation(this.RootElement);

			// Save the model and the diagram together, unless the file is being saved to a new location
			// while the diagram document is held by a lock.
			if (diagrams.Count > 0 && (!isRenameSave || diagramDocumentLockHolder == null))
			{
				Language4Diagram parentDiagram = diagrams[0] as Language4Diagram;
				if (parentDiagram != null)
				{
					string diagramFileName = fileName + DiagramExtension;
					try
					{
						// Change notifications for the diagram file are suspended while writing
						// it, so this save is not reported as an external change. The finally
						// block always resumes them.
						this.SuspendFileChangeNotification(diagramFileName);
						Language4SerializationHelper.Instance.SaveModelAndDiagram(
								serializationResult, rootElement, fileName, parentDiagram, diagramFileName, this.Encoding, false);
					}
					finally
					{
						this.ResumeFileChangeNotification(diagramFileName);
					}
				}
			}
			else
			{
				// utility method writes content to a stream via the DslModeling serialization infrastructure.
				Language4SerializationHelper.Instance.SaveModel(serializationResult, rootElement, fileName, this.Encoding, false);
			}

			// Disable error list refreshes because we only want to show new errors we got in this instance, we don't want
			// to clear old errors independently.
			SuspendErrorListRefresh();
			try
			{
				foreach (SerializationMessage message in serializationResult)
				{
					AddErrorListItem(new SerializationErrorListItem(ServiceProvider, message));
				}
			}
			finally
			{
				// Revert the suspend semaphore back (and re-show results)
				ResumeErrorListRefresh();
			}

			if (serializationResult.Failed)
			{
				throw new System.InvalidOperationException(Language4DomainModel.SingletonResourceManager.GetString("CannotSaveDocument")); // DO NOT LOCALIZE text 
			}
		}

		/// <summary>
		/// Mark the document dirty.
		/// </summary>
		public override void MarkDocumentChangedForBackup()
		{
			base.MarkDocumentChangedForBackup();
			// The backup mark is passed on to the locked diagram document, so the model and
			// diagram are marked changed together.
			if (diagramDocumentLockHolder != null && diagramDocumentLockHolder.SubordinateDocData != null)
			{
				diagramDocumentLockHolder.SubordinateDocData.MarkDocumentChangedForBackup();
			}
		}

		/// <summary>
		/// Saves the subordinate document. This document is always a diagram.
		/// </summary>
		/// <param name="subordinateDocument">Diagram to save.</param>
		/// <param name="fileName">The location to save the diagram to.</param>
		/// <remarks>
		/// If there is a UI associated with this document, use WindowHelper.ShowErrorListDialog to
		/// asynchronously show failures to the user. This call should not return until loading has completed.
		/// </remarks>
		protected override void SaveSubordinateFile(DocData subordinateDocument, string fileName)
		{
			SerializationResult serializationResult = new SerializationResult();
			IList<PresentationElement> diagrams = PresentationViewsSubject.GetPresentation(this.RootElement);
			if (diagrams.Count > 0)
			{
				Language4Diagram parentDiagram = diagrams[0] as Language4Diagram;
				if (parentDiagram != null)
				{
					try
					{
						// utility method writes content to a stream via the DslModeling serialization infrastructure.
						this.SuspendFileChangeNotification(fileName);

						// Use the helper's static instance instead of constructing an instance of
						// Language4SerializationHelper to do the work (the static instance is just an optimization,
						// the helper does not store instance state that needs to be cleared between different operations).
						Language4SerializationHelper.Instance.SaveDiagram(serializationResult, parentDiagram, fileName, this.Encoding, false);
					}
					finally
					{
						this.ResumeFileChangeNotification(fileName);
					}
				}
			}

			// Disable error list refreshes because we only want to show new errors we got in this instance, we don't want
			// to clear old errors independently.
			SuspendErrorListRefresh();
			try
			{
				foreach (SerializationMessage message in serializationResult)
				{
					AddErrorListItem(new SerializationErrorListItem(ServiceProvider, message));
				}
			}
			finally
			{
				// Revert the suspend semaphore back (and re-show results)
				ResumeErrorListRefresh();
			}

			// The subordinate's previous name is passed as the old name, so
			// NotifySubordinateDocumentSaved acts only when the diagram is saved to the same path.
			if (!serializationResult.Failed)
			{
				NotifySubordinateDocumentSaved(subordinateDocument.FileName, fileName);
			}
			else
			{
				throw new System.InvalidOperationException(Language4DomainModel.SingletonResourceManager.GetString("CannotSaveDocument")); // DO NOT LOCALIZE text 
			}
		}
		#endregion

		#region SerializedModel Editor Support Methods
		/// <summary>
		/// Gets the serialized XML of the model.
		/// </summary>
		/// <returns>The serialized XML as a string.</returns>
		protected override string SerializedModel
		{
			get
			{
				// If the root is not a ModelRoot, an empty string is returned.
				string serializedXML = string.Empty;
				ModelRoot rootElement = RootElement as ModelRoot;
				if (rootElement != null)
				{
					serializedXML = Language4SerializationHelper.Instance.GetSerializedModelString(rootElement, Encoding);
				}
				return serializedXML;
			}
		}
		#endregion

		#region Diagram and Model Partitions

        /// <summary>
        /// The Id for the diagram partition in the store.
        /// </summary>
        protected Guid diagramPartitionId = Guid.Empty;

		/// <summary>
		/// Gets the partition in the store that holds the model.
		/// </summary>
		/// <returns>The partition in the store to hold the model.</returns>
		/// <remarks>
		/// Override this method to put the model elements in a different partition.
		/// </remarks>
		protected internal virtual Partition GetModelPartition()
		{
			// This returns null when no store exists yet.
			if (Store != null)
			{
				return Store.DefaultPartition;
			}
			return null;
		}

		/// <summary>
		/// Gets the partition in the store that holds the diagrams.
		/// </summary>
		/// <returns>The partition in the store to hold the diagrams.</returns>
		/// <remarks>
		/// Override this method to put the diagrams in a different partition.
		/// If this implementation is overridden and edge cases where
		/// elements are being deserialized outside of a transaction are not handled,
		/// then the LoadModelAndDiagram<TModel,TDiagram>() and
		/// LoadDiagram<TDiagram>[Async]() methods in the serialization
		/// helper must also be overridden.
		/// </remarks>
		protected internal virtual Partition GetDiagramPartition()
		{
			Partition partition = null;
			if(Store != null)
			{
                // A new partition is created when no id has been recorded or when the recorded
                // partition is no longer in the store. Storing its id makes later calls, such as a
                // save after a load, reuse that same partition.
                if (diagramPartitionId == Guid.Empty || !Store.Partitions.TryGetValue(diagramPartitionId, out partition))
				{
                    // Create the partition if it doesn't exist. Same partition when loading and saving
                    partition = new Partition(Store);
                    diagramPartitionId = partition.Id;
				}
			}
			return partition;
		}
		#endregion
	}
	#endregion
}

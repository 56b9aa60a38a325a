using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Runtime.InteropServices;

namespace Company.Language4
{
	/// <summary>
	/// Editor factory creates a DocData and DocView.
	/// </summary>
	[System.Runtime.InteropServices.Guid(Constants.Language4EditorFactoryId)]
	internal class Language4EditorFactory : Language4EditorFactoryBase
	{
		#region Constructors

		/// <summary>
		/// Creates a new Language4EditorFactory.
		/// </summary>
		/// <param name="serviceProvider">Service provider.</param>
		public Language4EditorFactory(IServiceProvider serviceProvider) : base(serviceProvider)
		{
		}
		#endregion
	}
	#region Designer editor factory class
	/// <summary>
	/// Holds the creation logic, while the concrete subclass carries the factory Guid attribute.
	/// </summary>
	internal abstract class Language4EditorFactoryBase : ModelingEditorFactory
	{
		#region Constructors

		/// <summary>
		/// Creates a new Language4EditorFactoryBase.
		/// </summary>
		/// <param name="serviceProvider">Service provider.</param>
		protected Language4EditorFactoryBase(IServiceProvider serviceProvider) : base(serviceProvider)
		{
		}
		#endregion

		#region Methods

		/// <summary>
		/// Creates a DslModeling DocData and connects any extension it implements.
		/// </summary>
		/// <param name="fileName">Name of the file to load.</param>
		/// <param name="hierarchy">Hierarchy.</param>
		/// <param name="itemId">Item id in the hierarchy.</param>
		/// <returns>The DocData.</returns>
		public override ModelingDocData CreateDocData(string fileName, IVsHierarchy hierarchy, uint itemId)
		{
			// The file name, hierarchy and item id are not used.
			// typeof(Language4EditorFactory).GUID reads the Guid attribute, so every DocData gets
			// Constants.Language4EditorFactoryId even when created by another subclass.
			return new Language4DocData(ServiceProvider, typeof(Language4EditorFactory).GUID);
		}

		/// <summary>
		/// Creates the DocView.
		/// </summary>
		/// <param name="docData">Doc data to be displayed in the DocView.
		/// Caller guarantees that this will not be null.</param>
		/// <param name="physicalView">The type of physical view requested.
		/// Caller guarantees that this will be null.</param>
		/// <param name="editorCaption">The caption for the view.</param>
		/// <returns>The new DocView.</returns>
		protected override ModelingDocView CreateDocView(ModelingDocData docData, string physicalView, out string editorCaption)
		{
			// An out parameter must be assigned before returning; an empty caption is what this
			// factory supplies.
			editorCaption = string.Empty;
            return new Language4DocView(docData, ServiceProvider);
		}
		#endregion
	}
	#endregion
}

// Stand-in for Visual Studio's shell interop interfaces, namespace Microsoft.VisualStudio.Shell.Interop.
// Written from the calls that Language4 makes; it is not Microsoft's code (no COM here).
namespace Microsoft.VisualStudio.Shell.Interop
{
	/// <summary>
	/// A project hierarchy (none in the stand-in: documents are opened outside projects).
	/// </summary>
	public interface IVsHierarchy
	{
	}

	/// <summary>
	/// Makes the document data and the view of a file.
	/// </summary>
	public interface IVsEditorFactory
	{
		int CreateEditorInstance(string fileName, IVsHierarchy hierarchy, uint itemId, out object docView, out object docData, out string editorCaption);
	}

	/// <summary>
	/// Only NotifyOnAfterSave; Visual Studio's has many more.
	/// </summary>
	public interface IVsRunningDocumentTable
	{
		int NotifyOnAfterSave(uint docCookie);
	}

	/// <summary>
	/// Service type of the running document table.
	/// </summary>
	public interface SVsRunningDocumentTable
	{
	}

	public enum __VSEDITORTRUSTLEVEL
	{
		ETL_AlwaysTrusted,
	}
}

using System;
using System.ComponentModel.Design;

namespace Company.Language4
{
	/// <summary>
	/// This class defines constants used throughout the managed domain-specific languages generated package.
	/// </summary>
	static class Constants
	{
		/// <summary>
		/// Stored without a leading dot, unlike DefaultDiagramExtension below, so code that joins
		/// or compares the two extensions has to allow for the difference.
		/// </summary>
		public const string DesignerFileExtension = "mydsl4";
		public const string ProductName = "Language4";
		public const string CompanyName = "Company";
		/// <summary>
		/// A four-part version string; keep that dotted form if something parses it as a
		/// System.Version.
		/// </summary>
		public const string ProductVersion = "1.0.0.0";

		/// <summary>
		/// The guid for this DSL package.
		/// </summary>
		public const string Language4PackageId = "e4aa4222-a92a-48b7-b57f-0fdadf48ff67";

		/// <summary>
		/// The guid for the document factory.
		/// </summary>
		public const string Language4EditorFactoryId = "c1b939b3-ea40-4e4e-a994-2ffab386425b";

		/// <summary>
	    /// Extension for sibling diagram documents.
	    /// </summary>
	    public const string DefaultDiagramExtension = ".diagram";

		/// <summary>
		/// The guid for the model explorer tool window.
		/// </summary>
		public const string Language4ModelExplorerToolWindowId = "8104e91c-dc0f-4c26-804e-d1ef34d8c10f";

		#region Command Guids

		/// <summary>
		/// The guid for the command set that contains all of the diagram commands.
		/// </summary>
		public const string Language4CommandSetId = "d700a670-3aff-4917-8f7a-fc8f7af5ee84";

		/// <summary>
		/// The CommandID for the diagram region context menu.
		/// </summary>
		public readonly static CommandID Language4DiagramMenu = new CommandID(new Guid(Constants.Language4CommandSetId), 0x00010000);

		/// <summary>
		/// The CommandID for the explorer context menu.
		/// </summary>
		public readonly static CommandID Language4ExplorerMenu = new CommandID(new Guid(Constants.Language4CommandSetId), 0x00010001);

		/// <summary>
		/// The CommandID for view Language4 explorer.
		/// </summary>
		public readonly static CommandID ViewLanguage4ExplorerCommand = new CommandID(new Guid(Constants.Language4CommandSetId), 1);
		#endregion

	}
}

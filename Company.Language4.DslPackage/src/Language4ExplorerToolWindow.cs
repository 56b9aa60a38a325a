/*
 * Gives the explorer tool window a fixed COM identity through its Guid attribute; title, bitmap,
 * tree container and selection handling all come from its base class.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Company.Language4
{
	/// <summary>
	/// ToolWindow class for ModelExplorer.
	/// </summary>
	[Guid("8104e91c-dc0f-4c26-804e-d1ef34d8c10f")]
	internal class Language4ExplorerToolWindow : Language4ExplorerToolWindowBase
	{

		public Language4ExplorerToolWindow(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}
	}
}

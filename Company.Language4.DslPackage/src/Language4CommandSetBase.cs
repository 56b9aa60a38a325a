using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell;

namespace Company.Language4
{
	#region Command set class

	/// <summary>
	/// CommandSet class for Language4 designer.
	/// </summary> 
	internal abstract class Language4CommandSetBase : CommandSet
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="serviceProvider">A service provider.</param>
		protected Language4CommandSetBase(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}

		// Boilerplate for handling commands (can edit)


		/// <summary>
		/// Handler for the menu view-ModelExplorer command
		/// </summary>
		protected override IList<MenuCommand> GetMenuCommands()
		{
			// The base list is extended, not replaced, so the inherited commands stay registered.
			IList<MenuCommand> menuCommands = base.GetMenuCommands();

			// The editor factory GUID ties this command to the context of the Language4 editor.
			menuCommands.Add(new CommandContextBoundMenuCommand(
				this.ServiceProvider,
				new EventHandler(this.OnMenuViewModelExplorer),
				Constants.ViewLanguage4ExplorerCommand,
				new Guid[] { typeof(Language4EditorFactory).GUID }
				));

			return menuCommands;
		}

		/// <summary>
		/// Show the ModelExplorer tool window.
		/// </summary>
		internal virtual void OnMenuViewModelExplorer(object sender, EventArgs e)
		{
			Language4ExplorerToolWindow toolWindow = this.Language4ExplorerToolWindow;
			// Null when the package or the window cannot be obtained; the command then does
			// nothing.
			if (toolWindow != null)
			{
				toolWindow.Show();
			}
		}

		// End of boilerplate handling for commands


		/// <summary>
		/// Return the current DocData as a Language4DocData type
		/// </summary>
		protected Language4DocData CurrentLanguage4DocData
		{
			get
			{
				// Null when the active document is not a Language4 document.
				return this.MonitorSelection.CurrentDocument as Language4DocData;
			}
		}

		/// <summary>
		/// Return the CurrentDocView as a Language4DocView type
		/// </summary>
		protected Language4DocView CurrentLanguage4DocView
		{
			get
			{
				return this.MonitorSelection.CurrentDocumentView as Language4DocView;
			}
		}

		/// <summary>
		/// Return the ModelExplorer as an Language4ExplorerToolWindow
		/// </summary>
		protected Language4ExplorerToolWindow Language4ExplorerToolWindow
		{
			get
			{
				Language4ExplorerToolWindow result = null;

				// A package that is not a ModelingPackage leaves the result null.
				ModelingPackage package = this.ServiceProvider.GetService(typeof(Package)) as ModelingPackage;
				if (package != null)
				{
					// Passing true creates the window if needed, so reading this property may
					// create it.
					result = package.GetToolWindow(typeof(Language4ExplorerToolWindow), true) as Language4ExplorerToolWindow;
				}

				return result;
			}
		}

		/// <summary>
		/// Return the first component, if any, currently selected in the explorer.
		/// </summary>
		protected object ExplorerSelection
		{
			get
			{
				object selected = null;
				Language4ExplorerToolWindow explorer = this.Language4ExplorerToolWindow;
				if (explorer != null)
				{
					// Only the first selected component is kept; an empty selection returns null.
					foreach (object component in explorer.GetSelectedComponents())
					{
						selected = component;
						break;
					}
				}
				return selected;
			}
		}
	}

	#endregion // Command set class
} // Company.Language4

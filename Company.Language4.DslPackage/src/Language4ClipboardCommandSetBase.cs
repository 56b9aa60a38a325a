/*
 * Registers the designer's Cut, Copy and Paste commands, pairing each standard command ID with a
 * status handler and an execute handler. Status handlers pass the sending MenuCommand to the
 * inherited ProcessOnStatus methods so that command's state can be updated. Execute handlers
 * ignore their sender and arguments and call the matching inherited ProcessOnMenu methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Modeling.Shell;

namespace Company.Language4
{

	#region ClipboardCommandSetBase class

	/// <summary>
	/// CommandSet class that implements copy/cut/paste against the clipboard.
	/// </summary>
	internal abstract class Language4ClipboardCommandSetBase : ClipboardCommandSet
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="serviceProvider">A service provider.</param>
		protected Language4ClipboardCommandSetBase(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}

		/// <summary>
		/// Add the clipboard menu commands.
		/// </summary>
		protected override IList<MenuCommand> GetMenuCommands()
		{
			List<MenuCommand> menuCommands = new List<MenuCommand>(3);

			MenuCommand clipboardMenuItem;
			// DynamicStatusMenuCommand calls the status handler whenever the shell queries the
			// command's state, so availability is reevaluated rather than fixed at registration.
			clipboardMenuItem = new DynamicStatusMenuCommand(new EventHandler(OnStatusCut), new EventHandler(OnMenuCut), StandardCommands.Cut);
			menuCommands.Add(clipboardMenuItem);

			clipboardMenuItem = new DynamicStatusMenuCommand(new EventHandler(OnStatusCopy), new EventHandler(OnMenuCopy), StandardCommands.Copy);
			menuCommands.Add(clipboardMenuItem);

			clipboardMenuItem = new DynamicStatusMenuCommand(new EventHandler(OnStatusPaste), new EventHandler(OnMenuPaste), StandardCommands.Paste);
			menuCommands.Add(clipboardMenuItem);

			return menuCommands;
		}

		#region Manual handling for Cut/Copy/Paste

		private void OnStatusCut(object sender, EventArgs args)
		{
			// A sender that is not a MenuCommand becomes null here and is passed on unchanged.
			MenuCommand menuCommand = sender as MenuCommand;
			this.ProcessOnStatusCutCommand(menuCommand);
		}

		private void OnStatusCopy(object sender, EventArgs args)
		{
			MenuCommand menuCommand = sender as MenuCommand;
			this.ProcessOnStatusCopyCommand(menuCommand);
		}

		private void OnStatusPaste(object sender, EventArgs args)
		{
			MenuCommand menuCommand = sender as MenuCommand;
			this.ProcessOnStatusPasteCommand(menuCommand);
		}

		/// <summary>
		/// Execution needs no sender data, since the inherited processing works from the current
		/// selection.
		/// </summary>
		private void OnMenuCut(object sender, EventArgs args)
		{
			this.ProcessOnMenuCutCommand();
		}

		private void OnMenuCopy(object sender, EventArgs args)
		{
			this.ProcessOnMenuCopyCommand();
		}

		private void OnMenuPaste(object sender, EventArgs args)
		{
			this.ProcessOnMenuPasteCommand();
		}
		#endregion // Manual handling for Cut/Copy/Paste
	}
	#endregion // ClipboardCommandSetBase class
}

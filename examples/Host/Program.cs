// The start of Language4 outside Visual Studio: this host plays Visual Studio's part and no more.
// It creates Language4Package, sites it, lets Initialize run and prints what the package registered.
using System;
using System.ComponentModel.Design;
using System.Linq;
using System.Reflection;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell;

namespace Company.Language4.Host
{
	public static class Program
	{
		/// <summary>
		/// The View Language4 Explorer command (Constants.ViewLanguage4ExplorerCommand of the package).
		/// </summary>
		public static readonly CommandID ViewExplorerCommand = new CommandID(new Guid("d700a670-3aff-4917-8f7a-fc8f7af5ee84"), 1);

		public static int Main(string[] args)
		{
			ModelingPackage package = CreatePackage();
			Console.WriteLine("Language4Package initialized.");
			foreach (object factory in package.EditorFactories)
			{
				Console.WriteLine("Editor factory: {0} {{{1}}}", factory.GetType().Name, factory.GetType().GUID);
			}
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
			return 0;
		}

		/// <summary>
		/// Loads the package the way Visual Studio does: by its type in the package assembly; then sites it.
		/// </summary>
		public static ModelingPackage CreatePackage()
		{
			Assembly assembly = Assembly.Load("Company.Language4.DslPackage");
			Type packageType = assembly.GetType("Company.Language4.Language4Package", true);
			ModelingPackage package = (ModelingPackage)Activator.CreateInstance(packageType, true);
			package.SetSite(new ServiceContainer());
			return package;
		}
	}
}

using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;

namespace Company.Language4
{

	/// <summary>
	/// VSShell registrations for the Language4 package.
	/// </summary>
	[
	// Ask Visual Studio to let us add menu commands in main context menu.
	ProvideMenuResource("1000.ctmenu", 1),
	Microsoft.VisualStudio.TextTemplating.VSHost.ProvideDirectiveProcessorAttribute(
		typeof(Company.Language4.Language4DirectiveProcessor), 
		"Language4DirectiveProcessor", 
		"A directive processor that provides access to Language4 files"),
	Guid("e4aa4222-a92a-48b7-b57f-0fdadf48ff67"),
	ProvideToolboxItems(1)
	]
	internal sealed class Language4Package : Language4PackageBase
	{

	} 
}

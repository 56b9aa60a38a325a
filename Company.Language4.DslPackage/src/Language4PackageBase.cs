using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System;

namespace Company.Language4
{
	/// <summary>
	/// VSPackage for the Language4 DSL
	/// </summary>

	// VS Shell attributes.
	[DefaultRegistryRoot(@"Software\Microsoft\VisualStudio\10.0")]

	// Toolbox data for the designer.

	// It is unnecessary to specify a custom icon, 
	// since the IDE knows how to merge the domain-specific 
	// toolbox items to the Visual Studio toolbox.
	[ProvideStaticToolboxItemAttribute(
	   "Company.Language4.Class DiagramsToolboxTab",
	   @"@GeneralizationToolboxItem;Company.Language4.Dsl.dll",
	   "Company.Language4.GeneralizationToolboxItem",
	   "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS",
	   "GeneralizationF1Keyword",
	   @"@GeneralizationToolboxBitmap;Company.Language4.Dsl.dll",
	   16711935   // magic number: Color.Magenta
	   )]
	[ProvideStaticToolboxItemAttribute(
	   "Company.Language4.Class DiagramsToolboxTab",
	   @"@AssociationClassRelationshipToolboxItem;Company.Language4.Dsl.dll",
	   "Company.Language4.AssociationClassRelationshipToolboxItem",
	   "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS",
	   "AssociationClassRelationshipF1Keyword",
	   @"@AssociationClassRelationshipToolboxBitmap;Company.Language4.Dsl.dll",
	   16711935   // magic number: Color.Magenta
	   )]
	[ProvideStaticToolboxItemAttribute(
	   "Company.Language4.Class DiagramsToolboxTab",
	   @"@CommentToolboxItem;Company.Language4.Dsl.dll",
	   "Company.Language4.CommentToolboxItem",
	   "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS",
	   "CommentF1Keyword",
	   @"@CommentToolboxBitmap;Company.Language4.Dsl.dll",
	   16711935   // magic number: Color.Magenta
	   )]
	[ProvideStaticToolboxItemAttribute(
	   "Company.Language4.Class DiagramsToolboxTab",
	   @"@CommentsReferenceTypesToolboxItem;Company.Language4.Dsl.dll",
	   "Company.Language4.CommentsReferenceTypesToolboxItem",
	   "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS",
	   "CommentsReferenceTypesF1Keyword",
	   @"@CommentsReferenceTypesToolboxBitmap;Company.Language4.Dsl.dll",
	   16711935   // magic number: Color.Magenta
	   )]

	// Editor associations
	[ProvideEditorFactory(typeof(Language4EditorFactory), 103, TrustLevel = __VSEDITORTRUSTLEVEL.ETL_AlwaysTrusted)]
	[ProvideEditorExtension(typeof(Language4EditorFactory), ".mydsl4", 50)]
	[ProvideRelatedFile(".mydsl4", ".diagram", ProjectSystem = "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}", FileOptions = RelatedFileType.FileName)]
	[ProvideRelatedFile(".mydsl4", ".diagram", ProjectSystem = "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}", FileOptions = RelatedFileType.FileName)]
	[RegisterAsDslToolsEditor]
	[ComVisible(true)]
	[ProvideBindingPath]

	// Here, we associate the editor factory for Language4 (identified by its GUID) with 
	// the .mydsl4 extension.  The four-character name '103'
	// is the resource id of Language4's text editor. This allows the system to load
	// an appropriate XML editor for all other file extensions.
	[ProvideXmlEditorChooserBlockSxSWithXmlEditor("Language4", typeof(Language4EditorFactory))]

	// Toolbox data for the designer that not requires the domain model.
	// It is unnecessary to specify a custom icon, 
	// since the IDE knows how to merge the domain-specific 
	// toolbox items to the Visual Studio toolbox.

	[ProvideStaticToolboxItemAttribute(
	   "Company.Language4.Class DiagramsToolboxTab",
	   @"@MultipleAssociationToolboxItem;Company.Language4.Dsl.dll",
	   "Company.Language4.MultipleAssociationToolboxItem",
	   "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS",
	   "MultipleAssociationF1Keyword",
	   @"@MultipleAssociationToolboxBitmap;Company.Language4.Dsl.dll",
	   16711935   // magic number: Color.Magenta
	   )]
	[ProvideStaticToolboxItemAttribute(
	   "Company.Language4.Class DiagramsToolboxTab",
	   @"@MultipleAssociationRoleToolboxItem;Company.Language4.Dsl.dll",
	   "Company.Language4.MultipleAssociationRoleToolboxItem",
	   "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS",
	   "MultipleAssociationRoleF1Keyword",
	   @"@MultipleAssociationRoleToolboxBitmap;Company.Language4.Dsl.dll",
	   16711935   // magic number: Color.Magenta
	   )]
	[PackageRegistration(RegisterUsing = RegistrationMethod.Assembly, UseManagedResourcesOnly = true)]
	[ProvideToolWindow(typeof(Language4ExplorerToolWindow), MultiInstances = false, Style = VsDockStyle.Tabbed, Orientation = ToolWindowOrientation.Right, Window = "{3AE79031-E1BC-11D0-8F78-00A0C9110057}")]
	[ProvideToolWindowVisibility(typeof(Language4ExplorerToolWindow), "c1b939b3-ea40-4e4e-a994-2ffab386425b")]
	[ProvideStaticToolboxGroup("@Class DiagramsToolboxTab;Company.Language4.Dsl.dll", "Company.Language4.Class DiagramsToolboxTab")]
	[ProvideStaticToolboxItemAttribute(
	   "Company.Language4.Class DiagramsToolboxTab",
	   @"@ModelClassToolboxItem;Company.Language4.Dsl.dll",
	   "Company.Language4.ModelClassToolboxItem",
	   "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS",
	   "ModelClassF1Keyword",
	   @"@ModelClassToolboxBitmap;Company.Language4.Dsl.dll",
	   16711935   // magic number: Color.Magenta
	   )]
	[ProvideStaticToolboxItemAttribute(
	   "Company.Language4.Class DiagramsToolboxTab",
	   @"@AttributeToolboxItem;Company.Language4.Dsl.dll",
	   "Company.Language4.AttributeToolboxItem",
	   "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS",
	   "AttributeF1Keyword",
	   @"@AttributeToolboxBitmap;Company.Language4.Dsl.dll",
	   16711935   // magic number: Color.Magenta
	   )]
	[ProvideStaticToolboxItemAttribute(
	   "Company.Language4.Class DiagramsToolboxTab",
	   @"@ClassOperationToolboxItem;Company.Language4.Dsl.dll",
	   "Company.Language4.ClassOperationToolboxItem",
	   "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS",
	   "ClassOperationF1Keyword",
	   @"@ClassOperationToolboxBitmap;Company.Language4.Dsl.dll",
	   16711935   // magic number: Color.Magenta
	   )]
	[ProvideStaticToolboxItemAttribute(
	   "Company.Language4.Class DiagramsToolboxTab",
	   @"@ModelInterfaceToolboxItem;Company.Language4.Dsl.dll",
	   "Company.Language4.ModelInterfaceToolboxItem",
	   "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS",
	   "ModelInterfaceF1Keyword",
	   @"@ModelInterfaceToolboxBitmap;Company.Language4.Dsl.dll",
	   16711935   // magic number: Color.Magenta
	   )]
	[ProvideStaticToolboxItemAttribute(
	   "Company.Language4.Class DiagramsToolboxTab",
	   @"@InterfaceOperationToolboxItem;Company.Language4.Dsl.dll",
	   "Company.Language4.InterfaceOperationToolboxItem",
	   "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS",
	   "InterfaceOperationF1Keyword",
	   @"@InterfaceOperationToolboxBitmap;Company.Language4.Dsl.dll",
	   16711935   // magic number: Color.Magenta
	   )]
	[ProvideStaticToolboxItemAttribute(
	   "Company.Language4.Class DiagramsToolboxTab",
	   @"@UnidirectionalAssociationToolboxItem;Company.Language4.Dsl.dll",
	   "Company.Language4.UnidirectionalAssociationToolboxItem",
	   "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS",
	   "ConnectUnidirectionalAssociationF1Keyword",
	   @"@UnidirectionalAssociationToolboxBitmap;Company.Language4.Dsl.dll",
	   16711935   // magic number: Color.Magenta
	   )]
	[ProvideStaticToolboxItemAttribute(
	   "Company.Language4.Class DiagramsToolboxTab",
	   @"@BidirectionalAssociationToolboxItem;Company.Language4.Dsl.dll",
	   "Company.Language4.BidirectionalAssociationToolboxItem",
	   "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS",
	   "ConnectBidirectionalAssociationF1Keyword",
	   @"@BidirectionalAssociationToolboxBitmap;Company.Language4.Dsl.dll",
	   16711935   // magic number: Color.Magenta
	   )]
	[ProvideStaticToolboxItemAttribute(
	   "Company.Language4.Class DiagramsToolboxTab",
	   @"@AggregationToolboxItem;Company.Language4.Dsl.dll",
	   "Company.Language4.AggregationToolboxItem",
	   "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS",
	   "AggregationF1Keyword",
	   @"@AggregationToolboxBitmap;Company.Language4.Dsl.dll",
	   16711935   // magic number: Color.Magenta
	   )]
	[ProvideStaticToolboxItemAttribute(
	   "Company.Language4.Class DiagramsToolboxTab",
	   @"@CompositionToolboxItem;Company.Language4.Dsl.dll",
	   "Company.Language4.CompositionToolboxItem",
	   "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS",
	   "CompositionF1Keyword",
	   @"@CompositionToolboxBitmap;Company.Language4.Dsl.dll",
	   16711935   // magic number: Color.Magenta
	   )]
	internal abstract class Language4PackageBase : ModelingPackage
	{
		// The toolbox helper maintains a collection of publically registered
		// ToolboxItemProvider objects that allow the toolbox items for this
		// designer to be added to (or removed from) the toolbox.

		protected Language4ToolboxHelper toolboxHelper;

		// The order matters here. The toolbox helper is created before SetupDynamicToolbox at the
		// end, and both CreateToolboxItems and GetToolboxItemData dereference it. Toolbox queries
		// therefore only work once Initialize has run.
		protected override void Initialize() 
		{ 
			// Register the factory for the DSL's editor type
			base.Initialize();
			// This editor factory is the one that the ProvideEditorFactory and
			// ProvideEditorExtension attributes on this class associate with .mydsl4 files.
			this.RegisterEditorFactory(new Language4EditorFactory(this));

			// Initialize the toolbox helper.
			this.toolboxHelper = new Language4ToolboxHelper(this);

			// Initialize the command sets
			Language4CommandSet mainCommands = new Language4CommandSet(this);
			// Both command sets are initialized here, before any of their commands can be found or
			// invoked through the package's menu command service.
			mainCommands.Initialize();
			Language4ClipboardCommandSet clipboardCommands = new Language4ClipboardCommandSet(this);
			clipboardCommands.Initialize();

			// Register ToolWindows
			this.AddToolWindow(typeof(Language4ExplorerToolWindow));

			// This comes last, after the toolbox helper exists, because the toolbox item methods
			// below rely on that helper.
			this.SetupDynamicToolbox();
		} 

		protected override IList<ModelingToolboxItem> CreateToolboxItems()
		{
			// The try wraps only the helper call. Any failure during item creation is reported in
			// debug builds before it reaches the caller.
			try
			{
				// The toolbox helper cannot be null here, since creating toolbox items
				// means accessing DomainClasses and OOB structs, all of which are initialized
				// by the toolbox helper.
				System.Diagnostics.Debug.Assert(this.toolboxHelper != null, "Toolbox helper is not initialized");
				// A null helper here means Initialize has not run. In release builds the assert is
				// gone, so this surfaces as a NullReferenceException, which the catch below
				// reports and rethrows.
				return this.toolboxHelper.CreateToolboxItems();
			}
			catch (Exception e)
			{
				// We have to fail and throw here in order to avoid 
				// an "unkown error" with no message.
				// If we wait any longer, the package will load and want
				// to query the toolbox item list, at which point no
				// items are visible.
				System.Diagnostics.Debug.Fail(
					"Exception thrown during toolbox item creation.  This may result in Package Load Failure:\r\n\r\n"
					+ e);
				// A bare throw keeps the original stack trace, so the caller sees the real failure
				// rather than a new exception.
				throw;
			}
		}

		// This delegates to the same helper and carries the same precondition that Initialize has
		// run. There is no catch here, so exceptions pass to the caller without a debug report.
		protected override object GetToolboxItemData(string itemId, System.Windows.Forms.DataFormats.Format format)
		{
			// The toolbox helper cannot be null here, since creating toolbox items
			// means accessing DomainClasses and OOB structs, all of which are initialized
			// by the toolbox helper.
			System.Diagnostics.Debug.Assert(this.toolboxHelper != null, "Toolbox helper is not initialized");
			return this.toolboxHelper.GetToolboxItemData(itemId, format);
		}
	} 

}

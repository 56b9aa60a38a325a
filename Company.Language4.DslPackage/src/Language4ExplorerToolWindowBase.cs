using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell;


namespace Company.Language4
{
	/// <summary>
	/// ToolWindow class for ModelExplorer.
	/// </summary>
	internal abstract class Language4ExplorerToolWindowBase : ModelExplorerToolWindow
	{

		protected Language4ExplorerToolWindowBase(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}

		/// <summary>
		/// WindowTitle
		/// </summary>
		public override string WindowTitle
		{
			get
			{
				// Get Window title
				return Language4DomainModel.SingletonResourceManager.GetString("ModelExplorerTitle");
			}
		}

		/// <summary>
		/// Provide access to the ToolWindow's bitmap.
		/// </summary>
		protected override int BitmapResource
		{
			get { return 104; }
		}

		/// <summary>
		/// Provide access to the ToolWindow's bitmap.
		/// </summary>
		protected override int BitmapIndex
		{
			get { return 0; }
		}

		/// <summary>
		/// Create a new instance of the ModelExplorer's tree container.
		/// </summary>
		protected override ModelExplorerTreeContainer CreateTreeContainer()
		{
			// The explorer's tree is a Language4Explorer bound to this tool window.
			return new Language4Explorer(this);
		}

		/// <summary>
		/// Respond to changes in the explorer's selection.
		/// </summary>
		/// <param name="e">EventArgs of the event</param>
		protected override void OnSelectionChanged(EventArgs e)
		{
			base.OnSelectionChanged(e);

			// Don't attempt to register for element level help if 
			// we have a null instance for the help provider.
			if (Language4HelpKeywordHelper.Instance != null)
			{
				// Cast the PrimarySelection to a ModelElement
				// in order to get the help keyword.  We ignore
				// the help keyword provided by the base implementation.
				ModelElement modelElementSelection = this.PrimarySelection as ModelElement;
				// Unlike the diagram view, the explorer registers only the selected element's own
				// keyword, as F1. It adds no general keyword for an underlying element.
				if (modelElementSelection != null)
				{
					// Get the keyword and register it
					string keyword = Language4HelpKeywordHelper.Instance.GetHelpKeyword(modelElementSelection);
					// Registration is skipped when the keyword is empty or the window has no
					// selection help service.
					if (!string.IsNullOrEmpty(keyword) && this.SelectionHelpService != null)
					{
						this.SelectionHelpService.AddContextAttribute(
							string.Empty,
							keyword,
							System.ComponentModel.Design.HelpKeywordType.F1Keyword);
					}
				}
			}
		}
	}
}

using System;
using System.Collections;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Shell;

namespace Company.Language4
{
	/// <summary>
	/// Customizes the behavior of the docked explorer property tab.
	/// </summary>
	internal class Language4Explorer : Language4ExplorerBase
	{
		#region Constructors

		/// <summary>
		/// Constructs a new Language4Explorer.
		/// </summary>
		/// <param name="serviceProvider">service provider that will be passed along to the base class.</param>
		public Language4Explorer(IServiceProvider serviceProvider) : base(serviceProvider)
		{
		}
		#endregion
	}

	#region Explorer class
	internal abstract class Language4ExplorerBase : ModelExplorerTreeContainer
	{
		#region Constructors

		/// <summary>
		/// Constructs a new Language4Explorer.
		/// </summary>
		/// <param name="serviceProvider">service provider that will be passed along to the base class.</param>
		protected Language4ExplorerBase(IServiceProvider serviceProvider) : base(serviceProvider)
		{
		}
		#endregion
		#region Overrides
		/// <summary>
		/// Create the visitor callback object used by the explorer to populate its tree.
		/// </summary>
		/// <returns>Language4 code specific IElementVisitor</returns>
		protected override IElementVisitor CreateElementVisitor()
		{
			return new ExplorerElementVisitor(this);
		}

		/// <summary>
		/// Return the command to use for context menus from the Explorer
		///  </summary>
		protected override CommandID ContextMenuCommandId
		{
			// Shares the command set guid with the diagram menu and differs only by id, 0x00010001
			// against 0x00010000.
			get { return Constants.Language4ExplorerMenu; }
		}

		/// <summary>
		/// Specify the id of the root domain class used for the explorer tree.
		/// </summary>
		/// <remarks>
		/// This id is used to initially populate the tree before having to
		/// activate instances of the DomainClasses.
		/// </remarks>
		protected override Guid RootElementDomainClassId
		{
			// Lets the tree be populated from the class id alone, before any element of that class
			// is activated.
			get { return ModelRoot.DomainClassId; }
		}

		/// <summary>
		/// Finds the root elements of the explorer tree in the given store.
		/// </summary>
		/// <param name="store">The store to search.</param>
		/// <returns>All elements of the root domain class.</returns>
		protected override IList FindRootElements(Store store)
		{
			// Searches by the same id that RootElementDomainClassId returns, so changing that
			// property changes both the initial tree and this search. A store with no ModelRoot
			// gives an empty list.
			return store.ElementDirectory.FindElements(RootElementDomainClassId);
		}
		#endregion
	}
	#endregion
}

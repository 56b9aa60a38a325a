using System;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;

namespace Company.Language4
{
	#region Document view class
	/// <summary>
	/// Shows exactly one Language4Diagram per document. The diagram is taken from the doc data's
	/// diagram partition when the view loads.
	/// </summary>
	internal abstract class Language4DocViewBase : SingleDiagramDocView
	{
		#region Constructors
		/// <summary>
		/// Constructs a new Language4DocView.
		/// </summary>
		/// <param name="docData">The serialized document data shown in the view.</param>
		/// <param name="serviceProvider">Service provider.</param>
		protected Language4DocViewBase(ModelingDocData docData, IServiceProvider serviceProvider)
			: base(docData, serviceProvider)
		{
		}
		#endregion
		#region Overrides

		/// <summary>
		/// Return true to indicate that the DocView is still new so skip
		/// the UI state load. This should call any methods needed to load
		/// the model so any UI oriented properties are initialized.
		/// If the view valid then set the Diagram to the the new view and
		/// return true.
		/// </summary>
		/// <returns>True to indicate still new, false for UI state load.</returns>
		protected override bool LoadView()
		{
			// The base load runs first, so the root element and partitions of the doc data exist
			// before this code looks for the diagram.
			base.LoadView();
			System.Diagnostics.Debug.Assert(DocData.RootElement != null);

			// The assert above fires only in debug builds. In release builds a missing root
			// element reaches this check, and the view reports false.
			if (DocData.RootElement == null)
			{
				return false;
			}

			Language4DocDataBase docData;
			// The "as" cast gives null instead of throwing when the doc data is of another type.
			// Only the debug assert reports that case.
			docData = DocData as Language4DocDataBase;
			System.Diagnostics.Debug.Assert(docData != null, "DocData for Language4DocViewBase should be an Language4DocDataBase!");

			Partition diagramPartition = docData.GetDiagramPartition();
			if (diagramPartition != null)
			{
				// With several diagrams in the partition, the first one found is shown and the
				// rest are ignored. Release builds report nothing about this.
				global::System.Collections.ObjectModel.ReadOnlyCollection<Language4Diagram> diagrams = docData.GetDiagramPartition().ElementDirectory.FindElements<Language4Diagram>();
				if (diagrams.Count > 0)
				{
					System.Diagnostics.Debug.Assert(diagrams.Count == 1, "Found more than one diagram, using the first one found.");
					Diagram = diagrams[0];
				}
				else
				{
					// We should never get here (you can only get here if you've
					// deserialized a model file, and that deserialization
					// should have contained a diagram.)
					return false;
				}
			}
			else
			{
				// We should never get here (you can only get here if you've
				// deserialized a model file, and that deserialization
				// should have contained a diagram.)
				return false;
			}
			// This is reached only after Diagram has been assigned. Every failed lookup above
			// returns false instead.
			return true;
		}

		/// <summary>
		/// Overridden from SingleDiagramDocView, which calls GetDefaultToolboxTabCaption()
		/// </summary>
		protected override string DefaultToolboxTabName
		{
			get { return Language4ToolboxHelperBase.DefaultToolboxTabName; }
		}

		/// <summary>
		/// Count of default set of items for the default toolbox tab.
		/// </summary>
		/// <returns>What number of items are inside the default toolbox tab defined in GetDefaultToolboxTabCaption()</returns>
		/// <remarks>
		/// This is used to insert the right number of separators into the toolbox after creating it, when full doc data is not available.
		/// 
		/// If we don't create the toolbox with these explicit counts, the list of items may render with incorrect (usually cut off)
		/// display of toolbox items because there aren't enough separators to basically tell them where to stop rendering items.
		/// Then, when the diagram is opened and the toolbox can load with more accurate information, the rendering can be corrected.
		/// </remarks>
		protected override int DefaultToolboxTabToolboxItemsCount
		{
			// Both the tab name and this count come from Language4ToolboxHelperBase, so they are
			// defined in one place.
			get { return Language4ToolboxHelperBase.DefaultToolboxTabToolboxItemsCount; }
		}

		/// <summary>
		/// Return the command to use for context menus from the diagram
		/// </summary>
		/// <remarks>If you are using an explorer, this command would be invoked for the explorer</remarks>
		protected override CommandID ContextMenuId
		{
			get { return Constants.Language4DiagramMenu; }
		}

		/// <summary>
		/// Observes selection changes and adds contextual help attributes to provide a contextual help tooltip
		/// </summary>
		/// <param name="e">EventArgs object</param>
		protected override void OnSelectionChanged(EventArgs e)
		{
			base.OnSelectionChanged(e);

			// Without a helper instance, no help keyword is registered for any selection.
			if (Language4HelpKeywordHelper.Instance != null) // Will only be null if there hasn't been a single instance created, not likely.
			{
				ModelElement modelElement;
				string selectionHelpKeyword;
				string modelHelpKeyword;

				// Only model elements yield keywords. A presentation element is itself a model
				// element, so a selected shape can give two keywords: its own and that of the
				// element it shows.
				modelElement = PrimarySelection as ModelElement;
				if (modelElement != null)
				{
					selectionHelpKeyword = Language4HelpKeywordHelper.Instance.GetHelpKeyword(modelElement);
					PresentationElement presentationElement = PrimarySelection as PresentationElement;
					if (presentationElement != null)
					{
						modelElement = presentationElement.ModelElement;
						if (modelElement != null)
						{
							modelHelpKeyword = Language4HelpKeywordHelper.Instance.GetHelpKeyword(modelElement);
							// When the shape has no keyword of its own, the underlying element's
							// keyword becomes the F1 keyword. Otherwise the shape keeps F1, and
							// the element's keyword is added only as a general keyword.
							if (string.IsNullOrEmpty(selectionHelpKeyword))
							{
								selectionHelpKeyword = modelHelpKeyword;
							}
							else if (!string.IsNullOrEmpty(modelHelpKeyword) && SelectionHelpService != null)
							{
								SelectionHelpService.AddContextAttribute(string.Empty, modelHelpKeyword, HelpKeywordType.GeneralKeyword);
							}
						}
					}
					// An empty keyword is never registered. Nothing is registered while the view
					// has no selection help service.
					if (!string.IsNullOrEmpty(selectionHelpKeyword) && SelectionHelpService != null)
					{
						SelectionHelpService.AddContextAttribute(string.Empty, selectionHelpKeyword, HelpKeywordType.F1Keyword);
					}
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// The document view for the editor.
	/// </summary>
	internal class Language4DocView : Language4DocViewBase
	{
		/// <summary>
		/// Constructs a new Language4DocView.
		/// </summary>
		/// <param name="docData">The serialized document data shown in the view.</param>
		/// <param name="serviceProvider">Service provider.</param>
		public Language4DocView(ModelingDocData docData, IServiceProvider serviceProvider)
			: base(docData, serviceProvider)
		{
		}
	}
	#endregion
}

using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Shell;

namespace Company.Language4
{
	/// <summary>
	/// Overrides and implements methods needed to manipulate the DocData for the editor.
	/// </summary>
	internal class Language4DocData : Language4DocDataBase
	{
		#region Constructors
		/// <summary>
		/// DocData constructor.
		/// </summary>
		/// <param name="serviceProvider">Service provider.</param>
		/// <param name="editorFactoryId">The id of the editor factory.</param>
		public Language4DocData(IServiceProvider serviceProvider, Guid editorFactoryId)
			: base(serviceProvider, editorFactoryId)
		{
		}
		#endregion
	}
}

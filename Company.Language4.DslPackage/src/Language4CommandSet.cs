using System;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Company.Language4
{
	#region Command set class

	/// <summary>
	/// CommandSet class for Language4 designer.
	/// </summary>
	internal class Language4CommandSet : Language4CommandSetBase
	{
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="serviceProvider">A service provider.</param>
		public Language4CommandSet(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}
		#endregion // Constructor
	}

	#endregion // Command set class
} // Company.Language4

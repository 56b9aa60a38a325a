using System;

namespace Company.Language4
{
	#region Clipboard handler class

	/// <summary>
	/// Handle Copy, Cut and Paste of Language4 objects
	/// </summary>
	internal class Language4ClipboardCommandSet : Language4ClipboardCommandSetBase
	{
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="serviceProvider">A service provider.</param>
		public Language4ClipboardCommandSet(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}

		#endregion // Constructor
	}

	#endregion // Clipboard handler class
} // Company.Language4

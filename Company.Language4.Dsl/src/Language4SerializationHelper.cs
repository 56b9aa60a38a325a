using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;
using System.Diagnostics.CodeAnalysis;

namespace Company.Language4
{
	/// <summary>
	/// Domain specific Serialization Helper.
	/// To customize, modify the methods in this file.
	/// </summary>
	public sealed class Language4SerializationHelper : Language4SerializationHelperBase
	{
		#region Singleton Implementation

		// This is an example of the use of the Singleton pattern to host
		// custom code for the domain model classes. Other approaches, such
		// as partial methods, are also possible.

		private static Language4SerializationHelper instance;
		/// <summary>
		/// Private so that Instance is the only way to obtain a helper.
		/// </summary>
		private Language4SerializationHelper() { }

		/// <summary>
		/// Gets the singleton instance of this class.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static Language4SerializationHelper Instance
		{
			[DebuggerStepThrough]
			get
			{
				// Created on first read; every later read returns that same object.
				if (instance == null)
					instance = new Language4SerializationHelper();
				return instance;
			}
		}

		#endregion
	}
}

// Stand-in for Visual Studio's shell helpers, namespace Microsoft.VisualStudio.
// Written from the calls that Language4 makes; it is not Microsoft's code.
using System.Runtime.InteropServices;

namespace Microsoft.VisualStudio
{
	public static class VSConstants
	{
		public const int S_OK = 0;
		public const uint VSITEMID_NIL = 0xFFFFFFFF;
	}

	/// <summary>
	/// Lacks Visual Studio's overload that takes expected failure codes.
	/// </summary>
	public static class ErrorHandler
	{
		/// <summary>
		/// Throws for a failing HRESULT; returns it otherwise.
		/// </summary>
		public static int ThrowOnFailure(int hr)
		{
			if (hr < 0)
			{
				Marshal.ThrowExceptionForHR(hr);
			}
			return hr;
		}
	}
}

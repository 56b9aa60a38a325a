using Microsoft.VisualStudio.Modeling;
namespace Company.Language4
{
	/// <summary>
	/// CopyClosure base class for the Language4 domain.
	/// </summary>
	[System.CLSCompliant(true)]
	public class Language4CopyClosureBase : CopyClosureFilter, IElementVisitorFilter
	{
		#region Constructor
		/// <summary>
		///  Constructor
		/// </summary>
		public Language4CopyClosureBase()
		{
		}
		#endregion
	}
	/// <summary>
	/// CopyClosure class for the Language4 domain.
	/// </summary>
	[System.CLSCompliant(true)]
	public class Language4CopyClosure : Language4CopyClosureBase, IElementVisitorFilter
	{
		#region Constructor
		/// <summary>
		///  Constructor
		/// </summary>
		public Language4CopyClosure()
		{
		}
		#endregion
	}
}

// Stand-in for Visual Studio's Modeling SDK, namespace Microsoft.VisualStudio.Modeling.Diagrams.GraphObject.
// Written from the calls that Language4 makes; it is not Microsoft's code.
namespace Microsoft.VisualStudio.Modeling.Diagrams.GraphObject
{
	/// <summary>
	/// Only straight routing exists in this stub; the SDK enum has more styles.
	/// </summary>
	public enum VGRoutingStyle
	{
		VGRouteStraight,
	}
}

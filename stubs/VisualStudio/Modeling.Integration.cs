// Stand-in for Visual Studio's Modeling SDK namespaces that Language4 only names in using directives:
// Microsoft.VisualStudio.Modeling.Integration, .CodeGeneration, .ExtensionEnablement and
// .Diagrams.ExtensionEnablement. Written from those directives; it is not Microsoft's code.
namespace Microsoft.VisualStudio.Modeling.Integration
{
	internal static class NamespacePlaceholder
	{
	}
}

namespace Microsoft.VisualStudio.Modeling.CodeGeneration
{
	internal static class NamespacePlaceholder
	{
	}
}

namespace Microsoft.VisualStudio.Modeling.ExtensionEnablement
{
	internal static class NamespacePlaceholder
	{
	}
}

namespace Microsoft.VisualStudio.Modeling.Diagrams.ExtensionEnablement
{
	internal static class NamespacePlaceholder
	{
	}
}

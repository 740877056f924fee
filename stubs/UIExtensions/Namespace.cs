// Stand-in for the UI extensions library (namespace UnityEngine.UI.Extensions): src imports the namespace but uses none of its types.
namespace UnityEngine.UI.Extensions
{
    // Only makes the namespace exist for the two `using` directives in src.
    internal static class NamespaceAnchor { }
}

// Stand-in for the namespaces UnityEngine.UI and UnityEngine.Advertisements: src imports them but uses
// none of their types, so they only have to exist.
namespace UnityEngine.UI
{
    internal static class NamespaceMarker { }
}

namespace UnityEngine.Advertisements
{
    internal static class NamespaceMarker { }
}

// Stand-in for the UnityEngine.Networking namespace (Unity engine): src imports it but calls nothing from it.
namespace UnityEngine.Networking
{
    static class NamespaceAnchor { }
}

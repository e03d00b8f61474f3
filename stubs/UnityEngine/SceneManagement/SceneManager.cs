// Stand-in for Unity's UnityEngine.SceneManagement: the scripts only import it; this placeholder makes the namespace exist.
namespace UnityEngine.SceneManagement
{
    internal static class NamespacePlaceholder { }
}

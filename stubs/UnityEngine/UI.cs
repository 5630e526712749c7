// Stand-in for Unity's UI namespace (UnityEngine.UI): the scripts import it but use none of its types.
namespace UnityEngine.UI
{
    internal static class Placeholder
    {
    }
}

// Stand-in for the engine enums UnityEngine.WrapMode and ForceMode2D.
namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

    public enum ForceMode2D { Impulse = 1 }
}

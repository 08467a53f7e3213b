// Stand-in for UnityEngine.Input: the pointer position in screen pixels, which the host or a test sets.
namespace UnityEngine
{
    public static class Input
    {
        /// <summary>Where the finger or mouse is, in screen pixels (origin bottom-left).</summary>
        public static Vector3 mousePosition;
    }
}

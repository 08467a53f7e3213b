// Stand-in for spine-unity's SkeletonAnimation and spine-csharp's AnimationState: nothing is drawn or
// posed, and nothing reads back which animation plays, so the state keeps none.
using UnityEngine;

namespace Spine
{
    public class AnimationState
    {
        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
        }

        /// <summary>Drops the track to the setup pose.</summary>
        public void SetEmptyAnimation(int trackIndex, float mixDuration)
        {
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        /// <summary>Each copy has its own.</summary>
        [System.NonSerialized]
        public Spine.AnimationState state = new Spine.AnimationState();

        /// <summary>Back to the setup pose with no track playing.</summary>
        public void ClearState()
        {
        }
    }
}

namespace Spine.Unity.AttachmentTools
{
    /// <summary>PlayerForUI imports this namespace but uses none of its types; a namespace needs a type to exist.</summary>
    public static class AttachmentToolsNamespace { }
}

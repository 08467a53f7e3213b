// Stand-in for spine-unity's SkeletonAnimation and spine-csharp's AnimationState/TrackEntry: nothing is
// drawn or posed; the state keeps which animation plays on each track.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class TrackEntry
    {
        public readonly int TrackIndex;
        public readonly string Animation;
        public readonly bool Loop;

        public TrackEntry(int trackIndex, string animation, bool loop)
        {
            TrackIndex = trackIndex;
            Animation = animation;
            Loop = loop;
        }
    }

    public class AnimationState
    {
        /// <summary>The name of the empty animation, which shows the setup pose.</summary>
        public const string EmptyAnimation = "<empty>";

        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        /// <summary>Replaces what plays on the track.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry(trackIndex, animationName, loop);
            tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>Drops the track to the setup pose; mixing is not modelled.</summary>
        public TrackEntry SetEmptyAnimation(int trackIndex, float mixDuration)
        {
            return SetAnimation(trackIndex, EmptyAnimation, false);
        }

        public void ClearTracks()
        {
            tracks.Clear();
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        /// <summary>Made when the component wakes, so each copy has its own.</summary>
        [System.NonSerialized]
        public Spine.AnimationState state;

        void Awake()
        {
            state = new Spine.AnimationState();
        }

        /// <summary>Back to the setup pose with no track playing.</summary>
        public virtual void ClearState()
        {
            state.ClearTracks();
        }
    }
}

namespace Spine.Unity.AttachmentTools
{
    /// <summary>PlayerForUI imports this namespace but uses none of its types; a namespace needs a type to exist.</summary>
    public static class AttachmentToolsNamespace { }
}

// Stand-in for UnityEngine.Animator and the legacy Animation: there are no clips, so nothing moves. An
// Animator sends the animation events a view gives its states; an Animation keeps the clip it plays.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;

        /// <summary>An Animator is ready while its object is active.</summary>
        public bool isInitialized => gameObject != null && gameObject.activeInHierarchy;

        public void Play(string stateName) => Play(stateName, -1, 0f);

        public void Play(string stateName, int layer, float normalizedTime)
        {
            foreach (string e in events)
                if (e.StartsWith(stateName + ":"))
                    firedEvents.Add(e.Substring(stateName.Length + 1));
        }

        /// <summary>Leaves the state it is in (playback mode is not kept).</summary>
        public void StopPlayback() { }

        /// <summary>The parameters drive no clips here, and nothing reads them back: they are not kept.</summary>
        public void SetTrigger(string name) { }
        public void SetBool(string name, bool value) { }
        public void SetFloat(string name, float value) { }

        /// <summary>Stand-in for the clips' animation events, set in a view: "State:method" pairs. Playing that
        /// state sends the method to the object on the next Update, as the clip's event would during the clip.</summary>
        public string[] events = new string[0];
        readonly List<string> firedEvents = new List<string>();

        void Update()
        {
            string[] now = firedEvents.ToArray();
            firedEvents.Clear();
            foreach (string method in now)
                gameObject.SendMessage(method, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class Animation : Behaviour
    {
        string clip;
        bool playing;

        public WrapMode wrapMode { get; set; }

        public bool Play() { playing = true; return true; }

        public bool Play(string animation)
        {
            clip = animation;
            playing = true;
            return true;
        }

        public void Stop() { playing = false; }

        public bool IsPlaying(string name) => playing && clip == name;
    }
}

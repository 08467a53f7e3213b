// Stand-in for UnityEngine.Animator and the legacy Animation: there are no clips, so nothing moves;
// they keep the parameters and the state or clip asked for, so the code can drive them and read them back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly HashSet<string> triggers = new HashSet<string>();

        public float speed { get; set; } = 1f;

        /// <summary>The state last asked for with Play (the stand-in's own record).</summary>
        public string currentState { get; private set; }

        /// <summary>An Animator is ready while its object is active.</summary>
        public bool isInitialized => gameObject != null && gameObject.activeInHierarchy;

        public void Play(string stateName) => Play(stateName, -1, 0f);

        public void Play(string stateName, int layer, float normalizedTime)
        {
            currentState = stateName;
            foreach (string e in events)
                if (e.StartsWith(stateName + ":"))
                    firedEvents.Add(e.Substring(stateName.Length + 1));
        }

        /// <summary>Leaves the state it is in (playback mode is not kept).</summary>
        public void StopPlayback() { }

        public void SetTrigger(string name) { triggers.Add(name); }

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;

        // (added for DailyRewardButton.onFlipImage, the "FlipAnim" clip's event)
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

// Stand-in for Unity's Animator: parameters, and clips that the host gives it as the animator
// controller's content. A clip is entered when its trigger fires, when its bool turns true, or on
// enable for the default clip; it calls its animation events on the GameObject at their times.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [Serializable]
        public class Clip
        {
            public string name;
            public float length = 1;
            public string enter;
            public bool isDefault;
            public List<Event> events = new List<Event>();
        }

        [Serializable]
        public class Event
        {
            public float time;
            public string method;
            public object argument;
        }

        [SerializeField]
        List<Clip> clips = new List<Clip>();
        [NonSerialized]
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        [NonSerialized]
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized]
        Clip current;
        [NonSerialized]
        float stateTime;
        public float speed = 1;

        /// <summary>
        /// Adds a clip of the controller, with events as (time, method) or (time, method, argument).
        /// </summary>
        public void AddClip(string name, float length, string enter = null, params Event[] events)
        {
            var clip = new Clip { name = name, length = length, enter = enter, isDefault = enter == null };
            clip.events.AddRange(events);
            clips.Add(clip);
        }

        public static Event At(float time, string method, object argument = null)
        {
            return new Event { time = time, method = method, argument = argument };
        }

        void OnEnable()
        {
            current = null;
            Enter(clips.Find(c => c.isDefault));
        }

        void Enter(Clip clip)
        {
            if (clip != null && clip == current)
            {
                return;
            }
            current = clip;
            stateTime = 0;
        }

        /// <summary>
        /// Enters the clip that this trigger or bool starts, if there is one.
        /// </summary>
        void EnterOn(string parameter)
        {
            Clip clip = clips.Find(c => c.enter == parameter);
            if (clip != null)
            {
                Enter(clip);
            }
        }

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out var v) ? v : 0; }

        public bool GetBool(string name) { return bools.TryGetValue(name, out var v) && v; }

        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            bools[name] = value;
            if (value && !was)
            {
                EnterOn(name);
            }
        }

        public void SetTrigger(string name)
        {
            EnterOn(name);
        }

        /// <summary>
        /// A trigger without a clip is not kept, so there is nothing to reset.
        /// </summary>
        public void ResetTrigger(string name)
        {
        }

        /// <summary>
        /// The current clip's name, null when none; for the host to print.
        /// </summary>
        public string clipName
        {
            get { return current?.name; }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            float length = current == null ? 1 : current.length;
            return new AnimatorStateInfo(current == null ? "" : current.name, length > 0 ? stateTime / length : 1);
        }

        internal void Step(float deltaTime)
        {
            float from = stateTime;
            stateTime += deltaTime * speed;
            Clip clip = current;
            if (clip == null)
            {
                return;
            }
            foreach (var e in clip.events.ToArray())
            {
                if (e.time >= from && e.time < stateTime || e.time <= 0 && from == 0 && stateTime > 0)
                {
                    gameObject.SendMessage(e.method, e.argument);
                    if (current != clip)
                    {
                        return;
                    }
                }
            }
            if (stateTime >= clip.length && current == clip && !clip.isDefault)
            {
                Enter(null);
            }
        }
    }
}

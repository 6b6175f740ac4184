// Part of a plain stand-in for the Unity engine, written for this project; it is not the engine.
// Animation clips with events, the legacy Animation component and the Animator. Nothing is sampled:
// a clip is a length and a list of events, fired on the object's scripts as its time passes them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
        public string stringParameter { get; set; }
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
    }

    public sealed class AnimationClip : Object
    {
        readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

        /// <summary>
        /// The length is settable in this stub and is the only thing that ends a clip; in Unity,
        /// AnimationClip.length is read-only and comes from the clip's curves.
        /// </summary>
        public float length { get; set; }
        public bool loop { get; set; }
        /// <summary>
        /// Events can only be added one at a time here, through AddEvent; Unity's
        /// AnimationClip.events can also be assigned as a whole array.
        /// </summary>
        public AnimationEvent[] events => m_Events.ToArray();

        public void AddEvent(AnimationEvent evt)
        {
            int i = m_Events.FindIndex(e => e.time > evt.time);
            m_Events.Insert(i < 0 ? m_Events.Count : i, evt);
        }
    }

    [Serializable]
    public sealed class AnimationState
    {
        [SerializeField] internal string name;
        [SerializeField] internal AnimationClip clip;
        [SerializeField] internal string next;   // an Animator state's transition at its exit time

        [field: SerializeField] public float speed { get; set; } = 1f;
    }

    public enum AnimatorUpdateMode { Normal, UnscaledTime }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) { this.state = state; }

        public bool IsName(string name) => state != null && (name == state || name == "Base Layer." + state);
    }

    // An Animator's states by name; the first added is the default state. A state with a next one
    // goes on to it when its clip ends.
    public sealed class RuntimeAnimatorController : Object
    {
        internal readonly List<AnimationState> states = new List<AnimationState>();

        public void AddState(string name, AnimationClip clip, string next = null)
            => states.Add(new AnimationState { name = name, clip = clip, next = next });

        internal AnimationState Find(string name) => states.Find(s => s.name == name);
    }

    // Plays one clip: advances its time, fires the events it passes, loops or stops at the end.
    sealed class ClipPlayer
    {
        internal string state;
        internal AnimationClip clip;
        internal float time;
        internal bool playing;
        bool fresh;
        int version;

        internal void Start(string stateName, AnimationClip c)
        {
            state = stateName;
            clip = c;
            time = 0f;
            fresh = true;
            playing = c != null;
            version++;
        }

        internal void Stop()
        {
            playing = false;
            version++;
        }

        const float Tolerance = 1e-5f;   // float steps summed fall just short of a time they should reach

        internal void Advance(float dt, GameObject go)
        {
            // A negative step is ignored, so a negative AnimationState speed freezes the clip in
            // this stub, where Unity's legacy Animation plays it backwards.
            if (!playing || dt < 0f) return;
            int v = version;
            AnimationClip c = clip;
            float from = time, to = time + dt, length = c.length;
            bool inclusive = fresh;
            fresh = false;
            while (true)
            {
                float end = Math.Min(to, length);
                time = end;
                foreach (var e in c.events)
                    if ((inclusive ? e.time >= from - Tolerance : e.time > from + Tolerance) && e.time <= end + Tolerance)
                    {
                        Lifecycle.Send(go, e);
                        if (v != version) return;   // a handler started another clip
                    }
                if (to < length - Tolerance) return;
                if (!c.loop || length <= 0f) { time = length; playing = false; return; }
                to = Math.Max(0f, to - length);
                from = 0f;
                inclusive = true;
            }
        }
    }

    public sealed class Animation : Behaviour
    {
        [SerializeField] List<AnimationState> m_States = new List<AnimationState>();
        [SerializeField] AnimationClip m_Clip;
        readonly ClipPlayer player = new ClipPlayer();
        AnimationState current;
        bool playedWhileOff;   // a Play made before the component went live is kept when it does

        [field: SerializeField] public bool playAutomatically { get; set; } = true;

        public AnimationClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; if (value != null && this[value.name] == null) AddClip(value, value.name); }
        }

        public bool isPlaying => player.playing;

        public AnimationState this[string name] => m_States.Find(s => s.name == name);

        public void AddClip(AnimationClip clip, string newName)
        {
            m_States.RemoveAll(s => s.name == newName);
            m_States.Add(new AnimationState { name = newName, clip = clip });
        }

        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null)
            {
                EngineHost.Log("The animation state " + animation + " could not be played because it couldn't be found! (" + name + ")");
                return false;
            }
            current = s;
            player.Start(s.name, s.clip);
            if (!live) playedWhileOff = true;
            return true;
        }

        public void Stop() => player.Stop();

        internal bool Busy => live && player.playing && !player.clip.loop && Time.timeScale > 0f;

        internal override void Enabled()
        {
            if (playAutomatically && m_Clip != null && !playedWhileOff) Play(m_Clip.name);
            playedWhileOff = false;
        }

        internal override void Advance()
        {
            if (live && current != null) player.Advance(Time.deltaTime * current.speed, go);
        }
    }

    public sealed class Animator : Behaviour
    {
        [SerializeField] RuntimeAnimatorController m_Controller;
        readonly ClipPlayer player = new ClipPlayer();
        bool playedWhileOff;

        [field: SerializeField] public float speed { get; set; } = 1f;
        [field: SerializeField] public AnimatorUpdateMode updateMode { get; set; }

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set { m_Controller = value; Rebind(); }
        }

        public void Play(string stateName)
        {
            // Only the bare state name is found here, so a name such as "Base Layer.result_open"
            // is logged as missing; Unity's Animator.Play also accepts the layer-qualified name.
            AnimationState s = m_Controller != null ? m_Controller.Find(stateName) : null;
            if (s == null)
            {
                EngineHost.Log("Animator.GotoState: State could not be found (" + name + ": " + stateName + ")");
                return;
            }
            player.Start(s.name, s.clip);
            if (!live) playedWhileOff = true;
        }

        // Back to the default state at time 0.
        public void Rebind()
        {
            AnimationState s = m_Controller != null && m_Controller.states.Count > 0 ? m_Controller.states[0] : null;
            player.Start(s?.name, s?.clip);
        }

        public void Update(float deltaTime)
        {
            player.Advance(deltaTime * speed, go);
            string next = player.playing || m_Controller == null ? null : m_Controller.Find(player.state)?.next;
            if (next != null) player.Start(next, m_Controller.Find(next).clip);
        }

        internal bool Busy => live && player.playing && !player.clip.loop && speed > 0f
            && (updateMode == AnimatorUpdateMode.UnscaledTime || Time.timeScale > 0f);

        /// <summary>
        /// layerIndex is ignored because an Animator in this stub has a single layer; Unity reads
        /// the state of the layer asked for.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(player.state);

        internal override void Enabled()
        {
            if (!playedWhileOff) Rebind();
            playedWhileOff = false;
        }

        internal override void Advance()
        {
            if (live) Update(updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
        }
    }
}

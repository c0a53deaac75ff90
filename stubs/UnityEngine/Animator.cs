// Stand-in for the Unity engine (UnityEngine): Animator and its controller asset. The animator
// keeps its parameters; Play, or a trigger or a true bool named like one of its controller's
// states, plays that state (a trigger that the playing state has a transition on plays that
// transition's state first); each frame the state's clip events are sent at their times to the
// object's scripts (SendMessage with the function and argument), as Unity's clip events are, and
// the children the state's clip shows are active while it plays.
// A controller that names its default state plays it whenever the animator becomes active, as
// Unity's entry state, and when the bool of the playing state is set back to false. Without a controller nothing plays and no event fires. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>The controller asset: each state with its clip length, looping and events.</summary>
    public class RuntimeAnimatorController : Object
    {
        public Dictionary<string, AnimatorStateData> states = new Dictionary<string, AnimatorStateData>();
        /// <summary>Not Unity's: the state played when the animator becomes active, or null.</summary>
        public string defaultState;
    }

    /// <summary>Not Unity's: one state of a controller asset.</summary>
    [Serializable]
    public class AnimatorStateData
    {
        public float length = 1f;
        public bool loop;
        public List<AnimationEventData> events = new List<AnimationEventData>();
        /// <summary>The children the clip turns on while the state plays (a curve on their active flag, written back off as the state is left).</summary>
        public List<string> shows = new List<string>();
        /// <summary>The states a trigger leads to from this one (the controller's arrows with a trigger condition).</summary>
        public List<AnimatorTransitionData> transitions = new List<AnimatorTransitionData>();
    }

    /// <summary>Not Unity's: a transition as the asset gives it, on a trigger to a state.</summary>
    [Serializable]
    public class AnimatorTransitionData
    {
        public string trigger;
        public string to;
    }

    /// <summary>Not Unity's: a clip event as the asset gives it.</summary>
    [Serializable]
    public class AnimationEventData
    {
        public float time;
        public string function;
        public string arg;
    }

    public class Animator : Behaviour
    {
        private static readonly List<Animator> all = new List<Animator>();

        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        public bool applyRootMotion;
        public bool isInitialized { get { return runtimeAnimatorController != null; } }

        [NonSerialized] private Dictionary<string, float> floats = new Dictionary<string, float>();
        [NonSerialized] private Dictionary<string, int> ints = new Dictionary<string, int>();
        [NonSerialized] private Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] private HashSet<string> triggers = new HashSet<string>();
        [NonSerialized] private string currentState;
        [NonSerialized] private float stateTime;

        static Animator()
        {
            EngineLoop.FrameUpdate += dt => { foreach (Animator a in all.ToArray()) a.Tick(dt); };
        }

        /// <summary>Not Unity's: the state now playing, or null.</summary>
        public string CurrentStateName { get { return currentState; } }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (runtimeAnimatorController == null || !runtimeAnimatorController.states.TryGetValue(stateName, out AnimatorStateData state)) return;
            if (currentState != null && runtimeAnimatorController.states.TryGetValue(currentState, out AnimatorStateData left)) Show(left, false);
            Show(state, true);
            currentState = stateName;
            stateTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * state.length;
            firedUpTo = stateTime;
        }

        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }

        public void SetTrigger(string name)
        {
            AnimatorTransitionData transition = null;
            if (currentState != null && runtimeAnimatorController.states.TryGetValue(currentState, out AnimatorStateData state)) transition = state.transitions.Find(t => t.trigger == name);
            if (transition != null) Play(transition.to);
            else if (HasState(name)) Play(name);
            else triggers.Add(name);
        }

        public void ResetTrigger(string name) { triggers.Remove(name); }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            if (value && HasState(name)) Play(name);
            // The state the bool holds gives way to the entry state when it is cleared.
            else if (!value && currentState == name && runtimeAnimatorController.defaultState != null) Play(runtimeAnimatorController.defaultState);
        }

        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
        public void SetInteger(string name, int value) { ints[name] = value; }
        public int GetInteger(string name) { return ints.TryGetValue(name, out int v) ? v : 0; }

        public void Rebind() { currentState = null; stateTime = 0f; }

        private void Show(AnimatorStateData state, bool on)
        {
            foreach (string path in state.shows) transform.Find(path)?.gameObject.SetActive(on);
        }

        private bool HasState(string name) { return runtimeAnimatorController != null && runtimeAnimatorController.states.ContainsKey(name); }

        [NonSerialized] private float firedUpTo;
        [NonSerialized] private bool wasActive;

        /// <summary>Advances the state and sends the events whose time has come.</summary>
        private void Tick(float dt)
        {
            bool active = isActiveAndEnabled;
            if (active && !wasActive && runtimeAnimatorController != null && runtimeAnimatorController.defaultState != null) Play(runtimeAnimatorController.defaultState);
            wasActive = active;
            if (currentState == null || !isActiveAndEnabled || speed == 0f || dt == 0f) return;
            if (!runtimeAnimatorController.states.TryGetValue(currentState, out AnimatorStateData state)) return;
            string playing = currentState;
            float from = firedUpTo;
            stateTime += dt * speed;
            float to = Math.Min(stateTime, state.length);
            firedUpTo = to;
            foreach (AnimationEventData e in state.events.ToArray())
            {
                bool due = (e.time >= from && e.time < to) || (to >= state.length && e.time >= from && e.time <= state.length && from < to);
                if (!due) continue;
                gameObject.SendMessage(e.function, e.arg, SendMessageOptions.RequireReceiver);
                if (currentState != playing || destroyed) return;
            }
            if (stateTime >= state.length && state.loop)
            {
                stateTime -= state.length;
                firedUpTo = 0f;
            }
        }

        internal override void OnAttached() { all.Add(this); }
        internal override void OnDetached() { all.Remove(this); }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get { return false; } }
        public void Play() { }
        public void Play(string name) { }
        public void Stop() { }
    }
}

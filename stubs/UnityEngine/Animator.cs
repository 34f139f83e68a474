// Stand-in for Unity's engine (UnityEngine): Animator with named clips and their events; nothing is drawn.
using System;
using System.Collections;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal = 0, UnscaledTime = 2 }

    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
        public int intParameter;
        public float floatParameter;
        public string stringParameter;
        internal Type curveType;
        internal string curvePath;
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
    }

    public sealed class AnimationClip : Object
    {
        public float length;
        public bool isLooping;
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

        public AnimationClip(string name, float length, bool isLooping = false)
        {
            this.name = name;
            this.length = length;
            this.isLooping = isLooping;
        }

        public void AddEvent(AnimationEvent evt) { events.Add(evt); events.Sort((a, b) => a.time.CompareTo(b.time)); }

        /// <summary>A field of a component on the animated object, set to each key's value as the clip passes it.</summary>
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            foreach (var k in curve.keys)
                AddEvent(new AnimationEvent { time = k.time, functionName = propertyName, floatParameter = k.value, curveType = type, curvePath = relativePath });
        }
    }

    /// <summary>Play starts a state's clip from its beginning; as the clip passes an event's time the event is sent to
    /// every behaviour on the object. A clip that ends stays on its last frame.</summary>
    public class Animator : Behaviour
    {
        [SerializeField] List<AnimationClip> clips = new List<AnimationClip>();
        [SerializeField] public string defaultState;
        public AnimatorUpdateMode updateMode;
        AnimationClip current;
        readonly Dictionary<(Component, FieldInfo), object> defaults = new Dictionary<(Component, FieldInfo), object>();
        float stateTime;
        bool fresh;
        int playCount;

        /// <summary>The clip of the state named as the clip; a later one replaces an earlier one of that name.</summary>
        public void AddClip(AnimationClip clip)
        {
            clips.RemoveAll(c => c.name == clip.name);
            clips.Add(clip);
        }

        /// <summary>Takes the values of the fields the clips animate as their defaults.</summary>
        internal void Rebind()
        {
            foreach (var e in clips.SelectMany(c => c.events).Where(e => e.curveType != null))
                foreach (var bound in Bind(e))
                    if (!defaults.ContainsKey(bound)) defaults[bound] = bound.Item2.GetValue(bound.Item1);
            current = null;
            if (!string.IsNullOrEmpty(defaultState)) Play(defaultState);
        }

        public void Play(string stateName)
        {
            var clip = clips.FirstOrDefault(c => c.name == stateName);
            if (clip == null)
            {
                Debug.LogWarning(name + ": Animator.GotoState: State could not be found: " + stateName);
                return;
            }
            if (clip != current) Engine.Print("[anim] " + Engine.Label(gameObject) + ": " + stateName);
            // Leaving a state writes back the default of every field its clip animates, as Unity's Write Defaults.
            if (current != null)
                foreach (var e in current.events.Where(e => e.curveType != null))
                    foreach (var bound in Bind(e))
                        if (defaults.TryGetValue(bound, out var value)) bound.Item2.SetValue(bound.Item1, value);
            current = clip;
            stateTime = 0f;
            fresh = true;
            playCount++;
        }

        internal void Tick()
        {
            if (current == null) return;
            float dt = updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            if (dt <= 0f && !fresh) return;
            float from = stateTime, to = stateTime + dt;
            if (!current.isLooping && to >= current.length)
            {
                to = current.length;
                if (from >= current.length && !fresh) return;
            }
            if (!Fire(from, System.Math.Min(to, current.length), fresh)) return;
            fresh = false;
            if (current.isLooping && current.length > 0f && to >= current.length)
            {
                while (to >= current.length) to -= current.length;
                if (!Fire(0f, to, true)) return;
            }
            stateTime = to;
        }

        // Returns false when an event changed the state or removed the object.
        bool Fire(float from, float to, bool inclusive)
        {
            int play = playCount;
            foreach (var e in current.events.ToArray())
            {
                if (!(e.time > from || inclusive && e.time >= from) || e.time > to) continue;
                Send(e);
                if (play != playCount || destroyed || !gameObject.activeInHierarchy || gameObject.pendingDestroy) return false;
            }
            return true;
        }

        /// <summary>The fields a curve animates: on the object at its path below this one, in components of its type.</summary>
        IEnumerable<(Component, FieldInfo)> Bind(AnimationEvent e)
        {
            Transform t = transform;
            foreach (var part in (e.curvePath ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries))
                if ((t = t.children.FirstOrDefault(x => x.name == part)) == null) yield break;
            foreach (var c in t.gameObject.GetComponents<Component>())
            {
                var f = e.curveType.IsInstanceOfType(c) ? c.GetType().GetField(e.functionName) : null;
                if (f != null) yield return (c, f);
            }
        }

        void Send(AnimationEvent e)
        {
            if (e.curveType != null)
            {
                foreach (var (c, f) in Bind(e))
                    f.SetValue(c, f.FieldType == typeof(bool) ? (object)(e.floatParameter != 0f) : Engine.Convert(e.floatParameter, f.FieldType));
                return;
            }
            bool received = false;
            foreach (var c in gameObject.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                var m = Engine.FindEventMethod(mb.GetType(), e.functionName);
                if (m == null) continue;
                received = true;
                var ps = m.GetParameters();
                object arg = null;
                if (ps.Length == 1)
                {
                    var t = ps[0].ParameterType;
                    arg = t == typeof(int) ? e.intParameter : t == typeof(float) ? e.floatParameter : t == typeof(string) ? e.stringParameter : t == typeof(AnimationEvent) ? e : (object)null;
                }
                Engine.Invoke(mb, e.functionName, arg, ps.Length == 1, true, out _);
            }
            if (!received) Debug.LogError("AnimationEvent '" + e.functionName + "' on animation '" + current.name + "' on " + name + " has no receiver!");
        }
    }
}

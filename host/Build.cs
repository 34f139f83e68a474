// The start program: helpers that make objects, widgets and placeholder art as a scene or prefab asset would hold them.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Build
{
    /// <summary>
    /// Makes a bare object. SetParent with worldPositionStays false keeps the local values, so x
    /// and y become offsets from the parent, or world coordinates when parent is null. z is always
    /// 0: Obj("A", p, 1, 2) sits at local (1, 2, 0).
    /// </summary>
    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        // Deactivated only after it is placed. Components added to it later stay dormant until
        // something activates it.
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>
    /// On an active object, AddComponent runs Awake before set is called. Values set here are
    /// therefore not yet visible to Awake, but Start does see them. The component is returned so
    /// calls can chain.
    /// </summary>
    public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        var c = go.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    public static Text Label(string name, Transform parent, string text = "")
    {
        return Add<Text>(Obj(name, parent), t => t.text = text);
    }

    public static Button Btn(string name, Transform parent, UnityAction onClick, bool active = true)
    {
        var b = Add<Button>(Obj(name, parent, 0, 0, active));
        b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>
    /// A press-and-hold widget: an EventTrigger with two entries, PointerDown calling down and
    /// PointerUp calling up, with the event data discarded. Each loop pass gets its own call
    /// variable, so each entry keeps its own action.
    /// </summary>
    public static GameObject Hold(string name, Transform parent, UnityAction down, UnityAction up)
    {
        var go = Obj(name, parent);
        var trigger = Add<EventTrigger>(go);
        foreach (var (id, call) in new[] { (EventTriggerType.PointerDown, down), (EventTriggerType.PointerUp, up) })
        {
            var entry = new EventTrigger.Entry { eventID = id };
            entry.callback.AddListener(_ => call());
            trigger.triggers.Add(entry);
        }
        return go;
    }

    public static Sprite Art(string name) { return new Sprite(name); }

    /// <summary>
    /// Names run from prefix plus 0 to prefix plus count minus 1. For example, Arts("background",
    /// 3) gives background0, background1 and background2, and a count of 0 gives an empty array.
    /// </summary>
    public static Sprite[] Arts(string prefix, int count)
    {
        var sprites = new Sprite[count];
        for (int i = 0; i < count; i++) sprites[i] = Art(prefix + i);
        return sprites;
    }

    /// <summary>Placeholder clips for every AudioClip field of a sound manager, named as the field.</summary>
    public static void Clips(MonoBehaviour manager)
    {
        // Only public instance fields declared exactly as AudioClip get a clip. Arrays, private
        // fields and fields of other types are left alone, and any clip already set is replaced.
        foreach (var f in manager.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (f.FieldType == typeof(AudioClip)) f.SetValue(manager, new AudioClip(f.Name, 0.5f));
    }

    /// <summary>An animation clip; each event is (time, function, parameter) with an int, float or string parameter.</summary>
    public static AnimationClip Anim(string name, float length, bool loop, params (float time, string function, object parameter)[] events)
    {
        // A parameter of any other type, or null, leaves the event without one. The literal's type
        // decides the slot: 0 is an int and goes to intParameter, while 0f is a float.
        var clip = new AnimationClip(name, length, loop);
        foreach (var (time, function, parameter) in events)
        {
            var e = new AnimationEvent { time = time, functionName = function };
            if (parameter is int i) e.intParameter = i;
            else if (parameter is float f) e.floatParameter = f;
            else if (parameter is string s) e.stringParameter = s;
            clip.AddEvent(e);
        }
        return clip;
    }

    /// <summary>A clip that ends in ReturnIdleAfterUseSkill.</summary>
    public static AnimationClip Use(string name, float length, params (float time, string function, object parameter)[] events)
    {
        var clip = Anim(name, length, false, events);
        // Placed at the clip's length, its very last moment, after all the given events have been
        // added.
        clip.AddEvent(new AnimationEvent { time = length, functionName = "ReturnIdleAfterUseSkill" });
        return clip;
    }

    /// <summary>Sets field of the component of type T, on the object at path below the animated one, to each key's value
    /// as the clip passes it.</summary>
    public static AnimationClip Curve<T>(AnimationClip clip, string path, string field, params (float time, float value)[] keys)
    {
        // Each (time, value) pair becomes one keyframe, and an empty path targets the animated
        // object itself. The same clip is returned, so this call can wrap Anim or Use inline.
        clip.SetCurve(path, typeof(T), field, new AnimationCurve(keys.Select(k => new Keyframe(k.time, k.value)).ToArray()));
        return clip;
    }

    public static Animator Animator(GameObject go, string defaultState, params AnimationClip[] clips)
    {
        var animator = Add<Animator>(go, a => a.defaultState = defaultState);
        foreach (var c in clips) animator.AddClip(c);
        return animator;
    }

    public static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false, float offsetX = 0, float offsetY = 0)
    {
        return Add<BoxCollider2D>(go, b => { b.size = new Vector2(width, height); b.isTrigger = trigger; b.offset = new Vector2(offsetX, offsetY); });
    }

    public static SpriteRenderer Renderer(GameObject go, string sprite)
    {
        return Add<SpriteRenderer>(go, r => r.sprite = Art(sprite));
    }
}

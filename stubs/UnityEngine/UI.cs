// Stand-in for Unity's engine (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): the widgets the scripts
// set and the clicks and presses the host sends; what changes on screen is printed.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (var l in listeners.ToArray()) Guard(() => l()); }

        internal static void Guard(System.Action call)
        {
            try { call(); }
            catch (System.Exception e) { Engine.LogException(e); }
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (var l in listeners.ToArray()) UnityEvent.Guard(() => l(arg0)); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        [SerializeField] public Color color = Color.white;
    }

    public class Text : Graphic
    {
        [SerializeField] string value = "";
        public string text
        {
            get { return value; }
            set
            {
                if (value != this.value && !Engine.building) Engine.Print("[text] " + name + ": " + value);
                this.value = value;
            }
        }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite shown;
        public Sprite sprite { get { return shown; } set { shown = Engine.ShowSprite(gameObject, shown, value); } }
        [SerializeField] float fill = 1f;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Selectable : Behaviour
    {
        [SerializeField] public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [SerializeField] bool on = true;
        public bool isOn
        {
            get { return on; }
            // Unlike Unity's Toggle, which raises onValueChanged when isOn changes, this stub has
            // no such event and at most prints the change.
            set
            {
                if (value == on) return;
                on = value;
                if (!Engine.building) Engine.Print("[toggle] " + name + ": " + (value ? "on" : "off"));
            }
        }
    }

    public class Slider : Selectable
    {
        [SerializeField] float current;
        public float value
        {
            get { return current; }
            // Unlike Unity's Slider, which clamps to its minValue and maxValue and raises
            // onValueChanged, this stub always clamps to 0..1 and raises no event.
            set
            {
                float v = Mathf.Clamp01(value);
                if (v != current && !Engine.building) Engine.Print("[slider] " + name + ": " + v.ToString("0.###"));
                current = v;
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.Events;

    public enum EventTriggerType { PointerDown = 2, PointerUp = 3 }

    public class BaseEventData { }

    /// <summary>Hold buttons: listeners for pointer down and up.</summary>
    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }
        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }
        public List<Entry> triggers = new List<Entry>();

        public void OnPointerDown(BaseEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
        public void OnPointerUp(BaseEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }

        void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (var e in triggers.ToArray())
                if (e.eventID == id) e.callback.Invoke(eventData);
        }
    }
}

// Stand-in for Unity's UI (UnityEngine.UI), its events (UnityEngine.Events) and the pointer events
// (UnityEngine.EventSystems). Nothing is drawn: the console player's `show` prints what they hold.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick }

    public class UIBehaviour : MonoBehaviour
    {
        public bool IsActive()
        {
            return enabled && gameObject.activeInHierarchy;
        }
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is dropped, whereas Unity's BaseEventData keeps it for later
        /// lookups.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }

        public InputButton button { get; set; }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : Events.UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        void Fire(EventTriggerType id, BaseEventData data)
        {
            foreach (Entry entry in triggers.ToArray())
                if (entry.eventID == id) entry.callback.Invoke(data);
        }

        public void OnPointerEnter(PointerEventData data) => Fire(EventTriggerType.PointerEnter, data);
        public void OnPointerExit(PointerEventData data) => Fire(EventTriggerType.PointerExit, data);
        public void OnPointerClick(PointerEventData data) => Fire(EventTriggerType.PointerClick, data);
        /// <summary>
        /// There is no OnPointerDown here, so PointerDown entries never fire, whereas Unity's
        /// EventTrigger handles that event and further ones.
        /// </summary>
        public void OnPointerUp(PointerEventData data) => Fire(EventTriggerType.PointerUp, data);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        float _fillAmount = 1;
        public int fillOrigin { get; set; }

        public float fillAmount
        {
            get => _fillAmount;
            set => _fillAmount = Mathf.Clamp01(value);
        }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    /// <summary>The base of the controls: interactable, and whether the pointer is over it.</summary>
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public bool highlighted { get; private set; }

        public void OnPointerEnter(PointerEventData data) => highlighted = true;
        public void OnPointerExit(PointerEventData data) => highlighted = false;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData data)
        {
            // Any pointer button counts here, whereas Unity's Button responds only to the left
            // button.
            if (interactable && IsActive()) onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : Events.UnityEvent<float> { }

        float _value;
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;
        public SliderEvent onValueChanged { get; } = new SliderEvent();

        public float value
        {
            get => _value;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == _value) return;
                _value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : Events.UnityEvent<string> { }

        /// <summary>
        /// Setting the text raises no event here, whereas Unity's InputField fires onValueChanged
        /// when the text changes.
        /// </summary>
        public string text { get; set; } = "";
        public SubmitEvent onEndEdit { get; } = new SubmitEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : Events.UnityEvent<bool> { }

        bool _isOn;
        public ToggleEvent onValueChanged { get; } = new ToggleEvent();

        public bool isOn
        {
            get => _isOn;
            set
            {
                if (value == _isOn) return;
                _isOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

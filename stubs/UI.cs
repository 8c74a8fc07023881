// Stand-in for Unity's UI (UnityEngine.UI), its events (UnityEngine.Events) and its pointer
// handlers (UnityEngine.EventSystems): plain state, nothing drawn and no event system.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { public Color color = Color.white; }
    public class Text : Graphic { public string text = ""; }
    public class Image : Graphic { }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public Image image => GetComponent<Image>();
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();

        // Listeners added at run time are not copied by Instantiate.
        internal override Component Clone()
        {
            Button copy = (Button)base.Clone();
            copy.onClick = new UnityEvent();
            return copy;
        }
    }

    public class InputField : Selectable { public string text = ""; }

    // The value always stays within 0..maxValue, which defaults to 1.
    public class Slider : Selectable
    {
        float max = 1, current;
        public float maxValue { get => max; set { max = value; this.value = current; } }
        public float value { get => current; set => current = Math.Max(0, Math.Min(max, value)); }
    }
}

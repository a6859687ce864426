// Stand-in for UnityEngine.Events, UnityEngine.EventSystems and UnityEngine.UI: events that call their
// listeners, the pointer handler interfaces (the host calls them as the EventSystem would), and the UI
// components as plain values.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        internal readonly List<UnityAction> listeners = new();
        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var call in listeners.ToList()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        float current;
        /// <summary>
        /// Changing minValue or maxValue here does not re-clamp the current value, as Unity's
        /// Slider does.
        /// </summary>
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;
        public float value { get => current; set => current = Math.Clamp(value, minValue, maxValue); }
    }

    public class Image : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick { get; } = new();
    }
}

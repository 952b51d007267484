// Stand-in of Unity's UI (UnityEngine.UI), UnityEvent (UnityEngine.Events), the pointer handlers
// (UnityEngine.EventSystems) and the UnityEngine.SceneManagement namespace.
using System.Collections.Generic;
using System.Globalization;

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

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Empty here, unlike Unity's SceneManager, which loads, unloads and queries scenes.
    /// </summary>
    public static class SceneManager { }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
        internal override string Describe() => "image " + (sprite == null ? "none" : sprite.name)
            + " fill " + fillAmount.ToString("0.##", CultureInfo.InvariantCulture) + " colour " + color;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
        internal override string Describe() => interactable ? null : "off";

        internal override Component CloneTo(GameObject go)
        {
            var copy = (Button)base.CloneTo(go);
            copy.onClick = new UnityEvent();
            return copy;
        }
    }

    public class Scrollbar : Behaviour
    {
        float value_;
        public float value { get => value_; set => value_ = System.Math.Clamp(value, 0f, 1f); }
        internal override string Describe() => "value " + value_.ToString("0.##", CultureInfo.InvariantCulture);
    }

    public class CanvasScaler : Behaviour
    {
        public float matchWidthOrHeight;
    }

    public class Text : Behaviour
    {
        public string text = "";
        internal override string Describe() => "text \"" + text + "\"";
    }
}

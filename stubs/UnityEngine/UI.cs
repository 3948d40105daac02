// Stand-in for Unity's UI (UnityEngine.UI: Graphic, Text, Image, Selectable, Button; and
// UnityEngine.Events: UnityEvent): plain holders of what is shown, a selected control, and
// buttons whose onClick the host can press.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => _listeners.Add(call);
        public void Invoke() { foreach (UnityAction call in _listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public Sprite overrideSprite;
        public float fillAmount = 1f;
    }

    public class Selectable : Behaviour
    {
        /// <summary>The selected control (Unity keeps it in the event system).</summary>
        public static Selectable current { get; private set; }
        public virtual void Select() => current = this;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

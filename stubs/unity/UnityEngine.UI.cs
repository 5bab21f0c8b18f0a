// Stand-in for Unity's UI (UnityEngine.UI) and its events (UnityEngine.Events): only the members that
// the scripts in src/ use. Events fire on value changes as in Unity; Click is the host's tap, and a
// disabled or inactive control takes none.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    /// <summary>
    /// Unity's ScrollRect works out normalizedPosition from its content and viewport and needs no
    /// scrollbar; this stub only reads and writes the horizontal scrollbar's value, so
    /// horizontalScrollbar must be set.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        protected bool Usable { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
        public void Click() { if (Usable) onClick.Invoke(); }
    }

    public class Toggle : Selectable
    {
        bool on;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get { return on; }
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }

        public void Click() { if (Usable) isOn = !isOn; }
    }

    public class InputField : Selectable
    {
        string value = "";
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();

        public string text
        {
            get { return value; }
            set { if (this.value == value) return; this.value = value; onValueChanged.Invoke(value); }
        }
    }

    public class Scrollbar : Selectable
    {
        float position;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>Kept between 0 and 1.</summary>
        public float value
        {
            get { return position; }
            set
            {
                float v = value < 0 ? 0 : value > 1 ? 1 : value;
                if (position == v) return;
                position = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    /// <summary>The horizontal position is the scrollbar's value.</summary>
    public class ScrollRect : Behaviour
    {
        public Scrollbar horizontalScrollbar;
        float vertical;

        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalScrollbar.value, vertical); }
            set { vertical = value.y; horizontalScrollbar.value = value.x; }
        }
    }

    /// <summary>
    /// Only stores spacing and lays nothing out, whereas Unity's GridLayoutGroup arranges the
    /// children in a grid.
    /// </summary>
    public class GridLayoutGroup : Behaviour
    {
        public Vector2 spacing;
    }
}

// Stand-in for Unity's UnityEngine.UI.Slider, InputField and ScrollRect: keep values; Slider fires its event on change,
// ScrollRect scrolls its content on a drag.
using System;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] protected float m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        public virtual float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp01(value);
                if (m_Value == v) return;
                m_Value = v;
                m_OnValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable
    {
        [SerializeField] protected string m_Text = "";

        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    // Vertical only, movement clamped; the view is this rect, and the content is its child.
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] RectTransform m_Content;
        bool m_Pressed, m_Dragging;
        float m_Grip;

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        // 1 puts the content's top at the view's top, 0 its bottom at the view's bottom.
        public float verticalNormalizedPosition
        {
            get { return Hidden() > 0f ? 1f - (m_Content.localPosition.y - Top()) / Hidden() : 1f; }
            set { Place(Top() + (1f - value) * Hidden()); }
        }

        float Hidden() { return m_Content.sizeDelta.y - ((RectTransform)transform).sizeDelta.y; }
        float Top() { return (((RectTransform)transform).sizeDelta.y - m_Content.sizeDelta.y) * 0.5f; }
        void Place(float y) { m_Content.localPosition = new Vector3(m_Content.localPosition.x, Mathf.Clamp(y, Top(), Top() + Mathf.Max(Hidden(), 0f)), m_Content.localPosition.z); }

        // A drag begun over the view moves the content with the pointer (the canvas is centred on the screen).
        void Update()
        {
            bool down = Input.GetMouseButton(0);
            Vector3 at = Input.mousePosition - new Vector3(Screen.width, Screen.height) * 0.5f;
            if (down && !m_Pressed)
            {
                m_Dragging = ((RectTransform)transform).Covers(at);
                m_Grip = at.y - m_Content.localPosition.y;
            }
            m_Pressed = down;
            if (down && m_Dragging)
                Place(at.y - m_Grip);
        }
    }
}

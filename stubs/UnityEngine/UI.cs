// Stand-in for the Unity engine: UI components (state and events, no layout or drawing).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        private float m_FillAmount = 1f;

        public Sprite sprite { get; set; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;

        /// <summary>
        /// Does nothing here; Unity makes this the EventSystem's selected object.
        /// </summary>
        public void Select() { }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }

        private float m_Value;

        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();

        // Clamped to 0..1; listeners hear real changes only.
        public float value
        {
            get => m_Value;
            set
            {
                float old = m_Value;
                m_Value = Mathf.Clamp01(value);
                if (m_Value != old) onValueChanged.Invoke(m_Value);
            }
        }
    }

    public class InputField : Selectable
    {
        private string m_Text = "";

        public string text { get => m_Text; set => m_Text = value ?? ""; }
    }
}

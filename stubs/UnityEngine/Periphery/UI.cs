// Stand-in for the Unity engine: the UnityEngine.UI components the game uses (nothing is drawn).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract partial class Graphic : MonoBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;

        public Color color { get => m_Color; set => m_Color = value; }

        /// <summary>Whether taps and drops can land on this object.</summary>
        public bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }

        public RectTransform rectTransform => transform as RectTransform;
    }

    public partial class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }

        /// <summary>Kept within 0..1.</summary>
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }

        /// <summary>Sizes the object to the sprite's pixel size.</summary>
        public void SetNativeSize()
        {
            if (m_Sprite != null) rectTransform.sizeDelta = m_Sprite.rect.size;
        }
    }

    public partial class Text : Graphic
    {
        [SerializeField] string m_Text = "";

        public string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public partial class RawImage : Graphic
    {
        [SerializeField] Rect m_UVRect = new Rect(0, 0, 1, 1);

        public Rect uvRect { get => m_UVRect; set => m_UVRect = value; }
    }

    // The pointer reaches only enabled handlers on active objects, so a tap always acts.
    public partial class Button : MonoBehaviour, IPointerClickHandler
    {
        // Listeners are added at run time and are not copied with the object.
        [NonSerialized] UnityEvent m_OnClick;

        public UnityEvent onClick => m_OnClick ??= new UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            onClick.Invoke();
        }
    }

    public partial class Toggle : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField] bool m_IsOn = true;
        [NonSerialized] UnityEvent<bool> m_OnValueChanged;

        public UnityEvent<bool> onValueChanged => m_OnValueChanged ??= new UnityEvent<bool>();

        /// <summary>Setting a different value calls onValueChanged with it.</summary>
        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            isOn = !isOn;
        }
    }

    public partial class ScrollRect : MonoBehaviour
    {
        [SerializeField] RectTransform m_Content;

        public RectTransform content { get => m_Content; set => m_Content = value; }
    }
}

// Stand-in for the Unity engine (UnityEngine.UI): an image element; keeps its sprite, override sprite and fill amount.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private float m_FillAmount = 1f;
        private Sprite m_OverrideSprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        /// <summary>The sprite shown: the override when one is set, else the sprite.</summary>
        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; }
            set { m_OverrideSprite = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        /// <summary>Sizes the element to the shown sprite's pixel size (one canvas unit per pixel).</summary>
        public void SetNativeSize()
        {
            Sprite shown = overrideSprite;
            if (shown == null || rectTransform == null)
            {
                return;
            }
            rectTransform.sizeDelta = new Vector2(shown.rect.width, shown.rect.height);
        }
    }
}

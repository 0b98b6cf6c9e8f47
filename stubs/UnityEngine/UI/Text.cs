// Stand-in for the Unity engine (UnityEngine.UI): a text element; keeps its string, size and alignment, and estimates the
// size the string needs from a plain character-width model (a wide CJK character is one font size wide, others half).
using System.Text.RegularExpressions;

namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        // Height of one line for a font size of 1, as Unity's default font lays lines out.
        private const float LineHeightPerSize = 1.15f;
        private static readonly Regex mRichTextTag = new Regex("</?(b|i|size|color|material|quad)(=[^>]*)?>");

        [SerializeField] private string m_Text = "";
        [SerializeField] private int m_FontSize = 14;
        [SerializeField] private TextAnchor m_Alignment = TextAnchor.UpperLeft;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }

        public TextAnchor alignment
        {
            get { return m_Alignment; }
            set { m_Alignment = value; }
        }

        /// <summary>Width of the longest line, unwrapped.</summary>
        public float preferredWidth
        {
            get
            {
                float width = 0f;
                foreach (string line in VisibleText().Split('\n'))
                {
                    width = Mathf.Max(width, LineWidth(line));
                }
                return width;
            }
        }

        /// <summary>Height of the lines, wrapped at the element's width.</summary>
        public float preferredHeight
        {
            get
            {
                float wrapWidth = rectTransform != null ? rectTransform.rect.width : 0f;
                int lines = 0;
                foreach (string line in VisibleText().Split('\n'))
                {
                    float width = LineWidth(line);
                    lines += wrapWidth > 0f && width > wrapWidth ? Mathf.CeilToInt(width / wrapWidth) : 1;
                }
                return lines * m_FontSize * LineHeightPerSize;
            }
        }

        private string VisibleText()
        {
            return mRichTextTag.Replace(m_Text, "");
        }

        private float LineWidth(string line)
        {
            float width = 0f;
            foreach (char c in line)
            {
                width += c >= '\u2E80' ? m_FontSize : m_FontSize * 0.5f;
            }
            return width;
        }
    }
}

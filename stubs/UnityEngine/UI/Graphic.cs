// Stand-in for the Unity engine (UnityEngine.UI): base of the drawn UI elements; keeps colour and material, draws nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        private static Material mDefaultGraphicMaterial;

        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private Material m_Material;

        /// <summary>The material every UI element uses unless one is set (Unity's "Default UI Material").</summary>
        public static Material defaultGraphicMaterial
        {
            get
            {
                if (mDefaultGraphicMaterial == null)
                {
                    mDefaultGraphicMaterial = new Material(Shader.Find("UI/Default"));
                    mDefaultGraphicMaterial.name = "Default UI Material";
                }
                return mDefaultGraphicMaterial;
            }
        }

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        /// <summary>The set material, or the default one when none is set (setting null goes back to the default).</summary>
        public virtual Material material
        {
            get { return m_Material != null ? m_Material : defaultGraphicMaterial; }
            set { m_Material = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }
}

// Stand-in for the Unity engine (UnityEngine.UI): size hints for a layout group; -1 means not set.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class LayoutElement : UIBehaviour
    {
        [SerializeField] private float m_MinHeight = -1f;
        [SerializeField] private float m_PreferredWidth = -1f;
        [SerializeField] private float m_PreferredHeight = -1f;

        public float minHeight
        {
            get { return m_MinHeight; }
            // Only stores the value; Unity's setter also marks the layout for rebuild.
            set { m_MinHeight = value; }
        }

        public float preferredWidth
        {
            get { return m_PreferredWidth; }
            set { m_PreferredWidth = value; }
        }

        public float preferredHeight
        {
            get { return m_PreferredHeight; }
            set { m_PreferredHeight = value; }
        }
    }
}

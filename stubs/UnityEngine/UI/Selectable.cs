// Stand-in for the Unity engine (UnityEngine.UI): base of the controls a player can press; an interactable one becomes
// the event system's selected object on a pointer down.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler
    {
        [SerializeField] private bool m_Interactable = true;
        private Graphic m_TargetGraphic;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        /// <summary>
        /// The image the control tints: the control's own image, which Unity's UI menu always gives a control (one is
        /// added when the object has none).
        /// </summary>
        public Image image
        {
            get
            {
                if (m_TargetGraphic == null)
                {
                    m_TargetGraphic = GetComponent<Graphic>();
                    if (m_TargetGraphic == null)
                    {
                        m_TargetGraphic = gameObject.AddComponent<Image>();
                    }
                }
                return m_TargetGraphic as Image;
            }
            set { m_TargetGraphic = value; }
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (interactable && EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(gameObject);
            }
        }
    }
}

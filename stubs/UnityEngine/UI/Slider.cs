// Stand-in for the Unity engine (UnityEngine.UI): a slider; keeps its value within its range.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [SerializeField] private float m_MinValue = 0f;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] private float m_Value;

        public float minValue
        {
            get { return m_MinValue; }
            set { m_MinValue = value; m_Value = Mathf.Clamp(m_Value, m_MinValue, m_MaxValue); }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; m_Value = Mathf.Clamp(m_Value, m_MinValue, m_MaxValue); }
        }

        public virtual float value
        {
            get { return m_Value; }
            // Clamps only; Unity also rounds when wholeNumbers is on and raises onValueChanged on
            // a change.
            set { m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue); }
        }
    }
}

// Stand-in for the Unity engine: RectTransform, the Transform of a UI element (anchors, pivot, size).
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal = 0, Vertical = 1 }

        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        /// <summary>The position relative to the anchors; kept as the local x and y.</summary>
        public Vector2 anchoredPosition
        {
            // This ignores the anchors and the parent's pivot; in Unity anchoredPosition differs
            // from the local x and y whenever the anchor reference point is away from the parent's
            // pivot.
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary>Size: the parent's size between the anchors plus sizeDelta.</summary>
        Vector2 Size()
        {
            RectTransform p = parent as RectTransform;
            if (p == null)
                return sizeDelta;
            Vector2 parentSize = p.Size();
            return new Vector2(parentSize.x * (anchorMax.x - anchorMin.x) + sizeDelta.x,
                               parentSize.y * (anchorMax.y - anchorMin.y) + sizeDelta.y);
        }

        public Rect rect
        {
            get
            {
                Vector2 size = Size();
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            RectTransform p = parent as RectTransform;
            Vector2 parentSize = p == null ? Vector2.zero : p.Size();
            if (axis == Axis.Horizontal)
                sizeDelta = new Vector2(size - parentSize.x * (anchorMax.x - anchorMin.x), sizeDelta.y);
            else
                sizeDelta = new Vector2(sizeDelta.x, size - parentSize.y * (anchorMax.y - anchorMin.y));
        }

        internal override void CopyValues(Transform source)
        {
            base.CopyValues(source);
            RectTransform rt = source as RectTransform;
            if (rt == null)
                return;
            anchorMin = rt.anchorMin;
            anchorMax = rt.anchorMax;
            pivot = rt.pivot;
            sizeDelta = rt.sizeDelta;
        }
    }
}

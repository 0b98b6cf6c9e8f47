// Stand-in for the Unity engine: Transform, an object's place in the hierarchy and its position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();

        Vector3 mLocalPosition = Vector3.zero;
        Quaternion mLocalRotation = Quaternion.identity;
        Vector3 mLocalScale = Vector3.one;

        // ---- hierarchy ----

        public Transform parent
        {
            get { return mParent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return mParent == null ? this : mParent.root; }
        }

        public int childCount { get { return mChildren.Count; } }

        public Transform GetChild(int index) { return mChildren[index]; }

        /// <summary>
        /// The loop walks a copy of the children, so reparenting or destroying them inside it does
        /// not disturb it; Unity's enumerator reads children by index, so such changes can skip
        /// children.
        /// </summary>
        public IEnumerator GetEnumerator() { return new List<Transform>(mChildren).GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }

        /// <summary>Moves under p (null: to the scene root); keeps the world place if worldPositionStays.</summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == mParent)
                return;
            if (p != null && p.gameObject.mDying)
            {
                // As in Unity, an object being destroyed takes no new child.
                Debug.LogError("Cannot set the parent of the GameObject \"" + gameObject.name + "\" while its new parent \"" + p.gameObject.name + "\" is being destroyed");
                return;
            }
            // Unity refuses a new parent that is this transform or one of its descendants; this
            // stub makes no such check, and such a call leaves a loop that root, position and
            // lossyScale recurse around without end.
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            bool wasLive = gameObject.IsLive;
            if (mParent != null)
                mParent.mChildren.Remove(this);
            mParent = p;
            if (p != null)
                p.mChildren.Add(this);
            if (worldPositionStays)
            {
                rotation = worldRotation;
                position = worldPosition;
                Vector3 parentScale = p == null ? Vector3.one : p.lossyScale;
                mLocalScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
            if (wasLive != gameObject.IsLive)
                EngineHost.RefreshTree(gameObject);
        }

        /// <summary>Takes the place, values and children of the plain Transform that this RectTransform replaces.</summary>
        internal void TakeOver(Transform old)
        {
            CopyValues(old);
            mParent = old.mParent;
            if (mParent != null)
                mParent.mChildren[mParent.mChildren.IndexOf(old)] = this;
            foreach (Transform child in old.mChildren)
            {
                child.mParent = this;
                mChildren.Add(child);
            }
            old.mChildren.Clear();
            old.mParent = null;
        }

        /// <summary>Copies the local values of another transform (Instantiate).</summary>
        internal virtual void CopyValues(Transform source)
        {
            mLocalPosition = source.mLocalPosition;
            mLocalRotation = source.mLocalRotation;
            mLocalScale = source.mLocalScale;
        }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.mParent)
            {
                if (t == p)
                    return true;
            }
            return false;
        }

        /// <summary>A descendant by name or by "a/b/c" path, inactive ones too.</summary>
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.mChildren)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                    return null;
                current = next;
            }
            return current;
        }

        /// <summary>Old engine name of Find.</summary>
        public Transform FindChild(string n) { return Find(n); }

        /// <summary>
        /// A transform with no parent always gives 0 here; Unity gives its index among the scene's
        /// root objects.
        /// </summary>
        public int GetSiblingIndex() { return mParent == null ? 0 : mParent.mChildren.IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            // Root objects are left where they are here; Unity reorders them among the scene's
            // roots.
            if (mParent == null)
                return;
            List<Transform> siblings = mParent.mChildren;
            siblings.Remove(this);
            if (index < 0)
                index = 0;
            if (index > siblings.Count)
                index = siblings.Count;
            siblings.Insert(index, this);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        // ---- position, rotation, scale ----

        public Vector3 localPosition
        {
            get { return mLocalPosition; }
            set { mLocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return mLocalRotation; }
            set { mLocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return mLocalScale; }
            set { mLocalScale = value; }
        }

        public Vector3 position
        {
            get { return mParent == null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
            set { mLocalPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
            set { mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return mLocalRotation.eulerAngles; }
            set { mLocalRotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            // Unity's setter uses Quaternion.LookRotation(value); FromToRotation here can give a
            // different roll about the new forward axis, and up and right have no setters, unlike
            // Unity.
            set { rotation = Quaternion.FromToRotation(Vector3.forward, value); }
        }

        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        /// <summary>A point in this transform's local space, in world space.</summary>
        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 inParent = mLocalRotation * Vector3.Scale(mLocalScale, p) + mLocalPosition;
            return mParent == null ? inParent : mParent.TransformPoint(inParent);
        }

        /// <summary>A world point, in this transform's local space.</summary>
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = mParent == null ? p : mParent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(mLocalRotation) * (inParent - mLocalPosition);
            return new Vector3(Divide(v.x, mLocalScale.x), Divide(v.y, mLocalScale.y), Divide(v.z, mLocalScale.z));
        }

        static float Divide(float a, float b) { return b == 0f ? 0f : a / b; }
    }
}

// Stand-in for the Unity engine: Renderer and its kinds. Nothing is drawn; a renderer keeps its materials.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] mMaterials = new Material[0];
        bool mInstanced;

        public bool enabled = true;

        /// <summary>This renderer's own copy of its first material, made on first use, as Unity does.</summary>
        public Material material
        {
            get { return materials.Length > 0 ? mMaterials[0] : null; }
            set { mMaterials = new Material[] { value }; mInstanced = true; }
        }

        /// <summary>This renderer's own copies of its materials; the returned array is a copy.</summary>
        public Material[] materials
        {
            get
            {
                if (!mInstanced)
                {
                    if (mMaterials.Length == 0)
                        mMaterials = new Material[] { new Material((Shader)null) };
                    for (int i = 0; i < mMaterials.Length; i++)
                        mMaterials[i] = mMaterials[i] == null ? null : new Material(mMaterials[i]);
                    mInstanced = true;
                }
                return (Material[])mMaterials.Clone();
            }
            set { mMaterials = (Material[])value.Clone(); mInstanced = true; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }
}

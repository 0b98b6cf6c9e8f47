using UnityEngine;
using Common.Base;
using Common.Utils;

/// <summary>
/// Swaps every material on the listed renderers for one shared material and can restore the saved
/// originals.
/// </summary>
public class MaterialChange : MonoBehaviour
{
    public Renderer[] Material;

    bool isChanged = false;

    Material[][] ormaterials;
	// Use this for initialization
	void Start () 
    {
        // Sized once from the array, so renderers added to Material after Start have no save slot.
        ormaterials = new Material[Material.Length][];
	}
	
	// Update is called once per frame
	void Update () {

	}

    public void ChangeMaterial(string materialName)
    {
        // A second change before a reset is ignored, so the first saved originals are never
        // overwritten.
        if (isChanged) return;
        Material material = ResourcePreCacheManager.GetInstance().GetMaterialCache("Materials/" + materialName);
        if(material == null)
        {
            material = Util.LoadResource<Material>("Materials/" + materialName);
        }
        if (material != null)
        {
            for (int i = 0; i < Material.Length; i++)
            {
                Material[] mats = Material[i].materials;
                ormaterials[i] = new Material[mats.Length];
                // Renderer.materials returns a copy, so the edited array is assigned back to the
                // renderer below.
                for (int j = 0; j < mats.Length; j++)
                {
                    ormaterials[i][j] = mats[j];
                    mats[j] = material;
                }
                Material[i].materials = mats;
                Material[i].material = material;
            }
        }
        // Set only when the material loaded, so ResetMaterial always has saved arrays to restore.
        if (material != null)
            isChanged = true;
    }

    public void ResetMaterial()
    {
        if (isChanged)
        {
            for (int i = 0; i < Material.Length; i++)
            {
                Material[i].materials = ormaterials[i];
                // Restores the first slot as well, matching the main material assignment in the
                // change.
                if (ormaterials[i].Length > 0)
                    Material[i].material = ormaterials[i][0];
            }
            isChanged = false;
        }
    }
}

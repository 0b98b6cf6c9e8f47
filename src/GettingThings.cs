/*
 * Fills its own transform with ten instances of the Items prefab when it wakes.
 */
using UnityEngine;

/// <summary>
/// Getting things use item prefab
/// </summary>
public class GettingThings : MonoBehaviour {

    private void Awake()
    {
        for (int i = 0; i < 10; i++)
        {
            GameObject generalItem = GameObject.Instantiate(Common.Utils.Util.LoadResource<GameObject>("Prefab/Control/Items")) as GameObject;
            // Each copy is parented and then reset to local identity, because reparenting keeps
            // the world transform.
            generalItem.transform.parent = this.transform;
            generalItem.transform.localScale = Vector3.one;
            generalItem.transform.localRotation = Quaternion.identity;
            generalItem.transform.localPosition = Vector3.zero;
        }
    }
}

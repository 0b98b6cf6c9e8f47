/*
 * Gives the panel a close action that destroys its own game object.
 */
using UnityEngine;

public class ResourcesNopanel : MonoBehaviour {
    public ResourcesNopanel()
    {

    }
    public void ColseUI()
    {
        Destroy(this.gameObject);
    }
}

using UnityEngine;

/// <summary>
/// Only marks slot objects, so the canvas can find them again and destroy them.
/// </summary>
public class GetObjPos : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    
    }
    
    // Update is called once per frame
    void Update()
    {
    
    }
}

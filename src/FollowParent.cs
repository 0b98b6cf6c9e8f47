using UnityEngine;

public class FollowParent : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Needs a parent; runs every frame, so any local offset from the parent is lost.
        transform.position = transform.parent.position;
	}
}

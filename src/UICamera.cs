/*
 * Keeps the scene's UI camera reachable through a singleton and caches the Camera on the same
 * object.
 */
using UnityEngine;
using Common.Base;
using Common.Tools;

public class UICamera : MonoSceneSingleton<UICamera>
{
    private Camera mCamera;
	// Use this for initialization
	void Start () 
    {
	
	}

    protected override void  OnSingletonAwake()
    {
        if (mCamera == null)
            mCamera = gameObject.GetComponent<Camera>();

    }

    /// <summary>
    /// Returns null until OnSingletonAwake has cached the camera.
    /// </summary>
    public Camera GetCamera()
    {
        return mCamera;
    }
}

/*
 * Caches this object's Camera component when the singleton awakes and returns it from GetCamera.
 */
using UnityEngine;
using Common.Base;

public class MainCamera : MonoSceneSingleton<MainCamera>
{
    private Camera mCamera;
    protected override void OnSingletonAwake()
    {
        mCamera = gameObject.GetComponent<Camera>();
    }

    public Camera GetCamera()
    {
        return mCamera;
    }
}

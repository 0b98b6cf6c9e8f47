/*
 * Moves a camera object through a list of path points with tweens, one leg at a time, and
 * broadcasts a completion message once the last point is reached or when there is nothing to move.
 * StartPath snaps the camera to the first point, and MoveNext chains itself through each tween's
 * completion callback, with mNextIndex holding progress between calls.
 */
using UnityEngine;
using DG.Tweening;
using Common.Base;
using NetProto;

public class CameraPathController : MonoSceneSingleton<CameraPathController>
{
    public GameObject[] PathPoints;
    public float[] Durations;
    public GameObject CameraObject;

    private int mNextIndex;
    
	// Use this for initialization
	void Start () 
    {
    }
    
	// Update is called once per frame
	void Update () 
    {
	}

    public void StartPath()
    {
        if ( PathPoints.Length <= 0 || CameraObject == null )
        {
            Messenger.Broadcast("NOTIFY_CAMERA_START_MOVE_OVER");
            return;
        }

        CameraObject.transform.position = PathPoints[0].transform.position;
        mNextIndex = 0;
        MoveNext();
    }

    public void MoveNext()
    {
        mNextIndex++;

        if ( mNextIndex >= PathPoints.Length )
        {
            Messenger.Broadcast("NOTIFY_CAMERA_START_MOVE_OVER");
            return;
        }
        Messenger.Broadcast<bool, float>("DISPLAY_CLOUD_MASK", false, 2);
        Messenger.Broadcast("CAMERAL_STRETCH");
        // Leg n uses Durations[n - 1], so the move to point 2 takes Durations[1] and the array
        // needs at least PathPoints.Length - 1 entries.
        Tween tween = CameraObject.transform.DOMove( PathPoints[mNextIndex].transform.position, Durations[mNextIndex - 1]).Play();
        tween.OnComplete(MoveNext);
    }
}

/*
 * Reports its own destruction to LockCanvasManager, which then clears or tears down its tracked
 * canvas.
 */
using UnityEngine;

public class LockCanvasController : MonoBehaviour 
{
    // Use this for initialization
    void Start () 
    {
	
	}

    void OnDestroy()
    {
        LockCanvasManager.GetInstance().OnCanvasDestroyed(this.gameObject);
    }
}

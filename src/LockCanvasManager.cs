/*
 * Blocks input by spawning a lock canvas prefab and tracking the single live instance. LockScreen
 * removes any previous canvas before creating a new one, and IsScreenLook reports whether one
 * exists.
 */
using UnityEngine;
using Common.Base;
public class LockCanvasManager : Singleton<LockCanvasManager>
{
    GameObject mLockCanvas;

    uint mTimerId = 0;

    int mCurTime = 0;

    bool mShowTimer = false;

    public void LockScreen(bool show = true)
    {
        // Map editor scenes are never locked.
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            return;
        }
        mCurTime = 0;
        UnlockScreen();
        this.mShowTimer = show;
        OnLock();
    }

    void OnLock()
    {
        mLockCanvas = (GameObject)MonoBehaviour.Instantiate(Util.LoadResource<GameObject>("Prefab/Common/LockCanvas"), Vector3.zero, Quaternion.identity);
    }

    public void UnlockScreen()
    {
        OnDestroy();
        if(mLockCanvas!=null)
        {
            // DestroyImmediate runs the canvas's OnDestroy at once; when the canvas carries
            // LockCanvasController, that calls OnCanvasDestroyed, which clears mLockCanvas.
            MonoBehaviour.DestroyImmediate(mLockCanvas);
        }
    }

    public void OnCanvasDestroyed(GameObject canvas)
    {
        if (canvas == mLockCanvas)
        {
            mLockCanvas = null;
        }
        else if (mLockCanvas != null)
        {
            MonoBehaviour.DestroyImmediate(mLockCanvas);
        }
    }

    public bool IsScreenLook()
    {
        return mLockCanvas != null;
    }

    public override void OnUninitSingleton()
    {
        
    }

    /// <summary>
    /// UnlockScreen calls this to drop any timer and reset the counter and flag.
    /// </summary>
    void OnDestroy()
    {
        if (mTimerId > 0)
        {
            TimerManager.DelTimer(mTimerId);
        }
        mTimerId = 0;
        mCurTime = 0;
        mShowTimer = false;
    }
}

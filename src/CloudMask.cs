/*
 * Slides three cloud pieces in or out. OnShow snaps each piece to the opposite position set, then
 * tweens the first two along X and the third along Y. After a hide finishes, the object is
 * deactivated.
 */
using DG.Tweening;
using UnityEngine;

public class CloudMask : MonoBehaviour
{
    /// <summary>
    /// Must hold at least three transforms, matching the three entries of mPos1 and mPos2. Index 0
    /// and 1 move horizontally and index 2 moves vertically.
    /// </summary>
    public RectTransform[] tfs;
    private bool mShow;
    private Vector2[] mPos1 = new Vector2[] { new Vector2(-938, -58), new Vector2(981, -58), new Vector2(47, -624) };
    private Vector2[] mPos2 = new Vector2[] { new Vector2(-251, -58), new Vector2(352, -58), new Vector2(47, -319) };

	// Use this for initialization
	void Start ()
	{
		
	}


    public void OnShow(bool show, float time)
    {
        mShow = show;
        gameObject.SetActive(true);
        Vector2 p = Vector2.zero;
        Vector2[] arrPos = null;
        if (show)
        {
            arrPos = mPos2;

            for (int i = 0; i < tfs.Length; i++)
            {
                tfs[i].anchoredPosition = mPos1[i];
            }
        }
        else
        {
            arrPos = mPos1;
            for (int i = 0; i < tfs.Length; i++)
            {
                tfs[i].anchoredPosition = mPos2[i];
            }
        }
        tfs[0].DOLocalMoveX(arrPos[0].x, time).SetEase(Ease.InOutCirc);
        tfs[1].DOLocalMoveX(arrPos[1].x, time).SetEase(Ease.InOutCirc);
        // Only the third tween has a completion callback, so OnComplete runs once per call; all
        // three share the same duration.
        tfs[2].DOLocalMoveY(arrPos[2].y, time).SetEase(Ease.InOutCirc).OnComplete(OnComplete);
    }

    private void OnComplete()
    {
        if (!mShow)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Kills the pieces' tweens without completing them, so no OnComplete runs against a destroyed
    /// object.
    /// </summary>
    void OnDestroy()
    {
        for (int i = 0; i < tfs.Length; i++)
        {
            if (tfs[i] != null)
            {
                tfs[i].DOKill(false);
            }
        }
    }
}

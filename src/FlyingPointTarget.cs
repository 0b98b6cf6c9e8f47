/*
 * Plays a collect effect on a UI target. When a "FlyingPoint" message carries this object's
 * mFlyingInfo, it spawns one point per start position and tweens each to the rect's centre. Once
 * all have arrived, it pulses the target's scale up to 1.5 and back to 1.
 */
using UnityEngine;
using Common.Base;
using DG.Tweening;

public class FlyingPointTarget : MonoBehaviour
{
    public FlyingPointInfo mFlyingInfo;
    private int mHaveComeNum;

    // Use this for initialization
    void Start()
    {
        Messenger.AddListener<FlyingPointInfo>("FlyingPoint",OnFlyingPointInfoCome);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<FlyingPointInfo>("FlyingPoint", OnFlyingPointInfoCome);
    }
    void OnFlyingPointInfoCome(FlyingPointInfo pInfo)
    {
        if(pInfo == mFlyingInfo)
        {
            GameObject pres = ResourceLoader.LoadResource<GameObject>("Prefab/UIFight/FlyingPoint");
            Vector3[] aInfo = GetStartInfoByInfo(mFlyingInfo);
            // Reset for each burst, so OnFlyingOver counts only this batch's arrivals.
            mHaveComeNum = 0;
            for (int i = 0; i < aInfo.Length; i++)
            {
                GameObject p = (GameObject)GameObject.Instantiate(pres);

                p.transform.SetParent(transform);
                p.transform.localPosition = aInfo[i];

                Vector2 vNew = GetComponent<RectTransform>().pivot;
                Vector2 dVec = Vector2.zero;
                // Turns the pivot offset into a local position at the rect's centre. For example,
                // pivot (0,0) on a 200x100 rect gives (100,50).
                Vector2 dVec1 = vNew - new Vector2(0.5f, 0.5f);
                dVec.x = -dVec1.x * GetComponent<RectTransform>().rect.width;
                dVec.y = -dVec1.y * GetComponent<RectTransform>().rect.height;
                p.transform.DOLocalMove(dVec, 1f).OnComplete(OnFlyingOver);
                // Destroyed at 1.2 s, after the 1 s tween has finished.
                Destroy(p.gameObject, 1.2f);
            } 

        }
    }
    void OnFlyingOver()
    {
        mHaveComeNum++;
        // The pulse starts when the count reaches the array length, which is always 3.
        if(mHaveComeNum == GetStartInfoByInfo(mFlyingInfo).Length)
        {
            transform.DOScale(new Vector3(1.5f,1.5f,1f),0.4f).OnComplete(OnExpendOver);
        }
    }
    void OnExpendOver()
    {
       transform.DOScale(new Vector3(1f, 1f, 1f), 0.4f);
    }

    Vector3[] GetStartInfoByInfo(FlyingPointInfo pInfo)
    {
        // The array always has three entries; for any value other than NightKingInvade all three
        // stay at Vector3.zero.
        Vector3[] szInfo = new Vector3[3];
        if (pInfo == FlyingPointInfo.NightKingInvade)
        {
            szInfo[0] = new Vector3(-744f, -327, 0);
            szInfo[1] = new Vector3(-700f, -327, 0);
            szInfo[2] = new Vector3(-780, -327, 0);
        }
      
        return szInfo;
    }
}

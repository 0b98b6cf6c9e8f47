/*
 * Displays one summon result with its name colored by quality. With a callback the card flips in
 * from 140° before its icon appears, and the callback runs 0.2 s after the flip. Without one the
 * icon shows at once. PubShowGetHeroViewItemVo carries the result data.
 */
using UnityEngine;
using Common.Tools;
using DG.Tweening;
using UnityEngine.UI;
using NetProto;

public class PubShowGetHeroViewItem : MonoBehaviour
{
    public AtlasImage imgIcon;
    public Text txtName;
    public Transform goItemPos;

    private PubShowGetHeroViewItemVo mData;
    private Callback mCallBack;
    private Atlas mCommonAtlas;
    private RectTransform mTf;
    private GameObject mGo;
    public void Init(PubShowGetHeroViewItemVo vo, Callback callback)
    {
        mData = vo;
        mCallBack = callback;
        // The common atlas is loaded once and shown during the flip until the result's own atlas
        // replaces it.
        if (mCommonAtlas == null)
        {
            mCommonAtlas = Util.LoadResource<Atlas>("Atlas/_CommonIcon");
        }
        txtName.text = UIHellper.GetColorStringByGrade((QualityEnum)vo.Quality, vo.Name);
        if (mCallBack != null)
        {
            imgIcon.atlas = mCommonAtlas;
            goItemPos.localRotation = Quaternion.Euler(0, 140, 0);
            // Rotates back to 0 over 0.2 s with InCirc easing; OnRotateComplete then swaps in the
            // real icon.
            goItemPos.DOLocalRotate(Vector3.zero, 0.2f, RotateMode.Fast).SetEase(Ease.InCirc).OnComplete(OnRotateComplete);
        }
        else
        {
            goItemPos.localRotation = Quaternion.Euler(0, 0, 0);
            OnRotateComplete();
        }
    }
    void atadat()
    {
        if (mCallBack != null)
            mCallBack();
    }
    void OnRotateComplete()
    {
        if (mCallBack != null)
            Invoke("OnDelayCallBack", 0.2f);
        imgIcon.atlas = mData.MyAtlas;
        imgIcon.spriteName = mData.IconUrl;
    }

    void OnDelayCallBack()
    {
        mCallBack();
    }

    #region property

    /// <summary>
    /// Hides Component.transform with a cached RectTransform, which callers use for
    /// anchoredPosition and rect size.
    /// </summary>
    public RectTransform transform
    {
        get
        {
            if (mTf == null)
            {
                mTf = GetComponent<RectTransform>();
            }
            return mTf;
        }
    }

    public GameObject curGameObject
    {
        get
        {
            if (mGo == null)
            {
                mGo = this.gameObject;
            }
            return mGo;
        }
    }
    #endregion

    /// <summary>
    /// Clears cached references and stops the flip tween; the next access to transform or
    /// curGameObject fetches them again.
    /// </summary>
    public void OnDispose()
    {
        mGo = null;
        mTf = null;
        goItemPos.DOKill(false);
        mCallBack = null;
        mData = null;
    }
}

public class PubShowGetHeroViewItemVo
{
    public msg_Heros HeroData;
    public msg_item ItemData;
    public int Quality;
    public string IconUrl;
    public Atlas MyAtlas;
    public string Name;
}

/*
 * Shows the results of a summon. A lone hero result goes to GeneralGetObjsCanvas and this view
 * stays hidden. Otherwise the view activates and lays out pooled result items in a five-column
 * grid, revealing multiple results one at a time through a callback chain. A flashing prompt runs
 * meanwhile, and a background click closes the view only after the last reveal, returning items to
 * the pool. OnDispose tears down the pool and the item template.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using NetProto;
using UnityEngine.EventSystems;
using Common.Base;
using Common.Tools;

public class PubShowGetHeroView : MonoBehaviour
{
    public GameObject imgBG;
    public Transform tfGrid;
    public Text TextClickPmt;
    public GridLayoutGroup girdLayoutGroup;
    public GameObject goShare;

    /// <summary>
    /// Items currently shown; OnRemove returns each to the pool and empties the list.
    /// </summary>
    private List<PubShowGetHeroViewItem> mList;
    private ObjectPool<PubShowGetHeroViewItem> mPool;
    /// <summary>
    /// Template instance cloned by OnCreate; created together with the pool and destroyed in
    /// OnDispose.
    /// </summary>
    private PubShowGetHeroViewItem mPubShowGetHeroViewItem;

    private List<PubShowGetHeroViewItemVo> mListData;
    /// <summary>
    /// Index of the next result to reveal in the chained sequence.
    /// </summary>
    private int mIndex;
    private int mDataLength;
    private int mYY; //九宫格行 
    private int mXX; //九宫格列
    private Callback mCallBack;

    /// <summary>
    /// Close gate: set once all results have been revealed, at once for a single non-hero result,
    /// or when the hero canvas finishes a lone hero.
    /// </summary>
    private bool mCanCloseHeroInfo;

    void Start()
    {
        EventTriggerManager.SetClickHandler(imgBG, OnCloseShowGetHeroList);
        EventTriggerManager.SetClickHandler(goShare, OnShareHandler);
    }
    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(imgBG, null);
        EventTriggerManager.SetClickHandler(goShare, null);
    }

    private void OnShareHandler(GameObject go, PointerEventData eventData)
    {
        // Platform type "100" shares through FaceBookSDK, any other through the SDK factory
        // interface, both with id 100001.
        if(PlayerManager.GetInstance().CurPlatfromType == "100")
        {
            FaceBookSDK.ShareImg(100001);
        }
        else
        {
            SDKFactory.GetInterface.Share(100001);
        }
    }
    void OnCloseShowGetHeroList(GameObject go, PointerEventData eventData)
    {
        // Background clicks before the last reveal are ignored.
        if (mCanCloseHeroInfo)
        {
            OnRemove();
            gameObject.SetActive(false);
        }
    }
    public void Init(List<PubShowGetHeroViewItemVo> list, Callback callback)
    {
        mDataLength = list.Count;
        mCallBack = callback;
        mCanCloseHeroInfo = false;

        //1个逻辑
        if (mDataLength == 1 && list[0].HeroData != null)
        {
            GetObj getObj = new GetObj();
            getObj.dataID = (int)list[0].HeroData.dataid;
            getObj.type = GetObjType.Hero;
            GeneralGetObjsCanvas.GetInstance().ShowHeroOrCap(getObj, ShowOneHeroCallback);
        }
        else
        {
            gameObject.SetActive(true);
            if (mDataLength == 1)
            {
                mCanCloseHeroInfo = true;
            }
            // Pool, template and item list are created together on first use and reused by later
            // Inits.
            if (mPool == null)
            {
                mPool = new ObjectPool<PubShowGetHeroViewItem>(OnCreate, OnClean);
                mPubShowGetHeroViewItem = Instantiate(Util.LoadResource<GameObject>("Prefab/Control/ShowGetHeroViewItem")).GetComponent<PubShowGetHeroViewItem>();
                mList = new List<PubShowGetHeroViewItem>();
            }

            mIndex = 0;
            mListData = list;
            //10个逻辑
            if (mDataLength > 1)
            {
                // mYY starts at -1 so the first item, index 0, advances it to row 0.
                mYY = -1;
                mXX = 0;
                girdLayoutGroup.padding.top = 76;
                ShowTenHandler();
            }
            //其他逻辑
            else
            {
                // A single non-hero result gets a larger top padding and a fixed position.
                girdLayoutGroup.padding.top = 159;
                for (int i = 0; i < mDataLength; i++)
                {
                    PubShowGetHeroViewItem item = ShowItem(mListData[i]);
                    item.transform.anchoredPosition = new Vector2(354.5f, -106);
                }
            }
            TextClickPmt.DOKill();
            // Any earlier prompt tween is killed, then the prompt fades out over 0.9 s and
            // DoFlicker keeps it flashing.
            TextClickPmt.DOFade(0, 0.9f).OnComplete(DoFlicker);
        }
    }

    private void DoFlicker()
    {
        // Fades to 0 if visible, else to 1, and chains itself on completion, so the prompt flashes
        // until DOKill.
        TextClickPmt.DOFade(TextClickPmt.color.a != 0 ? 0 : 1, 0.9f).OnComplete(DoFlicker).SetEase(Ease.InCubic);
    }
    private void ShowOneHeroCallback()
    {
        mCanCloseHeroInfo = true;
    }

    private void OnCloseHeroGetHeroInfoPanel(GameObject go, PointerEventData eventData)
    {
        if (mCanCloseHeroInfo && mCallBack != null)
        {
            mCallBack();
        }
    }

    private void ShowTenHandler()
    {
        // Exceptions from a step are caught and discarded, so none reaches the tween or canvas
        // callback that invoked this step.
        try
        {
            // Each call reveals one result and returns; the next call comes from that reveal's
            // completion callback, so results appear one after another rather than in one loop.
            if (mIndex < mDataLength)
            {
                PubShowGetHeroViewItem item;
                //播放英雄特效
                if (mListData[mIndex].HeroData != null)
                {
                    // Hero results are shown flat and the hero canvas calls ShowTenHandler back
                    // when done; other results pass ShowTenHandler to the item, which calls it
                    // after its flip.
                    item = ShowItem(mListData[mIndex]);
                    GetObj getObj = new GetObj();
                    getObj.dataID = (int)mListData[mIndex].HeroData.dataid;
                    getObj.type = GetObjType.Hero;
                    GeneralGetObjsCanvas.GetInstance().ShowHeroOrCap(getObj, ShowTenHandler);
                }
                else
                {
                    item = ShowItem(mListData[mIndex], ShowTenHandler);
                }
                // Five per row: a new row starts at each index divisible by 5. Example: index 7
                // gives row 1, column 2, placed at (2·width+2, −height+2).
                mYY = mIndex % 5 == 0 ? mYY + 1 : mYY;
                mXX = mIndex % 5;
                item.transform.anchoredPosition = new Vector2(mXX * item.transform.rect.width + 2, -mYY * item.transform.rect.height + 2);
                mIndex += 1;
            }
            else
            {
                // After the last result the index is reset and closing is allowed.
                mIndex = 0;
                mCanCloseHeroInfo = true;
            }
        }
        catch
        {
        }
    }

    private PubShowGetHeroViewItem ShowItem(PubShowGetHeroViewItemVo vo, Callback callBack = null)
    {
        // Reuses a pooled item or creates one through OnCreate, reparents it to the grid and
        // records it in mList for OnRemove.
        PubShowGetHeroViewItem item = mPool.GetObject();
        item.transform.SetParent(tfGrid);
        item.curGameObject.SetActive(true);
        item.Init(vo, callBack);
        mList.Add(item);
        return item;
    }

    private PubShowGetHeroViewItem OnCreate()
    {
        // Clones the template and resets its local position and scale under the grid.
        PubShowGetHeroViewItem item = GameObject.Instantiate(mPubShowGetHeroViewItem) as PubShowGetHeroViewItem;
        item.transform.SetParent(tfGrid);
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;

        return item;
    }

    private void OnClean(PubShowGetHeroViewItem item)
    {
        // Used when the pool discards an item: disposes it, then destroys its GameObject.
        item.OnDispose();
        GameObject.Destroy(item.gameObject);
        item = null;
    }
    /// <summary>
    /// Hides the shown items, moves them out of the grid and returns them to the pool. It clears the result list passed to
    /// Init, which is the caller's list, and then drops this view's reference to it.
    /// </summary>
    public void OnRemove()
    {
        if (mList == null)
            return;
        int m = mList.Count;
        for (int i = 0; i < m; i++)
        {
            if (mList[i] != null && mList[i].curGameObject != null)
            {
                mList[i].curGameObject.SetActive(false);
                // Moved back under this view, out of the grid, before pooling.
                mList[i].transform.parent = this.transform;
                mPool.DisposeObject(mList[i]);
            }
        }
        mList.Clear();
        if (mListData != null)
        {
            mListData.Clear();
            mListData = null;
        }
        mCallBack = null;
    }
    public void OnDispose()
    {
        if (mPool != null)
        {
            mPool.Clear();
            // Dropped so the next Init builds a new pool and template.
            mPool = null;
        }
        if (mPubShowGetHeroViewItem != null)
        {
            Destroy(mPubShowGetHeroViewItem.gameObject);
            mPubShowGetHeroViewItem = null;
        }
        mCallBack = null;
    }
}

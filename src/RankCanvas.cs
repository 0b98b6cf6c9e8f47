/*
 * Shows the single-player leaderboard ten pages at a time, fetching each page from the server on
 * first view and caching it by page index so paging back redraws without a request. Rows are
 * clones of a template item loaded on each open, and DoRemoveItem and Clear destroy the current
 * rows before any redraw. Tapping a row asks to view that player; on success the current scroll
 * value and page are stored in MapDataManager, the panel closes and the inspection scene loads.
 * Reopening the panel with dialog data uses those stored values to return to the same page and
 * scroll position. The family tab shows only a placeholder.
 */
using Common.Base;
using Common.Tools;
using NetProto;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RankCanvas : UIPanel
{
    public EventTriggerListener btnClose;
    public Button[] togs;
    public Text mPageNum;
    public Transform tfGrid;
    public GameObject goMyRankList;
    public Text txtMyRank;
    public GameObject goUnopened;
    public ScrollRect scrollRect;
    public GameObject ListBg;
    public GameObject goRight;
    public GameObject goLeft;
    public GameObject goChangeTab;

    #region 用于缓存
    /// <summary>
    /// Template instance that is never parented to the grid; ShowList clones it for each row, and
    /// it is replaced on every open.
    /// </summary>
    private RankCanvasItem mRankCanvasItem;
    /// <summary>
    /// Rows currently shown on the grid, emptied by DoRemoveItem.
    /// </summary>
    private List<RankCanvasItem> mPoolList;
    #endregion

    private TabType mCurTabType;
    /// <summary>
    /// Zero-based page index shared by both tabs, kept in the range 0 to 9 and shown as 1 to 10.
    /// </summary>
    private uint mCurSingleIndex;
    private bool mIsHandler;
    /// <summary>
    /// Maps a page index to the rows built from that page's server reply; it is recreated on every
    /// open, so cached pages never outlive one opening.
    /// </summary>
    private Dictionary<uint, List<RankCanvasItemVo>> mSingleCacheDic;
    private Dictionary<uint, List<RankCanvasItemVo>> mFamilyCacheDic;
    /// <summary>
    /// True while returning from a player inspection; it selects the stored page on open and
    /// applies the stored scroll value once the first reply arrives.
    /// </summary>
    private bool mIsAotuMove;

    public enum TabType
    {
        SINGLE = 0, FAMLIY = 1
    }

    protected override void InitData(DialogData data)
    {
        // Any non-null dialog data counts as a return trip, whatever its content.
        if (data == null)
        {
            mIsAotuMove = false;
        }
        else
        {
            mIsAotuMove = true;
        }
    }

    protected override void OnOpenPanel()
    {
        GameObject prefab = Util.LoadResource<GameObject>("Prefab/Control/RankCanvasItem");
        GameObject go = (GameObject)GameObject.Instantiate(prefab);
        // The template from an earlier open is destroyed before the new one is kept.
        if (mRankCanvasItem != null)
        {
            GameObject.Destroy(mRankCanvasItem.gameObject);
            mRankCanvasItem = null;
        }
        mRankCanvasItem = go.GetComponent<RankCanvasItem>();
        go = null;

        // mPoolList is null on the first open and after OnClosePanel, so it is created here;
        // otherwise leftover rows are removed.
        if (mPoolList != null)
        {
            DoRemoveItem();
        }
        else
        {
            mPoolList = new List<RankCanvasItem>();
        }

        mCurTabType = TabType.SINGLE;
        mCurSingleIndex = 0;
        if (mIsAotuMove)
        {
            // Element 1 was stored as a boxed uint by OnRankCheckPlayerResponse, so this unboxing
            // cast must stay uint.
            object[] parames = MonoSingleton<MapDataManager>.GetInstance().OpenTheRankPanelDataList;
            mCurSingleIndex = (uint)parames[1];
        }
        mIsHandler = true;
        mSingleCacheDic = new Dictionary<uint, List<RankCanvasItemVo>>();
        mFamilyCacheDic = new Dictionary<uint, List<RankCanvasItemVo>>();
        RequestRankList(mCurSingleIndex);
    }

    /// <summary> 请求排行榜面板 </summary>
    /// <param name="page"> 要请求的页索引 从0开始 </param>
    private void RequestRankList(uint page)
    {
        // Only the single tab sends a request; for the family tab the own-rank line is hidden and
        // nothing is fetched.
        if (mCurTabType == TabType.SINGLE)
        {
            Singleton<LockCanvasManager>.GetInstance().LockScreen(true);   //防止点击回包 就不控制了
            msg_c2g_ranking_single data = new msg_c2g_ranking_single();
            data.guid = Singleton<PlayerManager>.GetInstance().guid;
            data.page = page;
            NetController.Send<msg_c2g_ranking_single>((int)eProtocol.MSG_ID_RANKING_SINGLE_C2G, data, true);
        }
        else
        {
            if (goMyRankList.activeSelf)
            {
                goMyRankList.SetActive(false);
            }
        }
    }

    protected override void AddEventHandlers()
    {
        NetMsgQueue.AddHandler((int)eProtocol.MSG_ID_RANKING_SINGLE_G2C, OnRankSingleListResponse);
        NetMsgQueue.AddHandler((int)eProtocol.MSG_ID_CHECK_OTHER_BY_GUID_G2C, OnRankCheckPlayerResponse);
        EventTriggerManager.SetClickHandler(btnClose.gameObject, ClosePanel);
        // The scrollbar listener records the user's scroll value for the return trip.
        scrollRect.verticalScrollbar.onValueChanged.AddListener(OnScrollRectChange);
        EventTriggerManager.SetClickHandler(togs[0].gameObject, OnTabChangeSingle);
        EventTriggerManager.SetClickHandler(togs[1].gameObject, OnTabChangeFamily);
        EventTriggerManager.SetClickHandler(goRight, OnShowNextPag);
        EventTriggerManager.SetClickHandler(goLeft, OnShowPrePag);
    }

    protected override void RemoveEventHandlers()
    {
        NetMsgQueue.RemoveHandler((int)eProtocol.MSG_ID_RANKING_SINGLE_G2C, OnRankSingleListResponse);
        NetMsgQueue.RemoveHandler((int)eProtocol.MSG_ID_CHECK_OTHER_BY_GUID_G2C, OnRankCheckPlayerResponse);
        EventTriggerManager.SetClickHandler(btnClose.gameObject, null);
        EventTriggerManager.SetClickHandler(togs[0].gameObject, null);
        EventTriggerManager.SetClickHandler(togs[1].gameObject, null);
        scrollRect.verticalScrollbar.onValueChanged.RemoveListener(OnScrollRectChange);
        EventTriggerManager.SetClickHandler(goRight, null);
        EventTriggerManager.SetClickHandler(goLeft, null);
    }

    /// <summary> 上一页 </summary>
    void OnShowPrePag(GameObject obj, PointerEventData eventData)
    {
        // Page 0 is the first page, so going back stops there; the index is a uint and would wrap
        // on decrement.
        if (mCurSingleIndex == 0)
        {
            return;
        }
        // The index moves before the lookup, so the page label and the cache key set by the reply
        // both use the new page.
        mCurSingleIndex -= 1;
        List<RankCanvasItemVo> list;
        if (mCurTabType == TabType.SINGLE)
        {
            if (mSingleCacheDic.TryGetValue(mCurSingleIndex, out list))
            {
                DoRemoveItem();
                ShowList(list);
            }
            else
            {
                mIsHandler = true;
                RequestRankList(mCurSingleIndex);
            }
        }
        else
        {
            if (mFamilyCacheDic.TryGetValue(mCurSingleIndex, out list))
            {
                DoRemoveItem();
                ShowList(list);
            }
            else
            {
                mIsHandler = true;
                RequestRankList(mCurSingleIndex);
            }
        }
    }

    /// <summary> 下一页 </summary>
    void OnShowNextPag(GameObject obj, PointerEventData eventData)
    {
        // Page 9 is the tenth and last page, matching the 10 in the page label.
        if (mCurSingleIndex >= 9)
        {
            return;
        }
        mCurSingleIndex += 1;
        List<RankCanvasItemVo> list;
        if (mCurTabType == TabType.SINGLE)
        {
            if (mSingleCacheDic.TryGetValue(mCurSingleIndex, out list))
            {
                DoRemoveItem();
                ShowList(list);
            }
            else
            {
                mIsHandler = true;
                RequestRankList(mCurSingleIndex);
            }
        }
        else
        {
            if (mFamilyCacheDic.TryGetValue(mCurSingleIndex, out list))
            {
                DoRemoveItem();
                ShowList(list);
            }
            else
            {
                mIsHandler = true;
                RequestRankList(mCurSingleIndex);
            }
        }
    }

    private float mJiLuWeiZhi;
    void OnScrollRectChange(float v)
    {
        // While auto-moving, scroll changes are not recorded, so the stored position is not
        // overwritten before it is restored.
        if (!mIsAotuMove)
        {
            mJiLuWeiZhi = v;
        }
    }


    void OnTabChangeSingle(GameObject go, PointerEventData eventData)
    {
        // The grid is shown even when this tab is already active, undoing the hide done by the
        // family tab.
        tfGrid.gameObject.SetActive(true);
        if (mCurTabType == TabType.SINGLE)
        {
            return;
        }
        mCurTabType = TabType.SINGLE;
        goMyRankList.SetActive(true);
        goChangeTab.SetActive(true);
        // Switching tabs resets to the first page, and the cached copy is reused if this opening
        // already fetched it.
        mCurSingleIndex = 0;
        List<RankCanvasItemVo> list;
        if (mSingleCacheDic.TryGetValue(mCurSingleIndex, out list))
        {
            DoRemoveItem();
            ShowList(list);
        }
        else
        {
            RequestRankList(mCurSingleIndex);
        }
        goUnopened.SetActive(false);
    }



    void OnTabChangeFamily(GameObject go, PointerEventData eventData)
    {
        // Hiding the grid and removing the rows leaves only the placeholder for the family tab.
        tfGrid.gameObject.SetActive(false);
        if (mCurTabType == TabType.FAMLIY)
        {
            return;
        }
        mCurTabType = TabType.FAMLIY;
        DoRemoveItem();
        goUnopened.SetActive(true);
        goMyRankList.SetActive(false);
        goChangeTab.SetActive(false);
    }

    /// <summary> 收到单排榜面板 </summary>
    void OnRankSingleListResponse(object sender, System.EventArgs pk)
    {
        // Unlocks the screen locked in RequestRankList before anything else, so a failed reply
        // does not leave input blocked.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        NetPackage pkg = ((EventArgsNetPackage)pk).package;
        msg_g2c_ranking_single info = pkg.GetProtoData<msg_g2c_ranking_single>();
        if (info.result == 0)
        {
            DisposalData(info.rank_array);
            if (!goMyRankList.activeSelf)
            {
                goMyRankList.SetActive(true);
            }
            // The own position is appended to the localized label, e.g. the label text followed by
            // 15.
            txtMyRank.text = Lang.GetUIString(10921) + info.self_pos;
        }
        mIsHandler = false;
        // Invoke looks the method up by name, so renaming SetScroolRect breaks this without a
        // compile error; the scroll value is applied 0.1 s later, after the rows built above
        // exist.
        Invoke("SetScroolRect", 0.1f);
    }

    private void SetScroolRect()
    {
        if (mIsAotuMove)
        {
            // The flag is cleared first, so the assignment below fires OnScrollRectChange and is
            // recorded as the new scroll value; the stored data is then cleared so it is applied
            // only once.
            mIsAotuMove = false;
            object[] parms = MonoSingleton<MapDataManager>.GetInstance().OpenTheRankPanelDataList;
            scrollRect.verticalScrollbar.value = (float)parms[0];
            MonoSingleton<MapDataManager>.GetInstance().OpenTheRankPanelDataList = null;
        }
    }

    /// <summary> 数据处理 </summary>
    void DisposalData(List<msg_Ranking> list)
    {
        // Existing rows are removed even when the reply holds no entries, which leaves an empty
        // grid and the page label unchanged.
        DoRemoveItem();
        int length = list.Count;
        if (length == 0)
        {
            return;
        }
        List<RankCanvasItemVo> newList = new List<RankCanvasItemVo>();
        for (int i = 0; i < length; i++)
        {
            RankCanvasItemVo vo = new RankCanvasItemVo();
            vo.CallBack = OnClickItemHandler;
            vo.Data = list[i];
            newList.Add(vo);
        }

        // Only single-tab pages are cached, keyed by the page index that is current when the reply
        // arrives.
        if (mCurTabType == TabType.SINGLE)
        {
            mSingleCacheDic[mCurSingleIndex] = newList;
        }


        ShowList(newList);
    }

    /// <summary>
    /// 显示複数
    /// </summary>
    void ShowList(List<RankCanvasItemVo> list)
    {
        RankCanvasItem tmpItem;
        int length = list.Count;
        for (int i = 0; i < length; i++)
        {
            tmpItem = GameObject.Instantiate(mRankCanvasItem);
            tmpItem.transform.SetParent(tfGrid);
            tmpItem.transform.localPosition = Vector3.one;
            tmpItem.transform.localScale = Vector3.one;
            tmpItem.Init(list[i]);
            tmpItem.transform.SetAsLastSibling();
            mPoolList.Add(tmpItem);
        }
        // The page label is one-based out of a fixed 10, e.g. index 3 shows 4/10.
        mPageNum.text = string.Format("{0}/10", mCurSingleIndex + 1);
    }

    void OnClickItemHandler(RankCanvasItemVo vo)
    {
        Singleton<MessageBoxManager>.GetInstance().ShowMessageBox(Lang.GetUIString(210902), delegate (bool isOk)
        {
            if (isOk)
            {
                Singleton<LockCanvasManager>.GetInstance().LockScreen(true);   //防止点击回包 就不控制了
                msg_c2g_check_other_by_guid data = new msg_c2g_check_other_by_guid();
                data.guid = Singleton<PlayerManager>.GetInstance().guid;
                // Requests the row's player by guid; the reply is handled by
                // OnRankCheckPlayerResponse.
                data.check_guid = vo.Data.guid;
                NetController.Send<msg_c2g_check_other_by_guid>((int)eProtocol.MSG_ID_CHECK_OTHER_BY_GUID_C2G, data, true);
            }
        }, Lang.GetUIString(210903), Lang.GetUIString(210904), true);
    }
    
    /// <summary> 清空对象 </summary>
    void DoRemoveItem()
    {
        // Nothing is removed when the pool is empty; otherwise Clear then destroys every child of
        // the grid, including any not tracked in the pool.
        if (mPoolList.Count > 0)
        {
            RankCanvasItem tmpItem;
            int length = mPoolList.Count;
            for (int i = 0; i < length; i++)
            {
                tmpItem = mPoolList[i];
                tmpItem.OnDispose();
                // tmpItem.gameObject is RankCanvasItem's own property, which returns its mGo
                // field, so this checks and destroys that object.
                if (tmpItem.gameObject.activeInHierarchy)
                {
                    GameObject.Destroy(tmpItem.gameObject);
                }
            }
            mPoolList.Clear();
            Clear();
        }
    }

    private void OnRankCheckPlayerResponse(object sender, System.EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        NetPackage pkg = ((EventArgsNetPackage)pk).package;
        msg_g2c_check_other_by_guid info = pkg.GetProtoData<msg_g2c_check_other_by_guid>();
        if (info.result == 0)
        {
            // The enter mode set here is what RankLookPlayerInfo checks in the loaded scene to
            // show the inspected player's panel.
            MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(0, 0, EnterMapModle.DETECT_FROM_RANK, 0);
            MonoSingleton<MapDataManager>.GetInstance().SetRankingCheckPlayerBaseInfo(Util.DeepCopy(info.check_player));
            MonoSingleton<MapDataManager>.GetInstance().SetTargetPlayerBuildingInfoForRanking(info.check_player_build);
            // Element 0 is the float scroll value and element 1 the uint page, and OnOpenPanel and
            // SetScroolRect unbox them with those exact types.
            MonoSingleton<MapDataManager>.GetInstance().OpenTheRankPanelDataList = new object[] { mJiLuWeiZhi, mCurSingleIndex };
            Singleton<ServerTimer>.GetInstance().UpdateTime(info.server_timestamps);
            ClosePanel(null, null);
            Singleton<SceneManager>.GetInstance().LoadScene(MonoSingleton<MapDataManager>.GetInstance().GetEnterSceneName());
            return;
        }
        else
        {
            // On failure only the server time is updated, and the panel stays open.
            Singleton<ServerTimer>.GetInstance().UpdateTime(info.server_timestamps);
            Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        }
    }

    protected override void OnClosePanel()
    {
        if (mPoolList != null)
        {
            DoRemoveItem();
            mPoolList = null;
        }
        // Only the template reference is dropped here; OnOpenPanel loads a fresh one next time.
        mRankCanvasItem = null;
        if (mSingleCacheDic != null)
        {
            mSingleCacheDic.Clear();
            mSingleCacheDic = null;
        }
    }

    #region 清理子对象  临时保底措施
    void Clear()
    {
        for (int i = tfGrid.childCount - 1; i >= 0; i--)
        {
            Destroy(tfGrid.GetChild(i).gameObject);
        }
    }
    #endregion

}

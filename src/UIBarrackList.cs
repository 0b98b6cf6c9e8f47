/*
 * Runs the barracks hero setup panel for the building currently selected in the editor. InitData
 * reads the barracks level, energy rate and slot count from the buildings table and loads the
 * barracks' current defenders into a cache. OnOpenPanel then fills the lower list with heroes not
 * on defence and fills the slot row from the cache. Adding, removing and reordering all end in
 * OnButtonSettingSureClick, which locks the screen and sends the hero IDs in slot order.
 * OnSureResponse handles the reply: it unlocks the screen and, on success, writes the defence data
 * back to the hero manager and rebuilds both lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common.Utils;
using Common.Base;
using NetProto;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// Payload of the hero-click broadcast sent by a slot.
/// </summary>
public class HeroClickArgs : EventArgs
{
    public int HeroID;
}

public class UIBarracksList : UIPanel
{
    public Button CloseBtn;

    /// <summary>
    ///  预设点-ListContainer上面有示例
    /// </summary>
    public GameObject ListContainer;

    public Text TextTitlePromt;
    public Text TextProduceEnergyValue;

    public CanvasScaler SceneCanvasScaler;
    public Canvas CurCanvas;
    int curBarrackLevel;
    int defencePos;
    int barracksUID;
    /// <summary>
    /// IDs of the heroes this barracks held when the panel was opened.
    /// </summary>
    List<int> thisBarrackHaveHeros;
    [HideInInspector]
    public int curSlotHeroNumber;
    public BarracksSettingShowHero[] barracksSettingShowHeros;

    /// <summary>
    /// Heroes currently in the barracks. The order of this list becomes each hero's GoOutOrder
    /// after a successful reply.
    /// </summary>
    List<ArmyHeroData> mCacheBarracksHeroList;
    /// <summary>
    /// Home positions of the slots, captured once from the first panel opened and shared by every
    /// later instance. Slots snap back to these after being dragged.
    /// </summary>
    public static Vector2[] BarracksSettingShowHerosPos;
    int mBarracksSettingShowHerosLength;
    void Start()
    {
        CalculateExpandFactor();
        BindEvent();
        barracksSettingShowHeros = GetComponentsInChildren<BarracksSettingShowHero>();
        // The reply to the request sent as 10109 arrives as message 20109.
        NetMsgQueue.AddHandler(20109, OnSureResponse);
    }

    /// <summary>
    /// 计算出膨胀系数
    /// </summary>
    void CalculateExpandFactor()
    {
        if (null == SceneCanvasScaler)
        {
            return;
        }
        float designWidth, designHeigth, wScaler, hScaler;
        designWidth = SceneCanvasScaler.referenceResolution.x;
        designHeigth = SceneCanvasScaler.referenceResolution.y;
        wScaler = designWidth / Screen.width;
        hScaler = designHeigth / Screen.height;
        // Takes the larger of the two reference-to-screen ratios. For example, a 1280x720
        // reference on a 2560x1080 screen gives 0.5 and about 0.67, so the result is 0.67.
        ExpandFactor = wScaler >= hScaler ? wScaler : hScaler;
    }

    void BindEvent()
    {
        EventTriggerManager.SetClickHandler(CloseBtn.gameObject, ClosePanel);
    }

    /// <summary>
    /// Drops the cache and tells listeners the panel closed.
    /// </summary>
    protected override void OnClosePanel()
    {
        if (null != mCacheBarracksHeroList)
        {
            mCacheBarracksHeroList.Clear();
        }
        mCacheBarracksHeroList = null;
        Messenger.Broadcast("NOTIFY_BARRACKS_PANEL_CLOSE");
    }

    /// <summary>
    /// Besides dropping the cache, this unregisters the close handler and the 20109 reply handler.
    /// </summary>
    public void OnDestroy()
    {
        if (null != mCacheBarracksHeroList)
        {
            mCacheBarracksHeroList.Clear();
        }
        mCacheBarracksHeroList = null;
        EventTriggerManager.SetClickHandler(CloseBtn.gameObject, null);
        NetMsgQueue.RemoveHandler(20109, OnSureResponse);
    }

    protected override void InitData(DialogData data)
    {
        int defencePos = Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetMapPosition();

        this.defencePos = defencePos;
        
        barracksUID = Common.Base.Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData().id;
        int curBarrackDataId = Common.Base.Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData().dataId;        
        // The last two digits of dataId are the level, e.g. 50107 gives 7, and the level then
        // picks table row 50100 + 7.
        curBarrackLevel = curBarrackDataId % 100;
        TextTitlePromt.text = "(Lv." + curBarrackLevel.ToString() + ")";
        TextProduceEnergyValue.text = (Common.Base.Singleton<TableDataManager>.GetInstance().buildingsTable.GetFloat(50100 + curBarrackLevel, "pointspeed") * 1000).ToString();


        curSlotHeroNumber = Common.Base.Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(50100 + curBarrackLevel, "heroslots")[0];

       var ret = Common.Base.Singleton<ArmyHeroManager>.GetInstance().GetDefenceHeroInfosByPos();
        mCacheBarracksHeroList = new List<ArmyHeroData>();
        mBarracksSettingShowHerosLength = barracksSettingShowHeros.Length;
        // A barracks with no entry in the defence map starts with no heroes.
        if (ret.ContainsKey(barracksUID))
        {

            thisBarrackHaveHeros = Common.Base.Singleton<ArmyHeroManager>.GetInstance().GetDefenceHeroInfosByPos()[barracksUID];
            var tempList = Common.Base.Singleton<ArmyHeroManager>.GetInstance().GetDefenceHeroInfosByPos()[barracksUID];

            for (int i = 0; i < tempList.Count; i++)
            {
                mCacheBarracksHeroList.Add(Common.Base.Singleton<ArmyHeroManager>.GetInstance().GetAHeroFromList(tempList[i]));
            }
        }
        else
        {
            thisBarrackHaveHeros = new List<int>();
        }


        if (null == BarracksSettingShowHerosPos)
        {
            BarracksSettingShowHerosPos = new Vector2[barracksSettingShowHeros.Length];
            for (int i = 0; i < barracksSettingShowHeros.Length; i++)
            {
                BarracksSettingShowHerosPos[i] = barracksSettingShowHeros[i].RectTf.localPosition;
            }
        }

    }

    protected override void OnOpenPanel()
    {
        RefeshList();
        SettDownLineHeros();
        // Invoked by name after 0.2 s, so renaming Delay01 breaks the call without a compile
        // error.
        Invoke("Delay01", 0.2f);
    }

    void Delay01()
    {
        Messenger.Broadcast("NOTIFY_BARRACKS_PANEL_OPEN");
    }

    /// <summary>
    /// Requires InitData to have run, because the cache is null before that and after the panel
    /// closes.
    /// </summary>
    public int GetCurCacheBarracksHeroIDsCount()
    {
        return mCacheBarracksHeroList.Count;
    }

    void SettDownLineHeros()
    {

        // Slot order follows the heroes' stored GoOutOrder.
        mCacheBarracksHeroList = Util.AutoSort(mCacheBarracksHeroList, new MemberInfoStringBool("GoOutOrder", false));

        for (int i = 0; i < barracksSettingShowHeros.Length; i++)
        {
            // Usable slots get the drag callback. Locked slots get none, so they cannot be
            // reordered.
            if (i < curSlotHeroNumber)
            {
                if (i < mCacheBarracksHeroList.Count)
                {
                    barracksSettingShowHeros[i].InitHeroData(mCacheBarracksHeroList[i], false, i, CurCanvas, ChangeItemIndex);
                }
                else
                {
                    barracksSettingShowHeros[i].InitHeroData(null, false, i, CurCanvas, ChangeItemIndex);
                }
            }
            else
            {
                barracksSettingShowHeros[i].InitHeroData(null, true, i, CurCanvas);
            }

            // Every slot snaps back to its home position and is renamed, undoing any leftover drag
            // offset.
            barracksSettingShowHeros[i].RectTf.localPosition = BarracksSettingShowHerosPos[i];
            barracksSettingShowHeros[i].gameObject.name = i.ToString();
        }
    }

    /// <summary>
    /// Callback from a dragged slot. A non-null item is the slot being dragged, marked by Index -1,
    /// and the other slots shift around its pointer position. Null means the drag ended and the new
    /// order should be committed. The return value is -1 on every path; the target travels through
    /// item.NewIndex.
    /// </summary>
    object ChangeItemIndex(BarracksSettingShowHero item)
    {
        int targetIdx = -1;
        if (null != item)
        {
            #region
            if (item.Index == -1)
            {
                // Reorders only while the dragged slot is inside this vertical band of the row.
                if (item.RectTf.anchoredPosition.y < 19.8f && item.RectTf.anchoredPosition.y > -372.6f)
                {
                    for (int i = 0; i < mBarracksSettingShowHerosLength; i++)
                    {
                        if ((-1 != barracksSettingShowHeros[i].Index) && (!barracksSettingShowHeros[i].IsLock))
                        {
                            // More than 30 units left of the first slot: the target is slot 0, and
                            // a targetIdx of -1 pushes every other slot one step right.
                            if (i == 0 && barracksSettingShowHeros[i].RectTf.anchoredPosition.x - 30 > item.RectTf.anchoredPosition.x)
                            {
                                item.NewIndex = 0;
                                if (item.Index != 0)
                                {
                                    MoveItemPos(item, -1, item.NewIndex);
                                }
                            }
                            else if (i == mBarracksSettingShowHerosLength - 1 && barracksSettingShowHeros[i].RectTf.anchoredPosition.x + 30 < item.RectTf.anchoredPosition.x)
                            {
                                // More than 30 units right of the last slot: the target is the
                                // last slot, and a targetIdx equal to the length pushes every
                                // other slot one step left.
                                item.NewIndex = mBarracksSettingShowHerosLength - 1;
                                if (item.Index != mBarracksSettingShowHerosLength - 1)
                                {
                                    MoveItemPos(item, mBarracksSettingShowHerosLength, item.NewIndex);
                                }
                            }
                            else
                            {
                                // Between slot i and i+1, with a 70-unit margin on both sides: the
                                // target is i+1, and a targetIdx of i+0.5 moves slots up to i left
                                // and the rest right.
                                if (i != mBarracksSettingShowHerosLength - 1 && barracksSettingShowHeros[i].RectTf.anchoredPosition.x + 70 < item.RectTf.anchoredPosition.x &&
                                    barracksSettingShowHeros[i + 1].RectTf.anchoredPosition.x - 70 > item.RectTf.anchoredPosition.x)
                                {
                                    item.NewIndex = i + 1;
                                    if (barracksSettingShowHeros[item.NewIndex].Index != item.Index)
                                    {
                                        MoveItemPos(item, i + 0.5f, item.NewIndex);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            #endregion
        }
        else
        {
            RestListPos();
        }

        return targetIdx;
    }

    /// <summary>
    /// Sorts the slots by CurIndex, gives them consecutive indexes at their home positions,
    /// rebuilds the cache from filled slots in that order, and sends it to the server.
    /// </summary>
    void RestListPos()
    {
        barracksSettingShowHeros = Util.AutoSort(barracksSettingShowHeros, new MemberInfoStringBool("CurIndex", false));

        for (int i = 0; i < mBarracksSettingShowHerosLength; i++)
        {
            barracksSettingShowHeros[i].Index = i;
            barracksSettingShowHeros[i].RectTf.localPosition = BarracksSettingShowHerosPos[i];
        }

        mCacheBarracksHeroList.Clear();
        for (int i = 0; i < barracksSettingShowHeros.Length; i++)
        {
            if (null != barracksSettingShowHeros[i].Data)
            {
                mCacheBarracksHeroList.Add(barracksSettingShowHeros[i].Data);
            }
        }
        OnButtonSettingSureClick();
    }

    /// <summary>
    ///移动项-一一对应
    /// </summary>
    /// <param name="hero">英雄</param>
    /// <param name="targetIdx">目标格子下标</param>
    /// <param name="curIdx">移动后的目标格子下标</param>
    void MoveItemPos(BarracksSettingShowHero hero, float targetIdx, int curIdx)
    {
        // Each unlocked slot at array position i steps one place away from targetIdx, unless that
        // step leaves the array or some slot already holds the new index. Example: four slots with
        // the second dragged (Indexes 0, -1, 2, 3) and targetIdx -1. Slot 0 moves to 1, the others
        // find 2 and 3 taken or out of range, and the dragged slot is then sorted to the front.
        for (int i = 0; i < mBarracksSettingShowHerosLength; i++)
        {
            if (!barracksSettingShowHeros[i].IsLock)
            {
                int nextIdx;
                if (targetIdx < i)
                {
                    nextIdx = (i + 1) >= mBarracksSettingShowHerosLength ? -1 : (i + 1);
                    if (nextIdx < 0)
                    {
                        continue;
                    }
                }
                else
                {
                    nextIdx = (i - 1) < 0 ? -1 : (i - 1);
                    if (nextIdx < 0)
                    {
                        continue;
                    }
                }
                bool isDuplicate = false;
                for (int j = 0; j < mBarracksSettingShowHerosLength; j++)
                {
                    if (barracksSettingShowHeros[j].Index == nextIdx)
                    {
                        isDuplicate = true;
                        break;
                    }
                }

                if (isDuplicate)
                {
                    continue;
                }
                ShortcutExtensions.DOLocalMoveX(barracksSettingShowHeros[i].RectTf, BarracksSettingShowHerosPos[nextIdx].x, 0.2f);
                barracksSettingShowHeros[i].Index = nextIdx;
            }
        }
        // Giving the hero its target index before the sort places it at that array position. It
        // goes back to -1 afterwards because the drag continues.
        hero.Index = curIdx;
        barracksSettingShowHeros = Util.AutoSort(barracksSettingShowHeros, new MemberInfoStringBool("CurIndex", false));
        hero.Index = -1;
    }

    void RefeshList()
    {
        // Stops any list load still running from an earlier call before the old items are
        // destroyed.
        StopAllCoroutines();
        foreach (var k in ListContainer.GetComponentsInChildren<BarracksHeroListItem>())
        {
            UnityEngine.Object.Destroy(k.gameObject);
        }

        var g = Common.Base.Singleton<ArmyHeroManager>.GetInstance().GetHeros();
        g = Util.AutoSort(g, new MemberInfoStringBool("grade", true), new MemberInfoStringBool("level", true), new MemberInfoStringBool("type", false));

        List<ArmyHeroData> newlist = new List<ArmyHeroData>();

        int m = g.Count;
        for (int i = 0; i < m; i++)
        {
            if (!g[i].ifInDefence)
            {
                newlist.Add(g[i]);
            }
        }


        // Pads the list to whole rows of three. For example, 7 heroes get 2 blanks and 6 heroes
        // get 3, giving 9 entries in both cases.
        m = 3 - newlist.Count % 3;
        if (m > 0)
        {
            for (int i = 0; i < m; i++)
            {
                newlist.Add(null);
            }
        }

        GameObject barracksHeroListItem = Util.LoadResource<GameObject>("Prefab/Control/BarracksHeroListItem");

        StartCoroutine(IEBarrackHeroListLoad(newlist, barracksHeroListItem));
    }

    IEnumerator IEBarrackHeroListLoad(List<ArmyHeroData> newlist, GameObject barracksHeroListItem)
    {
        foreach (var pair in newlist)
        {
            if (pair == null || pair.ifInDefence == false)
            {
                // One item per frame, spreading instantiation over several frames.
                yield return new WaitForSeconds(0);

                GameObject barracksHeroListItemClone = GameObject.Instantiate(barracksHeroListItem) as GameObject;
                var controller = barracksHeroListItemClone.GetComponent<BarracksHeroListItem>();
                if (pair != null)
                {
                    barracksHeroListItemClone.name += pair.heroID;
                }
                // Null entries become blank items.
                controller.InitHeroData(pair, this);
                barracksHeroListItemClone.transform.SetParent(this.ListContainer.transform);
                barracksHeroListItemClone.transform.localScale = Vector3.one;
                barracksHeroListItemClone.transform.localPosition = Vector3.zero;
                barracksHeroListItemClone.transform.localRotation = Quaternion.identity;
            }
        }
        yield return null;
    }

    /// <summary>
    /// 点击部署之后，加入兵营
    /// </summary>
    /// <param name="battleid"></param>
    public void AddACasheBarrackHero(int battleid)
    {
        #region
        var isIn = false;
        // A hero already in the barracks, or a full barracks, leaves everything unchanged.
        for (int i = 0; i < mCacheBarracksHeroList.Count; i++)
        {
            if (mCacheBarracksHeroList[i].id == battleid)
            {
                isIn = true;
                break;
            }
        }

        if (isIn)
        {
            return;
        }

        if (mCacheBarracksHeroList.Count >= curSlotHeroNumber)
        {
            return;
        }

        mCacheBarracksHeroList.Clear();
        //避免中间有的项目为空
        for (int i = 0; i < barracksSettingShowHeros.Length; i++)
        {
            if (null != barracksSettingShowHeros[i].Data)
            {
                mCacheBarracksHeroList.Add(barracksSettingShowHeros[i].Data);
            }
        }

        // The new hero goes after the current slot contents, so it is last in go-out order.
        mCacheBarracksHeroList.Add(Common.Base.Singleton<ArmyHeroManager>.GetInstance().GetAHeroFromList(battleid));
        // The ID is passed separately because the package is built from the slots, which do not
        // show the new hero yet.
        OnButtonSettingSureClick(battleid);
        #endregion
    }

    /// <summary>
    /// ID of the hero being taken out in the pending request; -1 means none.
    /// </summary>
    int removedBattleID = -1;

    /// <summary>
    /// 移除兵营之后，通知服务器
    /// </summary>
    /// <param name="battleID"></param>
    public void RemoveACasheBarrackHero(int battleID)
    {
        // Only the ID is recorded here. The slot keeps its hero until the reply rebuilds the row.
        removedBattleID = battleID;
        OnButtonSettingSureClick();
    }

    public void OnButtonSettingSureClick(int addId = -1)
    {
        // The screen stays locked until OnSureResponse runs.
        Common.Base.Singleton<LockCanvasManager>.GetInstance().LockScreen(true);
        msg_c2g_building_select_hero package = new msg_c2g_building_select_hero();
        package.guid = Common.Base.Singleton<PlayerManager>.GetInstance().guid;
        package.buildId = (uint)barracksUID;

        // IDs are listed in slot order, which the reply handler turns into go-out order. The hero
        // being removed is left out.
        for (int i = 0; i < barracksSettingShowHeros.Length; i++)
        {
            if ((null != barracksSettingShowHeros[i].Data) && removedBattleID != barracksSettingShowHeros[i].Data.id)
            {
                package.heroId.Add((uint)barracksSettingShowHeros[i].Data.id);
            }
        }

        if (addId > -1)
        {
            package.heroId.Add((uint)addId);
        }

        NetController.Send(10109, package, true);
    }

    /// <summary>
    /// SC_SELECT_HEROS
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="pk"></param>
    public void OnSureResponse(object sender, EventArgs pk)
    {
        Common.Base.Singleton<LockCanvasManager>.GetInstance().UnlockScreen();

        msg_g2c_building_select_hero a = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_building_select_hero>();
        // Only result 0 updates local data. On any other result the screen is unlocked and nothing
        // else changes.
        if ((int)a.result == 0)
        {
            // The cache still holds the removed hero here, because a removal does not touch the
            // cache before the request.
            for (int i = 0; i < mCacheBarracksHeroList.Count; i++)
            {
                if (mCacheBarracksHeroList[i].id == removedBattleID)
                {
                    mCacheBarracksHeroList.RemoveAt(i);
                    break;
                }
            }

            for (int i = 0; i < mCacheBarracksHeroList.Count; i++)
            {
                var itemData = Common.Base.Singleton<ArmyHeroManager>.GetInstance().GetAHeroFromList(mCacheBarracksHeroList[i].id);
                itemData.ifInDefence = true;
                itemData.defenceBarrackId = barracksUID;
                itemData.defencePos = defencePos;
                // GoOutOrder is the hero's position in the cache, which matches the order that was
                // sent.
                itemData.GoOutOrder = i;
            }

            if (-1 != removedBattleID)
            {
                Common.Base.Singleton<ArmyHeroManager>.GetInstance().GetAHeroFromList(removedBattleID).ifInDefence = false;
                // The removed hero's barracks and position are reset to these values.
                Common.Base.Singleton<ArmyHeroManager>.GetInstance().GetAHeroFromList(removedBattleID).defenceBarrackId = 100000;
                Common.Base.Singleton<ArmyHeroManager>.GetInstance().GetAHeroFromList(removedBattleID).defencePos = 0;
            }

            removedBattleID = -1;

            // Both lists are rebuilt from the updated hero data.
            RefeshList();
            SettDownLineHeros();
            Messenger.Broadcast("NOTIFY_BARRACKS_SET_HERO");
        }
    }

    public static float ExpandFactor;
    float mInterval = 338.0f;
    float mAmendmentNum = 50.0f;
}

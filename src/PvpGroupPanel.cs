/*
 * OnOpenPanel fills the texts from PvpGroupManager and rebuilds the ranking rows from a pool each
 * time the panel opens. The fight button goes through the squad screen, whose callback sends the
 * throne fight request. mRankRows carries the pooled rows from one opening to the next.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using Common.Base;
using NetProto;

/// <summary>
/// The world map's panel of the throne's PVP group: the player's power, score and honour, the group's players by
/// score (PvpGroupInfoItem rows), and the fight on the throne through the squad; its close button closes it.
/// </summary>
public class PvpGroupPanel : UIPanel
{
    public GameObject goClose;
    public GameObject mFightBtn;
    public Text mPowerText;
    public Text mMarkText;
    public Text mHonorText;
    public GameObject mRankGrid;
    public ScrollRectItemPool mRankPool;

    /// <summary>
    /// Holds the instance ids of the rows' transforms, which are the keys ReturnObjectToPool takes
    /// back.
    /// </summary>
    private List<int> mRankRows = new List<int>();

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(goClose, ClosePanel);
        EventTriggerManager.SetClickHandler(mFightBtn, OnFightBtn);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(goClose, null);
        EventTriggerManager.SetClickHandler(mFightBtn, null);
    }

    protected override void OnOpenPanel()
    {
        PvpGroupManager manager = Singleton<PvpGroupManager>.GetInstance();
        mPowerText.text = manager.GetPower().ToString();
        mMarkText.text = manager.SelfMark.ToString();
        mHonorText.text = manager.SelfHonor.ToString();
        // Rows from the last opening go back to the pool first; otherwise a reopening would leave
        // them in the grid beside the new ones.
        for (int i = 0; i < mRankRows.Count; i++)
        {
            mRankPool.ReturnObjectToPool(mRankRows[i]);
        }
        mRankRows.Clear();
        List<GroupUserData> group = manager.GetSortList();
        GameObject prefab = Util.LoadResource<GameObject>("Prefab/Control/PvpGroupInfoItem");
        for (int i = 0; i < group.Count; i++)
        {
            // Writes the 1-based position, in the order GetSortList returns, into the shared
            // GroupUserData before the row is built from it.
            group[i].rank = i + 1;
            BaseScrollRectItem row = mRankPool.GetObjectFromPool(prefab, group[i]);
            row.transform.SetParent(mRankGrid.transform, false);
            row.Active = true;
            mRankRows.Add(row.transform.GetInstanceID());
        }
    }

    private void OnFightBtn(GameObject go, PointerEventData eventData)
    {
        // SendThroneFight is passed as a callback, so the request goes out only when ShowSquad
        // calls it.
        SquadUIBridge.GetInstance().ShowSquad(SquadShowType.Group_Game, SendThroneFight, null);
    }

    private void SendThroneFight()
    {
        msg_c2g_throne_fight msg = new msg_c2g_throne_fight();
        msg.guid = PlayerManager.GetInstance().guid;
        NetController.Send<msg_c2g_throne_fight>((int)c2g_packet_id.packet_c2g_throne_fight, msg);
    }
}

/*
 * Lists the adventure stages of one chapter type and starts a fight on the one picked. Show builds
 * one item per matching table row. A click stores the row id and opens the squad screen, whose
 * callback sends the fight request with that stored id. Closing unhooks the button and destroys
 * the items.
 */
using UnityEngine;
using Common;
using System.Collections.Generic;
using Common.Utils;
using NetProto;
using Common.Base;
using UnityEngine.UI;

public class AdventureChooseView : MonoBehaviour
{
    public GameObject goClose;
    public Text txtTimes;
    public Transform tfGrid;
    List<AdventureChooseViewItem> mCacheList;
    /// <summary>
    /// Row id of the last clicked stage. OnClickItem sets it before the squad screen opens and
    /// AdventureAttack reads it, so that order must hold.
    /// </summary>
    uint mAttackId;

    public void Show(int type,int times)
    {
        gameObject.SetActive(true);
        txtTimes.text = string.Format("今日剩余次数：{0}", times);
        EventTriggerManager.SetClickHandler(goClose, OnClose);
        List<AdventureChooseViewItemVo> list = GetData(type);
        ShowList(list);
    }

    private void ShowList(List<AdventureChooseViewItemVo> list)
    {
        GameObject go = Util.LoadResource<GameObject>("Prefab/Control/AdventureChooseViewItem");
        AdventureChooseViewItem item = go.GetComponent<AdventureChooseViewItem>();
        mCacheList = new List<AdventureChooseViewItem>();
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            AdventureChooseViewItem go1 = GameObject.Instantiate<AdventureChooseViewItem>(item);
            go1.transform.SetParent(tfGrid);
            go1.transform.localPosition = Vector3.zero;
            go1.transform.localScale = Vector3.one;
            go1.Init(list[i]);
            mCacheList.Add(go1);
        }
    }

    /// <summary>
    /// Keeps, in table order, every adventure row whose chaptertype equals type; for example, type
    /// 2 keeps only chaptertype 2 rows. No match gives an empty list and no items.
    /// </summary>
    private List<AdventureChooseViewItemVo> GetData(int type)
    {
        List<AdventureChooseViewItemVo> list = new List<AdventureChooseViewItemVo>();
        TableInfo info = Singleton<TableDataManager>.GetInstance().adventureTable;
        List<int> lst = Singleton<TableDataManager>.GetInstance().adventureTable.GetIDList();
        int count = lst.Count;
        for (int i = 0; i < count; i++)
        {
            int chaptype = info.GetInt(lst[i], "chaptertype");
            if (chaptype == type)
            {
                AdventureChooseViewItemVo vo = new AdventureChooseViewItemVo();
                vo.ID = lst[i];
                vo.Chaptertype = info.GetInt(vo.ID, "chaptertype");
                vo.Hardness = info.GetInt(vo.ID, "hardness");
                vo.LimitLevel = info.GetInt(vo.ID, "level");
                vo.ChapterId = info.GetInt(vo.ID, "chapterid");
                vo.CallBack = OnClickItem;
                list.Add(vo);
            }
        }
        return list;
    }

    private void OnClickItem(AdventureChooseViewItemVo data)
    {
        mAttackId = (uint)data.ID;
        MonoSceneSingleton<SquadUIBridge>.GetInstance().ShowSquad(SquadShowType.Activity_pve, AdventureAttack);
    }

    private void AdventureAttack()
    {
        LockCanvasManager.GetInstance().LockScreen(true);
        msg_c2g_adventure_fight send = new msg_c2g_adventure_fight();
        send.charguid = PlayerManager.GetInstance().guid;
        // The stored row id is sent as pos, narrowed from uint to int.
        send.pos = (int)mAttackId;
        NetController.Send((ushort)Protocol.CMSG_ADVENTURE_CHALLENGE_MONSTERS, send, true);
    }

    private void OnClose(GameObject goc,UnityEngine.EventSystems.PointerEventData eventDat)
    {
        EventTriggerManager.SetClickHandler(goClose, null);
        gameObject.SetActive(false);
        OnDispse();
    }

    /// <summary>
    /// The null check makes a repeat call do nothing, such as OnClose followed by
    /// AdventureView.OnDipose.
    /// </summary>
    public void OnDispse()
    {     
        if (mCacheList != null)
        {
            for (int i = 0; i < mCacheList.Count; i++)
            {
                mCacheList[i].OnDispose();
                GameObject.Destroy(mCacheList[i].gameObject);
            }
            mCacheList.Clear();
            mCacheList = null;
        }
    }
}

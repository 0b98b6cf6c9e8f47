/*
 * Shows one mail in detail. Show clears old attachment views and fills in the title, sender, time
 * and body, built from the mail table by id or from the mail's own fields. It then sets the action
 * button, lists attachments through a pool and broadcasts the mail id. The single button sends a
 * claim or a delete request depending on its current label. Hide hands pooled items back and
 * removes the click handler; OnDispose drops the pool and the template.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using System;
using System.Text;
using Common.Base;
using Common.Tools;
using NetProto;

public class MailOpenView : MonoBehaviour
{
    //说明文字
    public Text txtTitel;
    public Text txtSender;
    public Text txtTime;
    public Text txtContent;
    //附件
    public Transform tfAccessory;

    public Image imgBtnGet;

    public GameObject goGet;

    public Image imgAlready;

    public Text txtBtnName;

    private MailOpenViewItem mMailOpenViewItem;
    private ObjectPool<MailOpenViewItem> mPool;

    private MailCanvasItemVo mData;

    private List<MailOpenViewItem> mCachelist;

    public GameObject GoIngos;

    private GameObject mGo;

    private void OnGetMailAccessory(GameObject go, PointerEventData data)
    {
        // The screen is locked whichever request is sent.
        LockCanvasManager.Instance.LockScreen(true);
        // The request type depends on the button label: if it equals UI string 14824 a claim is
        // sent, otherwise a delete. The label is set in Show and Refresh.
        if (txtBtnName.text.Equals(Lang.GetUIString(14824)))//领取
        {
            msg_c2g_mail_receive_attachment pro = new msg_c2g_mail_receive_attachment();
            pro.guid = PlayerManager.Instance.guid;
            pro.mailid = mData.Msg.mailid;
            NetController.Send<msg_c2g_mail_receive_attachment>((int)MessageID.MSGID_MAIL_RECEIVE_ATTACHEMENT_C2G,
                           pro, true);
        }else//删除
        {
            msg_c2g_mail_delete pro = new msg_c2g_mail_delete();
            pro.guid = PlayerManager.Instance.guid;
            pro.mailid = mData.Msg.mailid;
            NetController.Send<msg_c2g_mail_delete>((int)MessageID.MSGID_MAIL_DELETE_C2G,
                           pro, true);
        }
    }

    private string TimeFmt(Int64 unix)
    {
        var t = Util.GetDateTimeFromServerTimeStamps(unix);

        // Each field below 10 gets a leading zero, so 9:05:03 formats as 09:05:03.
        string year = t.Year >= 10 ? t.Year.ToString() : "0" + t.Year;

        string month = t.Month >= 10 ? t.Month.ToString() : "0" + t.Month;

        string day = t.Day >= 10 ? t.Day.ToString() : "0" + t.Day;

        string hour = t.Hour >= 10 ? t.Hour.ToString() : "0" + t.Hour;

        string minute = t.Minute >= 10 ? t.Minute.ToString() : "0" + t.Minute;

        string second = t.Second >= 10 ? t.Second.ToString() : "0" + t.Second;

        // The pattern is year-month-day, then two spaces, then hour:minute:second.
        return string.Format("{0}-{1}-{2}  {3}:{4}:{5}", year, month, day, hour, minute, second);
    }

    public void Show(MailCanvasItemVo data)
    {
        GoIngos.SetActive(true);
        // Clears attachment views left from the previous mail before the new list is built.
        foreach (var item in tfAccessory.transform.GetComponentsInChildren<MailOpenViewItem>())
        {
            GameObject.Destroy(item.gameObject);
        }
        EventTriggerManager.SetClickHandler(goGet, OnGetMailAccessory);
        mData = data;
        txtTime.text = string.Format(Lang.GetUIString(214803), TimeFmt((long)mData.Msg.send_tm));
        // The context is "id#param1#param2...". Without a '#' the id stays 0 and the whole context
        // is used as the text.
        string[] strArr = mData.Msg.context.Split('#');
        int id = 0;
        if (strArr.Length > 1)
        {
            // int.Parse throws if the first part is not numeric.
            id = int.Parse(strArr[0]);
        }

        string content = null;
        string sender = null;
        string title = null;
        // Ids above 100 are templates. The mail table row supplies the format string, sender and
        // title, and its parameter count says how many context parts fill the format. For example,
        // "205#x#3" with parameter 2 formats the message with {"x","3"}.
        if (id > 100)
        {
            //邮件内容数据表
            TableInfo mailTable = Singleton<TableDataManager>.GetInstance().mailTable;
            List<object> parms = new List<object>();
            var count = mailTable.GetInt(id, "parameter");
            for (int i = 0; i < count; i++)
            {
                // Reads strArr[i + 1], so a context with fewer parts than the parameter count
                // throws an index error.
                parms.Add(strArr[i + 1]);
            }
            content = string.Format(mailTable.GetString(id, "message"), parms.ToArray());
            sender = mailTable.GetString(id, "name");
            title = mailTable.GetString(id, "title");
        }
        else
        {
            // For ids up to 100 only the second part is shown, e.g. "5#hello#x" displays hello; a
            // context without '#' shows in full.
            content = strArr.Length > 1 ? strArr[1] : strArr[0];
            sender = data.Msg.sender;
            title = data.Msg.title;
        }

        txtTitel.text = title;
        txtSender.text = string.Format(Lang.GetUIString(214802), sender);
        txtContent.text = content;
        imgAlready.enabled = mData.Msg.status == (uint)sys_mail_obj_status.SMOS_RECEIVED_ATTACHMENT ? true : false;

        // Unclaimed attachment mails get the claim label; claimed ones and message-only mails get
        // delete. Any other type keeps the label left from the previous mail.
        if (mData.Msg.type == (uint)sys_mail_obj_mailtype.MAIL_TYPE_ATTACHMENT)
        {
            if (mData.Msg.status != (uint)sys_mail_obj_status.SMOS_RECEIVED_ATTACHMENT)
            {
                txtBtnName.text = Lang.GetUIString(14824);//领取
            }
            else
            {
                txtBtnName.text = Lang.GetUIString(14825); //删除
            }
        }
        else if (mData.Msg.type == (uint)sys_mail_obj_mailtype.MAIL_TYPE_ONLY_MESSAGE)
        {
            txtBtnName.text = Lang.GetUIString(14825); //删除
        }

        ShowList(mData.Items);

        //查看邮件，派发已读消息
        Messenger.Broadcast<int>("MAIL_LIST_ITEM_SELECT", (int)mData.Msg.mailid);
    }

    private void ShowList(MailItem[] items)
    {
        if (items == null) { return; }

        // Built on the first call with items. The template is a loose instance that OnCreate
        // clones for each new pooled item.
        if (mMailOpenViewItem == null)
        {
            GameObject go = (GameObject)Instantiate(Util.LoadResource<GameObject>("Prefab/Control/MailOpenViewItem"));
            mMailOpenViewItem = go.GetComponent<MailOpenViewItem>();

            mPool = new ObjectPool<MailOpenViewItem>(OnCreate, OnClear);
            mCachelist = null;
        }

        if (mCachelist == null)
        {
            mCachelist = new List<MailOpenViewItem>();
        }

        int count = items.Length;
        for (int i = 0; i < count; i++)
        {
            // Items come from the pool, which uses OnCreate as its factory and OnClear as its
            // cleanup.
            MailOpenViewItem item = mPool.GetObject();
            item.gameObject.SetActive(true);
            item.Init(items[i]);
            // Tracked so that Hide can hand each item back to the pool.
            mCachelist.Add(item);
        }
    }

    //外部使用
    public MailCanvasItemVo Data
    {
        get { return mData; }
    }

    //对象创建回调
    private MailOpenViewItem OnCreate()
    {
        MailOpenViewItem item = Instantiate(mMailOpenViewItem);

        item.transform.SetParent(tfAccessory);
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;

        return item;
    }
    /// <summary>
    /// 点击领取刷新信息
    /// </summary>
    public void Refresh()
    {
        // Switching the label to string 14825 makes the next click send a delete request.
        txtBtnName.text = Lang.GetUIString(14825);//删除
        imgAlready.enabled = true;
    }
    //对象清除回调
    public void OnClear(MailOpenViewItem item)
    {
        item.OnDispse();

        if (item != null)
        {
            GameObject.Destroy(item.gameObject);
            item = null;
        }
    }

    public void Hide()
    {
        if (mCachelist != null)
        {
            int count = mCachelist.Count;
            for (int i = 0; i < count; i++)
            {
                if(mCachelist[i] != null)
                {
                    // Items are deactivated and handed back to the pool rather than destroyed.
                    mCachelist[i].OnDispse();
                    mCachelist[i].gameObject.SetActive(false);
                    mPool.DisposeObject(mCachelist[i]);
                }
            }

            mCachelist.Clear();
        }
        GoIngos.gameObject.SetActive(false);
        // With the handler removed, the button does nothing until the next Show.
        EventTriggerManager.SetClickHandler(goGet,null);
    }

    public void OnDispose()
    {
        // Clearing the list, pool and template forces the next ShowList to rebuild all three from
        // scratch.
        if (mCachelist != null)
        {
            mCachelist.Clear();
            mCachelist = null;
        }

        if (mPool != null)
        {
            mPool.Clear();
            mPool = null;
        }

        if (mMailOpenViewItem != null)
        {
            mMailOpenViewItem = null;
        }
    }
}

/*
 * Lets the player rename their character for a diamond price read from the shared config table.
 * Click handlers and the server reply handler are registered in Start and removed in OnDestroy, so
 * they last as long as the component. A rename goes through these steps: a non-empty input, a
 * confirmation box, a second balance check, and then a change-name request. The reply updates the
 * player's name and money and closes the panel, or leaves the panel open on a nonzero result.
 */
using Common.Base;
using NetProto;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;

/// <summary> 改名面板 </summary>
public class ChangNamePanel : UIPanel
{
    public InputField MInputField;
    public Button ButtonRandom;
    public Button BtChangeName;
    public Text TextCostDiamond;
    /// <summary>
    /// Read on each open and reused by the confirmation text and the balance check, so a config
    /// change takes effect on the next open.
    /// </summary>
    private int diamondCost;

    void Start()
    {
        EventTriggerManager.SetClickHandler(ButtonRandom.gameObject, OnButtonRandomClick);
        EventTriggerManager.SetClickHandler(BtChangeName.gameObject, OnBtChangeNameClick);
        // Clicking the panel's own root object closes it.
        EventTriggerManager.SetClickHandler(gameObject, ClosePanel);
        NetMsgQueue.AddHandler((int)eProtocol.MSG_ID_CHANGE_NAME_G2C, OnGCreatPlayerNameDatas);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(ButtonRandom.gameObject, null);
        EventTriggerManager.SetClickHandler(BtChangeName.gameObject, null);
        EventTriggerManager.SetClickHandler(gameObject, null);
        NetMsgQueue.RemoveHandler((int)eProtocol.MSG_ID_CHANGE_NAME_G2C, OnGCreatPlayerNameDatas);
    }

    protected override void OnOpenPanel()
    {
        // int.Parse throws if the config value is missing or is not a number.
        diamondCost = int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100053, "value"));
        // The cost text is plain when affordable and wrapped in a color tag when the diamond
        // balance is below the cost; e.g. a cost of 100 with 80 diamonds gets the tag.
        if (diamondCost <= Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
        {
            TextCostDiamond.text = diamondCost.ToString();
        }
        else
        {
            TextCostDiamond.text = string.Format("<color=#DC0A0AFF>{0}</color>", diamondCost);
        }
        
    }

    void OnBtChangeNameClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // An empty name sends nothing and shows no message.
        if(MInputField.text == string.Empty)
        {
            return;
        }
        MessageBoxManager.GetInstance().ShowMessageBoxSelect(string.Format(Lang.GetUIString(211103), diamondCost), OnUseDiamondSure);
    }

    void OnUseDiamondSure(bool pk)
    {
        if (pk)
        {
            // The balance is checked again here because it is read at confirmation time, not when
            // the panel opened; if it falls short, a second box offers to go buy diamonds.
            if (Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond) >= diamondCost)
            {
                msg_c2g_change_name msg = new msg_c2g_change_name();
                msg.guid = Singleton<PlayerManager>.GetInstance().guid;
                msg.name = MInputField.text;
                NetController.Send<msg_c2g_change_name>((int)eProtocol.MSG_ID_CHANGE_NAME_C2G, msg, true);
            }
            else
            {
                MessageBoxManager.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), OnIfGoToBuyDiamond, Lang.GetUIString(14103));
            }
        }
    }

    void OnIfGoToBuyDiamond(bool arg1)
    {
        if (arg1)
        {
            UIHellper.GoToBuyDiamond();
        }
    }

    void OnButtonRandomClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        TableInfo table = Singleton<TableDataManager>.GetInstance().nameTable;
        List<int> idList = table.GetIDList();
        // Unity's int Range excludes the upper bound, so with 50 rows this picks from 1001 to
        // 1049; the surname and given name are drawn independently and may come from different
        // rows.
        int index1 = UnityEngine.Random.Range(1001, 1000 + idList.Count);
        int index2 = UnityEngine.Random.Range(1001, 1000 + idList.Count);
        MInputField.text = string.Format("{0}{1}", table.GetString(index1, "familyname"), table.GetString(index2, "name"));
    }


    private void OnGCreatPlayerNameDatas(object sender, EventArgs pk)
    {
        // The screen is unlocked before the result is checked, so a failed rename does not leave
        // input blocked.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        NetPackage pkg = ((EventArgsNetPackage)pk).package;
        msg_g2c_change_name msg = pkg.GetProtoData<msg_g2c_change_name>();
        // Only result 0 updates local state; any other result leaves the panel open with the typed
        // name.
        if (msg.result == 0)
        {
            Singleton<PlayerManager>.GetInstance().Name = msg.name;
            // The server sends the new balance, which replaces the local one rather than the cost
            // being subtracted here.
            Singleton<PlayerManager>.GetInstance().SetMoney(msg.money, "改名字");
            ClosePanel(null,null);
        }
    }
}

/*
 * Shows one purchasable magic bonus in the king defense battle: its name, icon and token cost,
 * with the cost tinted when the player's tokens fall short. A purchase is allowed once per
 * GuardItem. It spends tokens held by ActivityKingDefenseFightScriptManager, applies the bonus
 * either as skill power or as an impact on a target, and reports the new state to the server. The
 * KING_RESFRSH_TOKEN message re-renders the cost whenever tokens change.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using Common.Tools;
using UnityEngine.EventSystems;
using Common.Base;

public class MagicAdditionItem : MonoBehaviour
{
    public Text mName;
    public AtlasImage mIcon;
    public GameObject mBuyBtn;
    public Text mTokenNum;
    /// <summary>
    /// Set from the item's nid in Init and sent as buy_idx.
    /// </summary>
    public int mid;
    private GuardItem mData = new GuardItem();
    ImpactData mImpactData = new ImpactData();
    void Start()
    {
        EventTriggerManager.SetClickHandler(mBuyBtn, OnBuyBtnClick);
        Messenger.AddListener("KING_RESFRSH_TOKEN", UpdataToken);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(mBuyBtn, null);
        Messenger.RemoveListener("KING_RESFRSH_TOKEN", UpdataToken);
    }

    void Update()
    {

    }

    /// <summary>
    /// The button is grayed once the item's mIsFrist is false. OnBuyBtnClick calls this again after
    /// a purchase so the button turns gray.
    /// </summary>
    public void Init(GuardItem item)
    {
        TableInfo tableInfo = TableDataManager.GetInstance().guarditemTable;
        mData = item;
        mName.text = mData.desc;
        UpdataToken();
        mIcon.spriteName = mData.Icon;
        mid = item.nid;
        if (mData.mIsFrist)
        {
            mBuyBtn.GetComponent<Image>().material = null;
        }
        else
        {
            mBuyBtn.GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
        }
    }

    public void UpdataToken()
    {
        SetTokenNumText(mData.cost);
    }

    public void SetTokenNumText(int num)
    {
        int curToken = MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetToken();
        // A cost the player can afford is shown plain, and a cost above the current tokens is
        // wrapped in a rich-text color tag.
        if (num <= curToken)
        {
            mTokenNum.text = num.ToString();
        }
        else
        {
            mTokenNum.text = string.Format("<color=#DC0A0AFF>{0}</color>", num);
        }
    }

    public void OnBuyBtnClick(GameObject go, PointerEventData eventData)
    {
        if (mData.mIsFrist == false)
            return;
        int curToken = MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetToken();
        if (curToken < mData.cost)
        {
            return;
        }
        // An impacttarget of -1 routes the bonus to skill power, and any other value is passed on
        // as the impact target.
        if (mData.impacttarget == -1)
        {
            MonoSceneSingleton<FightSkillPowerManager>.GetInstance().AddCurSkillPower(mData.getpowernum);
        }
        else
	    {
		    MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().SetKingDefImpack(mData.impacttarget ,mData);
	    }

        // mData is the GuardItem object passed to Init, so this flag changes on that object, not a
        // copy. Tokens are deducted before SendBuyMagic so the request reports the balance after
        // the purchase.
        mData.mIsFrist = false;
        MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().SetToken(curToken-mData.cost);
        Init(mData);
        SendBuyMagic(mData.id);
    }

    public void SendBuyMagic(int id)
    {
        NetProto.msg_c2g_kingdefence_buy_magic magic = new NetProto.msg_c2g_kingdefence_buy_magic();
        magic.charguid = PlayerManager.GetInstance().guid;
        magic.buy_idx = (uint)mid;
        magic.skill_point = (uint)MonoSceneSingleton<FightSkillPowerManager>.GetInstance().GetCurSkillPower();
        magic.magic_coin = (uint)MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetToken();
        // Registered per request and removed in BuyMaginResponse, so each registration handles one
        // reply.
        NetMsgQueue.AddHandler((int)NetProto.MSGID.MSG_G2C_KINGDEFENCE_BUY_MAGIC, BuyMaginResponse);
        NetController.Send((int)NetProto.MSGID.MSG_C2G_KINGDEFENCE_BUY_MAGIC, magic);
    }

    public void BuyMaginResponse(object Sender, EventArgs Pack)
    {
        NetProto.msg_g2c_kingdefence_buy_magic magic = (Pack as EventArgsNetPackage).package.GetProtoData<NetProto.msg_g2c_kingdefence_buy_magic>();
        NetMsgQueue.RemoveHandler((int)NetProto.MSGID.MSG_G2C_KINGDEFENCE_BUY_MAGIC, BuyMaginResponse);
    }
}

/*
 * Tip panel for starting a defense fight at a map position. InitTip stores the position, defense
 * and map IDs, shows the gold cost from character table row 100000 plus player level, and
 * broadcasts NOTIFY_OPEN_DEFENCE_STRONGHOLDPANEL after 0.2 seconds. The attack button checks gold.
 * If gold is short, it offers diamonds to cover the gap; if diamonds are short too, it offers the
 * diamond shop. Once funds suffice, BeginDefense stores the enter-map info and opens the squad
 * screen with NetDoAttack as the callback.
 */
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Common.Base;

public class DefenseFightTip : MonoBehaviour
{
    public Text DefenseCost;

    private int mPosition;
    private int mDefenseID;
    private int mMapID;

    public Button BtSpyOn;
    public Button BtAttack;
    void Start()
    {
        // BtSpyOn is wired to OnCancel, which only destroys the tip.
        EventTriggerManager.SetClickHandler(BtSpyOn.gameObject, OnCancel);
        EventTriggerManager.SetClickHandler(BtAttack.gameObject, OnDefense);
    }
    void Update()
    {

    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(BtSpyOn.gameObject, null);
        EventTriggerManager.SetClickHandler(BtAttack.gameObject, null);
    }

    public void OnCancel(GameObject obj, PointerEventData eventData)
    {
        Destroy(gameObject);
    }

    public void InitTip(int position, int defenseID, int mapID = 0)
    {
        mPosition = position;
        mDefenseID = defenseID;
        mMapID = mapID;
        DefenseCost.text = string.Format(Lang.GetUIString(13004),
                                        Singleton<TableDataManager>.GetInstance().characterTable.GetInt(100000 + Singleton<PlayerManager>.GetInstance().GetPlayerLevel(), "cost"));
        // Invoke finds the method by its name string, so renaming Delay01 silently breaks this
        // call.
        Invoke("Delay01", 0.2f);
    }
    void Delay01()
    {
        Messenger.Broadcast("NOTIFY_OPEN_DEFENCE_STRONGHOLDPANEL");
    }

    /// <summary>
    /// Example: cost 500 with 300 gold asks the diamond manager for the diamonds matching the 200
    /// gold gap and shows that amount in a confirm box. With 500 or more gold the defense starts at
    /// once.
    /// </summary>
    public void OnDefense(GameObject obj, PointerEventData eventData)
    {
        int need = Singleton<TableDataManager>.GetInstance().characterTable.GetInt(100000 + Singleton<PlayerManager>.GetInstance().GetPlayerLevel(), "cost");
        int have = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Gold);
        if (need > have)
        {
            int NeedDiamond = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(need - have, SourceType.Gold);
            
            string TextStr = string.Format(Lang.GetUIString(214105), NeedDiamond);
            Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(TextStr, OnUseDiamondSupplyCheck, SourceType.Diamond, NeedDiamond);
        }
        else
        {
            BeginDefense();
        }
    }

    void BeginDefense()
    {
        MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(mMapID, mPosition, EnterMapModle.DEFENSE, mDefenseID);
        MonoSceneSingleton<SquadUIBridge>.GetInstance().ShowSquad(SquadShowType.Defense, MonoSingleton<MapDataManager>.GetInstance().NetDoAttack);
    }

    /// <summary>
    /// The shortfall is recomputed from current gold at confirm time. With enough diamonds the
    /// defense starts; otherwise the player is asked whether to buy diamonds.
    /// </summary>
    void OnUseDiamondSupplyCheck(bool Tempb)
    {
        if (false == Tempb)
        {
            return;
        }

        int need = Singleton<TableDataManager>.GetInstance().characterTable.GetInt(100000 + Singleton<PlayerManager>.GetInstance().GetPlayerLevel(), "cost");
        int have = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Gold);
        int NeedDiamond = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(need - have, SourceType.Gold);
        if (NeedDiamond > Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
        {
            Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), OnBuyDiamondCheck, Lang.GetUIString(14103), string.Empty);
        }
        else
        {
            BeginDefense();
        }
    }

    void OnBuyDiamondCheck(bool Tempb)
    {
        if (false == Tempb)
        {
            return;
        }
        UIHellper.GoToBuyDiamond();
    }
}

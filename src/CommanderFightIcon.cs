/*
 * Shows the current battle commander's fight icon and level on a button. A click makes
 * FightManager select the last entry of its army list, passing this object's button animator. The
 * button destroys itself when a COMMANDERPLACE message arrives, and the listener and click handler
 * set in Start are both removed in OnDestroy.
 */
using UnityEngine;
using Common.Tools;
using Common.Base;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CommanderFightIcon : MonoBehaviour
{
    public Image ImageCommandIconKuang;
    public AtlasImage ImageCommandIcon;
    public Text TextCommangLevel;
    
    private FightArmyButtonAnimator mButtonAnimator;

    // Use this for initialization
    void Awake()
    {
        // Cached in Awake so it is ready before any click reaches OnCommanderClick.
        mButtonAnimator = this.gameObject.GetComponent<FightArmyButtonAnimator>();
    }


    void Start()
    {
        Messenger.AddListener("COMMANDERPLACE", OnCommanderPlace);
        EventTriggerManager.SetClickHandler(ImageCommandIconKuang.gameObject, OnCommanderClick);
        ImageCommandIcon.spriteName = Singleton<CommanderHeroManager>.GetInstance().GetCurBattleCommander().fightIcon;
        // The level is the last two decimal digits of heroID, so 10215 shows "Lv.15".
        TextCommangLevel.text = string.Format("Lv.{0}", Singleton<CommanderHeroManager>.GetInstance().GetCurBattleCommander().heroID % 100);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        Messenger.RemoveListener("COMMANDERPLACE", OnCommanderPlace);
        EventTriggerManager.SetClickHandler(ImageCommandIconKuang.gameObject, null);
    }

    void OnCommanderClick(GameObject go, PointerEventData data)
    {
        // With no attending commander info the click does nothing, not even the broadcast or the
        // animator change.
        if (MonoSingleton<MapDataManager>.GetInstance().GetAttendCommanderInfo() == null)
        {
            return;
        }
        Messenger.Broadcast("NOTIFY_FIGHT_CAPTAIN_SELECT");

        MonoSceneSingleton<FightManager>.GetInstance().SelectArmy(MonoSceneSingleton<FightManager>.GetInstance().GetArmyDatas().Count-1, mButtonAnimator);
        this.transform.GetComponentInChildren<Animator>().SetBool("IsSelected", true);
    }

    void OnCommanderPlace()
    {
        GameObject.Destroy(this.gameObject);
    }
}

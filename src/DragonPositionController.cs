/*
 * Keeps one sleeping dragon model under this object that matches the current battle commander. It
 * loads once in Start and again on every commander-change message, and it unsubscribes when the
 * singleton is destroyed.
 */
using UnityEngine;
using Common.Base;
public class DragonPositionController : MonoSceneSingleton<DragonPositionController>
{
    // Use this for initialization
    void Start()
    {
        Messenger.AddListener("CURRENT_BATTLE_COMMANDER_CHANGE", OnCommanderBattleChange);

        OnCommanderBattleChange();
    }

    void OnCommanderBattleChange()
    {
        var heroData = CommanderHeroManager.GetInstance().GetCurBattleCommander();
        LoadDragon(heroData);
    }

    // Update is called once per frame
    void Update()
    {

    }

    protected override void OnSingletonDestroy()
    {
        Messenger.RemoveListener("CURRENT_BATTLE_COMMANDER_CHANGE", OnCommanderBattleChange);
    }

    public void LoadDragon(CommanderHeroData currHero)
    {
        // Clearing the children first makes each load replace the previous model, and a null hero
        // leaves the object empty.
        Util.RemoveAllChildren(this.gameObject);

        if ( currHero != null )
        {
            string prefabName = "sleep_binglong";
            // The quotient heroID / 100000 picks the prefab: 215003 / 100000 = 2 gives the second
            // variant. Any quotient other than 2 or 3 keeps the default.
            if (currHero.heroID/100000 == 2)
            {
                prefabName = "sleep_huolong";
            }
            else if (currHero.heroID / 100000 == 3)
            {
                prefabName = "sleep_dulong";
            }
            var prefab = Instantiate(ResourceLoader.LoadResource<GameObject>(string.Format("Prefab/Pawn/{0}", prefabName)), Vector3.zero, Quaternion.identity) as GameObject;
            prefab.transform.SetParent(this.gameObject.transform);
            prefab.transform.localScale = Vector3.one;
            prefab.transform.localPosition = Vector3.zero;
        }
    }
}

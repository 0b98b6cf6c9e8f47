/*
 * Rebuilds the casualty list. The container is emptied, then one ArmyInJure prefab is created per
 * hero entry and given its hero id, dead soldier count and state.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProto;
public class FightDeaths : MonoBehaviour
{
    public GameObject ArmyInjureContainer;
    // Use this for initialization
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {  
      
    }

    public void InitPanel(List<msg_MapFightHeroes> fightHeroList)
    {
        Util.RemoveAllChildren(ArmyInjureContainer);  
        for (int i = 0; i < fightHeroList.Count; i++)
        {
            GameObject gobj = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/UIFight/ArmyInJure")) as GameObject;
            gobj.transform.SetParent(ArmyInjureContainer.transform);
            // SetParent keeps the world transform, so scale and local position are reset to place
            // the entry at the container origin.
            gobj.transform.localScale = Vector3.one;
            gobj.transform.localPosition = Vector3.zero;
            gobj.GetComponent<ArmyInjure>().InitPanel((int)fightHeroList[i].hero_id, (int)fightHeroList[i].die_soldier_num, (int)fightHeroList[i].hero_state);
        }
    }
}

/*
 * Shows the king defense bonus shop. Info rebuilds one MagicAdditionItem per bonus from
 * ActivityKingDefenseFightScriptManager, then refreshes the token count and six bonus totals.
 * While enabled, the panel follows KING_RESFRSH_TOKEN to refresh those numbers; the OK button
 * hides it, which removes that listener again.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class MagicAdditionPanel : MonoBehaviour
{
    public Text mTokenNum;
    /// <summary>
    /// Needs at least six entries: 0 to 2 for the build totals and 3 to 5 for the hero totals, all
    /// set in RerfshAddNum.
    /// </summary>
    public Text[] mAddNum;
    public GameObject mOkbtn;
    public GameObject mGrid;

    void Start()
    {
        
    }

    void OnEnable()
    {
        EventTriggerManager.SetClickHandler(mOkbtn, OnOkBtnClick);
        Messenger.AddListener("KING_RESFRSH_TOKEN", RerfshToken);
    }

    void OnDisable()
    {
        EventTriggerManager.SetClickHandler(mOkbtn, null);
        Messenger.RemoveListener("KING_RESFRSH_TOKEN", RerfshToken);
    }

    void Update()
    {

    }

    public void Info()
    {
        ClearItem();
        // Each GuardItem object is handed to its item, which flags that object when it is bought.
        GuardItem[] unlock = MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetMagicAdds();
        GameObject itemPrefab = Util.LoadResource<GameObject>("Prefab/Control/MagicAdditionItem");
        for (int i = 0; i < unlock.Length; i++)
        {
            GameObject go = GameObject.Instantiate(itemPrefab) as GameObject;
            // SetParent keeps the world transform, so local position, scale and rotation are reset
            // to lay the item out in the grid.
            go.transform.SetParent(mGrid.transform);
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localPosition = Vector3.zero;
            MagicAdditionItem item = go.GetComponent<MagicAdditionItem>();
            item.Init(unlock[i]);
        }
        RerfshToken();
    }

    public void RerfshToken()
    {
        mTokenNum.text = MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetToken().ToString();
        RerfshAddNum();
    }
    // 刷新加成
    public void RerfshAddNum()
    {
        // Sums each impact of every listed bonus by its statelogic. Values for 11 and 10 are
        // scaled by 100 for percent display, values for 3 are added as they are, and other
        // statelogic values are skipped. Example: two build impacts with statelogic 11 and a
        // parameter1 of 0.05 give 10, shown as 10%.
        float trench_battle_ad_plus =0;
        float trench_battle_pd_plus = 0;
        float trench_battle_maxlifeplus = 0;
        float hero_battle_ad_plus =0;
        float hero_battle_pd_plus = 0;
        float hero_battle_maxlifeplus = 0;
        TableInfo tableInfo = TableDataManager.GetInstance().impactsTable;
        List<GuardItem> build = MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetBuildImpact();
        for (int i = 0; i < build.Count; i++)
        {
            for (int j = 0; j < build[i].impactId.Length; j++)
            {
                int intactId = build[i].impactId[j];
                int statelogic = tableInfo.GetInt(intactId, "statelogic");
                float parameter = tableInfo.GetFloat(intactId, "parameter1");
                if (statelogic == 11)
                {
                    trench_battle_ad_plus += parameter*100;
                    continue;
                }
                if (statelogic == 10)
                {
                    trench_battle_pd_plus += parameter*100;
                    continue;
                }
                if (statelogic == 3)
                {
                    trench_battle_maxlifeplus += parameter;
                    continue;
                }
            }
        }

        // The same sums are made for hero impacts and shown in slots 3 to 5.
        List<GuardItem> hero = MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetHeroImpact();
        for (int i = 0; i < hero.Count; i++)
        {
            for (int j = 0; j < hero[i].impactId.Length; j++)
            {
                int intactId = hero[i].impactId[j];
                int statelogic = tableInfo.GetInt(intactId, "statelogic");
                float parameter = tableInfo.GetFloat(intactId, "parameter1");
                if (statelogic == 11)
                {
                    hero_battle_ad_plus += parameter*100;
                    continue;
                }
                if (statelogic == 10)
                {
                    hero_battle_pd_plus += parameter*100;
                    continue;
                }
                if (statelogic == 3)
                {
                    hero_battle_maxlifeplus += parameter;
                    continue;
                }
            }
        }

        // The statelogic 3 totals, in slots 2 and 5, are shown without a percent sign.
        this.mAddNum[0].text = string.Format("{0}%",trench_battle_ad_plus);
        this.mAddNum[1].text = string.Format("{0}%", trench_battle_pd_plus);
        this.mAddNum[2].text = string.Format("{0}", trench_battle_maxlifeplus);
        this.mAddNum[3].text = string.Format("{0}%", hero_battle_ad_plus);
        this.mAddNum[4].text = string.Format("{0}%", hero_battle_pd_plus);
        this.mAddNum[5].text = string.Format("{0}", hero_battle_maxlifeplus);
    }

    void ClearItem()
    {
        // Children are walked from last to first and destroyed, and Destroy takes effect at the
        // end of the frame.
        for (int i = mGrid.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(mGrid.transform.GetChild(i).gameObject);
        }
    }

    void OnOkBtnClick(GameObject go, PointerEventData eventData)
    {
        // Deactivation triggers OnDisable, which unbinds the button and the token listener.
        this.gameObject.SetActive(false);
    }
}

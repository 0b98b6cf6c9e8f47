/*
 * Popup showing the player's name, level and experience progress. It destroys itself on any
 * left-button release unless its own object is the event system's selected object.
 * InitPlayerSourceType fills the texts only when passed 100.
 */
using UnityEngine;
using Common.Base;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayerInfomationPopup : MonoBehaviour {

    public Text TextplayerName;

    public Text TextplayerLevel;

    public Text TextplayerCurExpPerUplevelNeed;

    public Text TextPromt;

    void Start () {
	
	}
	
	void Update () {

        if (Input.GetMouseButtonUp(0))
        {
            // The popup is destroyed when the release happens with no event system, nothing
            // selected, or another object selected.
            if (!(EventSystem.current == null) 
                && !(EventSystem.current.currentSelectedGameObject == null)
                && !(EventSystem.current.currentSelectedGameObject.gameObject == null)
                && (EventSystem.current.currentSelectedGameObject.gameObject == gameObject))
            { }
            else
            {
                Destroy(gameObject);
            }    
        }
	}

    /// <summary>
    /// Init
    /// </summary>
    internal void InitPlayerSourceType(int p)
    {
        if (p == 100)
        {
            TextplayerName.text =  Singleton<PlayerManager>.GetInstance().Name;
            TextplayerLevel.text =  Singleton<PlayerManager>.GetInstance().GetPlayerLevel().ToString();

            TextPromt.text = "策划说先放着";
            
            // Below level 100 the needed experience is read from row 100001 + level; from level
            // 100 on it is read from row 100000 + level. Example: level 5 reads row 100006, and
            // level 100 reads row 100100.
            if (Singleton<PlayerManager>.GetInstance().GetPlayerLevel() < 100)
            {
                TextplayerCurExpPerUplevelNeed.text = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Hero_EXP).ToString() + "/" + Singleton<TableDataManager>.GetInstance().characterTable.GetInt((100001 + Singleton<PlayerManager>.GetInstance().GetPlayerLevel()),"exp");
            }
            else
            {
                TextplayerCurExpPerUplevelNeed.text = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Hero_EXP).ToString() + "/" + Singleton<TableDataManager>.GetInstance().characterTable.GetInt((100000 + Singleton<PlayerManager>.GetInstance().GetPlayerLevel()), "exp");
            }
        }

    }
}

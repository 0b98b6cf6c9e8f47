/*
 * Drives one entry in an event log list: Init stores an EventLogData and shows its name on the
 * Text label, and a click turns on one child button of the scene object named "Map", chosen by the
 * data's eventtype. Init must run before any click, since the click reads the stored data.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventLog: MonoBehaviour 
{
    public Text Name;

    public EventLogData mEventLogData;

    public void Init(EventLogData data)
    {
        mEventLogData = data;
        // Sets the label from the data's name field.
        Name.text = mEventLogData.name;
    }

    public void OnClickEventLogListItem()
    {
        // Looks up "Map" by name on every click.
        GameObject BtSetPos = GameObject.Find("Map").gameObject;

        // An eventtype outside 1 to 5 matches no case, so nothing is activated.
        switch (mEventLogData.eventtype)
        {
            case 1://1: 보물
                {
                    GameObject BtTreasure = BtSetPos.transform.Find("BtTreasure").gameObject;
                    // This only activates; nothing in this class deactivates, so buttons shown by
                    // earlier clicks stay visible.
                    BtTreasure.SetActive(true);
                    break;
                }

            case 2://2: 적 공격
                {
                    GameObject BtEnemyAttack = BtSetPos.transform.Find("BtEnemyAttack").gameObject;
                    BtEnemyAttack.SetActive(true);
                    break;
                }

            case 3://3: 영토 점령 ...
                {
                    GameObject BtTerritoryOccupied = BtSetPos.transform.Find("BtTerritoryOccupied").gameObject;
                    BtTerritoryOccupied.SetActive(true);
                    break;
                }

            case 4://4: 적 발견
                {
                    GameObject BtFindTheEnemy = BtSetPos.transform.Find("BtFindTheEnemy").gameObject;
                    BtFindTheEnemy.SetActive(true);
                    break;
                }

            case 5://5: 화재...
                {
                    GameObject BtFire = BtSetPos.transform.Find("BtFire").gameObject;
                    BtFire.SetActive(true);
                    break;
                }
        }
    }
}

/*
 * Shows the player's own base on the map and switches its defense icons. RefreshEventIcon shows
 * both defense icons only while the map is open and the cooldown from share config row 100109 has
 * run out, and always hides the defense effect. A click that does not end a camera drag broadcasts
 * CLICK_MY_LOCATION with the world position of the not-have-defense icon. ShowDefenseTip builds a
 * defense fight tip beside the point.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;

public class Map_SelfPoint : MonoBehaviour
{
    public GameObject EffectOfHaveMainBaseDefense;
    public Image IconOfHaveMainBaseDefense;
    public Image IconOfHaveMainBaseDefense1;
    public Image IconOfNotHaveMainBaseDefense;
    public GameObject CanClickArea;
    // Use this for initialization
    void Start()
    {
        EventTriggerManager.SetClickHandler(CanClickArea, OnClickEvent);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(CanClickArea, null);
    }

    public void RefreshEventIcon()
    {
        if (MapDataManager.GetInstance().isopen)
        {
            // The config value is stored as a string and parsed, so a non-numeric value makes
            // int.Parse throw.
            int kingcd = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100109, "value"));
            int nowTime = (int)(ServerTimer.GetInstance().GetServerTime() / 1000);
            // The remaining cooldown is the config value minus the time passed since king_cd.
            // Example: kingcd 300, nowTime 1000, king_cd 800 gives 300 - 200 = 100, so the icons
            // stay hidden; at nowTime 1100 the result is 0 and they show.
            int result = kingcd - (nowTime - MapDataManager.GetInstance().king_cd);
            result = System.Math.Max(result, 0);
            if (result > 0)
            {
                IconOfHaveMainBaseDefense.gameObject.SetActive(false);
                IconOfHaveMainBaseDefense1.gameObject.SetActive(false);
            }
            else
            {
                IconOfHaveMainBaseDefense.gameObject.SetActive(true);
                IconOfHaveMainBaseDefense1.gameObject.SetActive(true);
            }
        }
        else
        {
            IconOfHaveMainBaseDefense.gameObject.SetActive(false);
            IconOfHaveMainBaseDefense1.gameObject.SetActive(false);
        }
        if (EffectOfHaveMainBaseDefense != null)
        {
            // The effect is hidden on every refresh, whatever the icons show.
            EffectOfHaveMainBaseDefense.SetActive(false);
        }
    }

    public void OnClickEvent(GameObject obj, PointerEventData eventData)
    {
        if (MapCameraController.IsDraggedInCurClick)
            return;
        Messenger.Broadcast<Vector3>(MessengerEventDef.CLICK_MY_LOCATION, IconOfNotHaveMainBaseDefense.gameObject.transform.position);
    }

    private void ShowDefenseTip()
    {
        GameObject UIPointGO = (GameObject)Object.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/DefenseFightTip"));
        if (UIPointGO == null)
            return;
        int myMainBaseIndex = MapDataManager.GetInstance().GetMainBaseDefenseFightScript();
        // The tip gets the main base map position from GlobalConfig and the index returned by
        // GetMainBaseDefenseFightScript.
        UIPointGO.GetComponent<DefenseFightTip>().InitTip(GlobalConfig.GetInstance().MainBasePositionInMap, myMainBaseIndex);
        float UIPointGOWidth = UIPointGO.GetComponent<RectTransform>().rect.width;
        float UIPointGOHeight = UIPointGO.GetComponent<RectTransform>().rect.height;
        float PointGOWidth = gameObject.GetComponent<RectTransform>().rect.width;
        float PointGOHeight = gameObject.GetComponent<RectTransform>().rect.height;
        Util.SetStrongholdPos(UIPointGO, Camera.main.WorldToViewportPoint(gameObject.transform.position), UIPointGOWidth, UIPointGOHeight, PointGOWidth, PointGOHeight);
    }
}

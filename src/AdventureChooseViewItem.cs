/*
 * Shows one stage's table name and level limit, locks it by player level, and passes the stage
 * data itself to the data's callback on click. IsOpen reads the current player level each time, so
 * the lock icon set in Init can lag behind while a click already passes.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One stage of an adventure chapter. It can be chosen once the player has its level.
/// </summary>
public class AdventureChooseViewItem : MonoBehaviour
{
    public Text txtName;
    public Text txtLevel;
    public GameObject goLock;

    private AdventureChooseViewItemVo mData;

    public void Init(AdventureChooseViewItemVo data)
    {
        mData = data;
        txtName.text = Singleton<TableDataManager>.GetInstance().adventureTable.GetString(data.ID, "name");
        txtLevel.text = "Lv." + data.LimitLevel;
        goLock.SetActive(!IsOpen());
        EventTriggerManager.SetClickHandler(gameObject, OnClick);
    }

    private bool IsOpen()
    {
        // Open at exactly LimitLevel: a level 10 player opens a Lv.10 stage.
        return Singleton<PlayerManager>.GetInstance().GetPlayerLevel() >= mData.LimitLevel;
    }

    private void OnClick(GameObject go, PointerEventData eventData)
    {
        if (mData != null && IsOpen() && mData.CallBack != null)
        {
            mData.CallBack(mData);
        }
    }

    public void OnDispose()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
        mData = null;
    }
}

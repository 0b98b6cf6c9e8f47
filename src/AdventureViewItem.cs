/*
 * Fills one adventure building's icon, title, reward text and opening time, and gates clicks on
 * RightTime, which is read from the data at click time. The int overload of Init only updates the
 * attempts label and, if data is bound, its stored Times, so it works before or after the data
 * overload.
 */
using Common.Tools;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One building of the adventure page. It is clickable only on its open days.
/// </summary>
public class AdventureViewItem : MonoBehaviour
{
    public AtlasImage imgBuilding;
    public Text txtTitle;
    public Text txtGain;
    public Text txtOpenTime;
    public Text txtTimes;
    public GameObject goClose;

    private AdventureViewItemVo mData;

    public void Init(AdventureViewItemVo data)
    {
        mData = data;
        imgBuilding.spriteName = data.BuildingIcon;
        txtTitle.text = data.Title;
        txtGain.text = data.GainDesc;
        txtOpenTime.text = data.OpenTime;
        // The closed overlay shows exactly when RightTime is false.
        goClose.SetActive(!data.RightTime);
        EventTriggerManager.SetClickHandler(gameObject, OnClick);
    }

    /// <summary>The attempts left today.</summary>
    public void Init(int times)
    {
        if (mData != null)
        {
            mData.Times = times;
        }
        txtTimes.text = times.ToString();
    }

    private void OnClick(GameObject go, PointerEventData eventData)
    {
        if (mData != null && mData.RightTime && mData.CallBack != null)
        {
            mData.CallBack(mData);
        }
    }

    public void OnDipsoe()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
        mData = null;
    }
}

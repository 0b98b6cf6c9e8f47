/*
 * Binds one activity mode's data to its icon, description, lock overlay and attempts counter, and
 * sends clicks to the data's callback with the mode type. Init must run first: it stores the data
 * that SetTimes and OnClick read, and it registers the click handler that OnDispse removes. The
 * lock is judged against the base building level both in Init and again on every click, so a level
 * gained after Init already lets the click through.
 */
using Common.Base;
using Common.Tools;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One mode of the activity screen. A click opens the mode once the base has its open level;
/// before that the required level is shown.
/// </summary>
public class ActivityCanvasItem : MonoBehaviour
{
    public AtlasImage imgIcon;
    public Text txtDesc;
    public Text txtTimes;
    public GameObject goLock;
    public Text txtLock;

    private ActivityCanvasItemVo mData;

    public void Init(ActivityCanvasItemVo data)
    {
        mData = data;
        imgIcon.spriteName = data.Icon;
        txtDesc.text = data.ItemDesc;
        // Locked only while the base level is below OpenLevel; equal opens it, e.g. base 5 and
        // OpenLevel 5 shows no lock.
        bool locked = Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() < data.OpenLevel;
        goLock.SetActive(locked);
        txtLock.text = string.Format(Lang.GetUIString(210106), data.OpenLevel);
        EventTriggerManager.SetClickHandler(gameObject, OnClick);
        SetTimes();
    }

    /// <summary>Shows the attempts left today, as the activity load reported them.</summary>
    public void SetTimes()
    {
        PlayerManager player = Singleton<PlayerManager>.GetInstance();
        uint times = 0;
        if (mData.Type == ActivityCanvas.ActivityView.EXPEDITION)
        {
            times = player.ActivityExTimes;
        }
        else if (mData.Type == ActivityCanvas.ActivityView.DEFENCE)
        {
            times = player.ActivityKdTimes;
        }
        else if (mData.Type == ActivityCanvas.ActivityView.ADVENTURE)
        {
            times = player.ActivityAdTimes;
        }
        // Visibility depends only on ActivityHasTimes, not on the type, so a type other than the
        // three listed shows 0 while the flag is set.
        txtTimes.gameObject.SetActive(player.ActivityHasTimes);
        txtTimes.text = times.ToString();
    }

    private void OnClick(GameObject go, PointerEventData eventData)
    {
        // Rechecks the level at click time and shows the same formatted text as the lock label as
        // a centred alert instead of calling back.
        if (Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() < mData.OpenLevel)
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Lang.GetUIString(210106), mData.OpenLevel), MessageAlertType.CENTRE);
            return;
        }
        if (mData.CallBack != null)
        {
            mData.CallBack(mData.Type);
        }
    }

    public void OnDispse()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
        mData = null;
    }
}

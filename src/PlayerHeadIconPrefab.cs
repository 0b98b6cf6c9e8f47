/*
 * A single portrait tile: InitPlayerHead sets the sprite from PlayerManager's PhotosDic, or hides
 * the icon for -1. A click passes the stored id to the callback only when the id is 0 or more.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Tools;
using Common.Base;

public class PlayerHeadIconPrefab : MonoBehaviour
{
    public AtlasImage PlayerHeadIcon;
    private int mPhotoID;
    private Callback<int> funcCallback;
    private void Start()
    {
        EventTriggerManager.SetClickHandler(gameObject, OnItemClick);
    }

    private void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
    }
    public void InitPlayerHead(int photoID,Callback<int> func = null)
    {
        mPhotoID = photoID;
        funcCallback = func;
        if (photoID != -1)
        {
            PlayerHeadIcon.gameObject.SetActive(true);
            // The id must be a key in PhotosDic, or the lookup throws.
            PlayerHeadIcon.spriteName = PlayerManager.GetInstance().PhotosDic[photoID];
        }
        else
        {
            PlayerHeadIcon.gameObject.SetActive(false);
        }
    }

    private void OnItemClick(GameObject go, PointerEventData eventData)
    {
        // Placeholder tiles with id -1 fail this check, so clicking them does nothing.
        if(mPhotoID >= 0)
        {
            funcCallback(mPhotoID);
        }
    }
}

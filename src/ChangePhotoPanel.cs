/*
 * Shows a grid of player portraits: one clickable tile per unlocked photo id, then empty tiles
 * that fill the grid up to 15 slots. Picking a tile locks the screen and sends a change-photo
 * request. The server reply unlocks the screen, stores the new photo id only when the result is 0,
 * closes the panel and syncs the server clock. Tiles are built on open and destroyed on close, so
 * each opening rebuilds them from the current unlocked list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Common.Base;
using NetProto;

public class ChangePhotoPanel : UIPanel
{
    public Transform Container;
    private void Start()
    {
        EventTriggerManager.SetClickHandler(gameObject, CLoseUI);
        // The handler is removed again in OnDestroy; otherwise the queue would keep calling into a
        // destroyed panel.
        NetMsgQueue.AddHandler((int)MSG.MSG_G2C_CHANGE_PHOTO, OnChangePhotoResponse);
    }
    void CLoseUI(GameObject go, PointerEventData eventData)
    {
        // A player whose PhotoID is still 0 cannot dismiss the panel by clicking it and has to
        // choose a portrait first.
        if(PlayerManager.GetInstance().PhotoID == 0)
        {
            return;
        }
        ClosePanel();
    }
    private void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
        NetMsgQueue.RemoveHandler((int)MSG.MSG_G2C_CHANGE_PHOTO, OnChangePhotoResponse);
    }

    protected override void OnOpenPanel()
    {
        InitPhotos();
        Messenger.Broadcast("NOTIFY_OPEN_CHANGE_PHOTO_PANEL");
    }

    protected override void OnClosePanel()
    {
        Messenger.Broadcast("NOTIFY_CLOSE_CHANGE_PHOTO_PANEL");
        Clean();
    }

    private void Clean()
    {
        // Only the spawned tiles carry PlayerHeadIconPrefab, so this finds the tiles that
        // InitPhotos added under Container.
        PlayerHeadIconPrefab[] prefabs = transform.GetComponentsInChildren<PlayerHeadIconPrefab>();
        foreach(PlayerHeadIconPrefab prefab in prefabs)
        {
            Destroy(prefab.gameObject);
        }
    }

    private void InitPhotos()
    {
        List<int> UnLockIDs = PlayerManager.GetInstance().UnLockPhotoIDs;
        GameObject go = Util.LoadResource<GameObject>("Prefab/Control/PlayerHeadBg");
        for (int i = 0; i < UnLockIDs.Count; i++)
        {
            GameObject temp = GameObject.Instantiate(go) as GameObject;
            temp.transform.SetParent(Container);
            // ChoosePhotoById is passed only to unlocked tiles; the placeholders below get no
            // callback.
            temp.GetComponent<PlayerHeadIconPrefab>().InitPlayerHead(UnLockIDs[i],ChoosePhotoById);
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localScale = Vector3.one;
        }
        // Pads the grid to 15 tiles, e.g. 4 unlocked ids give 11 placeholders; with 15 or more
        // unlocked ids this loop does not run.
        for (int i = 0; i < 15 - UnLockIDs.Count; i++)
        {
            GameObject temp = GameObject.Instantiate(go) as GameObject;
            temp.transform.SetParent(Container);
            // An id of -1 hides the icon and makes the tile ignore clicks.
            temp.GetComponent<PlayerHeadIconPrefab>().InitPlayerHead(-1);
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localScale = Vector3.one;
        }
    }

    private void ChoosePhotoById(int ID)
    {
        msg_c2g_change_photo msg = new msg_c2g_change_photo();
        msg.guid = PlayerManager.GetInstance().guid;
        msg.photo = (uint)ID;
        // The screen stays locked until OnChangePhotoResponse runs.
        LockCanvasManager.GetInstance().LockScreen(true);
        NetController.Send((int)MSG.MSG_C2G_CHANGE_PHOTO, msg, true);
    }
    private void OnChangePhotoResponse(object sender, System.EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        var msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_change_photo>();
        // A non-zero result leaves PhotoID unchanged, yet the panel still closes below.
        if (msg.result == 0)
        {
            PlayerManager.GetInstance().PhotoID = (int)msg.photo;
        }
        ClosePanel();
        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
    }
}

/*
 * Shows a treasure box on the map at the position given by its server record. A click, unless it
 * ended a map drag, sends a pickup request for that position, locks the screen and destroys the
 * box object without waiting for the reply.
 */
using Common.Base;
using Common.Tools;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Map_BoxPoint : MonoBehaviour
{
    public GameObject CanClickArea;
    private msg_BoxPoint BoxPoint;

    // Use this for initialization
    void Start()
    {
        EventTriggerManager.SetClickHandler(CanClickArea, this.OnClick);
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(CanClickArea, null);
    }

    /// <summary>
    /// 初始化宝箱据点信息
    /// </summary>
    /// <param name="TempBP"></param>
    public void Init(msg_BoxPoint TempBP)
    {
        BoxPoint = TempBP;
        Util.SetMapPointPos(gameObject, TempBP.pos);
    }

    /// <summary>
    /// 宝箱据点的点击响应事件
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="eventData"></param>
    public void OnClick(GameObject obj, PointerEventData eventData)
    {
        if (MapCameraController.IsDraggedInCurClick)
        {
            return;
        }
        NetOpenBox();
    }

    private void NetOpenBox()
    {
        msg_c2g_map_pickup_diamond msg = new msg_c2g_map_pickup_diamond();
        msg.guid = PlayerManager.GetInstance().guid;
        // The request identifies the box only by its map position.
        msg.pos = BoxPoint.pos;
        NetController.Send<msg_c2g_map_pickup_diamond>((ushort)eTrolMsg.c2g_map_pickup_diamond, msg);

        LockCanvasManager.GetInstance().LockScreen();
        // The box is removed right after sending, so it cannot be tapped again.
        GameObject.Destroy(gameObject);
    }
}

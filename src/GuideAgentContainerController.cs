/*
 * Drives one tutorial step for a list of items. When a NOTIFY_GUIDE_AGENT_CONTAINER broadcast
 * names a step listed in Ids, it announces receipt and shows or hides the one-line guide alert.
 * After 0.2 seconds it points the guide arrow at child number index and lets only that child take
 * input. After 0.3 seconds Delay01 copies ifOpen onto the parent ScrollRect, so the list is locked
 * during a matched step and unlocked otherwise. The listener lives only while the object is
 * enabled, and disabling it unlocks the scroll at once.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using Common.Base;

public class GuideAgentContainerController : MonoBehaviour
{
    /// <summary>
    /// Arrow style for Delay02: OnlyFinger is passed through as is, and any other value is drawn as
    /// UIRect.
    /// </summary>
    public BelongToObjectType type;
    public GuideStepInfo[] Ids;

    private Transform parentTran;
    private Transform transformTarget;

    /// <summary>
    /// 滑动窗口是否开放
    /// </summary>
    private bool ifOpen = true;

    void Start()
    {
    }

    void OnDestroy()
    {
    }


    void OnEnable()
    {
        Messenger.AddListener<GuideStepInfo, int>("NOTIFY_GUIDE_AGENT_CONTAINER", OnNotify);
    }
    void OnDisable()
    {
        Messenger.RemoveListener<GuideStepInfo, int>("NOTIFY_GUIDE_AGENT_CONTAINER", OnNotify);
        // parentTran is only set by OnNotify, so before the first broadcast the Delay01 call below
        // does nothing.
        ifOpen = true;
        Delay01();
    }
    /// <summary>
    /// ifOpen is reset first, so a broadcast for a step not in Ids leaves the scroll unlocked when
    /// Delay01 runs; a duplicate entry in Ids repeats the whole body and schedules Delay02 twice.
    /// </summary>
    private void OnNotify(GuideStepInfo id, int index)
    {
        ifOpen = true;
        for (int i = 0; i < Ids.Length; i++)
        {
            // On a match, index must be below this object's child count, or GetChild throws before
            // any arrow is scheduled.
            if (Ids[i].Group == id.Group && Ids[i].Step == id.Step)
            {//命中了
                //广播收到当前的id和步数
                Messenger.Broadcast<GuideStepInfo>("NOTIFY_GUIDE_AGENT_RECEIVE", id);


                //单句还是多句？
                List<GuideWordData> tempLists = UserGuideManager.GetInstance().GetWordsAndVoiceByGroupEnum(id);
                if (tempLists.Count == 1)
                {//聊天框的内容只有一句
                    GuideCanvasController.GetInstance().HideAlertIf(true);
                    GuideCanvasController.GetInstance().ShowAlert(tempLists[0].Words);
                    MonoSingleton<AudioPlayer>.GetInstance().PlayGuideAudio(tempLists[0].Voice);
                }
                else
                {
                    GuideCanvasController.GetInstance().HideAlertIf(false);
                }


                //基础动作
                transformTarget = gameObject.transform.GetChild(index);
                if (transformTarget != null)
                {
                    Invoke("Delay02", 0.2f);//这么做的原因是不让列表黄金大框抢先提前刷新 ，在出此列表的时候就会闪动一下

                }

            }
        }

        //滑动窗口的黄金大框比第一条引导晚一帧
        parentTran = transform.parent;
        // This runs 0.1 seconds after Delay02, so for a matched step ifOpen already holds
        // Delay02's false when the ScrollRect reads it.
        Invoke("Delay01", 0.3f);
    }


    private void Delay01()
    {
        if (parentTran != null)
        {
            ScrollRect TempScrollRect = parentTran.GetComponent<ScrollRect>();
            if (TempScrollRect != null)
            {
                // ifOpen is false only while the latest broadcast matched a step of this container.
                TempScrollRect.horizontal = ifOpen;
                TempScrollRect.vertical = ifOpen;
            }

        }
    }
    private void Delay02()
    {
        if (transformTarget != null)
        {
            if (type == BelongToObjectType.OnlyFinger)
            {//只放置一个手指
                GuideCanvasController.GetInstance().ArrowUI(transformTarget.gameObject, Vector3.zero, 0, type);
                EventTriggerManager.ClearWhiteList();
                EventTriggerManager.AddWhiteList(transformTarget.gameObject);
                ifOpen = false;
            }
            else
            {//加一个黄金大框
                GuideCanvasController.GetInstance().ArrowUI(transformTarget.gameObject, Vector3.zero, 0, BelongToObjectType.UIRect);
                EventTriggerManager.ClearWhiteList();
                EventTriggerManager.AddWhiteList(transformTarget.gameObject);
                ifOpen = false;

            }

        }
    }




}

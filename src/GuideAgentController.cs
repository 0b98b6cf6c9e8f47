/*
 * Makes a scene object the target of tutorial steps. On each NOTIFY_GUIDE_AGENT broadcast whose
 * group and step appear in Ids, and only while the object is active, it announces receipt, shows
 * or hides the one-line guide alert, then acts by ObjectType. Depending on the type it draws a 2D
 * or 3D arrow or moves the main or map camera toward the object. It also rewrites two separate
 * input lists, EventTriggerManager's and UserGuideWhiteList, with either this object or null. The
 * subscription lasts from Start to OnDestroy, so it stays in place while the object is inactive.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using Common.Base;

/// <summary>
/// 该脚本的代理脚本只管收消息:引导第n步。不做数据共享传递等操作 (因为UI调用 客户端统一调用)
/// </summary>
public class GuideAgentController : MonoBehaviour
{
    ///<summary>
    /// UI ：不动也不该变层级
    /// UIRotation ：可移动，同时要相对层级 lastObject.transform.SetSiblingIndex(thisObject.transform.GetSiblingIndex() - 1);
    /// ThreeD : 视角大小转移，背景有限大小滑动
    /// MapUI:视角转移，背景无限滑动
    /// </summary>
    public BelongToObjectType ObjectType;
    /// <summary>
    /// 对相对比例&绝对比例的依赖
    /// </summary>
    public int scaleDependent;
    /// <summary>
    /// These are the steps this object answers to, matched on both Group and Step.
    /// </summary>
    public GuideStepInfo[] Ids;

    void Start()
    {

        //引导步骤广播
        Messenger.AddListener<GuideStepInfo, Vector3>("NOTIFY_GUIDE_AGENT", OnNotify);
    }

    void OnDestroy()
    {

        Messenger.RemoveListener<GuideStepInfo, Vector3>("NOTIFY_GUIDE_AGENT", OnNotify);
    }

    void Update()
    {
        // DragonArrow objects redraw the 3D arrow every frame while
        // UserGuideWhiteList.IsArrowAmongDrogon is set, not only when a step arrives.
        if (ObjectType == BelongToObjectType.DragonArrow && UserGuideWhiteList.IsArrowAmongDrogon)
        {//拉格龙的3D手指
            GuideCanvasController.GetInstance().ArrowThreeD(gameObject);
        }
    }
    void Awake()
    {

    }

    void OnDisable()
    {
    }
    private void OnNotify(GuideStepInfo id, Vector3 rotation)
    {
        for (int i = 0; i < Ids.Length; i++)
        {
            // The activeSelf check matters because the listener stays registered while the object
            // is inactive; a duplicate entry in Ids runs the step again.
            if (Ids[i].Group == id.Group && Ids[i].Step == id.Step && gameObject.activeSelf)
            {//命中了
                DoingGuideFunc(id, rotation);
            }
        }
    }

    private void DoingGuideFunc(GuideStepInfo id, Vector3 rotation)
    {
        //广播收到当前的id和步数
        Messenger.Broadcast<GuideStepInfo>("NOTIFY_GUIDE_AGENT_RECEIVE", id);
        //单句还是多句？
        List<GuideWordData> tempLists = UserGuideManager.GetInstance().GetWordsAndVoiceByGroupEnum(id);
        // Zero or several lines of text go to the else branch, which calls HideAlertIf(false) and
        // plays no audio.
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

        // ObjectType values not handled anywhere in this chain get only the broadcast and alert
        // handling above.
        if (ObjectType == BelongToObjectType.UIRect || ObjectType == BelongToObjectType.UICycle)
        {//基础动作
            // UIRect and UICycle targets do nothing further unless UserGuideWhiteList.IsItemChild
            // is set.
            if (UserGuideWhiteList.IsItemChild)
            {
                GuideCanvasController.GetInstance().ArrowUI(gameObject, rotation, scaleDependent, ObjectType);
                //黑名单清零
                EventTriggerManager.ClearWhiteList();
                EventTriggerManager.AddWhiteList(gameObject);
                //使白名单的作用失效
                UserGuideWhiteList.ClearWhiteList();
                UserGuideWhiteList.AddWhiteList(null);
            }
        }
        else if (ObjectType == BelongToObjectType.ThreeD)
        {//世界地图的时候，视角有移动
            //打开最下面的所有按钮 
            MainUiNames[] tempMainUiNames = new MainUiNames[] { };
            // The empty name list is sent with true, and the camera is then moved toward this
            // object through the MainCamera scene singleton with 2400 as the value passed.
            Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", tempMainUiNames, true);
            //3D前进
            MonoSceneSingleton<MainCamera>.GetInstance().GetCamera().GetComponent<CameraController>().BeginCameraAutoMoveForGuide(gameObject, 2400f, id, null);
            //大黑名单清零
            EventTriggerManager.ClearWhiteList();
            EventTriggerManager.AddWhiteList(null);
            //使白名单的作用失效
            UserGuideWhiteList.ClearWhiteList();
            UserGuideWhiteList.AddWhiteList(null);

        }
        else if (ObjectType == BelongToObjectType.MapUI)
        {//世界地图上，视角不发生移动
            //黑名单直接添加
            EventTriggerManager.ClearWhiteList();
            // MapUI leaves UserGuideWhiteList untouched, unlike the other branches, and moves the
            // map camera with 30 instead of 2400.
            EventTriggerManager.AddWhiteList(gameObject);

            //世界地图一定不发生3D视角变化但是镜头要有移动
            Camera.main.GetComponent<MapCameraController>().BeginCameraAutoMoveForGuide(gameObject, 30f, id, null);

        }
        else if (ObjectType == BelongToObjectType.OnlyFinger)
        {
            // These are the same steps as the UIRect branch, but without the IsItemChild check.
            GuideCanvasController.GetInstance().ArrowUI(gameObject, rotation, scaleDependent, ObjectType);
            EventTriggerManager.ClearWhiteList();
            EventTriggerManager.AddWhiteList(gameObject);
            //使白名单的作用失效
            UserGuideWhiteList.ClearWhiteList();
            UserGuideWhiteList.AddWhiteList(null);
        }

        else if (ObjectType == BelongToObjectType.Tip)
        {//已经近阶段几乎不使用了
            GuideCanvasController.GetInstance().ArrowUI(gameObject, rotation, scaleDependent, ObjectType);

            //黑名单直接添加
            EventTriggerManager.ClearWhiteList();
            EventTriggerManager.AddWhiteList(gameObject);
            //使白名单的作用失效
            UserGuideWhiteList.ClearWhiteList();
            UserGuideWhiteList.AddWhiteList(null);
        }
        else if (ObjectType == BelongToObjectType.ThreeDNotMove)
        {//已经近阶段几乎不使用了
            GuideCanvasController.GetInstance().ArrowThreeD(gameObject);

            //黑名单直接添加
            EventTriggerManager.ClearWhiteList();
            // The 3D types invert the pattern of the UI types: EventTriggerManager gets null and
            // UserGuideWhiteList gets this object.
            EventTriggerManager.AddWhiteList(null);
            UserGuideWhiteList.ClearWhiteList();
            UserGuideWhiteList.AddWhiteList(gameObject);

            //打开第一个按钮 
            MainUiNames[] tempMainUiNames = new MainUiNames[] { };
            Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", tempMainUiNames, true);
        }
        else if (ObjectType == BelongToObjectType.DragonArrow)
        {
            GuideCanvasController.GetInstance().ArrowThreeD(gameObject);

            //黑名单直接添加
            EventTriggerManager.ClearWhiteList();
            EventTriggerManager.AddWhiteList(null);

            UserGuideWhiteList.ClearWhiteList();
            UserGuideWhiteList.AddWhiteList(gameObject);
        }
    }
}

/*
 * Moves the 3D camera to this object for listed tutorial steps. While the object is enabled it
 * listens for NOTIFY_GUIDE_AGENT_MOVE_TO_TAR. On a matching group and step it shows the main UI
 * buttons, clears the guide arrow, starts the camera move and resets both input lists to null.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.EventSystems;

//引导时3D视角移动到该物体
public class GuideAgentMoveToTar : MonoBehaviour
{

    public GuideStepInfo[] Ids;

    void Start()
    {

    }

    void Update()
    {

    }
    void OnEnable()
    {
        Messenger.AddListener<GuideStepInfo, Vector3>("NOTIFY_GUIDE_AGENT_MOVE_TO_TAR", OnNotify);
    }
    void OnDisable()
    {
        Messenger.RemoveListener<GuideStepInfo, Vector3>("NOTIFY_GUIDE_AGENT_MOVE_TO_TAR", OnNotify);
    }

    void OnNotify(GuideStepInfo id, Vector3 rotation)
    {
        for (int i = 0; i < Ids.Length; i++)
        {
            if (Ids[i].Group == id.Group && Ids[i].Step == id.Step)
            {//命中了
                //打开最下面的所有按钮 
                MainUiNames[] tempMainUiNames = new MainUiNames[] { };
                Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", tempMainUiNames, true);
                //什么其他UI都取消
                GuideCanvasController.GetInstance().ClearArrow();
                // Unlike the ThreeD branch of GuideAgentController, the camera here comes from
                // Camera.main; the rotation argument is not used.
                Camera.main.GetComponent<CameraController>().BeginCameraAutoMoveForGuide(gameObject, 2400f, id, null);
                //大黑名单清零
                EventTriggerManager.ClearWhiteList();
                EventTriggerManager.AddWhiteList(null);
                //使白名单的作用失效
                UserGuideWhiteList.ClearWhiteList();
                UserGuideWhiteList.AddWhiteList(null);
            }
        }
    }
}

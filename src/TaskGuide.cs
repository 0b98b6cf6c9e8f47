/*
 * Drives the task guide overlay: Show turns a task's Guide value into a TaskGuideData request and
 * sends it either to a main-UI button (OnFunctionGuide) or to a building on the map
 * (BuildingGuide). Both routes place an arrow on one lazily created TaskGuideCanvas by converting
 * a world position to canvas-local coordinates. A button route injects a click handler that either
 * closes the guide or arms a next step. A next step is held in mData until the
 * CHECK_NEXT_TASK_GUIDE_STEP message arrives. TaskRewardPanel, separately, hides its panel on any
 * mouse release that is not on its own object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TaskGuideHandler : Common.Base.Singleton<TaskGuideHandler>
{
    /// <summary>
    /// Canvas instance created on first use by the TaskGuide property; every method here reaches it
    /// through that property.
    /// </summary>
    private TaskGuideCanvas mTgc;
    /// <summary>
    /// Step waiting for the CHECK_NEXT_TASK_GUIDE_STEP message; OnChekNextStep sets it and
    /// DoCheckNextStep clears it once it has been shown.
    /// </summary>
    private TaskGuideData mData;

    public TaskGuideCanvas TaskGuide
    {
        get
        {
            // The prefab is instantiated only when nothing is cached, so repeated reads share one
            // canvas.
            if (mTgc == null)
            {
                mTgc = GameObject.Instantiate(Util.LoadResource<TaskGuideCanvas>("Prefab/Control/TaskGuideCanvas"));
            }
            return mTgc;
        }
    }

    /// <summary>
    /// Builds the same request as the Tavern_Recruit case of Show and passes it straight to
    /// BuildingGuide, so the isRun check and flag in Show do not apply.
    /// </summary>
    public void AAAAAAA()
    {
        TaskGuideData curTaskData = new TaskGuideData();
        curTaskData.PreName = PanelName.Task;
        curTaskData.GuideType = TaskGuideType.Tavern_Recruit;
        curTaskData.ID = 62001;

        curTaskData.DataList.Add(TaskGuideType2.Open_Building_Check);

        BuildingGuide(curTaskData);
    }

    /// <summary>
    /// Reports whether any building in the player's upgrading list has the given data id; an empty
    /// list gives false.
    /// </summary>
    private bool OnCheckBuildingQueue(int id)
    {
        List<MapBuilding> queue = Common.Base.Singleton<PlayerData>.GetInstance().GetUpgradingBuilding();
        bool b = false;
        if(queue.Count > 0)
        {
            for(int i = 0; i < queue.Count; i++)
            {
                // Building ids are compared in full, so only a building whose dataId equals id
                // counts as a match.
                if(queue[i].dataId == id)
                {
                    b = true;
                    break;
                }
            }
        }
        return b;
    }

    /// <summary>
    /// 显示引导图片
    /// </summary>
    public void Show(TaskData data)
    {
        // A null task, or a guide that is already running, closes the current guide instead of
        // starting a new one, so a second call while running turns the guide off.
        if (data == null || TaskGuide.isRun)
        {
            TaskGuide.OnDispose(null, null);
            return;
        }

        // The guide is marked as running before the switch; cases that find nothing to guide close
        // the canvas through OnDispose.
        TaskGuide.isRun = true;

        bool isIn = true;

        // The task's Guide integer is read as a TaskGuideType; in the two building cases
        // Parameter[0] is used as a building data id.
        TaskGuideType type = (TaskGuideType)data.Guide;
        TaskGuideData curTaskData = new TaskGuideData();
        curTaskData.PreName = PanelName.Task;
        curTaskData.GuideType = type;

        switch (curTaskData.GuideType)
        {
            case TaskGuideType.Building:
                // A building whose data id is already in the upgrading list gets no guide; the
                // canvas closes instead.
                if (OnCheckBuildingQueue(data.Parameter[0]))
                {
                    isIn = false;
                    TaskGuide.OnDispose(null, null);
                    return;
                }
                curTaskData.ID = data.Parameter[0];
                // CallBack1 is set to ShowArrow, and the request reaches the Building panel inside
                // DialogData when Show runs its callback.
                curTaskData.CallBack1 = TaskGuide.ShowArrow;
                TaskGuide.Show(curTaskData, () =>
                {
                    UIMain.GetInstance().OpenPanel(PanelName.Building, new DialogData(curTaskData));
                });
                break;
            case TaskGuideType.Building_Upgrade:
                if (OnCheckBuildingQueue(data.Parameter[0]))
                {
                    isIn = false;
                    TaskGuide.OnDispose(null, null);
                    return;
                }
                curTaskData.ID = data.Parameter[0];

                // Unlike the Building case, the level-up step goes through BuildingGuide, which
                // moves the camera to the building instead of opening a panel.
                curTaskData.DataList.Add(TaskGuideType2.Open_Building_Level_Up);

                BuildingGuide(curTaskData);
                break;
            case TaskGuideType.Hero:
                // Button cases need the main UI; if UIMain has no instance, nothing is shown.
                if (UIMain.GetInstance() != null)
                {
                    curTaskData.CurGo = UIMain.GetInstance().HeroButton.gameObject;
                    OnFunctionGuide(curTaskData);
                }
                break;
            case TaskGuideType.Add_Friend:
                if (UIMain.GetInstance() != null)
                {
                    curTaskData.CurGo = UIMain.GetInstance().FrdButton.gameObject;
                    OnFunctionGuide(curTaskData);
                }
                break;
            case TaskGuideType.Trap_Totem:
                // Fixed building data ids replace task parameters here, and each of these cases
                // adds the Open_Building_Check step.
                curTaskData.ID = 60201;

                curTaskData.DataList.Add(TaskGuideType2.Open_Building_Check);

                BuildingGuide(curTaskData);
                break;
            case TaskGuideType.Resource_Upgrade:
                curTaskData.ID = 60301;

                curTaskData.DataList.Add(TaskGuideType2.Open_Building_Check);

                BuildingGuide(curTaskData);
                break;
            case TaskGuideType.Treasure_Upgrade:
                curTaskData.ID = 60501;

                curTaskData.DataList.Add(TaskGuideType2.Open_Building_Check);

                BuildingGuide(curTaskData);
                break;
            case TaskGuideType.Tavern_Recruit:
                curTaskData.ID = 62001;

                curTaskData.DataList.Add(TaskGuideType2.Open_Building_Check);

                BuildingGuide(curTaskData);
                break;
            case TaskGuideType.Captain:
                // Captain is found by scene path in BuildingGuide rather than by ID; 1600 is the
                // height later used to raise the arrow above the target.
                curTaskData.ID = 70201;
                BuildingGuide(curTaskData, 1600);
                break;
            case TaskGuideType.Combat_Pve:
                if (UIMain.GetInstance() != null)
                {
                    curTaskData.CurGo = UIMain.GetInstance().MapButton.gameObject;
                    OnFunctionGuide(curTaskData);
                }
                break;
            case TaskGuideType.Combat_Iron_Throne:
                if (UIMain.GetInstance() != null)
                {
                    curTaskData.CurGo = UIMain.GetInstance().MapButton.gameObject;

                    curTaskData.DataList.Add(TaskGuideType2.Move_Steel_Throne);

                    // With CallBack1 set, clicking the map button arms the next step instead of
                    // closing the guide.
                    curTaskData.CallBack1 = OnChekNextStep;

                    OnFunctionGuide(curTaskData);
                }
                break;
            case TaskGuideType.Combat_Reward:
                if (UIMain.GetInstance() != null)
                {
                    curTaskData.CurGo = UIMain.GetInstance().MapButton.gameObject;

                    curTaskData.DataList.Add(TaskGuideType2.Offer_A_Reward);

                    curTaskData.CallBack1 = OnChekNextStep;

                    OnFunctionGuide(curTaskData);
                }
                break;
            case TaskGuideType.Combat_Defense:
                if (UIMain.GetInstance() != null)
                {
                    curTaskData.CurGo = UIMain.GetInstance().MapButton.gameObject;

                    curTaskData.DataList.Add(TaskGuideType2.Combat_Defense);

                    curTaskData.CallBack1 = OnChekNextStep;

                    OnFunctionGuide(curTaskData);
                }
                break;
            case TaskGuideType.Registration:
                if (UIMain.GetInstance() != null)
                {
                    curTaskData.CurGo = UIMain.GetInstance().HeroButton.gameObject;
                    OnFunctionGuide(curTaskData);
                }
                break;
            default:
                // Unhandled guide types close the canvas at once.
                isIn = false;
                TaskGuide.OnDispose(null, null);
                break;
        }
    }

    public void OnFunctionGuide(TaskGuideData data)
    {
        // UNFOLD_FUNCTION_PANEL is read as a float. A positive value shows the canvas now and
        // places the arrow after a timer scaled by 1000, e.g. 0.5 becomes 500. Otherwise arrow
        // placement is handed to TaskGuide.Show as its callback.
        float waitTime = (float)Messenger.RequireValue("UNFOLD_FUNCTION_PANEL");
        if (waitTime > 0)
        {
            TaskGuide.Show(data, null);
            Common.Base.TimerManager.AddTimer((uint)(waitTime * 1000), 0, () =>
            {
                DoFunctionGuideHandler(data);
            });
        }
        else
        {
            TaskGuide.Show(data, () =>
            {
                DoFunctionGuideHandler(data);
            });
        }
    }

    private void DoFunctionGuideHandler(TaskGuideData data)
    {
        Vector3 iconPos = data.CurGo.transform.localPosition;
        Vector2 pos;
        // The button's world position goes to screen space through the UI camera, then to a point
        // local to the guide canvas rect.
        Vector3 screenPos = UICamera.GetInstance().GetCamera().WorldToScreenPoint(data.CurGo.transform.position);
        RectTransformUtility.ScreenPointToLocalPointInRectangle(TaskGuide.tf, screenPos, TaskGuide.canvas.worldCamera, out pos);
        RectTransform rt = data.CurGo.GetComponent<RectTransform>();
        // Lifts the arrow above the button by half the arrow's height, the button's full height
        // and 20 more; e.g. arrow height 60 and button height 100 move y from 0 to 30+100+20=150.
        pos.Set(pos.x, pos.y + TaskGuide.rtArrow.sizeDelta.y * 0.5f + rt.sizeDelta.y + 20);
        data.Pos = pos;
        data.PosType = (int)EWarringPos.Vec_Up;
        TaskGuide.ShowArrow(data);

        // The target button's click is intercepted, so the guide reacts when the player presses
        // it.
        EventTriggerManager.InjectClickHandler(data.CurGo, (go) =>
        {
            ClickInjectButton(go, data);
        });
    }

    private void ClickInjectButton(GameObject go, TaskGuideData data)
    {
        // Runs the step's CallBack1 if one is set; otherwise the guide closes. Either way, the
        // injected handler is then replaced with null for the clicked object.
        if (data.CallBack1 != null)
        {
            data.CallBack1(data);
        }
        else
        {
            TaskGuide.OnDispose(null, null);
        }
        EventTriggerManager.InjectClickHandler(go, null);
    }

    private void BuildingGuide(TaskGuideData data, int height = 0)
    {
        // Every BuildingEditor selection kind is cleared first, so no earlier selection stays set
        // while the camera moves to the target.
        BuildingEditor.GetInstance().SetCurSelectedBuilding(null);
        BuildingEditor.GetInstance().SetCurSelectedBusinessman(null);
        BuildingEditor.GetInstance().SetCurSelectedHeartTree(null);
        BuildingEditor.GetInstance().SetCurSelectedCarriage(null);

        List<MapBuilding> list = new List<MapBuilding>();
        GameObject cur = null;
        // Captain targets a fixed scene object found by hierarchy path. Every other type looks up
        // the player's buildings with data id ID, so the list stays empty for Captain.
        if (data.GuideType == TaskGuideType.Captain)
        {
            cur = GameObject.Find("Scene/model/m_b_longxue_01 (1)");
        }
        else
        {
            list = PlayerData.GetInstance().GetBuildingByDataId(data.ID);
        }

        // If nothing is found, the method returns without showing or closing the canvas.
        if (list.Count > 0 || cur != null)
        {
            // Buildings are ordered by LevelNum and the first with LevelUPTime of 0 is chosen. If
            // all are upgrading and there is no scene object, nothing happens.
            list = Util.AutoSort(list, new MemberInfoStringBool("LevelNum", true));
            MapBuilding dic = null;
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].LevelUPTime == 0)
                    {
                        dic = list[i];
                        break;
                    }
                }
            }

            if (dic != null || cur != null)
            {
                if (cur == null)
                {
                    // The map object for the chosen building comes from BuildingManager by the
                    // building's id.
                    cur = BuildingManager.GetInstance().GetNormalBuilding(dic.id);
                }

                Camera camera = MainCamera.GetInstance().GetCamera();
                if (camera != null && cur != null)
                {
                    TaskGuide.Show(data, null);
                    BuildingShowComplete(data, height, camera, cur);
                }
                else
                {
                    TaskGuide.OnDispose(null, null);
                    // The log prints "go is null" when no building was chosen, which is the
                    // Captain path.
                    Debug.LogError(string.Format("not found buiding, id:{0}", dic == null ? "go is null" : dic.id.ToString()));
                }
            }
        }
    }

    private void BuildingShowComplete(TaskGuideData data, int height, Camera camera, GameObject go)
    {
        if (data.GuideType == TaskGuideType.Captain)
        {
        }
        else
        {
            // Non-Captain targets get MouseUpInNotFightScene called on their Building component
            // before the camera moves.
            Building building = go.GetComponent<Building>();
            building.MouseUpInNotFightScene();
        }
        
        // When the camera move completes, Captain places the arrow itself and points the portal's
        // callback at the canvas next-step check; other types go straight to that check.
        camera.GetComponent<CameraController>().BeginCameraAutoMoveForGuide(go, 4300, null, () =>
        {
            Vector3 pos = go.transform.position;
            if (data.GuideType == TaskGuideType.Captain)
            {
                ScenePortalController spc = go.GetComponent<ScenePortalController>();
                spc.TaskGuideHandlerCallBack = TaskGuide.OnChekNextStep;

                // Height is scaled by MonoUtil's expand factor before raising world y; e.g. 1600
                // with a factor of 0.5 adds 800.
                pos.Set(pos.x, pos.y + height * Common.Base.MonoSingleton<MonoUtil>.GetInstance().GetExpandFactor(), pos.z);
                data.CurGo = go;
                Building_Upgrade_Camera_Callback(data, pos, camera);
            }
            else
            {
                TaskGuide.OnChekNextStep();
            }
        });
    }

    /// <summary>
    /// Projects a world point through the given camera to screen space, then into the canvas rect,
    /// and shows the arrow there with PosType Vec_Up.
    /// </summary>
    private void Building_Upgrade_Camera_Callback(TaskGuideData data, Vector3 pos, Camera camera)
    {
        Vector2 anchoredPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(TaskGuide.canvas.transform as RectTransform, camera.WorldToScreenPoint(pos), TaskGuide.canvas.worldCamera, out anchoredPos);
        data.Pos = anchoredPos;
        data.PosType = (int)EWarringPos.Vec_Up;
        TaskGuide.ShowArrow(data);
    }

    /// <summary>
    /// Stores the step and listens for CHECK_NEXT_TASK_GUIDE_STEP; removing the listener first
    /// keeps repeated calls from stacking registrations.
    /// </summary>
    public void OnChekNextStep(TaskGuideData data)
    {
        mData = data;
        Messenger.RemoveListener("CHECK_NEXT_TASK_GUIDE_STEP", DoCheckNextStep);
        Messenger.AddListener("CHECK_NEXT_TASK_GUIDE_STEP", DoCheckNextStep);
    }

    /// <summary>
    /// Acts once per stored step: it shows the step, stops listening and clears mData, so later
    /// messages are ignored until OnChekNextStep is called again.
    /// </summary>
    private void DoCheckNextStep()
    {
        if (mData != null)
        {
            TaskGuide.Show(mData, OnDelay);
            Messenger.RemoveListener("CHECK_NEXT_TASK_GUIDE_STEP", DoCheckNextStep);
            mData = null;
        }
    }

    /// <summary>
    /// Callback given to Show in DoCheckNextStep; forwards to the canvas's own parameterless
    /// OnChekNextStep.
    /// </summary>
    private void OnDelay()
    {
        TaskGuide.OnChekNextStep();
    }
}

/// <summary>
/// Request passed between the handler, the canvas and panels: ID is a building data id, CurGo is
/// the target object, Pos is the canvas-local arrow point, DataList holds follow-up steps, and
/// CallBack1 is run when an injected button is clicked.
/// </summary>
public class TaskGuideData
{
    public PanelName PreName;
    public int ID;
    public TaskGuideType GuideType;
    public Vector2 Pos;
    public int PosType;
    public float Height;
    public Vector2 Scale = Vector2.one;
    public GameObject CurGo;
    public List<TaskGuideType2> DataList = new List<TaskGuideType2>();
    public Callback Callback0;
    public Callback<TaskGuideData> CallBack1;
    public Callback CallBack2;
}

public class TaskRewardPanel : MonoBehaviour   
{
    /// <summary>
    /// Hides the panel on any left mouse release unless the EventSystem's selected object is this
    /// panel itself.
    /// </summary>
    void Update()
    {
        //按下鼠标将提示面板隐藏
        if (Input.GetMouseButtonUp(0))
        {
            if (UnityEngine.EventSystems.EventSystem.current != null &&
                UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject != null &&
                UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.gameObject != null &&
                 UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.gameObject == gameObject)
            {
                //点击的是任务的领取按钮
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}

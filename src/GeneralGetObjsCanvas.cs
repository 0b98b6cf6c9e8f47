/*
 * Plays a reward sequence: StartShow takes a queue of obtained objects, builds one empty slot per
 * entry under Container and starts dequeuing 0.1 seconds later. Each entry becomes an item drawn
 * from an atlas chosen by its type. The first five slide in from PosStart; after a slide, a hero
 * or captain pauses the chain while its detail panel is open, and the chain resumes when that
 * panel broadcasts its close. Later entries are placed instantly without pausing. Once the queue
 * is empty a flickering prompt appears, and the next tap clears the slots, hides the panel and
 * runs the end callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Common.Base;
using System;
using Common.Tools;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GeneralGetObjsCanvas : MonoSceneSingleton<GeneralGetObjsCanvas>
{
    public Transform Container;
    /// <summary>
    /// One slot per entry of the current queue; itemIndex picks the next one, so slots and placed
    /// items stay in step.
    /// </summary>
    private UnityEngine.Transform[] PTransforms;
    public Transform PosStart;

    public GameObject MGeneralGetObjsPanel;
    public GeneralGetHeroPanel MGeneralGetHeroPanel;
    public GeneralGetCaptainPanel MGeneralGetCaptainPanel;

    /// <summary>
    /// StartShow adopts the caller's queue object, so dequeuing here also empties the caller's
    /// queue.
    /// </summary>
    private Queue<GetObj> getObjsQueue = new Queue<GetObj>();
    private int showCount;
    private int itemIndex;

    /// <summary>
    /// Set only when the queue runs dry; until then canvas taps do nothing.
    /// </summary>
    private bool showOver;
    /// <summary>
    /// The object being shown; read after its slide tween and compared against close broadcasts.
    /// </summary>
    private GetObj curGetObj;

    private Callback endCallBack;
    public Text TextClickPmt;

    void Start()
    {
        EventTriggerManager.SetClickHandler(MGeneralGetObjsPanel.gameObject, OnCanvasClick);
        Messenger.AddListener<GetObj>("OnShowHeroOrCaptainClose", OnShowHeroOrCapClose);
    }

    void OnCanvasClick(GameObject go, PointerEventData eventData)
    {
        if (showOver )
        {
            showOver = false;
            getObjsQueue.Clear();
            showCount = 0;
            itemIndex = 0;
            curGetObj = null;

            // GetComponentsInChildren also returns a component on Container itself, hence the
            // check; DestroyImmediate removes each slot, and the items parented under it, at once
            // rather than at the end of the frame.
            GetObjPos[] arrs = Container.GetComponentsInChildren<GetObjPos>();
            for (int i = 0; i < arrs.Length; i++)
            {
                if (arrs[i].transform != Container)
                {
                    DestroyImmediate(arrs[i].gameObject);
                }
            }

            MGeneralGetObjsPanel.SetActive(false);

            Messenger.Broadcast ("NOTIFY_CLOSE_GENERAL_GET_OBJ");

            if (endCallBack != null)
            {
                endCallBack();
            }

        }
    }
    protected override void OnSingletonDestroy()
    {
        EventTriggerManager.SetClickHandler(MGeneralGetObjsPanel.gameObject, null);
        // Undoes the click handler and listener registered in Start.
        Messenger.RemoveListener<GetObj>("OnShowHeroOrCaptainClose", OnShowHeroOrCapClose);

    }
    void Update()
    {

    }
    void AddQueue(GetObj obj)
    {
        getObjsQueue.Enqueue(obj);
    }
    public void StartShow(Queue<GetObj> tempQueue,Callback funCallback = null)
    {
        showOver = false;
        getObjsQueue = tempQueue;
        endCallBack = funCallback;

        TextClickPmt.gameObject.SetActive(false);
        // An empty queue returns here with showOver still false, so this call never reaches the
        // end callback.
        if (getObjsQueue.Count == 0)
        {
            return;
        }
        if (!MGeneralGetObjsPanel.activeSelf)
        {
            MGeneralGetObjsPanel.gameObject.SetActive(true);
        }

        // Up to five entries pivot Container at its top center; six or more pivot it at its top
        // left.
        if (getObjsQueue.Count <= 5)
        {
            Container.transform.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 1f);
        }
        else
        {
            Container.transform.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
        }

        PTransforms = new Transform[getObjsQueue.Count];

        for (int i = 0; i < getObjsQueue.Count; i++)
        {
            // Each slot is a clone of PosStart, reset to the container origin at unit scale and
            // named Pos0, Pos1 and so on.
            var newPos = (GameObject)GameObject.Instantiate(PosStart.gameObject);
            newPos.gameObject.SetActive(true);
            newPos.transform.SetParent(this.Container);
            newPos.transform.localPosition = Vector3.zero;
            newPos.transform.localScale = Vector3.one;
            newPos.name = string.Format("Pos{0}", i);
            PTransforms[i] = newPos.transform;
        }

        showCount = getObjsQueue.Count;

        // The first entry is dequeued after 0.1 seconds through Func01, which is looked up by
        // name.
        Invoke("Func01", 0.1f);

        Messenger.Broadcast("NOTIFY_OPEN_GENERAL_GET_OBJ");

    }
    void DoFlicker()
    {
        TextClickPmt.DOFade(TextClickPmt.color.a == 0 ? 1 : 0, 0.9f).OnComplete(DoFlicker).SetEase(Ease.InCubic);
    }
    void Func01()
    {
        if (getObjsQueue != null && getObjsQueue.Count > 0)
        {
            ShowOneGetObj(getObjsQueue.Dequeue());
        }
    }
    void ContinueShow()
    {
        // Finishing: the prompt fades out and then flickers through DoFlicker until the next
        // canvas tap.
        if (getObjsQueue.Count == 0)
        {
            showOver = true;
            TextClickPmt.gameObject.SetActive(true);
            TextClickPmt.DOKill();
            TextClickPmt.DOFade(0, 0.9f).OnComplete(DoFlicker);
            return;
        }
        ShowOneGetObj(getObjsQueue.Dequeue());

    }

    // 每次显示一个对象
    void ShowOneGetObj(GetObj obj) 
    {
        curGetObj = obj;
        var item = Util.LoadResource<GameObject>("Prefab/Control/GeneralGetObjsItem");
        var newItem = (GameObject)GameObject.Instantiate(item.gameObject);
        var itemComponent = newItem.GetComponent<GeneralGetObjsItem>();
        // Sets the name of the item's GameObject.
        itemComponent.name = "test" + itemIndex;

        // The atlas follows the object type; an unlisted type skips Init, but the item is still
        // placed in its slot.
        switch (obj.type)
        {
            case GetObjType.Source:
                var atlas = Util.LoadResource<Atlas>("Atlas/Currency");
                itemComponent.Init(atlas, obj.Icon, obj.name, obj.num,obj.grade);
                break;
            case GetObjType.Item:
                var atlas2 = Util.LoadResource<Atlas>("Atlas/Goods");
                itemComponent.Init(atlas2, obj.Icon, obj.name, obj.num,obj.grade);
                break;
            case GetObjType.Hero:
                var atlas3 = Util.LoadResource<Atlas>("Atlas/Herohead");
                itemComponent.Init(atlas3, obj.Icon, obj.name, obj.num,obj.grade);
                break;
            case GetObjType.Captain:
                var atlas4 = Util.LoadResource<Atlas>("Atlas/FightUI");
                itemComponent.Init(atlas4, obj.Icon, obj.name, obj.num,obj.grade);
                break;
            case GetObjType.Treasure:
                var atlas5 = Util.LoadResource<Atlas>("Atlas/Teasure");
                itemComponent.Init(atlas5, obj.Icon, obj.name, obj.num, obj.grade);
                break;
            case GetObjType.Trigger:
                var atlas6 = Util.LoadResource<Atlas>("Atlas/Totemandtrap");
                itemComponent.Init(atlas6, obj.Icon, obj.name, obj.num, obj.grade);
                break;
            default:
                break;
        }

        // With seven entries, items 0 to 4 slide in one after another, and items 5 and 6 appear at
        // their slot centers with no pause, recursing through ContinueShow.
        if (itemIndex < 5)
        {
            itemComponent.transform.SetParent(PTransforms[itemIndex]);
            var newpos = itemComponent.transform.localPosition;
            newpos.y = 0;
            itemComponent.transform.localPosition = newpos;
            // The item starts at PosStart's world position, and its local x is tweened to the slot
            // center over 0.5 seconds.
            itemComponent.transform.position = PosStart.transform.position;
            newItem.transform.localScale = Vector3.one;
            
            itemIndex++;
            itemComponent.transform.DOLocalMoveX(0, 0.5f).OnComplete(OnItemMovingDone);
        }
        else
        {
            itemComponent.transform.SetParent(PTransforms[itemIndex]);
            itemComponent.transform.localPosition = Vector3.zero;
            
            newItem.transform.localScale = Vector3.one;
            itemIndex++;
            ContinueShow();
        }
    }

    public void ShowHeroOrCap(GetObj tempObj, Callback fnCallback = null)
    {
        // Other types do nothing; each panel is opened before InitGetObj fills it.
        if (tempObj.type == GetObjType.Hero || tempObj.type == GetObjType.Captain)
        {
            if (tempObj.type == GetObjType.Hero)
            {
                MGeneralGetHeroPanel.OpenPanel();
                MGeneralGetHeroPanel.InitGetObj(tempObj, fnCallback);
            }

            if (tempObj.type == GetObjType.Captain)
            {
                MGeneralGetCaptainPanel.OpenPanel();
                MGeneralGetCaptainPanel.InitGetObj(tempObj, fnCallback);
            }
        }

    }


    private void OnItemMovingDone()
    {
        // Heroes and captains stop the chain here; it resumes in OnShowHeroOrCapClose.
        if (curGetObj.type == GetObjType.Hero || curGetObj.type == GetObjType.Captain)
        {
            ShowHeroOrCap(curGetObj);
            return;
        }
        else
        {
            ContinueShow();
        }
    }

    void OnShowHeroOrCapClose(GetObj arg1)
    {
        // Reference comparison: a close for any other object, such as one shown through
        // ShowHeroOrCap outside the sequence, is ignored.
        if (arg1 != null && arg1 == curGetObj)
        {
            ContinueShow();
        }
    }
}
/// <summary>
/// Describes one obtained object: sprite name, display name, count and grade for the item row, plus
/// a type and a table id. Under the hero panel's % 10000 / 100 rule, the default dataID 10010001
/// gives quality 0.
/// </summary>
public class GetObj
{
    public Callback func;
    public GetObjType type = GetObjType.Hero;
    public string Icon = string.Empty;
    public int grade = 3;
    public string name = string.Empty;
    public int dataID = 10010001;
    public int num = 2;
}

/*
 * Shows one slot: an icon from an atlas prefab, an optional quality frame and a count, with a
 * press-and-hold tip and an optional click callback. Each Init* overload either builds a data
 * object from an ID or takes one, loads the atlas prefab for its kind from Resources, and passes
 * the icon, quality, name and description to Init. Init stores these values and registers the
 * pointer handlers. Pressing shows the shared ItemSlotTips beside the slot, releasing hides it,
 * and a click hands the slot type, data and TempData to ClickCallBack. Slots set up only with
 * ItemId in the inspector are filled in Start.
 */
using Common.Base;
using Common.Tools;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemSlot:MonoBehaviour
{
    /// <summary>
    /// icon
    /// </summary>
    public  AtlasImage imgIcon;
    /// <summary>
    /// 品质框
    /// </summary>
    public AtlasImage imgQuality;
    /// <summary>
    /// 数量 如果没数量 可不选
    /// </summary>
    public Text txtNum;
    public RectTransform rect;

    /// <summary>
    /// -1 means no ID; Start fills the slot from ItemId only when no Init call has already stored
    /// data.
    /// </summary>
    public int ItemId = -1;
    public bool ShowQuality;
    //点击回调 如果需要
    public Callback<SlotType, object ,object> ClickCallBack;
    //点击回调 可选的临时数据
    public object TempData;
    public enum SlotType
    {
        RESOURSE,//资源
        ITEM,//物品
        TREASURE,//宝具
        HERO,//伙伴
        TRIGGER,//陷阱与符文
    }

    private object mData;

    private ItemSlotTips mTips;
    private Transform parentTf;
    /// <summary>
    /// When false, neither Init nor Start registers pointer handlers, so the slot shows no tip and
    /// never calls ClickCallBack.
    /// </summary>
    public bool AddMouseEvent = true;//不想加Tips事件

    private string mName;
    private string mDesc;
    private SlotType mCurType;

    /// <summary>
    /// 根据道具ID 初始化tips表现
    /// </summary>
    /// <param name="id"></param>
    public void InitItem(int id,bool showQuality = false,int num = 0,Transform tf = null)
    {
        ItemData data = new ItemData();
        ItemId = id;
        data.InitById(-1, id);
        InitItem(data, showQuality, num, tf);
    }

    /// <summary>
    /// 根据道具数据 初始化tips表现
    /// </summary>
    /// <param name="Data"></param>
    /// <param name="showQuality"></param>
    public void InitItem(ItemData data, bool showQuality = false, int num = 0, Transform tf = null )
    {
        // The framed icon and the frame go together: with showQuality false the icon without
        // background is used, and quality -1 hides the frame.
        string url = showQuality ? data.icon : data.iconnobackground;
        GameObject obj = Util.LoadResource<GameObject>("Atlas/Goods");
        Atlas atlas = obj.GetComponent<Atlas>();

        Init(atlas, url,showQuality? data.quality : - 1, data.name, data.remarks, data, SlotType.ITEM,num, tf);

    }

    /// <summary>
    /// 根据ResType 初始化tips表现
    /// </summary>
    /// <param name="type"></param>
    public void InitResourse(SourceType type, int num = 0, Transform tf = null, bool hasBg = false)
    {
        string url = Singleton<TableDataManager>.GetInstance().resource.GetString((int)type, hasBg ? "icon_bg" : "icon");
        string name = Singleton<TableDataManager>.GetInstance().resource.GetString((int)type, "name");
        GameObject obj = Util.LoadResource<GameObject>("Atlas/Currency");
        Atlas atlas = obj.GetComponent<Atlas>();
        // Passing 0 as quality when hasBg is true keeps the frame visible, and Init then sets its
        // sprite from grade 0. Resources pass null data and an empty description.
        imgQuality.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade(QualityEnum.NONE);
        Init(atlas, url,hasBg? 0 : -1, name, string.Empty, null, SlotType.RESOURSE, num, tf);
    }

    /// <summary>
    /// 根据宝具ID 初始化tips
    /// </summary>
    /// <param name="dataId"></param>
    public void InitTreasure(int dataId, int num, Transform tf = null)
    {
        TreasureData data = new TreasureData();
        data.InitById(0, dataId);
        InitTreasure(data, num, tf);
    }

    /// <summary>
    /// 根据宝具数据 初始化tips表现
    /// </summary>
    /// <param name="data"></param>
    public void InitTreasure(TreasureData data, int num, Transform tf = null)
    {
        GameObject obj = Util.LoadResource<GameObject>("Atlas/Teasure");
        Atlas atlas = obj.GetComponent<Atlas>();
        // The description is picked from remarks by the treasure's quality, so remarks needs an
        // entry at that index.
        Init(atlas, data.icon, data.quality, data.name, data.remarks[data.quality], data, SlotType.TREASURE, num, tf);
    }

    /// <summary>
    /// 根据伙伴ID 初始化tips
    /// </summary>
    /// <param name="dataId"></param>
    public void InitHero(int dataId, int num, Transform tf = null)
    {
        ArmyHeroData data = new ArmyHeroData();
        data.InitById(0, dataId);
        InitHero(data, num, tf);
    }

    /// <summary>
    /// 根据伙伴数据 初始化tips表现
    /// </summary>
    /// <param name="data"></param>
    public void InitHero(ArmyHeroData data, int num, Transform tf = null)
    {
        GameObject obj = Util.LoadResource<GameObject>("Atlas/Herohead");
        Atlas atlas = obj.GetComponent<Atlas>();
        Init(atlas, data.headIcon_square, data.Quality, data.name, data.Desc, data, SlotType.HERO, num, tf);
    }

    /// <summary>
    /// 根据陷阱ID 初始化tips
    /// </summary>
    /// <param name="dataId"></param>
    public void InitTrigger(int id, int num, Transform tf = null)
    {
        TrapAndStatueBase data = new TrapAndStatueBase();
        data.InitByDataId(id);
        InitTrigger(data, num, tf);
    }

    /// <summary>
    /// 根据陷阱数据 初始化tips表现
    /// </summary>
    /// <param name="data"></param>
    public void InitTrigger(TrapAndStatueBase data, int num, Transform tf = null)
    {
        GameObject obj = Util.LoadResource<GameObject>("Atlas/Totemandtrap");
        Atlas atlas = obj.GetComponent<Atlas>();
        Init(atlas, data.Icon, data.Quality, data.Name, data.Desc, data, SlotType.TRIGGER, num, tf);
    }

    /// <summary>
    /// tips初始化范型
    /// </summary>
    /// <param name="atlas"></param>
    /// <param name="iconName"></param>
    /// <param name="quality"></param>
    /// <param name="name"></param>
    /// <param name="desc"></param>
    public void Init(Atlas atlas, string iconName, int quality, string name, string desc, object obj,SlotType type,int num = 0, Transform tf = null)
    {
        parentTf = tf;

        // A quality of -1 or less hides the frame; 0 and above selects the frame sprite for that
        // grade.
        ShowQuality = quality > -1;
        mData = obj;
        mName = name;
        mDesc = desc;
        mCurType = type;

        Num = num;
        if (imgQuality != null)
        {
            imgQuality.enabled = ShowQuality;
            if (ShowQuality)
            {
                imgQuality.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)quality);
            }            
        }

        imgIcon.atlas = atlas;
        imgIcon.spriteName = iconName;

        // Registering here covers slots initialised after Start has already run.
        if (AddMouseEvent)
        {
            EventTriggerManager.SetDownHandler(gameObject, OnDownHandler);
            EventTriggerManager.SetUpHandler(gameObject, OnUpHandler);
            EventTriggerManager.SetClickHandler(gameObject, OnClickHandler);
        }
    }

    /// <summary>
    /// The count lives only in txtNum: the getter parses the displayed text back, and without
    /// txtNum reads give 0 and writes are ignored.
    /// </summary>
    public int Num
    {
        get
        {
            if (txtNum != null)
            {
                return int.Parse(txtNum.text);
            }
            return 0;
        }
        set
        {
            if (txtNum != null)
            {
                txtNum.text = value <= 0 ? string.Empty : UIHellper.ConvertInt(value);            
            }
        }
    }

    private void Start()
    {
        // A slot with neither an ID nor data has nothing to show, so no handlers are added.
        if (ItemId == -1 && mData == null)
        {
            return;
        }
        if (AddMouseEvent)
        {
            EventTriggerManager.SetDownHandler(gameObject, OnDownHandler);
            EventTriggerManager.SetUpHandler(gameObject, OnUpHandler);
            EventTriggerManager.SetClickHandler(gameObject, OnClickHandler);
        }

        //某些界面可能不是确认是哪种类型。那么就只传入ID 需求如此
        if (ItemId != -1 && mData == null)
        {
            // Data stored by an earlier Init call keeps Start from overwriting the slot with the
            // ID-only item lookup.
            InitItem(ItemId, ShowQuality);
        }
    }

    private void OnClickHandler(GameObject go, PointerEventData eventData)
    {
        if (ClickCallBack != null)
        {
            ClickCallBack(mCurType,mData,TempData);
        }
    }

    private void OnDownHandler(GameObject go, PointerEventData eventData)
    {
        // Resource slots show no tip.
        if (mCurType == SlotType.RESOURSE)
        {
            return;
        }
        mTips = ItemSlotTips.Instance;

        Vector2 rectPos;
        // The tip is reparented under parentTf when one is given, otherwise under the slot's
        // parent. rectPos is the slot's position in that same parent's space: taken directly from
        // localPosition, or converted from the world position by InverseTransformPoint.
        if (parentTf == null)
        {
            mTips.rectBg.SetParent(rect.parent);
            rectPos = rect.localPosition;
        }
        else
        {
            mTips.rectBg.SetParent(parentTf);
            rectPos = parentTf.InverseTransformPoint(rect.position);
        }      
        // SetParent keeps the world transform, so local rotation, scale and position are reset to
        // give the tip a neutral pose under its new parent before Show places it from rectPos and
        // the slot height.
        mTips.rectBg.localRotation = Quaternion.identity;
        mTips.rectBg.localScale = Vector3.one;
        mTips.rectBg.localPosition = Vector3.zero;
        mTips.Show(mName, mDesc, rectPos, rect.rect.height);
    }

    private void OnUpHandler(GameObject go, PointerEventData eventData)
    {
        // mTips stays null until a non-resource slot has been pressed, so a release with no tip
        // shown does nothing.
        if (mTips == null)
            return;
        mTips.Hide();
    }

    private void OnDestroy()
    {
        parentTf = null;
        ClickCallBack = null;
        mData = null;
    }
}

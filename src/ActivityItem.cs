/*
 * Shows one PVE level row in a list and keeps exactly one row highlighted. Init reads the pve
 * table for the level's map name, level, star rating and level type, and sets the row's initial
 * highlight. Clicking the row or its spy button broadcasts REFRESH_PVE_CUR_ACT with the row's ids.
 * Every live row listens to that message and highlights itself only when the unique id matches, so
 * the rows need no reference to each other. The spy button also records the map to enter and loads
 * that map's scene.
 */
using UnityEngine;
using Common.Base;
using UnityEngine.UI;
using Common.Tools;

public class ActivityItem : MonoBehaviour {

    public Text mName;
    public Text mLevel;
    public Text mIsRare;
    public GameObject bgImg1;
    public GameObject bgImg2;
    public AtlasImage[] mStars;
    public GameObject mSpyBtn;

    private int mId;        // pve表id
    /// <summary>
    /// Selection is compared on this id, not on mId, so two rows that share a pve id still
    /// highlight separately.
    /// </summary>
    private int mOnlyId;    // 同一个副本的唯一id
    private bool isCur;

	void Start () {
        EventTriggerManager.SetClickHandler(mSpyBtn, OnSpyBtnClick);
        EventTriggerManager.SetClickHandler(gameObject, OnItemClick);
        
        // Added here and removed in OnDestroy, so the messenger keeps no handler for a destroyed
        // row.
        Messenger.AddListener<int, int>("REFRESH_PVE_CUR_ACT", SetItemClick);
	}

    void OnDestroy()
    {
        Messenger.RemoveListener<int, int>("REFRESH_PVE_CUR_ACT", SetItemClick);
    }

    void Update()
    {
    }

    public void Init(int id, int onlyid, bool b)
    {
        mId = id;
        mOnlyId = onlyid;
        // The same pairing as SetItemClick: bgImg2 active is the selected look, bgImg1 active is
        // the unselected look.
        if(b)
        {
            bgImg1.SetActive(false);
            bgImg2.SetActive(true);
        }
        else
        {
            bgImg1.SetActive(true);
            bgImg2.SetActive(false);
        }

        TableInfo table = Singleton<TableDataManager>.GetInstance().pveTable;
        TableInfo mapidTable = Singleton<TableDataManager>.GetInstance().mapidTable;
        int mapid = table.GetInt(id, "mapid");
        mName.text = mapidTable.GetString(mapid, "name");
        mLevel.text = string.Format("Lv.{0}",table.GetInt(id, "levellv"));
        int star = table.GetInt(id, "levelgrade");
        // The first `star` slots are lit and the rest are dimmed. For example, levelgrade 2 lights
        // slots 0 and 1 and dims slot 2, and any value of 3 or more lights all three. mStars needs
        // at least three entries.
        for (int i = 0; i<3;i++)
        {
            if(star > i)
            {
                mStars[i].spriteName = "image_star_01";
            }
            else
            {
                mStars[i].spriteName = "pve_xing02";
            }
        }
        int israre = table.GetInt(id, "leveltype");
        // A leveltype of 1 hides the rare label, and any other value shows it.
        if (israre == 1)
        {
            mIsRare.gameObject.SetActive(false);
        }
        else
        {
            mIsRare.gameObject.SetActive(true);
        }
        
    }

    public void OnSpyBtnClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Broadcasting first updates the highlight across the whole list before the scene load
        // starts.
        Messenger.Broadcast<int, int>("REFRESH_PVE_CUR_ACT", mId, mOnlyId);

        TableInfo table = Singleton<TableDataManager>.GetInstance().pveTable;
        TableInfo mapidTable = Singleton<TableDataManager>.GetInstance().mapidTable;

        int mapid = table.GetInt(mId, "mapid");
        MapDataManager.GetInstance().SetEnterMapInfo(mapid, 0, EnterMapModle.ACTIVITY_DETECT_PVE);

        SceneManager.GetInstance().LoadScene(MapDataManager.GetInstance().GetEnterSceneName());
    }

    public void OnItemClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        Messenger.Broadcast<int, int>("REFRESH_PVE_CUR_ACT", mId, mOnlyId);
    }

    void SetItemClick(int id, int onlyid)
    {
        // The sender row also receives its own broadcast and ends up highlighted through this
        // branch.
        if(onlyid != mOnlyId)
        {
            bgImg1.SetActive(true);
            bgImg2.SetActive(false);
        }
        else
        {
            bgImg1.SetActive(false);
            bgImg2.SetActive(true);
        }
    }

}

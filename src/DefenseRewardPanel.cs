/*
 * Lists the defense rewards for one difficulty. Init stores the difficulty and rebuilds the grid:
 * it destroys the old children, then instantiates one reward item for each table id whose value
 * divided by 100 equals that difficulty. The close handler is bound while the panel is enabled and
 * cleared on disable. Closing only deactivates the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using Common.Base;

public class DefenseRewardPanel : MonoBehaviour {

    public GameObject mCloseBtn;
    public GameObject mGrid;

    private int mDif;
	// Use this for initialization
	void Start () {
	
	}
    void OnEnable()
    {
        EventTriggerManager.SetClickHandler(mCloseBtn, ClosePanel);
    }

    void OnDisable()
    {
        EventTriggerManager.SetClickHandler(mCloseBtn, null);
    }
    private void ClosePanel(GameObject go, PointerEventData eventData)
    {
        gameObject.SetActive(false);
    }
	// Update is called once per frame
	void Update () {
	
	}

    public void Init(int dif) 
    {
        mDif = dif;
        RefreshRewarPanel();
    }
    void RefreshRewarPanel()
    {
        ClearRewarGrid();
        //加载防守奖励表
        TableInfo rewardTableInfo = TableDataManager.GetInstance().defenserewardTable;

        GameObject rewardItem = Util.LoadResource<GameObject>("Prefab/Control/DefenseRewardItem");

        List<int> idList = rewardTableInfo.GetIDList();
        for (int i = 0; i < idList.Count; i++)
        {
            // Ids group by hundreds: id 305 belongs to difficulty 3, and its last two digits, 05,
            // become that item's title number.
            int dif = idList[i] / 100;
            if (dif == mDif)
            {
                DefenseRewardItem item = GameObject.Instantiate(rewardItem).GetComponent<DefenseRewardItem>();
                item.Init(idList[i],dif);
                item.transform.SetParent(mGrid.transform);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;

            }
        
        }
    }
    void ClearRewarGrid()
    {
        // Walks the children backwards so the indices stay valid while each one is passed to
        // Destroy.
        for (int i = mGrid.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(mGrid.transform.GetChild(i).gameObject);
        }
    }
}

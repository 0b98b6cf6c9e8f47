/*
 * Shows the end-of-run result of the king defense battle: the defense level reached and the
 * rewards from MapDataManager. Init builds one reward icon per treasure, item and resource entry
 * without placing it in the grid. OnRotateComplete then reveals the icons one by one, with each
 * tween's completion starting the next. The OK button leaves for a scene chosen by how the map was
 * entered.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using Common.Base;
using Common.Tools;

public class SettlementPanel : MonoBehaviour
{
    public GameObject mGrid;
    public GameObject mOkBtn;
    public Text mDefNum;
    /// <summary>
    /// Icons waiting to be revealed, in treasure, item, resource order; the list is null once all
    /// are shown.
    /// </summary>
    private List<Transform> mList;
    int mArrLength = 0;
    /// <summary>
    /// Index of the next icon that OnRotateComplete will reveal.
    /// </summary>
    int mIndex = 0;
    void Start()
    {
        EventTriggerManager.SetClickHandler(mOkBtn, OnOkBtnClick);
    }

    void OnOkBtnClick(GameObject go, PointerEventData eventData)
    {
        this.gameObject.SetActive(false);
        MapDataManager.GetInstance().ActivityViewType = ActivityCanvas.ActivityView.DEFENCE_OVER;
        // The entry mode is read before SetEnterMapInfo resets it to NONE, because the scene
        // chosen below depends on it.
        EnterMapModle EnterType = MapDataManager.GetInstance().GetEnterMapModle();
        MapDataManager.GetInstance().SetEnterMapInfo(EnterMapModle.NONE);
        if (EnterType == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            SceneManager.GetInstance().LoadScene("fight_base_grassland_new");
        }
        else
        {
            SceneManager.GetInstance().LoadScene("map");
        }
    }

    void ClearGrid()
    {
        for (int i = mGrid.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(mGrid.transform.GetChild(i).gameObject);
        }
    }

    public void Init()
    {
        ClearGrid();
		// A win shows the current defense level and a loss shows the one before, so losing at
		// level 5 shows 4.
		if (MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance ().isWin) {
			mDefNum.text = MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetCurDefenseLevel().ToString ();
		} else {
			mDefNum.text = (MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetCurDefenseLevel() - 1).ToString ();
		}
        List<NetProto.msg_item> itemList = MapDataManager.GetInstance().GetRewardItemList();
        List<NetProto.msg_treasure> treasureList = MapDataManager.GetInstance().GetRewardTreasureList();
        List<NetProto.msg_RewardRes> resList = MapDataManager.GetInstance().GetRewardResource();
        // The list is reused when Init runs again, and it is nulled after the last icon is
        // revealed.
        if (mList != null)
        {
            mList.Clear();
        }
        else
        {
            mList = new List<Transform>();
        }

        for (int i = 0; i < treasureList.Count; i++)
        {
            GameObject go = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/RewardIcon"));
            if (go == null)
                continue;
            string icon = TableDataManager.GetInstance().treasureTable.GetString(treasureList[i].treasureid, "icon");
            AtlasImage iconAtlasImage = go.transform.FindChild("Image").gameObject.GetComponent<AtlasImage>();
            iconAtlasImage.atlas = Util.LoadResource<Atlas>("Atlas/Teasure");
            iconAtlasImage.spriteName = icon;
            // Treasure rewards always show a count of 1 and are framed by the treasure's own
            // quality.
            go.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "1";
            go.transform.FindChild("FreamImg").gameObject.GetComponent<AtlasImage>().spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)treasureList[i].qt);
			mList.Add(go.transform);
        }

        for (int i = 0; i < itemList.Count; i++)
        {
            GameObject go = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/RewardIcon"));
            if (go == null)
                continue;
            ItemType type = Common.Base.Singleton<ItemManager>.GetInstance().GetItemType(itemList[i].itemid);
            string icon = TableDataManager.GetInstance().itemsTable.GetString(itemList[i].itemid, "icon");
            // Item frames use the quality from the items table, not from the reward message.
            int qt = TableDataManager.GetInstance().itemsTable.GetInt(itemList[i].itemid, "quality");
            Atlas atlas = null;
            atlas = Util.LoadResource<Atlas>("Atlas/Goods");
            AtlasImage iconAtlasImage = go.transform.FindChild("Image").gameObject.GetComponent<AtlasImage>();
            iconAtlasImage.atlas = atlas;
            iconAtlasImage.spriteName = icon;
            go.transform.FindChild("Text").gameObject.GetComponent<Text>().text = itemList[i].count.ToString();
            go.transform.FindChild("FreamImg").gameObject.GetComponent<AtlasImage>().spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)qt);
			mList.Add(go.transform);
        }
        for (int i = 0; i < resList.Count; i++)
        {
            GameObject go = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/RewardIcon"));
            if (go == null)
                continue;
            // Resource icons get the currency atlas and a count but no frame sprite.
            AtlasImage iconAtlasImage = go.transform.FindChild("Image").gameObject.GetComponent<AtlasImage>();
            iconAtlasImage.atlas = Util.LoadResource<Atlas>("Atlas/Currency");
            iconAtlasImage.spriteName = UIHellper.GetSpriteNameDependOnSourceBg((int)resList[i].res_type);
            go.transform.FindChild("Text").gameObject.GetComponent<Text>().text = resList[i].res_num.ToString();
			mList.Add(go.transform);
        }
        // Icons stay unparented until revealed. mArrLength is fixed here so that OnDestroy reaches
        // every icon.
        mIndex = 0;
        mArrLength = mList.Count;
        OnRotateComplete();
    }

    /// <summary>
    /// Each call parents one icon to the grid, turns it 140° on Y and tweens it back to 0 over one
    /// second. The tween's completion calls this again, so N icons appear over about N seconds.
    /// Past the last icon, the list is released.
    /// </summary>
    void OnRotateComplete()
    {
        if (mIndex >= mArrLength)
        {
            mList.Clear();
            mList = null;
            return;
        }

        mList[mIndex].SetParent(mGrid.transform);
        mList[mIndex].localPosition = Vector3.zero;
        mList[mIndex].localScale = Vector3.one;
        mList[mIndex].localRotation = Quaternion.Euler(0, 140f, 0);
        mList[mIndex].DOLocalRotate(Vector3.zero, 1f, RotateMode.Fast).SetEase(Ease.InCirc).OnComplete(OnRotateComplete);
        mIndex++;
    }

    /// <summary>
    /// Stops any running reveal tweens if the panel is destroyed before the sequence ends, so their
    /// completion callbacks do not fire on it.
    /// </summary>
    void OnDestroy()
    {
        if (mList != null)
        {
            for (int i = 0; i < mArrLength; i++)
            {
                mList[i].DOKill();
            }
            mList.Clear();
            mList = null;
        }
    }
}

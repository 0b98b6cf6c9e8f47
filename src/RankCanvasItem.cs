/*
 * Shows one leaderboard row. Init fills the rank, level, name, family, cups and head icon from a
 * ranking entry and wires a click on mGo to the entry's callback. The class hides transform with a
 * cached value and gameObject with mGo, so code holding a RankCanvasItem reference gets these
 * rather than the component's own.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;
using Common.Base;
using UnityEngine.EventSystems;
using NetProto;

/// <summary> 排行list单元 </summary>
public class RankCanvasItem : MonoBehaviour
{
    public Text txtRank;
    public Text txtLevel;
    public Text txtUserName;
    public AtlasImage imgFamilyIcon;
    public Text txtFamilyName;
    public Text txtMedalNum;
    private Transform mTf;
    public GameObject mGo;
    private RankCanvasItemVo mData;

    public AtlasImage mHeadFream;
    public AtlasImage mHeadIcon;

    public void Init(RankCanvasItemVo vo)
    {
        EventTriggerManager.SetClickHandler(mGo, OnPointerClick);
        mData = vo;
        txtRank.text = vo.Data.pos.ToString();
        txtLevel.text = string.Format("Lv.{0}", vo.Data.level.ToString());
        txtUserName.text = vo.Data.player_name;



        // A family icon of 0 or less hides both family fields; otherwise the sprite name is the
        // prefix plus the number, e.g. 3 gives Familyico_03.
        if (vo.Data.family_icon > 0)
        {
            imgFamilyIcon.enabled = txtFamilyName.enabled = true;
            imgFamilyIcon.spriteName = string.Format("Familyico_0{0}", vo.Data.family_icon);
            txtFamilyName.text = vo.Data.family_name;
        }
        else
        {           
            imgFamilyIcon.enabled = txtFamilyName.enabled = false;
        }

        txtMedalNum.text = vo.Data.cups.ToString();

        mHeadIcon.spriteName = Singleton<TableDataManager>.GetInstance().userHeadTable.GetString((int)vo.Data.photo_id, "icon");
    }

    public void OnPointerClick(GameObject go, PointerEventData eventData)
    {
        // Clicks before Init, or with no callback set, do nothing.
        if (mData != null && mData.CallBack != null)
        {
            mData.CallBack(mData);
        }
    }

    public new Transform transform {
        get { if (mTf == null) { mTf = base.transform; } return mTf; }
    }

    public new GameObject gameObject
    {
        get { return mGo; }
    }


    /// <summary> 释放 </summary>
    public void OnDispose()
    {
        // Drops the cached transform so the next access reads base.transform again.
        mTf = null;
    }
}

public class RankCanvasItemVo
{
    public Callback<RankCanvasItemVo> CallBack;
    public msg_Ranking Data;
}

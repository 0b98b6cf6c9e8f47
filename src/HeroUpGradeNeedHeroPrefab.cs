/*
 * One required-hero slot in an upgrade requirement list. InitData builds a template hero from
 * needID to show its head icon and quality frame. It then counts owned heroes of that id that can
 * be consumed, excluding the hero being upgraded, and shows have/need, marked red when short.
 * ToGray shows either a grayed placeholder or only a grayed frame. Pointer down and up pass the
 * slot position and the hero's Access string to the optional callback, with true for down and
 * false for up.
 */
using Common.Base;
using Common.Tools;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HeroUpGradeNeedHeroPrefab : HeroUpgradeNeed
{
	public AtlasImage ImageUpGradeNeedHeroIcon;
	public AtlasImage ImageUpGradeNeedHeroBg;
	public Image ImageDuiHao;
	public Text TextNeedCountPerAll;
	private bool ifSelected;
	private int heroID;

	private Callback<Vector3,string,bool> mClickFunc;

	private ArmyHeroData mHeroData;
	
	public void InitData(int needID,int needCount,int userID,Callback<Vector3,string,bool> mClickFunc  = null)
	{
		mHeroData = new ArmyHeroData();
		mHeroData.InitById(0, needID);
		this.mClickFunc = mClickFunc;
		ImageUpGradeNeedHeroIcon.enabled = true;
		ImageUpGradeNeedHeroBg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum) mHeroData.grade);
		ImageUpGradeNeedHeroIcon.spriteName = mHeroData.headIcon_square;
		heroID = mHeroData.id;
		// Removes any gray material ToGray put on the frame, so a re-initialised slot shows normal
		// colours.
		ImageUpGradeNeedHeroBg.material = null;

		int haveCount = 0;
		 var mList = ArmyHeroManager.GetInstance().GetCanUpGradeByDataID(needID);
		for(int i = 0;i<mList.Count;i++)
		{
			// Skips the hero being upgraded so it cannot count as its own material. For example,
			// three candidates including userID give a haveCount of 2.
			if(mList[i].id !=userID)
			haveCount ++;
		}

		if (needCount <= haveCount)
			TextNeedCountPerAll.text = string.Format("{0}/{1}", haveCount, needCount);
		else
		{
			// Uses rich-text colour, so a need of 3 with 2 owned shows a red 2 followed by "/3".
			TextNeedCountPerAll.text = string.Format("<color=red>{0}</color>/{1}", haveCount, needCount);
		}
	}

	public void ToGray(string url, int grade)
	{
		// An empty url only grays the frame and keeps whatever icon and count were shown before.
		if (!string.IsNullOrEmpty(url))
		{
			TextNeedCountPerAll.enabled = true;
			TextNeedCountPerAll.text = "0/1";
			ImageUpGradeNeedHeroIcon.enabled = true;
			ImageUpGradeNeedHeroIcon.spriteName = url;
			ImageUpGradeNeedHeroIcon.material = Resources.Load("Materials/ImageGray") as Material;
			ImageUpGradeNeedHeroBg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum) grade);
		}
		else
		{
			ImageUpGradeNeedHeroBg.material = Resources.Load("Materials/ImageGray") as Material;
		}
	}

	// Use this for initialization
	void Start ()
	{
		EventTriggerManager.SetUpHandler(gameObject,OnImageItemKuangUp);
		EventTriggerManager.SetDownHandler(gameObject, OnImageItemKuangDown);
	}

	void OnDestroy()
	{
		EventTriggerManager.SetUpHandler(gameObject,null);
		EventTriggerManager.SetDownHandler(gameObject, null);
	}

	void OnSelectInfoCome(int arg1,bool arg2)
	{
		if(arg1 == heroID)return;
		if (arg2)
		{
			ifSelected = false;
			ImageDuiHao.gameObject.SetActive(ifSelected);
		}
	}

	void OnImageItemKuangDown(GameObject go,PointerEventData eventData)
	{
		// mHeroData is set only by InitData, so InitData must run before the first press.
		mClickFunc?.Invoke(gameObject.transform.position, mHeroData.Access, true);
	}


	void OnImageItemKuangUp(GameObject go,PointerEventData eventData)
	{
		mClickFunc?.Invoke(gameObject.transform.position, mHeroData.Access, false);
	}


	
}

/*
 * Panel that shows the current month's sign-in rewards and lets the player sign in for today. On
 * open it compares the stored sign-in day with the server day. If they differ it requests fresh
 * data from the server; if not, it builds the grid from SignInManager right away. Each request
 * locks the screen until its response unlocks it. A successful sign-in applies the gained heroes,
 * money and items, shows them, stores the new signed-day count, broadcasts it to the cells and
 * rebuilds the grid. Cells report presses to OnItemClick, which places a tooltip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using global::NetProto;
using Common.Base;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;


public class UISignInList : UIPanel
{
    public GameObject ListContainer;
    public Button BtSingIn;
	public Button  BtColse;
	public Text SignInTitle;
	public Text TextHaveSignDays;
    public GameObject ItemInformationPanel;
    public Text TextShowName;
    public Text TextShowRemark;

    #region Mono
    void Start()
    {
       
        NetMsgQueue.AddHandler(21600, OnLoadSignInResponse);
        NetMsgQueue.AddHandler(21601, OnSignInResponse);
    }

    void OnDestroy()
    {
        NetMsgQueue.RemoveHandler(21600, OnLoadSignInResponse);
        NetMsgQueue.RemoveHandler(21601, OnSignInResponse);
    }
    #endregion

    #region Functions
    protected override void OnOpenPanel()
    {
        //检查时间
        DateTime dt = Util.GetDateTimeFromServerTimeStamps((long)ServerTimer.GetInstance().GetServerTime());

        // Only the day of the month is compared; a stored day of 14 with a server day of 15
        // triggers a reload.
        if (SignInManager.GetInstance().Date.Day != dt.Day)
        {
            SendLoadSignData();
        }
        else
        {
            InitSignItems();
        }
    }

    protected override void OnClosePanel()
    {
        foreach (var child in ListContainer.GetComponentsInChildren<SignInItems>())
        {
            // Destroy removes the cells at the end of the frame, and the next open rebuilds them.
            Destroy(child.gameObject);
        }
        Messenger.Broadcast("RED_POINT_SIGN_CHANGE");
    }

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(BtSingIn.gameObject, OnButtonSignInClick);
        EventTriggerManager.SetClickHandler(BtColse.gameObject, ClosePanel);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(BtSingIn.gameObject, null);
        EventTriggerManager.SetClickHandler(BtColse.gameObject, null);
    }


    /// <summary>
    /// 点击签到回调
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventData"></param>
    void OnButtonSignInClick(GameObject go, PointerEventData eventData)
    {
        // The lock is released at the start of OnSignInResponse, whatever the result.
        Singleton<LockCanvasManager>.GetInstance().LockScreen(true);

        msg_c2g_sign_result msg = new msg_c2g_sign_result();
        msg.charguid = PlayerManager.GetInstance().guid;

        NetController.Send(11601, msg, true);
    }

    void OnSignInResponse(object sender, EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();

        msg_g2c_sign_result package = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_sign_result>();

        // A non-zero result leaves all local data and the grid unchanged.
        if (package.result == 0)
        {
            //处理获得的英雄，便于特效显示调用
            if (package.add_hero != null && package.add_hero.Count > 0)
            {
                ArmyHeroManager.GetInstance().AddHero(package.add_hero, FirebaseAnalytics.Param.sign_result);
            }

            PlayerManager.GetInstance().SetMoney(package.money, FirebaseAnalytics.Param.sign_result, 0);

            //处理获得的物品，便于特效显示调用
            for (int i = 0; i < package.add_item.Count; i++)
            {
                // Each added item raises the count held by ItemManager and takes its new-item flag
                // from the response.
                ItemManager.GetInstance().GetSpecialItem(package.add_item[i].itemid).AddItemCount((int)package.add_item[i].count);
                ItemManager.GetInstance().GetSpecialItem(package.add_item[i].itemid).isNesItem= package.add_item[i].isnew;
            }

            // Items, money and heroes go in that order into the queue of gains shown on screen.
            Queue<GetObj> gains = UIHellper.GetDataQueue(new object[] { package.add_item,package.add_money,package.add_hero});
            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(gains, null);

            //修改本地数据
            SignInManager.GetInstance().TodayFlag = 1;
            // The signed-day count is taken from the server rather than incremented locally.
            SignInManager.GetInstance().SignDays = (int)package.sign_day;

            // Cells compare this value with their index, so the newly claimed cell marks itself
            // before the grid is rebuilt.
            Messenger.Broadcast<int>("SIGNIN_RESULT", SignInManager.GetInstance().SignDays);

            TextHaveSignDays.text = SignInManager.GetInstance().SignDays.ToString();
			InitSignItems ();
        }

    }

    #region Load Sign Data
    void SendLoadSignData()
    {
        Singleton<LockCanvasManager>.GetInstance().LockScreen(true);
        msg_c2g_sign_load msg = new msg_c2g_sign_load();
        msg.charguid = PlayerManager.GetInstance().guid;
        NetController.Send(11600, msg, true);
    }

    void OnLoadSignInResponse(object sender, EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();

        msg_g2c_sign_load package = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_sign_load>();

        SignInManager.GetInstance().InitDatasFromServer(package);
		InitSignItems ();
    }
    #endregion

	void InitSignItems()
	{
		GameObject item = Util.LoadResource<GameObject>("Prefab/Control/SignInItems");

		foreach (var child in ListContainer.GetComponentsInChildren<SignInItems>())
		{
			// DestroyImmediate removes the old cells at once, so they are gone before new cells
			// join the container; Destroy would keep them until the frame ends.
			DestroyImmediate(child.gameObject);
		}

		// Stopping any earlier build coroutine keeps two builds from adding cells to the same
		// container at once.
		StopAllCoroutines();
		List<SignInData> newSignDataList = SignInManager.GetInstance().GetCurMonthsSignInList();

		StartCoroutine(IEHeroListLoadForBase(newSignDataList,item));

        TextHaveSignDays.text = SignInManager.GetInstance().SignDays.ToString();

        string[] monthsName = Lang.GetUIString(210401).Split('|');

        // The localized string holds month names separated by '|'. Month is 1-based, so month 3
        // reads entry 2.
        SignInTitle.text = monthsName[SignInManager.GetInstance().Date.Month-1];
    }

    void OnItemClick(Vector3 pos,string name, string remark, bool ifShow)
    {
        if (ifShow)
        {
            ItemInformationPanel.gameObject.SetActive(true);
            TextShowName.text = name;
            TextShowRemark.text = remark;

            // The tooltip is moved to the pressed cell's world position.
            ItemInformationPanel.transform.position = pos;
        }
        else
        {
            ItemInformationPanel.gameObject.SetActive(false);
        }
    }



	#region 异步加载
	IEnumerator IEHeroListLoadForBase( List <SignInData>  newlist, GameObject temps)
	{

		// An empty month list creates no cells, and the coroutine just ends.
		for (int i = 0; i < newlist.Count; i++)
		{
			GameObject clone = Instantiate(temps) as GameObject;
			clone.transform.SetParent(ListContainer.transform);
			clone.transform.localScale = Vector3.one;
			clone.transform.localPosition = Vector3.zero;
			clone.transform.localRotation = Quaternion.identity;
			clone.name = "SignInItem" + newlist[i].dataID;
			// Cells get 1-based indexes to match SignDays, so the first list entry is day 1.
			clone.GetComponent<SignInItems>().InitData(newlist[i], i + 1, OnItemClick);
			// A 0.01 s wait after each cell spreads the creation over several frames instead of
			// one.
			yield return new WaitForSeconds(0.01f);
		}

		yield return null;
	}
	#endregion

	#endregion

}

/*
 * Holds the local player's profile, resources and tavern cooldowns as a singleton.
 * ChangePlayerData fills it from a server role message, and AddMoney, SubMoney and the SetMoney
 * overloads adjust it afterwards. Setters for name, photo, guid, level and resources broadcast
 * Messenger events so listeners can refresh. Resource changes made through AddMoney, SubMoney and
 * SetMoney go through SetFirebaseData, which logs a spend or gain event for seven tracked
 * currencies. Each of the two tavern cooldowns is turned into remaining ticks, counted down by a
 * TimerManager callback and re-checked by JudgeIfHaveFreePub to set or clear the tavern
 * quick-entrance badge.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common.Base;
using LitJson;

/// <summary>
/// 玩家身份管理器。
/// 
/// 场景：
/// 1.记录玩家自身的数据。
/// 如：昵称，等级，银币，钻石等可以直接显示在界面上的信息。
/// 2.记录其它玩家的数据。
/// 
/// 方法：
/// 解析proto消息。
/// 发布消息。
/// 订阅消息。
/// </summary>
public class PlayerManager : Singleton<PlayerManager>
{
    public uint login_ret_rand_id;

    /// <summary>玩家唯一识别標识</summary>
    private ulong mGuid;

    /// <summary>玩家的名称</summary>
    private string name;

    /// <summary>玩家的等级</summary>
    private int level;

    //玩家的vip等级
    public int vipLevel;
    public int vipExp;

    //玩家的uid和session
    public string Uid;
    public string Session;

    public ServerInfo CurSeverName;

    //玩家头像ID与玩家头像Icon，需要加载表
    private int photoID;

    public string CurPlatfromType;

    private string mCurrencyCode;

    public bool BindFacebok;

    public bool BindGoogle;

    //小黑龙的状态 -1 不能开启 0 没打开 1 已经打开
    public int SaveDragonStatus;
    //小黑龙祈祷开始时间
    public ulong SaveDragonBeginTime;

    //存放各类金钱的vector,钻石，银币，粮食...
    private List<uint> money = new List<uint>();
    /// <summary>
    /// Indexed by SourceType, the same way as money; SetMoneyMax and ChangePlayerData replace the
    /// whole list.
    /// </summary>
    private List<int> mMoneyMax = new List<int>();//存放玩家金钱上限
    /// <summary>
    /// Maps each head id to its icon string; filled once in the constructor and read by PhotoIcon
    /// and GetPhotoIconByID.
    /// </summary>
    public Dictionary<int, string> PhotosDic = new Dictionary<int, string>();
    /// <summary>
    /// ChangePlayerData appends to this list and never clears it, so each call adds that message's
    /// ids to those already present.
    /// </summary>
    public List<int> UnLockPhotoIDs = new List<int>();

    private string mBirthday = null;
    private string mGender = null;

    /// <summary>
    /// Remaining free-draw cooldown in timer ticks; mTimerId is 0 whenever no countdown timer is
    /// registered.
    /// </summary>
    private int mTavernFreeCDTime;
    private uint mTimerId;

    /// <summary>
    /// Diamond-draw counterpart of the fields above, with mDiamondTimerId 0 meaning no timer.
    /// </summary>
    private int mTavernDiamondCDTime;
    private uint mDiamondTimerId;
    public bool HasTavernFreeTimes = true;

    //能否参加活动
    public bool ActivityHasTimes = false;
    public uint ActivityExTimes;
    public uint ActivityKdTimes;
    public uint ActivityAdTimes;


    public PlayerManager()
    {
        PhotosDic.Clear();
        // The constructor reads the head table, so TableDataManager must be loaded before the
        // singleton is first created.
        TableInfo UserHeadTable = TableDataManager.GetInstance().userHeadTable;
        List<int> photoIDs = UserHeadTable.GetIDList();
        for (int i = 0; i < photoIDs.Count; i++)
        {
            // Dictionary.Add throws if GetIDList returns the same id twice.
            PhotosDic.Add(photoIDs[i], UserHeadTable.GetString(photoIDs[i], "icon"));
        }
    }

    public string CurrencyCode
    {
        get { return mCurrencyCode; }
        // The value must be a numeric table id in text form (int.Parse throws otherwise); the
        // getter returns the looked-up lettercode, not the string that was set.
        set { mCurrencyCode = TableDataManager.GetInstance().currencycodeTable.GetString(int.Parse(value), "lettercode"); }
    }

    public string Birthday
    {
        get
        {
            return mBirthday;
        }
        set
        {
            mBirthday = value;
        }
    }

    public string Gender
    {
        get
        {
            return mGender;
        }
        set
        {
            mGender = value;
        }
    }

    public int PhotoID
    {
        get
        {
            return photoID;
        }
        set
        {
            photoID = value;
            // Shares its event name with the Name setter, so a listener cannot tell which of the
            // two changed.
            Messenger.Broadcast("CHANGE_NAME_OR_PHOTO");
        }
    }

    public string PhotoIcon
    {
        // The dictionary indexer throws KeyNotFoundException when photoID has no row in the head
        // table.
        get { return PhotosDic[photoID]; }
    }

    public string GetPhotoIconByID(int pId)
    {
        return PhotosDic[pId];
    }

    public string GetFamilyIconByID(int pId)
    {
        // Returns the same icon whatever pId is passed.
        return "gh_bz01";
    }

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
            Messenger.Broadcast("CHANGE_NAME_OR_PHOTO");
        }
    }

    /// <summary>
    /// 玩家的唯一ID
    /// </summary>
    public ulong guid
    {
        get
        {
            return mGuid;
        }
        set
        {
            mGuid = value;
            Messenger.Broadcast<ulong>("CHANGE_GUID", mGuid);
        }
    }

    public string GetShortGuid()
    {
        // Formats the guid as lowercase hex and splits it from the right into the last 8 digits,
        // the 4 before them and whatever remains; each part is parsed back and printed in
        // uppercase without leading zeros. For example 0x3000200000000A becomes "300020000000a"
        // and yields "3#2#A". Fewer than 12 hex digits makes Substring throw, and the leading part
        // must fit in a uint.
        string temp = Convert.ToString((long)guid, 16);//  玩家号
        string[] data = new string[3];
        data[2] = temp.Substring(temp.Length - 8, 8);

        string str1, str2, str3, num = "";
        uint num1 = Convert.ToUInt32(data[2], 16);//注意区分大小写
        str1 = num1.ToString("X");

        data[1] = temp.Substring(temp.Length - 12, 4);
        uint num2 = Convert.ToUInt32(data[1], 16);//注意区分大小写
        str2 = num2.ToString("X");

        data[0] = temp.Substring(0, temp.Length - 12);
        str3 = Convert.ToUInt32(data[0], 16).ToString("X");


        num = string.Format("{0}#{1}#{2}", str3, str2, str1);
        return num;
    }
   
    private void JudgeIfHaveFreePub()
    {
        // The free draw is unavailable while its cooldown runs or when no free times remain; the
        // badge is cleared only if the diamond draw is also cooling down. Otherwise it is shown
        // with UI string 210135 and its icon.
        if (mTavernFreeCDTime > 0 || (mTavernFreeCDTime <= 0 && !HasTavernFreeTimes))
        {
            if (mTavernDiamondCDTime > 0)
            {
                Messenger.Broadcast<FunctionOpenRemindType, string, string>("SHOW_QUICK_ENTRANCE_HANDLER", FunctionOpenRemindType.TAVERN, null, null);
                return;
            }
        }
        Messenger.Broadcast<FunctionOpenRemindType, string, string>("SHOW_QUICK_ENTRANCE_HANDLER", FunctionOpenRemindType.TAVERN, Lang.GetUIString(210135), "hd_tb02");
    }

    public bool IfHaveFreeChance()
    {
        // The same test as JudgeIfHaveFreePub, negated: true only when the cooldown has run out
        // and HasTavernFreeTimes is set.
        return (!(mTavernFreeCDTime > 0 || (mTavernFreeCDTime <= 0 && !HasTavernFreeTimes)));
    }

    public bool IfHaveFreeDiamondChance()
    {
        return (mTavernDiamondCDTime <= 0);
    }


    public long TavernFreeCDTime
    {
        get { return mTavernFreeCDTime; }
        set
        {
            // Turns the incoming value into remaining ticks as config 100024 times 1000 minus
            // value, then times 0.001. For example, config 600 and value 120000 give 480. The
            // result is negative when value exceeds the configured span, and the getter returns
            // this remainder, not the value that was set.
            mTavernFreeCDTime = (int)((long.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100024, "value")) * 1000 - value) * 0.001f);

            if (mTavernFreeCDTime > 0 || (mTavernFreeCDTime <= 0 && !HasTavernFreeTimes))
            {
                // A second timer is not started while one is registered, and none is started when
                // no free times remain.
                if (0 == mTimerId && HasTavernFreeTimes)
                    mTimerId = Common.Base.TimerManager.AddTimer(0, 1000, TavernTimeCountDown);
            }
            JudgeIfHaveFreePub();
        }
    }

    private void TavernTimeCountDown()
    {
        // When the count reaches zero the timer is removed and its id reset to 0, so the next
        // setter call can register a new one.
        if (mTavernFreeCDTime <= 0)
        {
            mTavernFreeCDTime = 0;
            Common.Base.TimerManager.DelTimer(mTimerId);
            mTimerId = 0;
            if(HasTavernFreeTimes)
            JudgeIfHaveFreePub();
        }
        else
        {
            mTavernFreeCDTime--;
        }
    }
    public long TavernDiamondCDTime
    {
        get { return mTavernDiamondCDTime; }
        set
        {
            // Same conversion using config 100107; unlike the free draw, the timer here does not
            // depend on HasTavernFreeTimes.
            mTavernDiamondCDTime = (int)((long.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100107, "value")) * 1000 - value) * 0.001f);
            if (mTavernDiamondCDTime > 0)
            {
                if (0 == mDiamondTimerId)
                    mDiamondTimerId = Common.Base.TimerManager.AddTimer(0, 1000, TavernTimeDiamondCountDown);
            }
            JudgeIfHaveFreePub();
        }
    }
    private void TavernTimeDiamondCountDown()
    {
        if (mTavernDiamondCDTime <= 0)
        {
            mTavernDiamondCDTime = 0;
            Common.Base.TimerManager.DelTimer(mDiamondTimerId);
            mDiamondTimerId = 0;
            JudgeIfHaveFreePub();
        }
        else
        {
            mTavernDiamondCDTime--;
        }
    }

    /// <summary>
    /// 获取玩家的等级
    /// </summary>
    /// <returns></returns>
    public int GetPlayerLevel()
    {
        return level;
    }

    /// <summary>
    /// 设置玩家的等级，并发布玩家等级改变的消息
    /// </summary>
    /// <param name="playerLevel"></param>
    public void SetPlayerLevel(int playerLevel)
    {

        level = playerLevel;
        Messenger.Broadcast("ON_PLAYER_DATA_CHANGE");
        // Broadcasts the general data-change event first, then the level event carrying the new
        // level, and then logs AppsFlyer and Firebase level-up events.
        Messenger.Broadcast<int>("ON_PLAYER_LEVEL_CHANGE", level);

        Dictionary<string, string> eventValue1 = new Dictionary<string, string>();
        eventValue1.Add(AFInAppEventParameterName.LEVEL, level.ToString());
        // Reports the Player_EXP resource as the score; GetMoney returns 0 if money has no such
        // slot yet.
        eventValue1.Add(AFInAppEventParameterName.SCORE, GetMoney(SourceType.Player_EXP).ToString());
        AppsFlayerSDK.Event(AFInAppEventType.LEVEL_ACHIEVED, eventValue1);

        Dictionary<string, string> eventValue2 = new Dictionary<string, string>();
        eventValue2.Add(FirebaseAnalytics.Param.LEVEL, level.ToString());
        eventValue2.Add(FirebaseAnalytics.Param.CHARACTER, GetMoney(SourceType.Player_EXP).ToString());
        SDKFactory.GetInterface.LogEvent(FirebaseAnalytics.Event.LEVEL_UP, JsonMapper.ToJson(eventValue2));
    }
    public void AddMoney(int TempType, int TempCount,string reason)
    {
        // Out-of-range types and non-positive counts are ignored without an event.
        if (TempType < 0 || TempType >= money.Count)
        {
            return;
        }
        if (TempCount <= 0)
        {
            return;
        }
        if (TempType == 0)
            Common.Base.MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_masonry_get");

        // Logged before the update, using the sum; the uint addition wraps past uint.MaxValue in
        // the default unchecked context.
        SetFirebaseData(money[TempType], money[TempType] + (uint)TempCount, TempType, reason);
        money[TempType] += (uint)TempCount;

        Messenger.Broadcast("ON_PLAYER_DATA_CHANGE");
    }
    public void SubMoney(int TempType, int TempCount, string reason)
    {
        if (TempType < 0 || TempType >= money.Count)
        {
            return;
        }
        if (TempCount <= 0)
        {
            return;
        }
        // The old balance is kept so the log can report the difference after the list has changed.
        uint lastNum = money[TempType];
        //消耗完为止
        if ((int)money[TempType] <= TempCount)
        {
            money[TempType] = 0;
        }
            
        else
        {
            money[TempType] -= (uint)TempCount;
        }

        SetFirebaseData(lastNum, money[TempType], TempType, reason);

        Messenger.Broadcast("ON_PLAYER_DATA_CHANGE");
    }

    /// <summary>
    /// 获得玩家对应SourceType类型的金钱数
    /// </summary>
    /// <param name="TempType"></param>
    /// <returns></returns>
    public int GetMoney(SourceType TempType)
    {
        // Returns 0 for types outside the list, for example before ChangePlayerData has filled it.
        if ((int)TempType < 0 || (int)TempType >= money.Count)
        {
            return 0;
        }
        return (int)money[(int)TempType];
    }

    /// <summary>
    /// 获得玩家金钱上限
    /// </summary>
    /// <param name="TempType"></param>
    /// <returns></returns>
    public int GetMoneyMax(SourceType TempType)
    {
        if ((int)TempType < 0 || (int)TempType >= mMoneyMax.Count)
        {
            return 0;
        }
        return mMoneyMax[(int)TempType];
    }

    /// <summary>
    /// 设置玩家金钱上限
    /// </summary>
    /// <param name="moneyMax"></param>
    public void SetMoneyMax(List<int> moneyMax)
    {
        // Keeps the caller's list by reference, so later changes the caller makes to it show up
        // here.
        mMoneyMax = moneyMax;
        //new added ,if some place use money display,has to reset
        Messenger.Broadcast("ON_PLAYER_DATA_CHANGE");
    }

    //单独改变一个玩家的资源数
    public void SetMoney(SourceType type, uint num,string reason)
    {
        // Only the upper bound is checked here; the change is logged before the slot is
        // overwritten.
        if ((int)type >= money.Count)
            return;

        SetFirebaseData(money[(int)type], num, (int)type, reason);
            
        money[(int)type] = num;
        Messenger.Broadcast("ON_PLAYER_DATA_CHANGE");
    }

    /// <summary>
    /// 设置玩家自身的数据，用来更新资源
    /// </summary>
    /// <param name="money"></param>
    public void SetMoney(List<uint> Pmoney,string reason,int id = 0)
    {
        // Reads seven fixed slots from the current list before replacing it, so both the current
        // list and Pmoney must be long enough to hold every one of those indices.
        uint goldLast = money[(int)SourceType.Gold];
        uint woodLast = money[(int)SourceType.Wood];
        uint stoneLast = money[(int)SourceType.Stone];
        uint diamondLast = money[(int)SourceType.Diamond];
        uint PrestigeLast = money[(int)SourceType.PRESTIGE];
        uint LivenessLast = money[(int)SourceType.LIVENESS];
        uint ResMedalLast = money[(int)SourceType.Resource_Medal];
        money = Pmoney;
        // The change event is broadcast before the per-currency logs are sent.
        Messenger.Broadcast("ON_PLAYER_DATA_CHANGE");
        
            SetFirebaseData(goldLast, Pmoney[(int)SourceType.Gold], (int)SourceType.Gold, reason, id);
            SetFirebaseData(woodLast, Pmoney[(int)SourceType.Wood], (int)SourceType.Wood, reason, id);
            SetFirebaseData(stoneLast, Pmoney[(int)SourceType.Stone], (int)SourceType.Stone, reason,id);
            SetFirebaseData(diamondLast, Pmoney[(int)SourceType.Diamond], (int)SourceType.Diamond, reason, id);
            SetFirebaseData(PrestigeLast, Pmoney[(int)SourceType.PRESTIGE], (int)SourceType.PRESTIGE, reason,id);
            SetFirebaseData(LivenessLast, Pmoney[(int)SourceType.LIVENESS], (int)SourceType.LIVENESS, reason,id);
            SetFirebaseData(ResMedalLast, Pmoney[(int)SourceType.Resource_Medal], (int)SourceType.Resource_Medal, reason,id);      
    }

    /// <summary>
    /// Only the seven listed types are logged, and equal values log nothing. For example, curNum
    /// 100 and changeNum 40 send a spend event with difference 60 and value 40. A null reason
    /// throws at reason.ToString().
    /// </summary>
    private void SetFirebaseData(uint curNum,uint changeNum,int type,string reason,int id = 0)
    {
        switch ((SourceType)type)
        {
            case SourceType.Diamond:
            case SourceType.Gold:
            case SourceType.Wood:
            case SourceType.Stone:
            case SourceType.Resource_Medal:
            case SourceType.LIVENESS:
            case SourceType.PRESTIGE:
            if (curNum > changeNum)
            {
                Dictionary<string, string> eventValue1 = new Dictionary<string, string>();
                eventValue1.Add(FirebaseAnalytics.Param.VIRTUAL_CURRENCY_NAME, type.ToString());
                eventValue1.Add(FirebaseAnalytics.Param.DIF_NUM, (curNum - changeNum).ToString());
                eventValue1.Add(FirebaseAnalytics.Param.VALUE, changeNum.ToString());
                eventValue1.Add(FirebaseAnalytics.Param.REASON, reason.ToString());
                eventValue1.Add(FirebaseAnalytics.Param.DATA_ID, id.ToString());
                eventValue1.Add(FirebaseAnalytics.Param.PLAYER_LV, level.ToString());
                SDKFactory.GetInterface.LogEvent(FirebaseAnalytics.Event.SPEND_VIRTUAL_CURRENCY, JsonMapper.ToJson(eventValue1));
            }
            else if (curNum < changeNum)
            {
                Dictionary<string, string> eventValue1 = new Dictionary<string, string>();
                eventValue1.Add(FirebaseAnalytics.Param.VIRTUAL_CURRENCY_NAME, type.ToString());
                eventValue1.Add(FirebaseAnalytics.Param.DIF_NUM, (changeNum - curNum).ToString());
                eventValue1.Add(FirebaseAnalytics.Param.VALUE, changeNum.ToString());
                eventValue1.Add(FirebaseAnalytics.Param.REASON, reason.ToString());
                eventValue1.Add(FirebaseAnalytics.Param.DATA_ID, id.ToString());
                eventValue1.Add(FirebaseAnalytics.Param.PLAYER_LV, level.ToString());
                SDKFactory.GetInterface.LogEvent(FirebaseAnalytics.Event.GET_VIRTUAL_CURRENCY, JsonMapper.ToJson(eventValue1));
            }
                
                break;
        }
    }



    /// <summary>
    /// 改变玩家身份
    /// </summary>
    /// <param name="data"></param>
    public void ChangePlayerData(NetProto.msg_g2c_get_role data)
    {
        // Goes through the guid setter, so CHANGE_GUID fires; level is set directly, so none of
        // SetPlayerLevel's events or analytics run.
        guid = data.guid;
        level = (int)data.level;
        
        // Both lists are replaced without SetFirebaseData, so this load sends no currency events.
        money = data.money;
        mMoneyMax = data.money_bound;
        // The Name and PhotoID setters each broadcast CHANGE_NAME_OR_PHOTO, so it fires twice
        // here.
        Name = data.name;
        PhotoID = (int)data.photo_id;
        vipExp = (int)data.vipExp;
        vipLevel = (int)data.vipLevel;
        for (int i = 0; i < data.photo_ids.Count; i++)
        {
            UnLockPhotoIDs.Add((int)data.photo_ids[i]);
        }
        Messenger.Broadcast("ON_PLAYER_DATA_CHANGE");
    }

    //资源产量显示
    public int GetSourceProducePerHour(int sourcetype)
    {
        // Nine zeroed slots, one per produce type; a table producetype outside 0 to 8 throws.
        List<int> playerProduce = new List<int>();

        for (int i = 0; i < 9; i++)
        {
            playerProduce.Add(0); //将资源产量清零
        }
        Dictionary<int, ResPointStruct> resPointDiction = MapDataManager.GetInstance().GetMapPoints().ResPoints;
        //逐个查看自己的资源点,并统计资源产量
        foreach (KeyValuePair<int, ResPointStruct> pointPair in resPointDiction)
        {
            // For example, two such points of produce type 2 with speeds 100 and 50 make
            // playerProduce[2] equal 150.
            if (4 == pointPair.Value.Info.own_type)//已占领的资源点
            {
                int tmpProType = TableDataManager.GetInstance().resourseBuildingTable.GetInt((int)pointPair.Value.Info.dataid, "producetype");//获取生产资源类型
                playerProduce[tmpProType] += (int)pointPair.Value.Info.speed;
            }
        }

        // A sourcetype outside 0 to 8 throws ArgumentOutOfRangeException.
        return playerProduce[sourcetype];
    }

    public override void OnUninitSingleton()
    {
    }


}

/// <summary>
/// 建筑类型
/// </summary>
public enum BuildwType
{
    /// <summary>
    /// 防御类建筑
    /// </summary>
    BtDefenseBuilding = 1,
    /// <summary>
    /// 功能类建筑
    /// </summary>
    BtFunctionBuilding,
    /// <summary>
    /// 陷阱类建筑
    /// </summary>
    BtPitfallBuilding,
    /// <summary>
    /// 图腾类建筑
    /// </summary>
    BtTotemBuilding,
}

/// <summary>
/// 资源类型
/// </summary>
public enum SourceType
{
    /// <summary>
    /// NONE is -1 so Diamond can be 0, which makes Diamond, not NONE, the value of
    /// default(SourceType).
    /// </summary>
    NONE = -1,
    /// <summary>
    /// 钻石
    /// </summary>
    Diamond = 0,
    /// <summary>
    /// 金币
    /// </summary>
    Gold = 1,
    /// <summary>
    /// 木材
    /// </summary>
    Wood = 2,
    /// <summary>
    /// 石料
    /// </summary>
    Stone = 3,
    /// <summary>
    /// 黑曜石
    /// </summary>
    Obsidian = 4,
    /// <summary>
    /// 英雄经验
    /// </summary>
    Hero_EXP = 5,
    /// <summary>
    /// 玩家经验
    /// </summary>
    Player_EXP = 6,
    /// <summary>
    /// 资源点勋章
    /// </summary>
    Resource_Medal = 7,
    /// <summary>
    /// 活跃 
    /// </summary>
    LIVENESS = 8,
    /// <summary>
    /// 灵魂根源
    /// </summary>
    SOUL_STONE = 9,
    /// <summary>
    /// 积分
    /// </summary>
    INTEGRAL = 10,
    /// <summary>
    /// 荣耀
    /// </summary>
    HONOR = 11,
    /// <summary>
    /// 源力值
    /// </summary>
    POWER = 12,
    /// <summary>
    /// 威望
    /// </summary>
    PRESTIGE = 13,
    /// <summary>
    /// 队长经验
    /// </summary>
    CAPTAIN_EXP = 100,
    /// <summary>
    /// Time is explicitly 200, set apart from the resource values 0–13 and CAPTAIN_EXP at 100.
    /// </summary>
    Time = 200,
}

/// <summary>
/// Contract a platform SDK binding implements, covering login, payment, device info, analytics and
/// sharing.
/// </summary>
public interface ISDKInterface
{
    void Init();
    void Login(string param);
    //游客模式登录
    void GuestLogin();
    int Logout(string param);
    int IsSdkPause();
    //支付
    void Pay(string orderId, string productId, string productName, float price, int count, string desc, params object[] param);
    void Pay(string name, string payLoad);
    bool IsLogined();
    //检查当前账户信息
    string CheckInfo(string param);
    //退出游戏
    void QuitGame(string msg);
    //检查网络
    void ShowTips(string msg);
    void OpenWifiSetting();
    //获取MAC地址
    string getMacAddress();
    //设置闹钟
    void SetAlarm(string msg);
    //获取设备唯一ID
    string GetDeviceID();
    //是否更新了app版本
    bool UpdatedAppVersion();
    //记录异常
    void CrashInfo(string msg);
    //统计
    void SetUserProperty(string key, string value);
    void LogEvent(string key, string json);
    //平台登录账户
    string loginUin { get; }
    //平台登录会话id
    string sessionId { get; }
    //平台登录账户昵称
    string nickName { get; }
    string extraInfo { get; }
    void Share(int id);
}
/// <summary>
/// 发布方式
/// </summary>
public enum EPublishType
{
    /// <summary>
    /// 正式包
    /// </summary>
    PublishRelease,
    /// <summary>
    /// 测试包
    /// </summary>
    PublishDebug,
}
/// <summary>
/// 聊天来源
/// </summary>
public enum FrdChatFrom
{
    /// <summary>
    /// Self is 0 and so the default source.
    /// </summary>
    Self,     //自己发的
    Friend,  //朋友发来的
}
/// <summary>
/// 聊天状态
/// </summary>
public enum FrdChatState
{
    /// <summary>
    /// Sending is 0, so a default state reads as Sending.
    /// </summary>
    Sending, //正在发送
    Failed,  //发送失败
    Success  //发送成功
}
/// <summary>
/// 玩家身份
/// </summary>
public enum FriendState
{
    Friend,
    MayKnow,
    SearchResult,
    Request
}
public enum SceneType
{
    /// <summary>
    /// NONE is 0, so an unset SceneType reads as NONE.
    /// </summary>
    NONE,
    Main,
    Fight,
    Map,
    MapEditor,
    Login,
    LODING,
    INIT
}
namespace ChartboostSDK
{
    /// <summary>
    /// 等级类型
    /// </summary>
    public enum CBLevelType
    {
        /// <summary>
        /// Values start at 1, so 0 is not a level type.
        /// </summary>
        HIGHEST_LEVEL_REACHED = 1,
        CURRENT_AREA = 2,
        CHARACTER_LEVEL = 3,
        OTHER_SEQUENTIAL = 4,
        OTHER_NONSEQUENTIAL = 5
    }
    /// <summary>
    /// 点击Chartboost标志时的可能错误代码。
    /// </summary>
    public enum CBClickError
    {
        /// <summary>
        /// UriInvalid is 0 and so the default error value.
        /// </summary>
        UriInvalid = 0,
        /// <summary>
        /// 未识别点击uri
        /// </summary>
        UriUnrecognized = 1,
        /// <summary>
        /// 访问网关失败。访问网关对话框被忽略。
        /// </summary>
        AgeGateFailure = 2,
        /// <summary>
        /// 未知错误
        /// </summary>
        Internal = 3
    }
    /// <summary>
    /// 状态栏行为（iOS 7 +）
    /// </summary>
    public enum CBStatusBarBehavior
    {
        //忽略状态栏
        Ignore = 0,
        //保持状态栏
        RespectButtons = 1,
        //状态栏本身
        Respect = 2
    }
}

/// <summary>
/// Defines a flat set of public string constants used as identifiers, grouped only by the comment
/// and #region markers around them, which have no effect on the compiled type. Most values repeat
/// the constant's own name character for character, but several do not, so code that builds or
/// compares these strings as literals must use the value, not the identifier. The class has no
/// fields, methods or state, and each member is a compile-time constant read through the type name,
/// which lets it appear in switch case labels and attribute arguments. C# copies const values into
/// every assembly that references them, so a changed value reaches another assembly only after that
/// assembly is rebuilt.
/// </summary>
public class MessageEventType
{
    //-------通用-----
    public const string ASSETBUNDLE_DOWNLOAD_COMPLETE = "ASSETBUNDLE_DOWNLOAD_COMPLETE";
    /// <summary>
    /// The value equals the identifier. String comparison with == or string.Equals is ordinal and
    /// case-sensitive, so any literal used instead of this constant must match it exactly, letter
    /// case included.
    /// </summary>
    public const string UNLOAD_ASSETBUNDLE = "UNLOAD_ASSETBUNDLE";
    public const string PLAYER_MONEY_CHANGE = "PLAYER_MONEY_CHANGE";
    public const string ON_PLAYER_DATA_CHANGE = "ON_PLAYER_DATA_CHANGE";
    /// <summary>
    /// ON_PLAYER_LEVEL_CHANGE and PLAYER_LEVEL_CHANGE two lines below are separate strings. Nothing
    /// in this class ties them together, so code that reacts to one is not reached by the other
    /// unless it names both.
    /// </summary>
    public const string ON_PLAYER_LEVEL_CHANGE = "ON_PLAYER_LEVEL_CHANGE";
    public const string CURRENT_BATTLE_COMMANDER_CHANGE = "CURRENT_BATTLE_COMMANDER_CHANGE";
    public const string PLAYER_LEVEL_CHANGE = "PLAYER_LEVEL_CHANGE"; // 玩家等级改变
    public const string STOP_FIGHT_SPEED_UP = "STOP_FIGHT_SPEED_UP"; // 停止战斗倍速
    public const string SHOW_SKILL_DETAIL_TIP = "SHOW_SKILL_DETAIL_TIP"; // 显示技能详情
    /// <summary>
    /// The value repeats the identifier exactly. The next constant likewise keeps UPDATA as
    /// written, so a search for UPDATE will not find either its name or its value.
    /// </summary>
    public const string ACTIVITY_KING_DEFENSE_LEVEL_SWITCH = "ACTIVITY_KING_DEFENSE_LEVEL_SWITCH"; //王国防御关卡切换
    public const string ACTIVITY_KING_DEFENSE_BARRACK_UPDATA = "ACTIVITY_KING_DEFENSE_BARRACK_UPDATA"; //王国防御建筑数据更新
    //------兵营技能------
    public const string SKILL_POWER_VALUE_CHANGE = "SKILL_POWER_VALUE_CHANGE";
    //------连击数统计------
    public const string COMMANDER_DEATH_BY_ATTACK = "COMMANDER_DEATH_BY_ATTACK";
    /// <summary>
    /// These death constants, together with BUILDING_DESTROY, are four distinct strings under one
    /// heading. The heading is only a comment, so code that wants all four must name each one.
    /// </summary>
    public const string PAWN_DEATH_BY_ATTACK = "PAWN_DEATH_BY_ATTACK";
    public const string BUILDING_DEATH_BY_ATTACK = "BUILDING_DEATH_BY_ATTACK";
    /// <summary>
    /// BUILDING_DESTROY holds DESTROY, while MAIN_BUILDING_DESTORY further down holds DESTORY. The
    /// two values differ in letter order as well as prefix, so a search for either spelling misses
    /// the other.
    /// </summary>
    public const string BUILDING_DESTROY = "BUILDING_DESTROY";

    /// <summary>
    /// OBJECTHURT, CAMERADRAG, ARMYPLACE and COMMANDERPLACE run their words together with no
    /// underscore, and so do their values. A string built by joining words with underscores, such
    /// as OBJECT_HURT, is not equal to them.
    /// </summary>
    public const string OBJECTHURT = "OBJECTHURT";
    public const string CAMERADRAG = "CAMERADRAG";
    public const string OBJECT_SET_TARGET = "OBJECT_SET_TARGET";
    public const string ARMYPLACE = "ARMYPLACE";
    public const string COMMANDERPLACE = "COMMANDERPLACE";
    public const string PRE_USE_SKILL = "PRE_USE_SKILL";
    /// <summary>
    /// PRE_ARMY_PLACE keeps underscores while ARMYPLACE above does not, so apart from the PRE_
    /// prefix the two still differ.
    /// </summary>
    public const string PRE_ARMY_PLACE = "PRE_ARMY_PLACE";
    /// <summary>
    /// The value is CAMERAL_STRETCH exactly as the identifier reads, and a literal must use that
    /// spelling.
    /// </summary>
    public const string CAMERAL_STRETCH = "CAMERAL_STRETCH";
    public const string MAIN_BUILDING_DESTORY = "MAIN_BUILDING_DESTORY";
    public const string GAMEOVER = "GAMEOVER";
    public const string TOUCH_LAND = "TOUCH_LAND";
    public const string TOUCH_PLACE_ARMY_AREA = "TOUCH_PLACE_ARMY_AREA";
    /// <summary>
    /// The value is spelled BRARRACK exactly as the identifier, which differs from the BARRACK
    /// spelling in other constants here, so a text search for one spelling skips this one.
    /// </summary>
    public const string BRARRACK_GENERATE_HERO_CHANGE = "BRARRACK_GENERATE_HERO_CHANGE";
    public const string TRAP_RESOLVE = "TRAP_RESOLVE";
    public const string TOTEM_RESOLVE = "TOTEM_RESOLVE";
    /// <summary>
    /// BUILDING_CREATE_END_FOR_FIGHT, BUILDING_CREATE, MAIN_BUILDING_CREATE and
    /// NOTIFY_BUILDING_CREATE are four separate values that share only part of their wording.
    /// </summary>
    public const string BUILDING_CREATE_END_FOR_FIGHT = "BUILDING_CREATE_END_FOR_FIGHT";
    public const string SOLDIER_NUMBER_CHANGE = "SOLDIER_NUMBER_CHANGE";
    public const string CAPTAINSKILLTIP = "CAPTAINSKILLTIP";
    public const string BUSINESSMAN_MOVE = "BUSINESSMAN_MOVE";
    /// <summary>
    /// BUILDING_BEGIN_PENDING and BUILDING_END_PENDING are independent strings, and this class sets
    /// no rule about how they relate.
    /// </summary>
    public const string BUILDING_BEGIN_PENDING = "BUILDING_BEGIN_PENDING";
    public const string BUILDING_END_PENDING = "BUILDING_END_PENDING";
    public const string BUILDING_DRAG = "BUILDING_DRAG";
    public const string BUILDING_CREATE = "BUILDING_CREATE";
    public const string BASE_BUILDING_LEVEL_UP = "BASE_BUILDING_LEVEL_UP";
    public const string TOTEM_TRAP_LEVELUP_COMPLETE = "TOTEM_TRAP_LEVELUP_COMPLETE";//建筑升级完
    public const string UNSELECT_BUSINESSMAN = "UNSELECT_BUSINESSMAN";
    public const string UNSELECT_HEART_TREE = "UNSELECT_HEART_TREE";
    public const string UNSELECT_CARRIAGE = "UNSELECT_CARRIAGE";
    public const string MAIN_QUEUE = "MAIN_QUEUE";
    public const string MAP_RES_SPEED_CHANGE = "MAP_RES_SPEED_CHANGE";

    public const string DIG_END = "DIG_END";
    public const string CLICK_MAP_CLOUD = "CLICK_MAP_CLOUD";
    public const string CLICK_MY_LOCATION = "CLICK_MY_LOCATION";
    public const string CLICK_RESOURCE_POINT_WHEN_LOCK_STATE = "CLICK_RESOURCE_POINT_WHEN_LOCK_STATE";

    public const string ONE_KEY_COLLECT_RESOURCE = "ONE_KEY_COLLECT_RESOURCE";
    public const string BIND_FACEBOOK_AND_REWARD = "BIND_FACEBOOK_AND_REWARD";
    /// <summary>
    /// The value matches the identifier letter for letter, VAGUEBACGROUND included.
    /// </summary>
    public const string VAGUEBACGROUND = "VAGUEBACGROUND";
    //---选服截图直接淡入视频方法
    public const string SETSELECT_SERVER = "SETSELECT_SERVER";
    //---登录检查通信验证通过
    public const string G2CLOGIN_CHECK_OK = "G2CLOGIN_CHECK_OK";

    public const string CLICK_MAP_LOG = "CLICK_MAP_LOG";

    public const string CLICK_HERO_BUTTON_ON_BARRACK_UI = "CLICK_HERO_BUTTON_ON_BARRACK_UI";
    public const string INTERSTITIALCLOSED = "INTERSTITIALCLOSED";
    public const string CHANGE_MAIN_SCENSE_UI_HANDLER = "CHANGE_MAIN_SCENSE_UI_HANDLER";
    public const string DISPLAY_CLOUD_MASK = "DISPLAY_CLOUD_MASK";
    /// <summary>
    /// TASK_UPDATA_HANDLER and TASK_UPDATA_ITEM_DATA further down share a prefix but hold unrelated
    /// values. The latter's value also differs from its own identifier.
    /// </summary>
    public const string TASK_UPDATA_HANDLER = "TASK_UPDATA_HANDLER";
    public const string TASK_PANEL_CONTROL = "TASK_PANEL_CONTROL";  //关闭或打开每日任务面板
    public const string REFRESH_ACT_POINT = "REFRESH_ACT_POINT"; //刷新活跃点
    public const string OPEN_WAREHOUSE_INFORMATION = "OPEN_WAREHOUSE_INFORMATION"; //点击物品打开仓库内的详情;
    public const string OPEN_GETINGITEMPANEL = "OPEN_GETINGITEMPANEL"; //打开获得道具panel
    /// <summary>
    /// The value is OPEN_SAILINGITEMS, without the underscore the identifier has between SAILING
    /// and ITEMS. Writing the identifier out as a literal, OPEN_SAILING_ITEMS, gives a string that
    /// is not equal to this constant.
    /// </summary>
    public const string OPEN_SAILING_ITEMS = "OPEN_SAILINGITEMS"; //打开出售道具panel
    public const string OPEN_USE_ITEMS = "OPEN_USE_ITEMS";
    public const string OPEN_COMPOSE_ITEMS = "OPEN_COMPOSE_ITEMS"; //打开合成
    public const string REFRESH_WAREHOUSE = "REFRESH_WAREHOUSE";  //刷新仓库
    public const string ON_BAG_ITEM_CLICK = "ON_BAG_ITEM_CLICK";    //物品单击事件
    public const string ON_BAG_ITEM_CLICK_FOR_SURE = "ON_BAG_ITEM_CLICK_FOR_SURE";    //点击确定
    /// <summary>
    /// The value keeps the SREENGTHEN spelling of the identifier, so it must be matched with that
    /// exact text.
    /// </summary>
    public const string OPEN_TOTEM_SREENGTHEN_PANEL = "OPEN_TOTEM_SREENGTHEN_PANEL";    //图腾封面强化
    public const string OPEN_TOTEM_LIST_PANEL = "OPEN_TOTEM_LIST_PANEL";            //图腾列表单击（废除）
    public const string TRAP_ITEM_SELECTED = "TRAP_ITEM_SELECTED";    //陷阱图腾选中
    public const string SET_TOTEM_UPLEVELOREVOLUTION = "SET_TOTEM_UPLEVELOREVOLUTION";      //图腾详情面板的界面（升级或者进化）
    public const string RECOVERY_TRAP_TOTEM = "RECOVERY_TRAP_TOTEM";
    /// <summary>
    /// The value keeps the CHENCK spelling of the identifier.
    /// </summary>
    public const string SHOW_EVOLUTIONCHENCK_PANEL = "SHOW_EVOLUTIONCHENCK_PANEL";
    public const string SET_TOTEM_EVOLU_MATERIAL = "SET_TOTEM_EVOLU_MATERIAL";
    public const string CAPTAIN_DATA_CHANGE = "CAPTAIN_DATA_CHANGE";        //船长数据发生改变
    /// <summary>
    /// The value ends in RELIVE_COMPETE as written. COMPETE also appears in
    /// RSBUILDING_UPLEVEL_COMPETE_DONE, so a search for COMPLETE finds neither.
    /// </summary>
    public const string CAPTAIN_RELIVE_COMPETE = "CAPTAIN_RELIVE_COMPETE";
    public const string CAPTAIN_CANVAS_PANEL_CONTROL = "CAPTAIN_CANVAS_PANEL_CONTROL";
    public const string CAPTAIN_GET_NEW_CAPTAIN = "CAPTAIN_GET_NEW_CAPTAIN";         //获得了新的船长
    public const string CHANGE_NAME_OR_PHOTO = "CHANGE_NAME_OR_PHOTO";            //更改名称和头像
    public const string CHANGE_GUID = "CHANGE_GUID";
    public const string CHECK_AGG_FCM = "CHECK_AGG_FCM";//检查防沉迷

    public const string OPEN_TREASURELIST_PANEL = "OPEN_TREASURELIST_PANEL";  //打开宝物详情
    public const string OPEN_TREASUREUP_PANEL = "OPEN_TREASUREUP_PANEL";  //打开宝物信息的布阵界面
    public const string OPEN_ACTIVITY_HELP_VIEW = "OPEN_ACTIVITY_HELP_VIEW";
    public const string CLOSE_GUIDE_WORD = "CLOSE_GUIDE_WORD";  //关闭新手引导话（废除）
    public const string OPEN_CREATE_BUILDING_PANEL = "OPEN_CREATE_BUILDING_PANEL"; //打开建造界面
    public const string CREATE_BUILDING_SWITCH_PANEL = "CREATE_BUILDING_SWITCH_PANEL"; //切换建造界面木筏
    public const string OPEN_CREATE_BUILDING_CONFIRM = "OPEN_CREATE_BUILDING_CONFIRM"; //打开建造界面下的确定面板
    public const string CLOSE_BUILDIN_UPGRADE_CANVAS = "CLOSE_BUILDIN_UPGRADE_CANVAS"; //关闭建造界面
    /// <summary>
    /// The identifier contains ITEM but the value is TASK_UPDATA_DATA. For example, the literal
    /// TASK_UPDATA_ITEM_DATA does not equal this constant, while the literal TASK_UPDATA_DATA does.
    /// </summary>
    public const string TASK_UPDATA_ITEM_DATA = "TASK_UPDATA_DATA"; //刷新每日任务数据
    public const string GET_UI_PANEL = "GET_UI_PANEL"; //获取ui界面
    public const string CLOSE_SMITHY_PANEL = "CLOSE_SMITHY_PANEL"; //关闭锻造界面
    public const string CLOSE_PANEL_HANDLER = "CLOSE_PANEL_HANDLER"; //关闭某panel并且刷新UI
    public const string REFRESH_HROE_BIG_TEXTURE = "REFRESH_HROE_BIG_TEXTURE"; //刷新英雄接见大厅的形象
    public const string REFRESH_PVE_CUR_ACT = "REFRESH_PVE_CUR_ACT"; //刷新冒险副本的当前章

    public const string OPEN_BIND_ACCOUNT_GET_PANEL = "OPEN_BIND_ACCOUNT_GET_PANEL";  //打开绑定账号领取的panel

    //---任务引导相关
    public const string CHECK_NEXT_TASK_GUIDE_STEP = "CHECK_NEXT_TASK_GUIDE_STEP"; //检查下一步引导任务
    public const string DISPOSE_TASK_GUIDE = "DISPOSE_TASK_GUIDE"; //销毁任务引导脚本      

    public const string UNFOLD_FUNCTION_PANEL = "UNFOLD_FUNCTION_PANEL"; //展开副本按钮界面

    //----布阵相关
    public const string SQUAD_CHOOSE_HERO = "SQUAD_CHOOSE_HERO";  //布阵中选中英雄格子
    public const string SQUAD_CHOOSE_TREASURE = "SQUAD_CHOOSE_TREASURE";  //布阵中选中宝物格子
    public const string SQUAD_CANVAS_PANEL_CONTROL = "SQUAD_CANVAS_PANEL_CONTROL";
    public const string SQUAD_CHOOSE_CAPTAIN = "SQUAD_CHOOSE_CAPTAIN";  //选择船长
    public const string SQUAD_CHOOSE_HERO_SURE = "SQUAD_CHOOSE_HERO_SURE";  //布阵中选中英雄确认
    public const string SQUAD_CHOOSE_TREASURE_SURE = "SQUAD_CHOOSE_TREASURE_SURE";  //布阵中选中宝物最终确认
    public const string SQUAD_CHOOSE_COMMANDER_SURE = "SQUAD_CHOOSE_COMMANDER_SURE";  //布阵中选中船长最终确认
    public const string SQUAD_OPEN_RESURRECTION_COMMAND_PANL = "SQUAD_OPEN_RESURRECTION_COMMAND_PANL";  //显示船复活界面
    public const string ALERT_PANEL_CLOSE = "ALERT_PANEL_CLOSE"; //提醒界面关闭状态

    /// <summary>
    /// The value carries a _HANDLER suffix that the identifier lacks: SHOW_QUICK_ENTRANCE holds
    /// SHOW_QUICK_ENTRANCE_HANDLER.
    /// </summary>
    public const string SHOW_QUICK_ENTRANCE = "SHOW_QUICK_ENTRANCE_HANDLER"; //显示快捷入口

    public const string CLOSE_HERO_CHOOSE_PANEL = "CLOSE_HERO_CHOOSE_PANEL"; //关闭英雄选择面板

    public const string SHOW_TE_JIANGPU_LIST = "SHOW_TE_JIANGPU_LIST"; //展示特将录

    public const string SET_SHOP_CUR_PARTITION = "SET_SHOP_CUR_PARTITION"; //强制设置市场当前的页签
    public const string SET_SHOP_CUR_GOODS = "SET_SHOP_CUR_GOODS"; //设置当前选中的货物

    #region 英雄终极界面主界面消息

    public const string HERO_UPGRADE_CHOOSE_CARD = "HERO_UPGRADE_CHOOSE_CARD"; //选中英雄卡

    public const string HERO_UPLEVEL_GO_LEFT_OR_RIGHT = "HERO_UPLEVEL_GO_LEFT_OR_RIGHT"; //升级界面切换英雄
    public const string HERO_ON_HERO_LIST_ITEM_CLICK = "HERO_ON_HERO_LIST_ITEM_CLICK"; //选中英雄列表
    /// <summary>
    /// HERO_UPLEVEL_DONE and NOTIFY_HERO_UPLEVEL_DONE further down are separate values, so a check
    /// for one does not match the other.
    /// </summary>
    public const string HERO_UPLEVEL_DONE = "HERO_UPLEVEL_DONE"; //英雄升级完成

    /// <summary>
    /// HERO_SKILLUP_STONE_SELECT and NOTIFY_HERO_UPSKILL_STONE_SELECT have the same trailing
    /// comment, yet they hold different strings. Beyond the prefix, the word order also differs:
    /// SKILLUP against UPSKILL.
    /// </summary>
    public const string HERO_SKILLUP_STONE_SELECT = "HERO_SKILLUP_STONE_SELECT"; //升级界面技能升级材料选择
    public const string HERO_SKILLUP_DONE = "HERO_SKILLUP_DONE"; //技能升级完成

    public const string HERO_REPATRIATE_DONE = "HERO_REPATRIATE_DONE"; //英雄回国完成
    public const string HERO_UPGRADE_DONE = "HERO_UPGRADE_DONE";
    /// <summary>
    /// Both the identifier and the value mix letter case. Because comparison is case-sensitive,
    /// HERO_BASE_SELECT in capitals does not match.
    /// </summary>
    public const string HERO_Base_Select = "HERO_Base_Select"; //英雄列表中选中英雄

    /// <summary>
    /// The value spells Seclet, as the identifier does, so it differs from HERO_Base_Select by more
    /// than the For_Sure suffix.
    /// </summary>
    public const string HERO_Base_Seclet_For_Sure = "HERO_Base_Seclet_For_Sure"; //英雄列表中选中英雄确定
    #endregion

    #region 资源建筑类
    //--资源建筑相关
    public const string RSBUILDING_ITEM_CLICK = "RSBUILDING_ITEM_CLICK"; //资源建筑item的点击
    /// <summary>
    /// The value keeps COMPETE as written. RSBUILDING_UPLEVEL_COMPETE_DONE and
    /// NOTIFY_RB_UPLEVEL_DONE are separate strings.
    /// </summary>
    public const string RSBUILDING_UPLEVEL_COMPETE_DONE = "RSBUILDING_UPLEVEL_COMPETE_DONE"; //资源建筑升级完成
    public const string RSBUILDING_UPLEVEL_TIME_BACK_PACK = "RSBUILDING_UPLEVEL_TIME_BACK_PACK"; //资源建筑时间回到初态
    public const string RSBUILDING_UPLEVEL_TIME_SPEED_UP = "RSBUILDING_UPLEVEL_TIME_SPEED_UP"; //资源建筑升级加速
    public const string RSBUILDING_UPLEVEL_TIME_OVER = "RSBUILDING_UPLEVEL_TIME_OVER"; //资源建筑倒计时完成
    #endregion

    #region PVP活动View通讯消息
    /// <summary>
    /// The identifier and value are both camel case, unlike the capitals-and-underscores style of
    /// the constants around it, and a literal must keep that casing.
    /// </summary>
    public const string OnShowHeroOrCaptainClose = "OnShowHeroOrCaptainClose";
    public const string PVP_GROUPITEM_CLICK = "PVP_GROUPITEM_CLICK"; //PVPGroup的Item点击
    #endregion

    #region 活动界面View通讯消息
    public const string SHOW_ACTIVITY_PANEL = "SHOW_ACTIVITY_PANEL"; //展示活动界面
    #endregion

    #region 技能类
    public const string SHOW_SKILLBTNS = "SHOW_SKILLBTNS"; //技能子面板
    #endregion

    #region 王者防御
    /// <summary>
    /// The value is KINGDEF_NWXT_WAVE exactly as the identifier spells it.
    /// </summary>
    public const string KINGDEF_NWXT_WAVE = "KINGDEF_NWXT_WAVE";
    public const string SHOW_KING_SETELEMENT = "SHOW_KING_SETELEMENT"; //王国防御战场统一元素放置确认

    #endregion

    /// <summary>
    /// This constant sits outside the region above. Regions only fold text in an editor, so where
    /// it sits changes nothing about how it compiles or is used.
    /// </summary>
    public const string KING_RESFRSH_TOKEN = "KING_RESFRSH_TOKEN"; //刷新Token



    //--相机跳转相关
    public const string CAMERA_FOCUS_POS_INITED = "CAMERA_FOCUS_POS_INITED"; //相机聚焦位置初始化


    #region 几个单例对象的数据初值发送消息
    /// <summary>
    /// MAIN_BUILDING_CREATE is separate from BUILDING_CREATE and NOTIFY_BUILDING_CREATE, so
    /// matching on any one of the three leaves the other two unmatched.
    /// </summary>
    public const string MAIN_BUILDING_CREATE = "MAIN_BUILDING_CREATE"; //主基地建筑创建
    #endregion

    #region 跳转场景离开消息
    //--离开场景消息
    public const string ENTER_SCENE_DELAY = "ENTER_SCENE"; //展示进入场景(延迟)
    /// <summary>
    /// The names and values cross over: ENTER_SCENE_DELAY holds ENTER_SCENE, while ENTER_SCENE
    /// holds ENTER_SCENE_NO_DELAY. Code that writes the text ENTER_SCENE directly therefore equals
    /// ENTER_SCENE_DELAY, not the constant named ENTER_SCENE, so refer to these by constant name.
    /// </summary>
    public const string ENTER_SCENE = "ENTER_SCENE_NO_DELAY"; //展示进入场景（不延迟）
    #endregion

    #region 单例相关
    /// <summary>
    /// The value is CLEAER_SINGLETION exactly as the identifier spells it.
    /// </summary>
    public const string CLEAER_SINGLETION = "CLEAER_SINGLETION"; //清除单例
    #endregion
    #region 引导相关



    //-----引导相关开始------

    //--引导相关公用
    public const string NOTIFY_HIDE_HAND_IMAGE_FOR_COMMANDER_SKILL = "NOTIFY_HIDE_HAND_IMAGE_FOR_COMMANDER_SKILL"; //立刻隐藏点击船长技能的手
    //--引导相关公用
    public const string NOTIFY_SHOW_COMMANDER_SKILL_GUIDE_ANIMATION_TO_BTN = "NOTIFY_SHOW_COMMANDER_SKILL_GUIDE_ANIMATION_TO_BTN"; //显示船技能动画到按钮
    //--引导相关公用
    public const string NOTIFY_SHOW_COMMANDER_SKILL_GUIDE_ANIMATION_TO_ANIMATION = "NOTIFY_SHOW_COMMANDER_SKILL_GUIDE_ANIMATION_TO_ANIMATION";

    //--战斗中需要用到引导的相关
    public const string NOTIFY_BARRACK_DESTROY = "NOTIFY_BARRACK_DESTROY"; //兵营被摧毁
    /// <summary>
    /// The NOTIFY_ prefix is part of the value, so every NOTIFY_ constant here differs from any
    /// unprefixed constant with similar wording.
    /// </summary>
    public const string NOTIFY_ARMY_SELECT = "NOTIFY_ARMY_SELECT"; //选中兵种
    public const string NOTIFY_REFRESH_BARRACK_PROGRESS_TOGGLE = "NOTIFY_REFRESH_BARRACK_PROGRESS_TOGGLE"; //刷新兵力等级
    public const string NOTIFY_BARRACK_PROGRESS_FLASH = "NOTIFY_BARRACK_PROGRESS_FLASH"; //兵力槽闪烁
    public const string NOTIFY_SKILLBTN_TOGGLE = "NOTIFY_SKILLBTN_TOGGLE"; //切换技能开关
    public const string NOTIFY_COMMANDER_SKILLBTN_TOGGLE = "NOTIFY_COMMANDER_SKILLBTN_TOGGLE"; //切换船长技能开关
    public const string NOTIFY_SHOW_EXIT_BTN = "NOTIFY_SHOW_EXIT_BTN"; //显示退出按钮
    public const string NOTIFY_SHOW_SKILL_AREA = "NOTIFY_SHOW_SKILL_AREA"; //显示技能范围


    public const string NOTIFY_PAUSE = "NOTIFY_PAUSE"; //暂停
    public const string NOTIFY_CAMERA_START_MOVE_OVER = "NOTIFY_CAMERA_START_MOVE_OVER"; //镜头移动完毕
    public const string NOTIFY_CAMERA_AUTO_MOVE_END_GUIDE = "NOTIFY_CAMERA_AUTO_MOVE_END_GUIDE"; //跳转镜头

    //--主场景部分
    public const string NOTIFY_MAIN_UI_CONTROL = "NOTIFY_MAIN_UI_CONTROL"; //主场景界面控制
    public const string NOTIFY_MAIN_SHADOW_CONTROL = "NOTIFY_MAIN_SHADOW_CONTROL";
    public const string NOTIFY_GUIDE_AGENT = "NOTIFY_GUIDE_AGENT"; //引导代理
    public const string NOTIFY_GUIDE_AGENT_MOVE_TO_TAR = "NOTIFY_GUIDE_AGENT_MOVE_TO_TAR"; //引导代理移动到指定目标
    public const string NOTIFY_GUIDE_AGENT_CONTAINER = "NOTIFY_GUIDE_AGENT_CONTAINER"; //引导代理边框控制
    public const string NOTIFY_CREATE_BUILDING_DONE = "NOTIFY_CREATE_BUILDING_DONE"; //通知建造完成
    public const string NOTIFY_UPLEVEL_BUILDING_DONE = "NOTIFY_UPLEVEL_BUILDING_DONE"; //通知升级完成
    public const string NOTIFY_OPEN_PUB = "NOTIFY_OPEN_PUB"; //通知打开酒馆
    public const string NOTIFY_ON_GET_PUB_HERO = "NOTIFY_ON_GET_PUB_HERO"; //通知拿到英雄
    public const string NOTIFY_ON_GET_PUB_HERO_CLOSE = "NOTIFY_ON_GET_PUB_HERO_CLOSE"; //通知关闭拿到的英雄界面
    public const string NOTIFY_CLOSE_PUB = "NOTIFY_CLOSE_PUB"; //通知关闭酒馆
    public const string NOTIFY_OPEN_SQUAD = "NOTIFY_OPEN_SQUAD"; //通知打开布阵
    public const string NOTIFY_CLOSE_SQUAD = "NOTIFY_CLOSE_SQUAD"; //通知关闭布阵
    /// <summary>
    /// These two carry the same trailing comments as NOTIFY_OPEN_SQUAD and NOTIFY_CLOSE_SQUAD
    /// above, but they are separate values because of the SET_HERO_PANEL suffix. Matching one pair
    /// does not match the other.
    /// </summary>
    public const string NOTIFY_OPEN_SQUAD_SET_HERO_PANEL = "NOTIFY_OPEN_SQUAD_SET_HERO_PANEL"; //通知打开布阵
    public const string NOTIFY_CLOSE_SQUAD_SET_HERO_PANEL = "NOTIFY_CLOSE_SQUAD_SET_HERO_PANEL"; //通知关闭布阵
    public const string NOTIFY_SET_HERO_BATTLE = "NOTIFY_SET_HERO_BATTLE"; //通知英雄出战
    public const string NOTIFY_OPEN_ENEMY_STRONGHOLDPANEL = "NOTIFY_OPEN_ENEMY_STRONGHOLDPANEL"; //通知打开敌方营地面板
    /// <summary>
    /// NOTIFY_PLACE_ARMY, ARMYPLACE and PRE_ARMY_PLACE are three different strings, with different
    /// word order and underscores.
    /// </summary>
    public const string NOTIFY_PLACE_ARMY = "NOTIFY_PLACE_ARMY"; //通知放置部队
    public const string NOTIFY_PLACE_SKILL = "NOTIFY_PLACE_SKILL"; //通知放置技能
    public const string NOTIFY_PLACE_COMMANDER = "NOTIFY_PLACE_COMMANDER"; //通知放置船长
    public const string NOTIFY_FIGHT_HERO_SELECT = "NOTIFY_FIGHT_HERO_SELECT"; //战斗中选择英雄
    public const string NOTIFY_FIGHT_CAPTAIN_SELECT = "NOTIFY_FIGHT_CAPTAIN_SELECT"; //战斗中选择船长
    public const string NOTIFY_FIGHT_SKILL_SELECT = "NOTIFY_FIGHT_SKILL_SELECT"; //战斗中选择技能
    /// <summary>
    /// The value keeps the CANMDER spelling of the identifier, so a search for COMMANDER does not
    /// find it.
    /// </summary>
    public const string NOTIFY_CANMDER_SKILL_START = "NOTIFY_CANMDER_SKILL_START";
    public const string NOTIFY_FIGHT_RESULT_SHOW = "NOTIFY_FIGHT_RESULT_SHOW"; //战斗结果界面展示
    public const string NOTIFY_CLICK_RETURN_MAP_FROM_BATTLE = "NOTIFY_CLICK_RETURN_MAP_FROM_BATTLE"; //从战场中点击返回主城
    public const string NOTIFY_HIDE_BUILDING_AMONG_BTN = "NOTIFY_HIDE_BUILDING_AMONG_BTN"; //添加建筑两按钮隐藏
    public const string NOTIFY_BUILDING_AMONG_BTN = "NOTIFY_BUILDING_AMONG_BTN"; //添加建筑两按钮闪亮
    public const string NOTIFY_BUILDING_UPLEVEL_PANEL_OPEN = "NOTIFY_BUILDING_UPLEVEL_PANEL_OPEN";
    public const string NOTIFY_BARRACKS_PANEL_OPEN = "NOTIFY_BARRACKS_PANEL_OPEN";
    public const string NOTIFY_BARRACKS_SET_HERO = "NOTIFY_BARRACKS_SET_HERO";
    public const string NOTIFY_BARRACKS_PANEL_CLOSE = "NOTIFY_BARRACKS_PANEL_CLOSE";
    public const string NOTIFY_OPEN_DEFENCE_STRONGHOLDPANEL = "NOTIFY_OPEN_DEFENCE_STRONGHOLDPANEL"; //打开防守阵线UI
    public const string NOTIFY_OPEN_SQUAD_CANVAS_WHEN_CAN_SUPPLY_SOLDIER = "NOTIFY_OPEN_SQUAD_CANVAS_WHEN_CAN_SUPPLY_SOLDIER"; //打开战斗中的布阵界面
    public const string NOTIFY_SQUAD_CANVAS_SUPPLY_SOLDIER_DONE = "NOTIFY_SQUAD_CANVAS_SUPPLY_SOLDIER_DONE"; //布阵界面兵力补充完成



    //--资源类建筑
    public const string NOTIFY_RESOURCEBUILDING_CANVAS_OPEN = "NOTIFY_RESOURCEBUILDING_CANVAS_OPEN"; //通知资源建筑界面打开
    /// <summary>
    /// NOTIFY_RB_UPLEVEL_DONE is distinct from the RSBUILDING_ constants in its region, even where
    /// the trailing comments read alike.
    /// </summary>
    public const string NOTIFY_RB_UPLEVEL_DONE = "NOTIFY_RB_UPLEVEL_DONE"; //通知资源建筑升级完成
    public const string NOTIFY_RESOURCEBUILDING_CANVAS_CLOSE = "NOTIFY_RESOURCEBUILDING_CANVAS_CLOSE"; //通知资源建筑界面关闭


    //--英雄部分
    public const string NOTIFY_OPEN_HEROLIST_PANEL = "NOTIFY_OPEN_HEROLIST_PANEL"; //打开英雄界面
    /// <summary>
    /// This value is separate from HERO_UPLEVEL_DONE, which has no NOTIFY_ prefix.
    /// </summary>
    public const string NOTIFY_HERO_UPLEVEL_DONE = "NOTIFY_HERO_UPLEVEL_DONE"; //升级完成
    //--大厅建筑部分

    public const string NOTIFY_BUILDING_UPLEVEL_CLICK = "NOTIFY_BUILDING_UPLEVEL_CLICK"; //通知可升级按钮被点击
    public const string NOTIFY_OPEN_GET_CAPTAIN = "NOTIFY_OPEN_GET_CAPTAIN"; //通知打开得到船长的UI
    public const string NOTIFY_CLOSE_GET_CAPTAIN = "NOTIFY_CLOSE_GET_CAPTAIN"; //通知关闭得到船长的UI
    public const string NOTIFY_CLOSE_CAPTAIN_CANVAS = "NOTIFY_CLOSE_CAPTAIN_CANVAS";
    public const string NOTIFY_OPEN_CAPTAIN_CANVAS = "NOTIFY_OPEN_CAPTAIN_CANVAS";
    public const string NOTIFY_LOAD_SCENE = "NOTIFY_LOAD_SCENE";
    public const string NOTIFY_CAMERA_TOGGLE_INGUIDE = "NOTIFY_CAMERA_TOGGLE_INGUIDE";

    //--英雄界面部分
    public const string NOTIFY_HERO_UP_GRADE_OPEN = "NOTIFY_HERO_UP_GRADE_OPEN"; //打开英雄进阶
    public const string NOTIFY_HERO_UP_GRADE_SUCCESS_OPEN = "NOTIFY_HERO_UP_GRADE_SUCCESS_OPEN"; //进阶成功打开
    public const string NOTIFY_HERO_UP_GRADE_SUCCESS_CLOSE = "NOTIFY_HERO_UP_GRADE_SUCCESS_CLOSE"; //进阶成功关闭

    public const string NOTIFY_HERO_UP_GRADE_DONE = "NOTIFY_HERO_UP_GRADE_DONE"; //进阶完成

    public const string NOTIFY_SET_CAPTAIN_OPEN = "NOTIFY_SET_CAPTAIN_OPEN"; //打开设置船长部分
    public const string NOTIFY_SET_CAPTAIN_BATTLE = "NOTIFY_SET_CAPTAIN_BATTLE"; //设置船长出战
    public const string NOTIFY_SET_CAPTAIN_PANEL_CLOSE = "NOTIFY_SET_CAPTAIN_PANEL_CLOSE"; //关闭设置船长


    /// <summary>
    /// The trailing digit 1 is part of the value, so the text without it does not match.
    /// </summary>
    public const string NOTIFY_CAMERA_DRAWROOM_INGUIDE1 = "NOTIFY_CAMERA_DRAWROOM_INGUIDE1"; //建造酒馆的第一个步骤
    public const string NOTIFY_OPEN_NEIZHENGDATING = "NOTIFY_OPEN_NEIZHENGDATING"; //打开内政大厅
    /// <summary>
    /// NOTIFY_OPEN_CLOUD, NOTIFY_CLICK_CLOUD and CLICK_MAP_CLOUD are three distinct values.
    /// </summary>
    public const string NOTIFY_OPEN_CLOUD = "NOTIFY_OPEN_CLOUD"; //打开浮岛
    public const string NOTIFY_CLICK_CLOUD = "NOTIFY_CLICK_CLOUD"; //点击浮岛
    public const string NOTIFY_CLOSE_HERO_PANEL = "NOTIFY_CLOSE_HERO_PANEL";

    public const string NOTIFY_HERO_INFOTOP_OPEN = "NOTIFY_HERO_INFOTOP_OPEN"; //上面的英雄面板打开

    public const string NOTIFY_HERO_UPSKILL_SURE_OPEN = "NOTIFY_HERO_UPSKILL_SURE_OPEN"; //打开技能升级确认界面
    public const string  NOTIFY_HERO_UPSKILL_STONE_CONTAINER_OPEN = "NOTIFY_HERO_UPSKILL_STONE_CONTAINER_OPEN"; //打开技能升级石头容器
    public const string NOTIFY_HERO_UPSKILL_STONE_SELECT = "NOTIFY_HERO_UPSKILL_STONE_SELECT";//升级界面技能升级材料选择
    public const string NOTIFY_HERO_UPSKILL_DONE = "NOTIFY_HERO_UPSKILL_DONE"; //技能升级完成
    public const string NOTIFY_HERO_UPSKILL_SURE_CLOSE = "NOTIFY_HERO_UPSKILL_SURE_CLOSE"; //关闭技能升级确认界面
    public const string NOTIFY_HERO_INFOTOP_CLOSE = "NOTIFY_HERO_INFOTOP_CLOSE"; //上面的英雄面板关闭


    public const string NOTIFY_OPEN_TASKS = "NOTIFY_OPEN_TASKS"; //打开任务
    /// <summary>
    /// The value keeps the QUWST spelling of the identifier, so a search for QUEST misses it.
    /// </summary>
    public const string NOTIFY_QUWST_REWARD = "NOTIFY_QUWST_REWARD"; //领取任务奖励
    public const string NOTIFY_CLOSE_TASKS = "NOTIFY_CLOSE_TASKS";
    public const string NOTIFY_HIDE_FINGER = "NOTIFY_HIDE_FINGER"; //立刻关闭手
    /// <summary>
    /// The identifier says PVE, but the value is NOTIFY_OPEN_GROUP_BATTLE_PANEL. A literal built
    /// from the identifier does not equal it.
    /// </summary>
    public const string NOTIFY_OPEN_PVE_BATTLE_PANEL = "NOTIFY_OPEN_GROUP_BATTLE_PANEL"; //打开组队大厅
    public const string NOTIFY_OPEN_SET_CANVAS = "NOTIFY_OPEN_SET_CANVAS"; //打开设置面板
    public const string NOTIFY_OPEN_CHANGE_PHOTO_PANEL = "NOTIFY_OPEN_CHANGE_PHOTO_PANEL"; //打开改变头像面板
    public const string NOTIFY_CLOSE_CHANGE_PHOTO_PANEL = "NOTIFY_CLOSE_CHANGE_PHOTO_PANEL"; //关闭改变头像面板
    public const string NOTIFY_CLOSE_SET_CANVAS = "NOTIFY_CLOSE_SET_CANVAS"; //关闭设置面板
    //---战斗相机
    public const string NOTIFY_FIGHT_CAMERA_MOVE_OVER = "NOTIFY_FIGHT_CAMERA_MOVE_OVER";

    public const string NOTIFY_CLOSE_BASE_NOT_MAIN_PANEL = "NOTIFY_CLOSE_BASE_NOT_MAIN_PANEL";
    #endregion
    /// <summary>
    /// This constant is declared after #endregion. Its identifier ends in RESPOINT, but its value
    /// is NOTIFY_UNlOCK_CLOUD, and both use a lowercase l. Neither NOTIFY_UNLOCK_RESPOINT nor
    /// NOTIFY_UNLOCK_CLOUD in capitals equals it.
    /// </summary>
    public const string NOTIFY_UNlOCK_RESPOINT= "NOTIFY_UNlOCK_CLOUD"; //解锁区域
    public const string NOTIFY_GUIDE_AGENT_RECEIVE = "NOTIFY_GUIDE_AGENT_RECEIVE"; //引导接收
    public const string NOTIFY_OPEN_BIND_FACEBOOK = "NOTIFY_OPEN_BIND_FACEBOOK"; //弹出绑定账号成功
    /// <summary>
    /// NOTIFY_BUILDING_CREATE and BUILDING_CREATE differ only by the NOTIFY_ prefix, which is
    /// enough to make them unequal strings.
    /// </summary>
    public const string NOTIFY_BUILDING_CREATE = "NOTIFY_BUILDING_CREATE";

    //--物品获得部分
    public const string NOTIFY_OPEN_GENERAL_GET_OBJ = "NOTIFY_OPEN_GENERAL_GET_OBJ";
    public const string NOTIFY_CLOSE_GENERAL_GET_OBJ = "NOTIFY_CLOSE_GENERAL_GET_OBJ";

    //通用红点
    public const string RED_POINT_SQUAD_CHANGE = "RED_POINT_SQUAD_CHANGE";//布阵变化
    /// <summary>
    /// As a worked case, a StartsWith("RED_POINT_") test over this block matches the RED_POINT_
    /// constants. It skips SDK_LOGIN_RESULT placed among them, and it also skips
    /// RED_SEVENT_DAYS_CHANGE and RED_LOG_CHANGE, whose values begin with RED_ only.
    /// </summary>
    public const string RED_POINT_MAP_CHANGE = "RED_POINT_MAP_CHANGE";//地图通讯
    public const string RED_POINT_BUILD_CHANGE = "RED_POINT_BUILD_CHANGE";//建筑升级
    public const string RED_POINT_BAG_CHANGE = "RED_POINT_BAG_CHANGE";//背包
    public const string RED_POINT_SIGN_CHANGE = "RED_POINT_SIGN_CHANGE";//签到
    public const string RED_POINT_MAIL_CHANGE = "RED_POINT_MAIL_CHANGE";//邮箱
    public const string SDK_LOGIN_RESULT = "SDK_LOGIN_RESULT";
    public const string RED_POINT_FRD_REQ_CHANGE = "RED_POINT_FRD_REQ_CHANGE";//好友请求
    public const string RED_POINT_HERO_CHANGE = "RED_POINT_HERO_CHANGE";

    /// <summary>
    /// The value keeps SEVENT exactly as the identifier spells it.
    /// </summary>
    public const string RED_SEVENT_DAYS_CHANGE = "RED_SEVENT_DAYS_CHANGE";

  

    public const string RED_LOG_CHANGE = "RED_LOG_CHANGE";//显示日志红点

    //好友返回
    public const string FRIEND_SEND_CHAT_RESULT = "FRIEND_SEND_CHAT_RESULT";//聊天结果
    public const string FRIEND_RESEND_CHAT = "FRIEND_RESEND_CHAT";//重发聊天
    public const string FRIEND_SEND_CHAT_PUSH_COME = "FRIEND_SEND_CHAT_PUSH_COME";//有聊天推送来
    public const string FRIEND_SEND_POWER_PUSH_COME = "FRIEND_SEND_POWER_PUSH_COME";//有体力推送来
    public const string FRIEND_I_SEND_OTHER_POWER = "FRIEND_I_SEND_OTHER_POWER";//我送了给他
    public const string FRIEND_REQ_ADD_PUSH_COME = "FRIEND_REQ_ADD_PUSH_COME";//求添加
    public const string FRIEND_DELETE_ME_PUSH_COME = "FRIEND_DELETE_ME_PUSH_COME";//删除我好友
    public const string FRIEND_I_DELETE_OTHER = "FRIEND_I_DELETE_OTHER";//我删除了好友
    public const string FRIEND_I_ADD_OTHER_BY_SEARCH = "FRIEND_I_ADD_OTHER_BY_SEARCH";//我搜索添加好友
    public const string FRIEND_I_ADD_OTHER_BY_MAYKNOW = "FRIEND_I_ADD_OTHER_BY_MAYKNOW";//我添加可能认识的人
    public const string FRIEND_I_AGREE_OTHER = "FRIEND_I_AGREE_OTHER";//我允许好友
    public const string FRIEND_I_DISAGREE_OTHER = "FRIEND_I_DISAGREE_OTHER";//我不允许好友
    public const string FRIEND_DEAL_REQ_PUSH_COME = "FRIEND_DEAL_REQ_PUSH_COME";//对方接受了我的申请
    public const string FRIEND_I_CLOSE_CHATPANEL = "FRIEND_I_CLOSE_CHATPANEL";//我关闭聊天面板
    public const string FRIEND_FRD_DATA_CHANGE_PUSH = "FRIEND_FRD_DATA_CHANGE_PUSH";//对方数据变低了气血，变动位置了，greenhour，historyrank
    /// <summary>
    /// SIGNIN_RESULT is separate from RED_POINT_SIGN_CHANGE, and the two share no prefix.
    /// </summary>
    public const string SIGNIN_RESULT = "SIGNIN_RESULT";
                                                        //世界返回
    public const string ChangeWorldChatScrollDirection = "ChangeWorldChatScrollDirection";//世界聊天向下滚动
    /// <summary>
    /// This constant mixes case in both identifier and value. It differs from
    /// NOTIFY_OPEN_BIND_FACEBOOK and BIND_FACEBOOK_AND_REWARD, which spell the word in capitals.
    /// </summary>
    public const string NOTIFY_BindFaceBookBtnClick = "NOTIFY_BindFaceBookBtnClick";//绑定facebook

    //ExpPoint
    public const string FlYING_EXP_POINT_CREATE = "FlYING_EXP_POINT_CREATE"; //经验值产生
    public const string FlYING_EXP_POINT_DESTROY = "FlYING_EXP_POINT_DESTROY"; //经验值销毁
    //邮件
    public const string MAIL_LIST_ITEM_SELECT = "MAIL_LIST_ITEM_SELECT";
    public const string MAIL_LIST_ITEM_SELECT_FOR_SURE = "MAIL_LIST_ITEM_SELECT_FOR_SURE";

    /// <summary>
    /// The identifier and value both mix case with underscores, and a literal must repeat that
    /// casing exactly.
    /// </summary>
    public const string Save_Dragon_Change = "Save_Dragon_Change"; //保住宝物数量变化
    public const string ShowTipChange = "ShowTipChange";//红点显示变化
    /// <summary>
    /// FlyingPoint shares no prefix with the FlYING_EXP_POINT_ constants, and the casing of its l
    /// differs, so no prefix test over one matches the other.
    /// </summary>
    public const string FlyingPoint = "FlyingPoint";//飞铜币
}

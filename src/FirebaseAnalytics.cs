/// <summary>
/// These are names sent to the analytics service. Reports group by the string values, so changing a
/// value starts a new series, while renaming only a field does not. The fields are static readonly
/// rather than const, so callers read the value at run time instead of having it compiled into
/// them.
/// </summary>
public class FirebaseAnalytics
{
    #region 参数

    /// <summary>
    /// These are parameter keys. ShareImg uses them as the keys of the JSON dictionary passed to
    /// LogEvent.
    /// </summary>
    public class Param
    {
        /// <summary>
        /// 成就ID
        /// </summary>
        public static readonly string ACHIEVEMENT_ID = "achievement_id";

        /// <summary>
        /// 角色类型
        /// </summary>
        public static readonly string CHARACTER = "character";

        /// <summary>
        /// 级别类型（世界地图vip等级）
        /// </summary>
        public static readonly string TRAVEL_CLASS = "travel_class";

        /// <summary>
        /// 内容类型
        /// </summary>
        public static readonly string CONTENT_TYPE = "content_type";

        /// <summary>
        /// 币种
        /// </summary>
        public static readonly string CURRENCY = "currency";

        /// <summary>
        /// 优惠券
        /// </summary>
        public static readonly string COUPON = "coupon";

        /// <summary>
        /// 开始日期
        /// </summary>
        public static readonly string START_DATE = "start_date";

        /// <summary>
        /// 截止日期
        /// </summary>
        public static readonly string END_DATE = "end_date";

        /// <summary>
        /// 登机航班
        /// </summary>
        public static readonly string FLIGHT_NUMBER = "flight_number";

        /// <summary>
        /// 组ID
        /// </summary>
        public static readonly string GROUP_ID = "group_id";

        /// <summary>
        /// 物品类别
        /// </summary>
        public static readonly string ITEM_CATEGORY = "item_category";

        /// <summary>
        /// 物品ID
        /// </summary>
        public static readonly string ITEM_ID = "item_id";

        /// <summary>
        /// 地点ID
        /// </summary>
        public static readonly string ITEM_LOCATION_ID = "item_location_id";

        /// <summary>
        /// 物品名称
        /// </summary>
        public static readonly string ITEM_NAME = "item_name";

        /// <summary>
        /// 位置
        /// </summary>
        public static readonly string LOCATION = "location";

        /// <summary>
        /// 等级
        /// </summary>
        public static readonly string LEVEL = "level";

        /// <summary>
        /// 登录方式
        /// </summary>
        public static readonly string SIGN_UP_METHOD = "sign_up_method";

        /// <summary>
        /// 晚上数量
        /// </summary>
        public static readonly string NUMBER_OF_NIGHTS = "number_of_nights";

        /// <summary>
        /// 乘客数量
        /// </summary>
        public static readonly string NUMBER_OF_PASSENGERS = "number_of_passengers";

        /// <summary>
        /// 房间数量
        /// </summary>
        public static readonly string NUMBER_OF_ROOMS = "number_of_rooms";

        /// <summary>
        /// 目的地
        /// </summary>
        public static readonly string DESTINATION = "destination";

        /// <summary>
        /// 出发地
        /// </summary>
        public static readonly string ORIGIN = "origin";

        /// <summary>
        /// 产品类别
        /// </summary>
        public static readonly string PRODUCT_CATEGORY = "product_category";

        /// <summary>
        /// 产品ID
        /// </summary>
        public static readonly string PRODUCT_ID = "product_id";

        /// <summary>
        /// 产品名称
        /// </summary>
        public static readonly string PRODUCT_NAME = "product_name";

        /// <summary>
        /// 价格
        /// </summary>
        public static readonly string PRICE = "price";

        /// <summary>
        /// 数量
        /// </summary>
        public static readonly string QUANTITY = "quantity";

        /// <summary>
        /// 投注积分
        /// </summary>
        public static readonly string SCORE = "score";

        /// <summary>
        /// 船运
        /// </summary>
        public static readonly string SHIPPING = "shipping";

        /// <summary>
        /// 交易ID
        /// </summary>
        public static readonly string TRANSACTION_ID = "transaction_id";

        /// <summary>
        /// 搜索辅助关键字
        /// </summary>
        public static readonly string SEARCH_TERM = "search_term";

        /// <summary>
        /// 税
        /// </summary>
        public static readonly string TAX = "tax";

        /// <summary>
        /// 值
        /// </summary>
        public static readonly string VALUE = "value";

        /// <summary>
        /// 虚拟货币名称
        /// </summary>
        public static readonly string VIRTUAL_CURRENCY_NAME = "virtual_currency_name";

        /// <summary>
        /// 资料片获得金币字段
        /// </summary>
        public static readonly string RESOUCE_GOLD = "resouce_gold";

        /// <summary>
        /// 独特的商品id
        /// </summary>
        public static readonly string PURCHASE_UNIQUE = "purchase_unique";

        /// <summary>
        /// 武将独特的商品id
        /// </summary>
        public static readonly string PURCHASE_HERO = "purchase_hero";

        /// <summary>
        /// id标识
        /// </summary>
        public static readonly string DATA_ID = "data_id";

        /// <summary>
        /// 品质
        /// </summary>
        public static readonly string QUALITY = "quality";

        /// <summary>
        ///时间戳
        /// </summary>
        public static readonly string UNIX_TIME = "unix_time";

        /// <summary>
        ///游戏等级
        /// </summary>
        public static readonly string PLAYER_LV = "player_lv";

        public static readonly string BASE_LV = "base_lv";

        public static readonly string DIF_NUM = "dif_num";

        public static readonly string REASON = "reason";

        /// <summary>
        /// 建筑打造
        /// </summary>
        public static readonly string building_creat = "building_creat";

        /// <summary>
        /// 建筑升级消费及时间
        /// </summary>
        public static readonly string building_start_lvup = "building_start_lvup";

        /// <summary>
        /// 建造加速信息
        /// </summary>
        public static readonly string building_speed = "building_speed";

        /// <summary>
        /// 升级加速立即完成
        /// </summary>
        public static readonly string building_lvup_immediately = "building_lvup_immediately";

        /// <summary>
        /// 加速完成
        /// </summary>
        public static readonly string building_lvup_complete = "building_lvup_complete";

        /// <summary>
        /// 升级取消信息
        /// </summary>
        public static readonly string building_lvup_cancle = "building_lvup_cancle";

        /// <summary>
        /// s战力加速消费情况
        /// </summary>
        public static readonly string speed_heal = "speed_heal";

        /// <summary>
        /// 陷阱和图腾升级
        /// </summary>
        public static readonly string trap_totem_lvup = "trap_totem_lvup";

        /// <summary>
        /// 野地资源立即升级
        /// </summary>
        public static readonly string map_res_lvup = "map_res_lvup";

        /// <summary>
        /// 采集免费时间信息
        /// </summary>
        public static readonly string res_collect = "res_collect";

        /// <summary>
        /// 野地资源升级消费情况
        /// </summary>
        public static readonly string map_res_lvup_res = "map_res_lvup_res";

        /// <summary>
        /// 野地资源升级的时间
        /// </summary>
        public static readonly string map_res_lvup_res_speed = "map_res_lvup_res_speed";

        /// <summary>
        /// 将领别购买
        /// </summary>
        public static readonly string captain_buy = "captain_buy";

        /// <summary>
        /// 将领等级信息
        /// </summary>
        public static readonly string hero_repatriate = "hero_repatriate";

        /// <summary>
        /// 将领等级提升
        /// </summary>
        public static readonly string hero_lvup = "hero_lvup";

        /// <summary>
        /// 将领品质升级
        /// </summary>
        public static readonly string hero_qtup = "hero_qtup";

        /// <summary>
        /// 将领技能升级
        /// </summary>
        public static readonly string hero_skill_lvup_c = "hero_skill_lvup_c";

        /// <summary>
        /// 将领天赋升级
        /// </summary>
        public static readonly string hero_skill_lvup_f = "hero_skill_lvup_f";

        /// <summary>
        /// 王国防卫
        /// </summary>
        public static readonly string kingdefence_clear = "kingdefence_clear";

        /// <summary>
        /// 邮箱领取
        /// </summary>
        public static readonly string email_access = "email_access";

        /// <summary>
        /// 成就任务获取
        /// </summary>
        public static readonly string achievement_task_get = "achievement_task_get";

        /// <summary>
        /// 大地图漫游点击
        /// </summary>
        public static readonly string open_big_map = "open_big_map";

        /// <summary>
        /// 购买复仇次数
        /// </summary>
        public static readonly string buy_fight_back_times = "buy_fight_back_times";

        /// <summary>
        /// 战斗加载
        /// </summary>
        public static readonly string attack_load = "attack_load";

        /// <summary>
        /// 战斗计算信息
        /// </summary>
        public static readonly string attack_calc_result = "attack_calc_result";

        /// <summary>
        /// 王国防卫战斗计算信息
        /// </summary>
        public static readonly string kingdefence_result = "kingdefence_result";

        /// <summary>
        /// 冒险
        /// </summary>
        public static readonly string adventure_result = "adventure_result";

        /// <summary>
        /// 入侵
        /// </summary>
        public static readonly string invade_result = "invade_result";

        /// <summary>
        /// 偷取
        /// </summary>
        public static readonly string map_fight_result = "map_fight_result";

        /// <summary>
        /// 复仇 
        /// </summary>
        public static readonly string map_log_fight_back_result = "map_log_fight_back_result";

        /// <summary>
        /// 征战
        /// </summary>
        public static readonly string throne_fight = "throne_fight";

        /// <summary>
        /// pvp
        /// </summary>
        public static readonly string pvp_fight = "pvp_fight";

        /// <summary>
        /// 采集
        /// </summary>
        public static readonly string map_dig_collect = "map_dig_collect";

        /// <summary>
        /// 野地挖掘障碍
        /// </summary>
        public static readonly string remove_obstacle = "remove_obstacle";

        /// <summary>
        /// 野地挖矿
        /// </summary>
        public static readonly string map_pickup_diamond = "map_pickup_diamond";

        /// <summary>
        /// 声望-单抽
        /// </summary>
        public static readonly string reputation_tavern_explore_one = "reputation_tavern_explore_one";

        /// <summary>
        /// 声望-十连抽
        /// </summary>
        public static readonly string reputation_tavern_explore_ten = "reputation_tavern_explore_ten";

        /// <summary>
        /// 钻石-单抽
        /// </summary>
        public static readonly string diamond_tavern_explore_one = "diamond_tavern_explore_one";

        /// <summary>
        /// 钻石-十连抽
        /// </summary>
        public static readonly string diamond_tavern_explore_ten = "diamond_tavern_explore_ten";

        /// <summary>
        /// 利用刷新
        /// </summary>
        public static readonly string pveact_refresh = "pveact_refresh";

        /// <summary>
        /// 列用购买次数
        /// </summary>
        public static readonly string pveact_buy_times = "pveact_buy_times";

        /// <summary>
        /// 领取奖励
        /// </summary>
        public static readonly string throne_get_award = "throne_get_award";

        /// <summary>
        /// 购买征战体力
        /// </summary>
        public static readonly string throne_buy_power = "throne_buy_power";

        /// <summary>
        /// 清除CD
        /// </summary>
        public static readonly string clear_battle_cd = "clear_battle_cd";

        /// <summary>
        /// 领取新手活动宝箱
        /// </summary>
        public static readonly string new_task_reward_act = "new_task_reward_act";

        /// <summary>
        /// 技能合成
        /// </summary>
        public static readonly string ji_neng_shi_he_cheng = "ji_neng_shi_he_cheng";

        /// <summary>
        /// 购买商品
        /// </summary>
        public static readonly string shop_buy_goods = "shop_buy_goods";

        /// <summary>
        /// 刷新商品
        /// </summary>
        public static readonly string shop_refresh_goods = "shop_refresh_goods";

        /// <summary>
        /// 签到
        /// </summary>
        public static readonly string sign_result = "sign_result";

        /// <summary>
        /// 补兵
        /// </summary>
        public static readonly string heroes_soldier_all = "heroes_soldier_all";

        /// <summary>
        /// 每日任务
        /// </summary>
        public static readonly string every_day_tasks_get = "every_day_tasks_get";

        /// <summary>
        /// 陷阱分解
        /// </summary>
        public static readonly string trap_totem_decompose = "trap_totem_decompose";

        /// <summary>
        /// 资料片升品
        /// </summary>
        public static readonly string treasures_qtup = "treasures_qtup";

        /// <summary>
        /// 资料片装备升级
        /// </summary>
        public static readonly string treasures_lvup = "treasures_lvup";

        /// <summary>
        /// 出售道具
        /// </summary>
        public static readonly string items_sale = "items_sale";

        /// <summary>
        /// 道具合成使用
        /// </summary>
        public static readonly string items_compose_and_use = "items_compose_and_use";

        /// <summary>
        /// 领取礼包码
        /// </summary>
        public static readonly string use_gift_code = "use_gift_code";

        /// <summary>
        /// 商城刷新
        /// </summary>
        public static readonly string warehouse_refresh = "warehouse_refresh";

        /// <summary>
        /// 过场剧情任务奖励
        /// </summary>
        public static readonly string deadline_reward = "deadline_reward";
    }

    #endregion

    #region Event

    /// <summary>
    /// These are event names, passed as the first argument of LogEvent, as ShareImg does with
    /// SHARE. A field name and its string value can be spelled differently, and only the string
    /// value reaches the logs.
    /// </summary>
    public class Event
    {
        public static readonly string ADD_PAYMENT_INFO = "add_payment_info";

        /// <summary>
        /// 应用程序打开事件
        /// </summary>
        public static readonly string APP_OPEN = "app_open";

        /// <summary>
        /// 级别达到的记录
        /// </summary>
        public static readonly string LEVEL_UP = "level_up";

        /// <summary>
        /// 登录事件
        /// </summary>
        public static readonly string LOGIN = "login";

        /// <summary>
        /// 通过特定方法（共享URL，保存到Pinterest，emailing等）共享的内容片段。
        /// </summary>
        public static readonly string SHARE = "share";

        /// <summary>
        /// 注册事件
        /// </summary>
        public static readonly string SIGN_UP = "sign_up";

        /// <summary>
        /// 开始教学
        /// </summary>
        public static readonly string TUTORIAL_BEGIN = "tutorial_begin";

        /// <summary>
        /// 完成教学
        /// </summary>
        public static readonly string TUTORIAL_COMPLETE = "tutorial_complete";

        /// <summary>
        /// 花费游戏中的虚拟货币项目，例如生命，时间机器，赠品等。
        /// </summary>
        public static readonly string SPEND_VIRTUAL_CURRENCY = "spend_virtual_currency";

        /// <summary>
        /// 资源获取
        /// </summary>
        public static readonly string GET_VIRTUAL_CURRENCY = "get_virtual_currency";

        /// <summary>
        /// 城堡升级 
        /// </summary>
        public static readonly string BASE_LVUP = "base_lvup";

        /// <summary>
        /// 任务完成
        /// </summary>
        public static readonly string MISSION_COMPLETE = "mission_complete";

        /// <summary>
        /// 任务解锁
        /// </summary>
        public static readonly string MISSION_UNLOCK = "mission_unlock";

        /// <summary>
        /// 征战进度
        /// </summary>
        public static readonly string STEELHTRONE = "steelthrone";

        /// <summary>
        /// 将领获取
        /// </summary>
        public static readonly string HEROES_GAIN = "heroes_gain";

        /// <summary>
        /// 将领降星
        /// </summary>
        public static readonly string HEROES_REPATRIATE = "heroes_repatriate";

        /// <summary>
        /// 宝石获取
        /// </summary>
        public static readonly string DRAGONS_GET = "dragons_get";

        /// <summary>
        /// 宝石升级
        /// </summary>
        public static readonly string DRAGONS_LVUP = "dragons_lvup";

        /// <summary>
        /// 获取成就
        /// </summary>
        public static readonly string UNLOCK_ACHIEVEMENT = "unlock_achievement";

        /// <summary>
        /// 发布分数
        /// </summary>
        public static readonly string POST_SCORE = "post_score";

        /// <summary>
        /// 购买
        /// </summary>
        public static readonly string ADD_TO_CART = "add_to_cart";

        public static readonly string ADD_TO_WISHLIST = "add_to_wishlist";

        /// <summary>
        /// 开始签出活动
        /// </summary>
        public static readonly string BEGIN_CHECKOUT = "begin_checkout";

        /// <summary>
        /// 轻松购买
        /// </summary>
        public static readonly string ECOMMERCE_PURCHASE = "ecommerce_purchase";

        public static readonly string GENERATE_LEAD = "generate_lead";

        /// <summary>
        /// 加入组
        /// </summary>
        public static readonly string JOIN_GROUP = "join_group";

        public static readonly string PRESENT_OFFER = "present_offer";

        /// <summary>
        /// 购买退款
        /// </summary>
        public static readonly string PURCHASE_REFUND = "purchase_refund";

        /// <summary>
        /// 搜索功能
        /// </summary>
        public static readonly string SEARCH = "search";

        /// <summary>
        /// 用户选择的某些项目
        /// </summary>
        public static readonly string SELECT_CONTENT = "select_content";

        /// <summary>
        /// 浏览物品时触发
        /// </summary>
        public static readonly string VIEW_ITEM = "view_item";

        /// <summary>
        /// 当用户做一个ou列表或物品类别（例如，战斗，运动鞋，睡袋）搜索时触发
        /// </summary>
        public static readonly string VIEW_ITEM_LIST = "view_item_list";

        /// <summary>
        /// 用户何时浏览项目列表
        /// </summary>
        public static readonly string VIEW_SEARCH_RESULTS = "view_search_results";
    }

    #endregion
}

/*
 * Assigns a fixed integer ID to each named packet type, and every ProtoEnum attribute repeats its
 * member's own name and number, so protobuf-net encodes a value of this enum by that number. IDs
 * rise from 20000 to 22205 and mostly cluster by hundreds under a shared name prefix, such as
 * building_ at 20100 and mail_ at 21100. No two members share a value, so each ID maps back to
 * exactly one name. Numbers inside the range that no member uses, such as 20006, have no name.
 */
using ProtoBuf;
using QUARANIA;
namespace NetProto
{
    /// <summary>
    /// Only the numeric values travel on the wire; the Name strings here and on each member label
    /// the enum and its values, so a rename changes labels but not the bytes sent, while changing a
    /// number changes what is sent.
    /// </summary>
    [ProtoContract(Name=@"g2c_packet_id")]
    public enum g2c_packet_id
    {
        
        /// <summary>
        /// 20000 is the lowest ID and needs 15 bits, so as a protobuf varint at 7 bits per byte it
        /// takes 3 bytes; every ID up to 22205 stays below 2^21 and also takes 3.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_heartbeat", Value=20000)]
        packet_g2c_heartbeat = 20000,
        
        /// <summary>
        /// 20001 through 20005 follow the heartbeat consecutively; load_info and load_info_ex are
        /// distinct values, so a switch on this enum must list both to treat them alike.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_login_check", Value=20001)]
        packet_g2c_login_check = 20001,
        
        [ProtoEnum(Name=@"packet_g2c_load_info", Value=20002)]
        packet_g2c_load_info = 20002,
        
        [ProtoEnum(Name=@"packet_g2c_change_name", Value=20003)]
        packet_g2c_change_name = 20003,
        
        [ProtoEnum(Name=@"packet_g2c_load_info_ex", Value=20004)]
        packet_g2c_load_info_ex = 20004,
        
        [ProtoEnum(Name=@"packet_g2c_load_other_info", Value=20005)]
        packet_g2c_load_other_info = 20005,
        
        /// <summary>
        /// 20006 is skipped, so bind_third_party_uid is 20007; a received 20006 cast to this enum
        /// is a legal C# value with no named member, and Enum.IsDefined returns false for it.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_bind_third_party_uid", Value=20007)]
        packet_g2c_bind_third_party_uid = 20007,
        
        [ProtoEnum(Name=@"packet_g2c_notice_ret_data", Value=20008)]
        packet_g2c_notice_ret_data = 20008,
        
        [ProtoEnum(Name=@"packet_g2c_change_photo", Value=20009)]
        packet_g2c_change_photo = 20009,
        
        [ProtoEnum(Name=@"packet_g2c_check_other_by_guid", Value=20010)]
        packet_g2c_check_other_by_guid = 20010,
        
        [ProtoEnum(Name=@"packet_g2c_get_deadline_reward", Value=20011)]
        packet_g2c_get_deadline_reward = 20011,
        
        [ProtoEnum(Name=@"packet_g2c_deadline_reward_load", Value=20012)]
        packet_g2c_deadline_reward_load = 20012,
        
        /// <summary>
        /// 20050 stands alone between 20012 and 20098, so a new member near it needs an unused
        /// number rather than a shift of existing ones, since shifting would change what is sent.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_in_app_purchases", Value=20050)]
        packet_g2c_in_app_purchases = 20050,
        
        /// <summary>
        /// 20098 and 20099 end the 200xx block; 20099 carries the _push suffix, also used by
        /// map_point_push, map_log_push and the 2215x friend members.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_client_reconnect", Value=20098)]
        packet_g2c_client_reconnect = 20098,
        
        [ProtoEnum(Name=@"packet_g2c_net_err_push", Value=20099)]
        packet_g2c_net_err_push = 20099,
        
        /// <summary>
        /// The building_ members fill 20100 to 20110 with no gaps, so the next free number in this
        /// group is 20111.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_building_load_info", Value=20100)]
        packet_g2c_building_load_info = 20100,
        
        [ProtoEnum(Name=@"packet_g2c_building_create", Value=20101)]
        packet_g2c_building_create = 20101,
        
        [ProtoEnum(Name=@"packet_g2c_building_destroy", Value=20102)]
        packet_g2c_building_destroy = 20102,
        
        [ProtoEnum(Name=@"packet_g2c_building_levelup", Value=20103)]
        packet_g2c_building_levelup = 20103,
        
        [ProtoEnum(Name=@"packet_g2c_building_cancel_levelup", Value=20104)]
        packet_g2c_building_cancel_levelup = 20104,
        
        [ProtoEnum(Name=@"packet_g2c_building_speed_levelup", Value=20105)]
        packet_g2c_building_speed_levelup = 20105,
        
        [ProtoEnum(Name=@"packet_g2c_building_set_pos", Value=20106)]
        packet_g2c_building_set_pos = 20106,
        
        [ProtoEnum(Name=@"packet_g2c_building_collect_res", Value=20107)]
        packet_g2c_building_collect_res = 20107,
        
        [ProtoEnum(Name=@"packet_g2c_building_levelup_completed", Value=20108)]
        packet_g2c_building_levelup_completed = 20108,
        
        [ProtoEnum(Name=@"packet_g2c_building_select_hero", Value=20109)]
        packet_g2c_building_select_hero = 20109,
        
        [ProtoEnum(Name=@"packet_g2c_building_look_hero", Value=20110)]
        packet_g2c_building_look_hero = 20110,
        
        /// <summary>
        /// The heroes_ members run consecutively from 20200 to 20207.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_heroes_load_info", Value=20200)]
        packet_g2c_heroes_load_info = 20200,
        
        [ProtoEnum(Name=@"packet_g2c_heroes_soldier_all", Value=20201)]
        packet_g2c_heroes_soldier_all = 20201,
        
        [ProtoEnum(Name=@"packet_g2c_heroes_repatriate", Value=20202)]
        packet_g2c_heroes_repatriate = 20202,
        
        [ProtoEnum(Name=@"packet_g2c_heroes_levelup", Value=20203)]
        packet_g2c_heroes_levelup = 20203,
        
        [ProtoEnum(Name=@"packet_g2c_heroes_upgrade", Value=20204)]
        packet_g2c_heroes_upgrade = 20204,
        
        [ProtoEnum(Name=@"packet_g2c_heroes_recover_speedup", Value=20205)]
        packet_g2c_heroes_recover_speedup = 20205,
        
        [ProtoEnum(Name=@"packet_g2c_heroes_skill_levelup", Value=20206)]
        packet_g2c_heroes_skill_levelup = 20206,
        
        [ProtoEnum(Name=@"packet_g2c_heroes_training_speedup", Value=20207)]
        packet_g2c_heroes_training_speedup = 20207,
        
        /// <summary>
        /// sync_hero_fighting jumps to 20210, leaving 20208 and 20209 unused, and it sits in the
        /// 202xx range under a sync_ prefix rather than heroes_.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_sync_hero_fighting", Value=20210)]
        packet_g2c_sync_hero_fighting = 20210,
        
        /// <summary>
        /// No member is numbered 20300 to 20399; the items_ group starts at 20400 with three
        /// consecutive IDs.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_items_sale", Value=20400)]
        packet_g2c_items_sale = 20400,
        
        [ProtoEnum(Name=@"packet_g2c_items_compose_and_use", Value=20401)]
        packet_g2c_items_compose_and_use = 20401,
        
        [ProtoEnum(Name=@"packet_g2c_items_sync_info", Value=20402)]
        packet_g2c_items_sync_info = 20402,
        
        /// <summary>
        /// The treasures_ group holds 20500 to 20503; treasures_sync_info at 20502 sits exactly one
        /// hundred above items_sync_info at 20402.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_treasures_levelup", Value=20500)]
        packet_g2c_treasures_levelup = 20500,
        
        [ProtoEnum(Name=@"packet_g2c_treasures_equip", Value=20501)]
        packet_g2c_treasures_equip = 20501,
        
        [ProtoEnum(Name=@"packet_g2c_treasures_sync_info", Value=20502)]
        packet_g2c_treasures_sync_info = 20502,
        
        [ProtoEnum(Name=@"packet_g2c_treasures_qt_up", Value=20503)]
        packet_g2c_treasures_qt_up = 20503,
        
        /// <summary>
        /// The 206xx block holds the map_ members, the largest group here, from 20600 up to 20652
        /// with several unused numbers in between.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_map_look_over", Value=20600)]
        packet_g2c_map_look_over = 20600,
        
        [ProtoEnum(Name=@"packet_g2c_map_open_cloud", Value=20601)]
        packet_g2c_map_open_cloud = 20601,
        
        [ProtoEnum(Name=@"packet_g2c_map_dig", Value=20602)]
        packet_g2c_map_dig = 20602,
        
        /// <summary>
        /// 20603 is skipped, so map_detect at 20604 follows map_dig at 20602.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_map_detect", Value=20604)]
        packet_g2c_map_detect = 20604,
        
        [ProtoEnum(Name=@"packet_g2c_map_detect_pve", Value=20605)]
        packet_g2c_map_detect_pve = 20605,
        
        [ProtoEnum(Name=@"packet_g2c_map_attack", Value=20606)]
        packet_g2c_map_attack = 20606,
        
        [ProtoEnum(Name=@"packet_g2c_map_fight_result", Value=20607)]
        packet_g2c_map_fight_result = 20607,
        
        [ProtoEnum(Name=@"packet_g2c_map_log", Value=20608)]
        packet_g2c_map_log = 20608,
        
        [ProtoEnum(Name=@"packet_g2c_map_pickup_diamond", Value=20609)]
        packet_g2c_map_pickup_diamond = 20609,
        
        /// <summary>
        /// The map_res_ members begin at 20610 and run consecutively through 20614.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_map_res_load_info", Value=20610)]
        packet_g2c_map_res_load_info = 20610,
        
        [ProtoEnum(Name=@"packet_g2c_map_res_levelup", Value=20611)]
        packet_g2c_map_res_levelup = 20611,
        
        [ProtoEnum(Name=@"packet_g2c_map_res_levelup_completed", Value=20612)]
        packet_g2c_map_res_levelup_completed = 20612,
        
        [ProtoEnum(Name=@"packet_g2c_map_res_speed_levelup", Value=20613)]
        packet_g2c_map_res_speed_levelup = 20613,
        
        [ProtoEnum(Name=@"packet_g2c_map_res_collect_once", Value=20614)]
        packet_g2c_map_res_collect_once = 20614,
        
        /// <summary>
        /// 20615 is unused, so map_res_collect is 20616 while the similarly named
        /// map_res_collect_once is 20614; they are different wire values.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_map_res_collect", Value=20616)]
        packet_g2c_map_res_collect = 20616,
        
        [ProtoEnum(Name=@"packet_g2c_map_fight_video", Value=20617)]
        packet_g2c_map_fight_video = 20617,
        
        [ProtoEnum(Name=@"packet_g2c_map_fight_change_pvp", Value=20618)]
        packet_g2c_map_fight_change_pvp = 20618,
        
        [ProtoEnum(Name=@"packet_g2c_map_get_log_reward", Value=20619)]
        packet_g2c_map_get_log_reward = 20619,
        
        [ProtoEnum(Name=@"packet_g2c_map_check_log", Value=20620)]
        packet_g2c_map_check_log = 20620,
        
        /// <summary>
        /// 20621 to 20625 are unused; map_defense_ fills 20626 to 20629 and the map_log_ fight-back
        /// members continue to 20632.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_map_defense_logon", Value=20626)]
        packet_g2c_map_defense_logon = 20626,
        
        [ProtoEnum(Name=@"packet_g2c_map_defense_set_pos", Value=20627)]
        packet_g2c_map_defense_set_pos = 20627,
        
        [ProtoEnum(Name=@"packet_g2c_map_defense_set_hero", Value=20628)]
        packet_g2c_map_defense_set_hero = 20628,
        
        [ProtoEnum(Name=@"packet_g2c_map_defense_look_hero", Value=20629)]
        packet_g2c_map_defense_look_hero = 20629,
        
        [ProtoEnum(Name=@"packet_g2c_map_log_fight_back", Value=20630)]
        packet_g2c_map_log_fight_back = 20630,
        
        [ProtoEnum(Name=@"packet_g2c_map_log_fight_back_result", Value=20631)]
        packet_g2c_map_log_fight_back_result = 20631,
        
        [ProtoEnum(Name=@"packet_g2c_map_log_buy_fight_back_times", Value=20632)]
        packet_g2c_map_log_buy_fight_back_times = 20632,
        
        /// <summary>
        /// A second map cluster at 20650 to 20652 follows, leaving 20633 to 20649 free inside the
        /// map block.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_map_res_speed_change", Value=20650)]
        packet_g2c_map_res_speed_change = 20650,
        
        [ProtoEnum(Name=@"packet_g2c_map_point_push", Value=20651)]
        packet_g2c_map_point_push = 20651,
        
        [ProtoEnum(Name=@"packet_g2c_map_log_push", Value=20652)]
        packet_g2c_map_log_push = 20652,
        
        /// <summary>
        /// guide_ uses only 20700 and 20701.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_guide_load", Value=20700)]
        packet_g2c_guide_load = 20700,
        
        [ProtoEnum(Name=@"packet_g2c_guide_chapter_completed", Value=20701)]
        packet_g2c_guide_chapter_completed = 20701,
        
        /// <summary>
        /// The trap_totem_ members run from 20800 to 20807 with no gaps.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_trap_totem_load", Value=20800)]
        packet_g2c_trap_totem_load = 20800,
        
        [ProtoEnum(Name=@"packet_g2c_trap_totem_level_up", Value=20801)]
        packet_g2c_trap_totem_level_up = 20801,
        
        /// <summary>
        /// lvup_com is spelled differently from level_up at 20801 and speed_levelup at 20803, so a
        /// search by name needs all these spellings.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_trap_totem_lvup_com", Value=20802)]
        packet_g2c_trap_totem_lvup_com = 20802,
        
        [ProtoEnum(Name=@"packet_g2c_trap_totem_speed_levelup", Value=20803)]
        packet_g2c_trap_totem_speed_levelup = 20803,
        
        [ProtoEnum(Name=@"packet_g2c_trap_totem_set", Value=20804)]
        packet_g2c_trap_totem_set = 20804,
        
        [ProtoEnum(Name=@"packet_g2c_trap_totem_recover", Value=20805)]
        packet_g2c_trap_totem_recover = 20805,
        
        [ProtoEnum(Name=@"packet_g2c_trap_totem_evolve", Value=20806)]
        packet_g2c_trap_totem_evolve = 20806,
        
        [ProtoEnum(Name=@"packet_g2c_trap_totem_decompose", Value=20807)]
        packet_g2c_trap_totem_decompose = 20807,
        
        /// <summary>
        /// The captain_ members run consecutively from 20900 to 20905.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_captain_load", Value=20900)]
        packet_g2c_captain_load = 20900,
        
        [ProtoEnum(Name=@"packet_g2c_captain_fight_ready", Value=20901)]
        packet_g2c_captain_fight_ready = 20901,
        
        [ProtoEnum(Name=@"packet_g2c_captain_recover_complete", Value=20902)]
        packet_g2c_captain_recover_complete = 20902,
        
        [ProtoEnum(Name=@"packet_g2c_captain_recover_speed", Value=20903)]
        packet_g2c_captain_recover_speed = 20903,
        
        [ProtoEnum(Name=@"packet_g2c_captain_skill_strong", Value=20904)]
        packet_g2c_captain_skill_strong = 20904,
        
        [ProtoEnum(Name=@"packet_g2c_captain_buy", Value=20905)]
        packet_g2c_captain_buy = 20905,
        
        /// <summary>
        /// tavern_ holds 21000 to 21004; explore_free_ten at 21004 is a separate value from
        /// explore_free at 21001 and explore_ten at 21003.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_tavern_base", Value=21000)]
        packet_g2c_tavern_base = 21000,
        
        [ProtoEnum(Name=@"packet_g2c_tavern_explore_free", Value=21001)]
        packet_g2c_tavern_explore_free = 21001,
        
        [ProtoEnum(Name=@"packet_g2c_tavern_explore_one", Value=21002)]
        packet_g2c_tavern_explore_one = 21002,
        
        [ProtoEnum(Name=@"packet_g2c_tavern_explore_ten", Value=21003)]
        packet_g2c_tavern_explore_ten = 21003,
        
        [ProtoEnum(Name=@"packet_g2c_tavern_explore_free_ten", Value=21004)]
        packet_g2c_tavern_explore_free_ten = 21004,
        
        /// <summary>
        /// The mail_ members run from 21100 to 21107 with no gaps.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_mail_load", Value=21100)]
        packet_g2c_mail_load = 21100,
        
        [ProtoEnum(Name=@"packet_g2c_mail_mark_read", Value=21101)]
        packet_g2c_mail_mark_read = 21101,
        
        [ProtoEnum(Name=@"packet_g2c_mail_mark_all", Value=21102)]
        packet_g2c_mail_mark_all = 21102,
        
        [ProtoEnum(Name=@"packet_g2c_mail_delete", Value=21103)]
        packet_g2c_mail_delete = 21103,
        
        [ProtoEnum(Name=@"packet_g2c_mail_delete_all", Value=21104)]
        packet_g2c_mail_delete_all = 21104,
        
        [ProtoEnum(Name=@"packet_g2c_mail_receive", Value=21105)]
        packet_g2c_mail_receive = 21105,
        
        [ProtoEnum(Name=@"packet_g2c_mail_receive_all", Value=21106)]
        packet_g2c_mail_receive_all = 21106,
        
        [ProtoEnum(Name=@"packet_g2c_mail_load_unread_num", Value=21107)]
        packet_g2c_mail_load_unread_num = 21107,
        
        /// <summary>
        /// ranking_single is the only member in the 212xx range.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_ranking_single", Value=21200)]
        packet_g2c_ranking_single = 21200,
        
        /// <summary>
        /// charge_status and use_gift_code share the 213xx range at 21300 and 21301.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_charge_status", Value=21300)]
        packet_g2c_charge_status = 21300,
        
        [ProtoEnum(Name=@"packet_g2c_use_gift_code", Value=21301)]
        packet_g2c_use_gift_code = 21301,
        
        /// <summary>
        /// The 214xx range starts at 21405, leaving 21400 to 21404 unused, and mixes the
        /// kingdefence_, adventure_, activity_, pveact_ and invade_ prefixes in one consecutive run
        /// up to 21421.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_kingdefence_load", Value=21405)]
        packet_g2c_kingdefence_load = 21405,
        
        [ProtoEnum(Name=@"packet_g2c_kingdefence_start", Value=21406)]
        packet_g2c_kingdefence_start = 21406,
        
        [ProtoEnum(Name=@"packet_g2c_kingdefence_fight", Value=21407)]
        packet_g2c_kingdefence_fight = 21407,
        
        [ProtoEnum(Name=@"packet_g2c_kingdefence_result", Value=21408)]
        packet_g2c_kingdefence_result = 21408,
        
        [ProtoEnum(Name=@"packet_g2c_adventure_load", Value=21409)]
        packet_g2c_adventure_load = 21409,
        
        [ProtoEnum(Name=@"packet_g2c_adventure_fight", Value=21410)]
        packet_g2c_adventure_fight = 21410,
        
        [ProtoEnum(Name=@"packet_g2c_adventure_result", Value=21411)]
        packet_g2c_adventure_result = 21411,
        
        [ProtoEnum(Name=@"packet_g2c_activity_base_load", Value=21412)]
        packet_g2c_activity_base_load = 21412,
        
        [ProtoEnum(Name=@"packet_g2c_pveact_buy_times", Value=21413)]
        packet_g2c_pveact_buy_times = 21413,
        
        [ProtoEnum(Name=@"packet_g2c_pveact_refresh", Value=21414)]
        packet_g2c_pveact_refresh = 21414,
        
        [ProtoEnum(Name=@"packet_g2c_pveact_fight", Value=21415)]
        packet_g2c_pveact_fight = 21415,
        
        [ProtoEnum(Name=@"packet_g2c_pveact_result", Value=21416)]
        packet_g2c_pveact_result = 21416,
        
        /// <summary>
        /// pveact_load comes last in its group at 21417, after buy_times, refresh, fight and
        /// result, unlike guide_load at 20700 or mail_load at 21100, which open their groups.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_pveact_load", Value=21417)]
        packet_g2c_pveact_load = 21417,
        
        /// <summary>
        /// kingdefence_ resumes at 21418, so its IDs are 21405 to 21408 plus 21418 and 21419; a
        /// check on one numeric range would miss two of them.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_kingdefence_clear", Value=21418)]
        packet_g2c_kingdefence_clear = 21418,
        
        [ProtoEnum(Name=@"packet_g2c_kingdefence_buy_magic", Value=21419)]
        packet_g2c_kingdefence_buy_magic = 21419,
        
        [ProtoEnum(Name=@"packet_g2c_invade_load", Value=21420)]
        packet_g2c_invade_load = 21420,
        
        [ProtoEnum(Name=@"packet_g2c_invade_result", Value=21421)]
        packet_g2c_invade_result = 21421,
        
        /// <summary>
        /// The 215xx range mixes attack_, defence_ and clear_com_attack_cd_tm at 21500 to 21503;
        /// defence is spelled as in kingdefence, while the map members at 20626 onward use defense.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_attack_load_status", Value=21500)]
        packet_g2c_attack_load_status = 21500,
        
        [ProtoEnum(Name=@"packet_g2c_attack_calc_result", Value=21501)]
        packet_g2c_attack_calc_result = 21501,
        
        [ProtoEnum(Name=@"packet_g2c_defence_load_status", Value=21502)]
        packet_g2c_defence_load_status = 21502,
        
        [ProtoEnum(Name=@"packet_g2c_clear_com_attack_cd_tm", Value=21503)]
        packet_g2c_clear_com_attack_cd_tm = 21503,
        
        /// <summary>
        /// sign_ uses 21600 and 21601.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_sign_load", Value=21600)]
        packet_g2c_sign_load = 21600,
        
        [ProtoEnum(Name=@"packet_g2c_sign_result", Value=21601)]
        packet_g2c_sign_result = 21601,
        
        /// <summary>
        /// The shop_ members run from 21700 to 21702.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_shop_load_goods", Value=21700)]
        packet_g2c_shop_load_goods = 21700,
        
        [ProtoEnum(Name=@"packet_g2c_shop_buy_goods", Value=21701)]
        packet_g2c_shop_buy_goods = 21701,
        
        [ProtoEnum(Name=@"packet_g2c_shop_refresh_goods", Value=21702)]
        packet_g2c_shop_refresh_goods = 21702,
        
        /// <summary>
        /// The 218xx range splits by tens: quest_ at 21800 to 21802, new_task_ at 21810 to 21812,
        /// and both completed members at 21850 and 21851.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_quest_load", Value=21800)]
        packet_g2c_quest_load = 21800,
        
        [ProtoEnum(Name=@"packet_g2c_quest_reward", Value=21801)]
        packet_g2c_quest_reward = 21801,
        
        [ProtoEnum(Name=@"packet_g2c_quest_reward_act", Value=21802)]
        packet_g2c_quest_reward_act = 21802,
        
        /// <summary>
        /// new_task_ mirrors the quest_ trio ten higher; for example, quest_reward is 21801 and
        /// new_task_reward is 21811.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_new_task_load", Value=21810)]
        packet_g2c_new_task_load = 21810,
        
        [ProtoEnum(Name=@"packet_g2c_new_task_reward", Value=21811)]
        packet_g2c_new_task_reward = 21811,
        
        [ProtoEnum(Name=@"packet_g2c_new_task_reward_act", Value=21812)]
        packet_g2c_new_task_reward_act = 21812,
        
        /// <summary>
        /// quest_completed at 21850 and new_task_completed at 21851 sit apart from their own
        /// groups, next to each other.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_quest_completed", Value=21850)]
        packet_g2c_quest_completed = 21850,
        
        [ProtoEnum(Name=@"packet_g2c_new_task_completed", Value=21851)]
        packet_g2c_new_task_completed = 21851,
        
        /// <summary>
        /// execute_gm_cmd is alone in the 219xx range.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_execute_gm_cmd", Value=21900)]
        packet_g2c_execute_gm_cmd = 21900,
        
        /// <summary>
        /// chat_ uses 22000 and 22001.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_chat_send", Value=22000)]
        packet_g2c_chat_send = 22000,
        
        [ProtoEnum(Name=@"packet_g2c_chat_request", Value=22001)]
        packet_g2c_chat_request = 22001,
        
        /// <summary>
        /// The friend_ members without a push suffix run consecutively from 22100 to 22107.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_friend_load", Value=22100)]
        packet_g2c_friend_load = 22100,
        
        [ProtoEnum(Name=@"packet_g2c_friend_req_add", Value=22101)]
        packet_g2c_friend_req_add = 22101,
        
        [ProtoEnum(Name=@"packet_g2c_friend_deal_req", Value=22102)]
        packet_g2c_friend_deal_req = 22102,
        
        [ProtoEnum(Name=@"packet_g2c_friend_delete", Value=22103)]
        packet_g2c_friend_delete = 22103,
        
        [ProtoEnum(Name=@"packet_g2c_friend_send_power", Value=22104)]
        packet_g2c_friend_send_power = 22104,
        
        [ProtoEnum(Name=@"packet_g2c_friend_load_chat", Value=22105)]
        packet_g2c_friend_load_chat = 22105,
        
        [ProtoEnum(Name=@"packet_g2c_friend_send_chat", Value=22106)]
        packet_g2c_friend_send_chat = 22106,
        
        [ProtoEnum(Name=@"packet_g2c_friend_maybe", Value=22107)]
        packet_g2c_friend_maybe = 22107,
        
        /// <summary>
        /// The push members start at 22151, and five of the six sit fifty above a friend_ member of
        /// the same base name: req_add 22101 and req_add_push 22151, delete 22103 and delete_push
        /// 22153.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_friend_req_add_push", Value=22151)]
        packet_g2c_friend_req_add_push = 22151,
        
        [ProtoEnum(Name=@"packet_g2c_friend_deal_req_push", Value=22152)]
        packet_g2c_friend_deal_req_push = 22152,
        
        [ProtoEnum(Name=@"packet_g2c_friend_delete_push", Value=22153)]
        packet_g2c_friend_delete_push = 22153,
        
        [ProtoEnum(Name=@"packet_g2c_friend_send_power_push", Value=22154)]
        packet_g2c_friend_send_power_push = 22154,
        
        /// <summary>
        /// 22155 is unused; send_chat_push is send_chat 22106 plus fifty, while update_info_push at
        /// 22157 has no friend_update_info member at 22107.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_friend_send_chat_push", Value=22156)]
        packet_g2c_friend_send_chat_push = 22156,
        
        [ProtoEnum(Name=@"packet_g2c_friend_update_info_push", Value=22157)]
        packet_g2c_friend_update_info_push = 22157,
        
        /// <summary>
        /// The throne_ members run from 22200 to 22205.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_throne_load_base", Value=22200)]
        packet_g2c_throne_load_base = 22200,
        
        [ProtoEnum(Name=@"packet_g2c_throne_get_award", Value=22201)]
        packet_g2c_throne_get_award = 22201,
        
        [ProtoEnum(Name=@"packet_g2c_throne_buy_power", Value=22202)]
        packet_g2c_throne_buy_power = 22202,
        
        [ProtoEnum(Name=@"packet_g2c_throne_fight", Value=22203)]
        packet_g2c_throne_fight = 22203,
        
        [ProtoEnum(Name=@"packet_g2c_throne_result", Value=22204)]
        packet_g2c_throne_result = 22204,
        
        /// <summary>
        /// 22205 is the highest ID and the last member, written without a trailing comma, so a
        /// member added after it needs a comma here.
        /// </summary>
        [ProtoEnum(Name=@"packet_g2c_throne_clear_battle_cd", Value=22205)]
        packet_g2c_throne_clear_battle_cd = 22205
    }
}

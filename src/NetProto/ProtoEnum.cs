/*
 * Declares the integer identifiers for two families of packets as protobuf-net contract enums, so
 * a packet kind can be carried as a number and mapped back to a named constant. The first enum has
 * two members, 1000 and 1001. The second starts at 10000 and rises to 12205, numbered mostly in
 * blocks of one hundred that gather members sharing a name prefix. Every member carries a
 * ProtoEnum attribute whose Value equals its C# constant and whose Name repeats its identifier, so
 * the serialized number and the integer obtained by casting agree. Only constants are declared
 * here, with no methods or state.
 */
using ProtoBuf;

namespace NetProto
{
  /// <summary>
  /// protobuf-net uses the contract name given here for this enum in any schema it produces. It is
  /// set apart from the C# type name, so renaming the type leaves it unchanged. Both members sit
  /// below 10000, the lowest value of the next enum, so no number appears in both enums.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"c2l_packet_id")]
  public enum c2l_packet_id
  {
            
    /// <summary>
    /// The attribute Value is the number protobuf-net writes and reads for this member, and it
    /// equals the constant 1000 on the next line. Casting packet_c2l_login to int therefore gives
    /// the same 1000 that is serialized. Changing only one of the two numbers would make them
    /// disagree, and both sides of a connection must agree on the new value.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2l_login", Value=1000)]
    packet_c2l_login = 1000,
            
    /// <summary>
    /// This is the last member of this enum, so it has no trailing comma, and a member added below
    /// it needs one here. Its 1001 follows 1000 with no gap.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2l_notice", Value=1001)]
    packet_c2l_notice = 1001
  }

  /// <summary>
  /// Values in this enum run from 10000 to 12205 and are not contiguous, because numbers are
  /// skipped inside and between blocks. For example, every name with the building_ prefix falls in
  /// 10100 through 10110, every mail_ member falls in 11100 through 11107, and no member lies
  /// anywhere in 10300 through 10399.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"c2g_packet_id")]
  public enum c2g_packet_id
  {
            
    /// <summary>
    /// 10000 is the lowest value in this enum. Members without a feature prefix fill 10000 through
    /// 10012, then jump to 10050 and 10098 before the building_ block begins at 10100.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_heartbeat", Value=10000)]
    packet_c2g_heartbeat = 10000,
            
    /// <summary>
    /// Like every member of this enum, the ProtoEnum Name string is independent of the identifier.
    /// Renaming the C# member without editing the string leaves the schema name as it was.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_login_check", Value=10001)]
    packet_c2g_login_check = 10001,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_load_info", Value=10002)]
    packet_c2g_load_info = 10002,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_change_name", Value=10003)]
    packet_c2g_change_name = 10003,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_load_info_ex", Value=10004)]
    packet_c2g_load_info_ex = 10004,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_load_other_info_by_guid", Value=10005)]
    packet_c2g_load_other_info_by_guid = 10005,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_load_other_info_by_name", Value=10006)]
    packet_c2g_load_other_info_by_name = 10006,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_bind_third_party_uid", Value=10007)]
    packet_c2g_bind_third_party_uid = 10007,
            
    /// <summary>
    /// No member takes 10008, so the sequence steps from 10007 straight to 10009. Any member given
    /// that number must still keep the attribute Value and the constant equal.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_change_photo", Value=10009)]
    packet_c2g_change_photo = 10009,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_check_other_by_guid", Value=10010)]
    packet_c2g_check_other_by_guid = 10010,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_get_deadline_reward", Value=10011)]
    packet_c2g_get_deadline_reward = 10011,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_deadline_reward_load", Value=10012)]
    packet_c2g_deadline_reward_load = 10012,
            
    /// <summary>
    /// 10050 stands alone between 10012 and 10098, leaving 10013 through 10049 and 10051 through
    /// 10097 without a member.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_in_app_purchases", Value=10050)]
    packet_c2g_in_app_purchases = 10050,
            
    /// <summary>
    /// At 10098 this is the last member before the building_ block, and 10099 has no member.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_client_reconnect", Value=10098)]
    packet_c2g_client_reconnect = 10098,
            
    /// <summary>
    /// The building_ block fills every number from 10100 through 10110, with no gaps.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_building_load_info", Value=10100)]
    packet_c2g_building_load_info = 10100,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_building_create", Value=10101)]
    packet_c2g_building_create = 10101,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_building_destroy", Value=10102)]
    packet_c2g_building_destroy = 10102,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_building_levelup", Value=10103)]
    packet_c2g_building_levelup = 10103,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_building_cancel_levelup", Value=10104)]
    packet_c2g_building_cancel_levelup = 10104,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_building_speed_levelup", Value=10105)]
    packet_c2g_building_speed_levelup = 10105,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_building_set_pos", Value=10106)]
    packet_c2g_building_set_pos = 10106,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_building_collect_res", Value=10107)]
    packet_c2g_building_collect_res = 10107,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_building_levelup_completed", Value=10108)]
    packet_c2g_building_levelup_completed = 10108,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_building_select_hero", Value=10109)]
    packet_c2g_building_select_hero = 10109,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_building_look_hero", Value=10110)]
    packet_c2g_building_look_hero = 10110,
            
    /// <summary>
    /// The heroes_ members fill 10200 through 10207. The next member, at 10210, skips 10208 and
    /// 10209.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_heroes_load_info", Value=10200)]
    packet_c2g_heroes_load_info = 10200,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_heroes_soldier_all", Value=10201)]
    packet_c2g_heroes_soldier_all = 10201,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_heroes_repatriate", Value=10202)]
    packet_c2g_heroes_repatriate = 10202,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_heroes_levelup", Value=10203)]
    packet_c2g_heroes_levelup = 10203,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_heroes_upgrade", Value=10204)]
    packet_c2g_heroes_upgrade = 10204,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_heroes_recover_speedup", Value=10205)]
    packet_c2g_heroes_recover_speedup = 10205,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_heroes_skill_levelup", Value=10206)]
    packet_c2g_heroes_skill_levelup = 10206,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_heroes_training_speedup", Value=10207)]
    packet_c2g_heroes_training_speedup = 10207,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_request_hero_fighting", Value=10210)]
    packet_c2g_request_hero_fighting = 10210,
            
    /// <summary>
    /// The items_ block starts at 10400, directly after the empty 10300 range, and runs through
    /// 10404 without gaps.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_items_sale", Value=10400)]
    packet_c2g_items_sale = 10400,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_items_compose_and_use", Value=10401)]
    packet_c2g_items_compose_and_use = 10401,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_items_request_info", Value=10402)]
    packet_c2g_items_request_info = 10402,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_items_request_clear_mark", Value=10403)]
    packet_c2g_items_request_clear_mark = 10403,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_items_use_box", Value=10404)]
    packet_c2g_items_use_box = 10404,
            
    /// <summary>
    /// The treasures_ block holds four consecutive values, 10500 through 10503.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_treasures_levelup", Value=10500)]
    packet_c2g_treasures_levelup = 10500,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_treasures_equip", Value=10501)]
    packet_c2g_treasures_equip = 10501,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_treasures_request_info", Value=10502)]
    packet_c2g_treasures_request_info = 10502,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_treasures_qt_up", Value=10503)]
    packet_c2g_treasures_qt_up = 10503,
            
    /// <summary>
    /// The map_ block is the largest here, with 26 members between 10600 and 10632. Its numbering
    /// skips 10603, 10615 and 10621 through 10625, so a value's position in the list is not the
    /// block start plus its index.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_map_look_over", Value=10600)]
    packet_c2g_map_look_over = 10600,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_map_open_cloud", Value=10601)]
    packet_c2g_map_open_cloud = 10601,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_map_dig", Value=10602)]
    packet_c2g_map_dig = 10602,
            
    /// <summary>
    /// 10603 has no member, so map_dig at 10602 is followed directly by 10604.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_map_detect", Value=10604)]
    packet_c2g_map_detect = 10604,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_map_detect_pve", Value=10605)]
    packet_c2g_map_detect_pve = 10605,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_map_attack", Value=10606)]
    packet_c2g_map_attack = 10606,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_map_fight_result", Value=10607)]
    packet_c2g_map_fight_result = 10607,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_map_log", Value=10608)]
    packet_c2g_map_log = 10608,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_map_pickup_diamond", Value=10609)]
    packet_c2g_map_pickup_diamond = 10609,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_map_res_load_info", Value=10610)]
    packet_c2g_map_res_load_info = 10610,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_map_res_levelup", Value=10611)]
    packet_c2g_map_res_levelup = 10611,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_map_res_levelup_completed", Value=10612)]
    packet_c2g_map_res_levelup_completed = 10612,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_map_res_speed_levelup", Value=10613)]
    packet_c2g_map_res_speed_levelup = 10613,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_map_res_collect_once", Value=10614)]
    packet_c2g_map_res_collect_once = 10614,
            
    /// <summary>
    /// 10615 is skipped: map_res_collect_once is 10614 and this member is 10616.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_map_res_collect", Value=10616)]
    packet_c2g_map_res_collect = 10616,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_map_fight_video", Value=10617)]
    packet_c2g_map_fight_video = 10617,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_map_fight_change_pvp", Value=10618)]
    packet_c2g_map_fight_change_pvp = 10618,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_map_get_log_reward", Value=10619)]
    packet_c2g_map_get_log_reward = 10619,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_map_check_log", Value=10620)]
    packet_c2g_map_check_log = 10620,
            
    /// <summary>
    /// The defense and fight-back members restart at 10626, leaving 10621 through 10625 empty. From
    /// here they run without gaps to 10632.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_map_defense_logon", Value=10626)]
    packet_c2g_map_defense_logon = 10626,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_map_defense_set_pos", Value=10627)]
    packet_c2g_map_defense_set_pos = 10627,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_map_defense_set_hero", Value=10628)]
    packet_c2g_map_defense_set_hero = 10628,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_map_defense_look_hero", Value=10629)]
    packet_c2g_map_defense_look_hero = 10629,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_map_log_fight_back", Value=10630)]
    packet_c2g_map_log_fight_back = 10630,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_map_log_fight_back_result", Value=10631)]
    packet_c2g_map_log_fight_back_result = 10631,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_map_log_buy_fight_back_times", Value=10632)]
    packet_c2g_map_log_buy_fight_back_times = 10632,
            
    /// <summary>
    /// The guide_ block has just two members, 10700 and 10701.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_guide_load", Value=10700)]
    packet_c2g_guide_load = 10700,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_guide_chapter_completed", Value=10701)]
    packet_c2g_guide_chapter_completed = 10701,
            
    /// <summary>
    /// The trap_totem_ members occupy 10800 through 10807 consecutively. This member's identifier
    /// spells level_up, while the one at 10803 spells levelup.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_trap_totem_load", Value=10800)]
    packet_c2g_trap_totem_load = 10800,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_trap_totem_level_up", Value=10801)]
    packet_c2g_trap_totem_level_up = 10801,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_trap_totem_lvup_com", Value=10802)]
    packet_c2g_trap_totem_lvup_com = 10802,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_trap_totem_speed_levelup", Value=10803)]
    packet_c2g_trap_totem_speed_levelup = 10803,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_trap_totem_set", Value=10804)]
    packet_c2g_trap_totem_set = 10804,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_trap_totem_recover", Value=10805)]
    packet_c2g_trap_totem_recover = 10805,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_trap_totem_evolve", Value=10806)]
    packet_c2g_trap_totem_evolve = 10806,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_trap_totem_decompose", Value=10807)]
    packet_c2g_trap_totem_decompose = 10807,
            
    /// <summary>
    /// The captain_ block runs from 10900 through 10905 without gaps.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_captain_load", Value=10900)]
    packet_c2g_captain_load = 10900,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_captain_fight_ready", Value=10901)]
    packet_c2g_captain_fight_ready = 10901,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_captain_recover_complete", Value=10902)]
    packet_c2g_captain_recover_complete = 10902,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_captain_recover_speed", Value=10903)]
    packet_c2g_captain_recover_speed = 10903,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_captain_skill_strong", Value=10904)]
    packet_c2g_captain_skill_strong = 10904,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_captain_buy", Value=10905)]
    packet_c2g_captain_buy = 10905,
            
    /// <summary>
    /// The tavern_ block covers 11000 through 11004. Each explore variant has its own number rather
    /// than sharing one.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_tavern_base", Value=11000)]
    packet_c2g_tavern_base = 11000,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_tavern_explore_free", Value=11001)]
    packet_c2g_tavern_explore_free = 11001,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_tavern_explore_one", Value=11002)]
    packet_c2g_tavern_explore_one = 11002,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_tavern_explore_ten", Value=11003)]
    packet_c2g_tavern_explore_ten = 11003,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_tavern_explore_free_ten", Value=11004)]
    packet_c2g_tavern_explore_free_ten = 11004,
            
    /// <summary>
    /// The mail_ block fills 11100 through 11107 consecutively. 11107 belongs to the member that
    /// loads the unread count.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_mail_load", Value=11100)]
    packet_c2g_mail_load = 11100,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_mail_mark_read", Value=11101)]
    packet_c2g_mail_mark_read = 11101,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_mail_mark_all", Value=11102)]
    packet_c2g_mail_mark_all = 11102,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_mail_delete", Value=11103)]
    packet_c2g_mail_delete = 11103,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_mail_delete_all", Value=11104)]
    packet_c2g_mail_delete_all = 11104,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_mail_receive", Value=11105)]
    packet_c2g_mail_receive = 11105,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_mail_receive_all", Value=11106)]
    packet_c2g_mail_receive_all = 11106,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_mail_load_unread_num", Value=11107)]
    packet_c2g_mail_load_unread_num = 11107,
            
    /// <summary>
    /// 11200 is the only value in its block.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_ranking_single", Value=11200)]
    packet_c2g_ranking_single = 11200,
            
    /// <summary>
    /// Two members with different name prefixes share the 11300 block, at 11300 and 11301, so a
    /// block does not always match a single prefix.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_charge_status", Value=11300)]
    packet_c2g_charge_status = 11300,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_use_gift_code", Value=11301)]
    packet_c2g_use_gift_code = 11301,
            
    /// <summary>
    /// This block starts at 11405, so 11400 through 11404 have no member. Its prefixes interleave:
    /// kingdefence_ 11405 to 11408, adventure_ 11409 to 11411, activity_ 11412, pveact_ 11413 to
    /// 11417, kingdefence_ again at 11418 and 11419, and invade_ at 11420 and 11421.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_kingdefence_load", Value=11405)]
    packet_c2g_kingdefence_load = 11405,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_kingdefence_start", Value=11406)]
    packet_c2g_kingdefence_start = 11406,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_kingdefence_fight", Value=11407)]
    packet_c2g_kingdefence_fight = 11407,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_kingdefence_result", Value=11408)]
    packet_c2g_kingdefence_result = 11408,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_adventure_load", Value=11409)]
    packet_c2g_adventure_load = 11409,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_adventure_fight", Value=11410)]
    packet_c2g_adventure_fight = 11410,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_adventure_result", Value=11411)]
    packet_c2g_adventure_result = 11411,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_activity_base_load", Value=11412)]
    packet_c2g_activity_base_load = 11412,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_pveact_buy_times", Value=11413)]
    packet_c2g_pveact_buy_times = 11413,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_pveact_refresh", Value=11414)]
    packet_c2g_pveact_refresh = 11414,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_pveact_fight", Value=11415)]
    packet_c2g_pveact_fight = 11415,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_pveact_result", Value=11416)]
    packet_c2g_pveact_result = 11416,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_pveact_load", Value=11417)]
    packet_c2g_pveact_load = 11417,
            
    /// <summary>
    /// The kingdefence_ members resume here after the adventure_, activity_ and pveact_ entries.
    /// Their values are therefore split across 11405 to 11408 and 11418 to 11419, and a range check
    /// on one prefix must cover both spans.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_kingdefence_clear", Value=11418)]
    packet_c2g_kingdefence_clear = 11418,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_kingdefence_buy_magic", Value=11419)]
    packet_c2g_kingdefence_buy_magic = 11419,
            
    /// <summary>
    /// The invade_ pair, 11420 and 11421, closes the 11400 block with the highest values in it.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_invade_load", Value=11420)]
    packet_c2g_invade_load = 11420,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_invade_result", Value=11421)]
    packet_c2g_invade_result = 11421,
            
    /// <summary>
    /// The attack and defence members share the 11500 block, at 11500 through 11503 consecutively.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_attack_load_status", Value=11500)]
    packet_c2g_attack_load_status = 11500,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_attack_calc_result", Value=11501)]
    packet_c2g_attack_calc_result = 11501,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_defence_load_status", Value=11502)]
    packet_c2g_defence_load_status = 11502,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_clear_com_attack_cd_tm", Value=11503)]
    packet_c2g_clear_com_attack_cd_tm = 11503,
            
    /// <summary>
    /// The sign_ block holds two values, 11600 and 11601.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_sign_load", Value=11600)]
    packet_c2g_sign_load = 11600,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_sign_result", Value=11601)]
    packet_c2g_sign_result = 11601,
            
    /// <summary>
    /// The shop_ block runs from 11700 to 11702 without gaps.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_shop_load_goods", Value=11700)]
    packet_c2g_shop_load_goods = 11700,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_shop_buy_goods", Value=11701)]
    packet_c2g_shop_buy_goods = 11701,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_shop_refresh_goods", Value=11702)]
    packet_c2g_shop_refresh_goods = 11702,
            
    /// <summary>
    /// The quest_ members take 11800 through 11802. The new_task_ members restart at 11810, leaving
    /// 11803 through 11809 empty within the same hundred.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_quest_load", Value=11800)]
    packet_c2g_quest_load = 11800,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_quest_reward", Value=11801)]
    packet_c2g_quest_reward = 11801,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_quest_reward_act", Value=11802)]
    packet_c2g_quest_reward_act = 11802,
            
    /// <summary>
    /// The new_task_ members mirror the quest_ trio: load, reward and reward_act appear in the same
    /// order at 11810, 11811 and 11812.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_new_task_load", Value=11810)]
    packet_c2g_new_task_load = 11810,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_new_task_reward", Value=11811)]
    packet_c2g_new_task_reward = 11811,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_new_task_reward_act", Value=11812)]
    packet_c2g_new_task_reward_act = 11812,
            
    /// <summary>
    /// 11900 is the only value in its block.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_execute_gm_cmd", Value=11900)]
    packet_c2g_execute_gm_cmd = 11900,
            
    /// <summary>
    /// The chat_ block has two members, 12000 and 12001.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_chat_send", Value=12000)]
    packet_c2g_chat_send = 12000,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_chat_request", Value=12001)]
    packet_c2g_chat_request = 12001,
            
    /// <summary>
    /// The friend_ block fills 12100 through 12107 consecutively.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_friend_load", Value=12100)]
    packet_c2g_friend_load = 12100,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_friend_req_add", Value=12101)]
    packet_c2g_friend_req_add = 12101,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_friend_deal_req", Value=12102)]
    packet_c2g_friend_deal_req = 12102,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_friend_delete", Value=12103)]
    packet_c2g_friend_delete = 12103,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_friend_send_power", Value=12104)]
    packet_c2g_friend_send_power = 12104,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_friend_load_chat", Value=12105)]
    packet_c2g_friend_load_chat = 12105,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_friend_send_chat", Value=12106)]
    packet_c2g_friend_send_chat = 12106,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_friend_maybe", Value=12107)]
    packet_c2g_friend_maybe = 12107,
            
    /// <summary>
    /// The throne_ block spans 12200 through 12205 without gaps.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_throne_load_base", Value=12200)]
    packet_c2g_throne_load_base = 12200,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_throne_get_award", Value=12201)]
    packet_c2g_throne_get_award = 12201,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_throne_buy_power", Value=12202)]
    packet_c2g_throne_buy_power = 12202,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_throne_fight", Value=12203)]
    packet_c2g_throne_fight = 12203,
            
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_throne_result", Value=12204)]
    packet_c2g_throne_result = 12204,
            
    /// <summary>
    /// 12205 is the highest value in this enum. As the last member it has no trailing comma, so a
    /// member added after it needs one here.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"packet_c2g_throne_clear_battle_cd", Value=12205)]
    packet_c2g_throne_clear_battle_cd = 12205
  }

}

/// <summary>
/// Messenger event names (the values of MessageEventType). Common.Define.EventName reaches the same
/// names.
/// </summary>
public class EventName
{
    /// <summary>
    /// Each name aliases a MessageEventType constant, so it stays a compile-time constant usable in
    /// switch cases and attribute arguments, and always carries the same string as its source.
    /// </summary>
    public const string ACTIVITY_KING_DEFENSE_LEVEL_SWITCH = MessageEventType.ACTIVITY_KING_DEFENSE_LEVEL_SWITCH;
    public const string ARMYPLACE = MessageEventType.ARMYPLACE;
    public const string BUILDING_CREATE_END_FOR_FIGHT = MessageEventType.BUILDING_CREATE_END_FOR_FIGHT;
    public const string BUILDING_DEATH_BY_ATTACK = MessageEventType.BUILDING_DEATH_BY_ATTACK;
    public const string COMMANDERPLACE = MessageEventType.COMMANDERPLACE;
    public const string COMMANDER_DEATH_BY_ATTACK = MessageEventType.COMMANDER_DEATH_BY_ATTACK;
    public const string GAMEOVER = MessageEventType.GAMEOVER;
    public const string MAIN_BUILDING_DESTORY = MessageEventType.MAIN_BUILDING_DESTORY;
    public const string NOTIFY_CAMERA_TOGGLE_INGUIDE = MessageEventType.NOTIFY_CAMERA_TOGGLE_INGUIDE;
    public const string NOTIFY_PLACE_ARMY = MessageEventType.NOTIFY_PLACE_ARMY;
    public const string NOTIFY_PLACE_SKILL = MessageEventType.NOTIFY_PLACE_SKILL;
    public const string PAWN_DEATH_BY_ATTACK = MessageEventType.PAWN_DEATH_BY_ATTACK;
    public const string PRE_ARMY_PLACE = MessageEventType.PRE_ARMY_PLACE;
    public const string SHOW_KING_SETELEMENT = MessageEventType.SHOW_KING_SETELEMENT;
    public const string TOUCH_LAND = MessageEventType.TOUCH_LAND;
    public const string TOUCH_PLACE_ARMY_AREA = MessageEventType.TOUCH_PLACE_ARMY_AREA;

    /// <summary>
    /// These use PascalCase names while their sources are upper-case; since the strings are equal,
    /// a handler added under either name hears the same Messenger broadcasts.
    /// </summary>
    public const string OpenTotemSreengthenPanel = MessageEventType.OPEN_TOTEM_SREENGTHEN_PANEL;
    public const string SetTotemUplevelOrEvolution = MessageEventType.SET_TOTEM_UPLEVELOREVOLUTION;
    public const string OpenTotemListPanel = MessageEventType.OPEN_TOTEM_LIST_PANEL;
    public const string ShowEvolutionChenckPanel = MessageEventType.SHOW_EVOLUTIONCHENCK_PANEL;
    public const string CloseSmithyPanel = MessageEventType.CLOSE_SMITHY_PANEL;
}

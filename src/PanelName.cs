/// <summary>
/// Panels are numbered by declaration order, UIMain 0 to SaveDragons 21; inserting one renumbers
/// every later panel.
/// </summary>
public enum PanelName
{
    UIMain,
    Hero,
    WareHouse,
    Resource,
    Smithy,
    Building,
    Treasure,
    Setting,
    VIP,
    Task,
    Signin,
    Barracks,
    Pub,
    Shop,
    Commander,
    Rank,
    Mail,
    Activity,
    Friend,
    BindAccountDone,
    SevenDays,
    SaveDragons
}

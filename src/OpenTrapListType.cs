public enum OpenTrapListType
{
    /// <summary>
    /// NONE is 0 and the list types run 1–6, then All is 7 and Recovery 8.
    /// </summary>
    NONE,
    //陷阱
    TRAP,
    //图腾
    TOTEM,
    //升级陷阱
    UPLEVELTRAP,
    //升级图腾
    UPLEVELTOTEM,
    //州际战争之陷阱
    EVOTRAP,
    //州际战争之图腾
    EVOTOTEM,
    All,
    //回收
    Recovery,
}

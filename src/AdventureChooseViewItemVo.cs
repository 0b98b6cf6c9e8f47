/// <summary>
/// Data of one stage of an adventure chapter, from the adventure table, and what a click does.
/// </summary>
public class AdventureChooseViewItemVo
{
    public int ID;
    public int Chaptertype;
    public int Hardness;
    /// <summary>Player level needed.</summary>
    public int LimitLevel;
    public int ChapterId;
    public Callback<AdventureChooseViewItemVo> CallBack;
}

/// <summary>
/// Data of one building of the adventure page: its picture and texts, the chapter type it opens,
/// whether it is open today, the days it opens, the attempts left and what a click does.
/// </summary>
public class AdventureViewItemVo
{
    public string BuildingIcon;
    public string Title;
    public string GainDesc;
    public int Chaptertype;
    public bool RightTime;
    public string OpenTime;
    public int Times;
    public Callback<AdventureViewItemVo> CallBack;
}

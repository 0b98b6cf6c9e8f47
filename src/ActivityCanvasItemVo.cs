/// <summary>
/// Data of one mode of the activity screen: which view it opens, its picture, text, the base
/// level that opens it and what a click on it does.
/// </summary>
public class ActivityCanvasItemVo
{
    public ActivityCanvas.ActivityView Type;
    public string Icon;
    public string ItemDesc;
    public int OpenLevel;
    public Callback<ActivityCanvas.ActivityView> CallBack;
}

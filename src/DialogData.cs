/// <summary>
/// The arguments that a panel is opened with; each panel reads them in InitData.
/// </summary>
public class DialogData
{
    public object[] Data;

    public DialogData(params object[] data)
    {
        Data = data;
    }
}

using Common.Base;
using NetProto;

/// <summary>
/// One task or achievement: the server's progress on it and its row of the task table.
/// </summary>
public class TaskData
{
    public int DataId;
    /// <summary>A TaskState value.</summary>
    public int State;
    public int CurStep;
    public int TotalStep;

    /// <summary>1 achievement, 2 daily task (TasksCanvas.TasksCanvasTab).</summary>
    public int Type;
    /// <summary>The chain the task belongs to.</summary>
    public int Group;
    /// <summary>The task that follows in the chain; -1 for none.</summary>
    public int Post;
    public string Icon;
    public string Desc;
    /// <summary>A TaskGuideType value, and the guide's parameters.</summary>
    public int Guide;
    public int[] Parameter;
    public int[] ResourceId;
    public int[] ResourceNum;
    public int[] ItemId;
    public int[] ItemNum;
    public int[] TreasureId;
    public int[] TreasureNum;
    public int[] HeroId;
    public int[] HeroNum;
    public int[] TriggerId;
    public int[] TriggerNum;

    public void Init(msg_NewTask msg)
    {
        DataId = (int)msg.data_id;
        State = (int)msg.state;
        CurStep = (int)msg.curr_step;
        TotalStep = (int)msg.total_step;

        TableInfo table = Singleton<TableDataManager>.GetInstance().taskTable;
        if (table == null || !table.HasId(DataId))
        {
            return;
        }
        Type = table.GetInt(DataId, "type");
        Group = table.GetInt(DataId, "group");
        Post = table.GetInt(DataId, "post");
        Icon = table.GetString(DataId, "icon");
        Desc = table.GetString(DataId, "desc");
        Guide = table.GetInt(DataId, "guide");
        Parameter = table.GetIntArray(DataId, "parameter");
        ResourceId = table.GetIntArray(DataId, "resourceid");
        ResourceNum = table.GetIntArray(DataId, "resourcenum");
        ItemId = table.GetIntArray(DataId, "itemid");
        ItemNum = table.GetIntArray(DataId, "itemnum");
        TreasureId = table.GetIntArray(DataId, "treasureid");
        TreasureNum = table.GetIntArray(DataId, "treasurenum");
        HeroId = table.GetIntArray(DataId, "heroid");
        HeroNum = table.GetIntArray(DataId, "heronum");
        TriggerId = table.GetIntArray(DataId, "triggerid");
        TriggerNum = table.GetIntArray(DataId, "triggernum");
    }
}

/// <summary>
/// Message names of the tasks; the same strings as in MessageEventType.
/// </summary>
public class TaskEvent
{
    public const string TASK_UPDATA_DATA = MessageEventType.TASK_UPDATA_ITEM_DATA;
}

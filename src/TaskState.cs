/// <summary>
/// State of a task as the server sends it (TaskData.State).
/// </summary>
public enum TaskState
{
    /// <summary>Completed; the reward can be claimed.</summary>
    FINISHED = 1,
    /// <summary>Still running.</summary>
    UN_FINISHED = 2,
    /// <summary>The reward is claimed.</summary>
    DONE = 3,
}

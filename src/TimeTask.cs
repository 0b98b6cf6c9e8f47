/// <summary>
/// A job run once when its time has come on the server clock: taskDuration ms after
/// taskBeginTime (a server time stamp in ms). TimeTaskManager runs it.
/// </summary>
public abstract class TimeTask
{
    /// <summary>
    /// Milliseconds in a second: server times in seconds times this give ms.
    /// </summary>
    public const ulong TIME_CONVERT = 1000;

    protected int mTaskDuration;
    protected ulong mTaskBeginTime;

    public TimeTask(int taskDuration, ulong taskBeginTime)
    {
        mTaskDuration = taskDuration;
        mTaskBeginTime = taskBeginTime;
    }

    /// <summary>
    /// Server time (ms) at which the task runs.
    /// </summary>
    public ulong EndTime
    {
        get { return mTaskBeginTime + (ulong)mTaskDuration; }
    }

    public abstract void Excute();
}

using System.Collections.Generic;
using Common.Base;

/// <summary>
/// Runs each TimeTask once the server time (ServerTimer) reaches its end time, checked every frame.
/// </summary>
public class TimeTaskManager : MonoSingleton<TimeTaskManager>
{
    private List<TimeTask> mTasks = new List<TimeTask>();

    public void AddCommand(TimeTask task)
    {
        mTasks.Add(task);
    }

    void Update()
    {
        if (mTasks.Count == 0)
        {
            return;
        }
        ulong now = Singleton<ServerTimer>.GetInstance().GetServerTime();
        // A copy, because a task may add tasks.
        List<TimeTask> tasks = new List<TimeTask>(mTasks);
        for (int i = 0; i < tasks.Count; i++)
        {
            if (now >= tasks[i].EndTime)
            {
                mTasks.Remove(tasks[i]);
                tasks[i].Excute();
            }
        }
    }
}

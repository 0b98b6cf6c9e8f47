using System.Collections.Generic;
using Common.Base;
using NetProto;

/// <summary>
/// The player's tasks and achievements by data id, and the liveness boxes already claimed, as the
/// task load, completion pushes and reward replies bring them.
/// </summary>
public class TaskManager : Singleton<TaskManager>
{
    /// <summary>Ids of the claimed liveness boxes.</summary>
    public List<uint> ActBoxArr = new List<uint>();

    private Dictionary<int, TaskData> mTasks = new Dictionary<int, TaskData>();

    public void AddTasks(List<msg_NewTask> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            AddTask(list[i]);
        }
    }

    /// <summary>Adds the task, or updates it when it is already kept.</summary>
    public TaskData AddTask(msg_NewTask msg)
    {
        TaskData data = new TaskData();
        data.Init(msg);
        mTasks[data.DataId] = data;
        return data;
    }

    public void AddTask(TaskData data)
    {
        mTasks[data.DataId] = data;
    }

    public void RemoveTask(uint dataId)
    {
        mTasks.Remove((int)dataId);
    }

    public TaskData GetTask(uint dataId)
    {
        TaskData data;
        mTasks.TryGetValue((int)dataId, out data);
        return data;
    }

    /// <summary>The tasks of a type (TasksCanvas.TasksCanvasTab value), in data id order.</summary>
    public List<TaskData> GetListByType(int type)
    {
        List<TaskData> list = new List<TaskData>();
        foreach (TaskData data in mTasks.Values)
        {
            if (data.Type == type)
            {
                list.Add(data);
            }
        }
        list.Sort((a, b) => a.DataId.CompareTo(b.DataId));
        return list;
    }

    /// <summary>The task of a chain that is not yet claimed, or the last one of the chain.</summary>
    public TaskData GetTaskByGroup(int group)
    {
        TaskData found = null;
        foreach (TaskData data in mTasks.Values)
        {
            if (data.Group != group)
            {
                continue;
            }
            if (found == null || (found.State == (int)TaskState.DONE && data.State != (int)TaskState.DONE))
            {
                found = data;
            }
        }
        return found;
    }

    /// <summary>Tasks whose reward can be claimed; NONE counts every type.</summary>
    public int GetComplteteNum(TasksCanvas.TasksCanvasTab tab)
    {
        return Count(tab, TaskState.FINISHED);
    }

    public int GetUnComplteteNum(TasksCanvas.TasksCanvasTab tab)
    {
        return Count(tab, TaskState.UN_FINISHED);
    }

    private int Count(TasksCanvas.TasksCanvasTab tab, TaskState state)
    {
        int count = 0;
        foreach (TaskData data in mTasks.Values)
        {
            if (data.State == (int)state && (tab == TasksCanvas.TasksCanvasTab.NONE || data.Type == (int)tab))
            {
                count++;
            }
        }
        return count;
    }
}

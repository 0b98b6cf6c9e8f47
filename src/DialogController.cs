using System.Collections.Generic;
using Common.Base;

/// <summary>
/// 战斗对话：plays a boss map's dialog lines (ids of the map table's before/after fight dialogue
/// columns) one after another; the current line is -1 when none runs.
/// </summary>
public class DialogController : MonoSceneSingleton<DialogController>
{
    private Queue<int> mDialogs = new Queue<int>();
    private int mCurrentDialog = -1;

    public void StartDialog(int[] dialogIds)
    {
        mDialogs.Clear();
        for (int i = 0; i < dialogIds.Length; i++)
        {
            if (dialogIds[i] > 0)
            {
                mDialogs.Enqueue(dialogIds[i]);
            }
        }
        NextDialog();
    }

    /// <summary>
    /// Moves to the next line; -1 when the dialog is over.
    /// </summary>
    public void NextDialog()
    {
        mCurrentDialog = mDialogs.Count > 0 ? mDialogs.Dequeue() : -1;
    }

    public int GetCurrentDialog()
    {
        return mCurrentDialog;
    }
}

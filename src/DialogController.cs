using Common.Base;

/// <summary>
/// 战斗对话：a boss map's dialog lines (ids of the map table's before/after fight dialogue
/// columns). Nothing shows them (the dialog panel is missing), so nothing is kept.
/// </summary>
public class DialogController : MonoSceneSingleton<DialogController>
{
    public void StartDialog(int[] dialogIds)
    {
    }
}

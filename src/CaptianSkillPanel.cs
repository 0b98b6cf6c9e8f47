using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The skill page of a commander: its name and the skill description.
/// </summary>
public class CaptianSkillPanel : UIPanel
{
    public Text TextCaptainName;
    public Text TextSkillDes;
    public GameObject goClose;

    public void InitCaptainData(CommanderHeroData captainData)
    {
        TextCaptainName.text = captainData.name;
        TextSkillDes.text = captainData.Introduction;
    }

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(goClose, ClosePanel);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(goClose, null);
    }
}

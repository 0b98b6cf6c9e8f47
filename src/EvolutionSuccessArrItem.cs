using Common.Tools;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One attribute row of the trap evolution result: its name and icon, the value before and after.
/// </summary>
public class EvolutionSuccessArrItem : MonoBehaviour
{
    public Text TextName;
    public Text TextBefore;
    public Text TextAfter;
    public AtlasImage ImageIcon;

    public void Info(int index, string name, string before, string after, string icon)
    {
        gameObject.name = "Attr" + index;
        TextName.text = name;
        TextBefore.text = before;
        TextAfter.text = after;
        ImageIcon.spriteName = icon;
    }
}

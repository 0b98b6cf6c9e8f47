using Common.Tools;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The treasure screen's upgrade page: the chosen treasure's icon, name, level and upgrade cost.
/// </summary>
public class TreasureUpgradePanel : MonoBehaviour
{
    public AtlasImage ImageIcon;
    public AtlasImage ImageKuang;
    public Text TextName;
    public Text TextLevel;
    public Text TextCost;

    private TreasureData mData;

    public void InitInfo(TreasureData data)
    {
        mData = data;
        ImageIcon.spriteName = data.icon;
        ImageKuang.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)data.quality);
        TextName.text = data.name;
        TextLevel.text = "Lv." + data.level;
        TextCost.text = data.upcostresourceamountl.ToString();
    }
}

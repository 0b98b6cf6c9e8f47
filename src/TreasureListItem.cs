using UnityEngine;
using UnityEngine.UI;
using Common.Tools;

/// <summary>
/// One treasure row of the treasure list (UITreasureList), showing the treasure's icon, grade,
/// name and level.
/// </summary>
public class TreasureListItem : MonoBehaviour
{
    public AtlasImage ImageTreasureIcon;
    public AtlasImage ImageGrade;
    public Text TextTreasureName;
    public Text TextTreasureLevel;

    TreasureData mTreasureData = null;

    public void Init(TreasureData data)
    {
        mTreasureData = data;
        ImageTreasureIcon.spriteName = mTreasureData.icon;
        ImageGrade.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mTreasureData.quality);
        TextTreasureName.text = mTreasureData.name;
        TextTreasureLevel.text = "Lv." + mTreasureData.level.ToString();
    }
}

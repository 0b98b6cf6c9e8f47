/*
 * Shows one reward row from a UIItemGettingItemVo. Name and icon sprite are set for every row. A
 * Quality above -1 shows the count and a grade frame, while -1 hides the frame and blanks the
 * count.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;

public class UIItemGettingItem : MonoBehaviour
{
        public Text TextItemName;
        public AtlasImage ImageItemIcon;
        public AtlasImage ImageQuality;
        public Text TextItemNum;

        public void Init(UIItemGettingItemVo vo) {
                TextItemName.text = vo.Name;
                ImageItemIcon.spriteName = vo.Icon;
                // Currency rows use Quality -1 and already carry the amount as their name, so no
                // count is shown for them.
                if (vo.Quality > -1)
                {
                        TextItemNum.text = vo.Num.ToString();
                        ImageQuality.enabled = true;
                        // The quality integer is cast to QualityEnum to choose the grade frame
                        // sprite.
                        ImageQuality.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)vo.Quality);
                }
                else
                {
                        ImageQuality.enabled = false;
                        TextItemNum.text = string.Empty;
                }
        }
}

/// <summary>
/// 单项数据
/// </summary>
public class UIItemGettingItemVo{
        public string Name;
        public string Icon;
        public int Quality;
        public long Num;
}

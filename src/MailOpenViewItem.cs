/*
 * Displays one mail attachment. It shows a quality frame when Quality is zero or more, and the
 * icon from the item's atlas unless the icon name is null or contains "-1.png". The count is
 * always written.
 */
using UnityEngine;
using Common.Base;
using Common.Tools;
using UnityEngine.UI;
public class MailOpenViewItem : MonoBehaviour
{
    public AtlasImage imgQuality;
    public AtlasImage imgIcon;
    public Text txtNum;

    public void Init(MailItem item)
    {
        if (item.Quality >= 0)
        {
            imgQuality.enabled = true;
            imgQuality.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)item.Quality);
        }
        else
        {
            imgQuality.enabled = false;
        }
        if (item.Icon != null && !item.Icon.Contains("-1.png"))
        {
            imgIcon.atlas = item.MyAtlas;
            imgIcon.spriteName = item.Icon;
        }

        txtNum.text = item.Num.ToString();
    }

    /// <summary>
    /// Empty, so the calls to it from MailOpenView's Hide and OnClear have no effect here.
    /// </summary>
    public void OnDispse()
    {

    }
}

/*
 * Fills one reward entry in the row with an icon from the given atlas, a name and a count.
 */
using Common.Tools;
using UnityEngine;
using UnityEngine.UI;
using Common.Utils;
public class GeneralGetObjsItem : MonoBehaviour
{
    public AtlasImage ImageObjIcon;
    public Text TextObjName;
    public Text TextObjNum;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// A negative grade shows the name uncolored in white, while grade 0 or above colors it by
    /// grade. Only a count above 1 is shown, so num 2 shows a number and num 1 shows none.
    /// </summary>
    public void Init(Atlas atlas, string icon, string name, int num,int grade = 0)
    {
        ImageObjIcon.atlas = atlas;
        ImageObjIcon.spriteName = icon;
        if (grade >= 0)
        {
            TextObjName.text = UIHellper.GetColorStringByGrade((QualityEnum)grade, name);
        }
        else
        {
            TextObjName.text = name;
            TextObjName.color = Color.white;
        }
        if (num > 1)
        {
            TextObjNum.text = UIHellper.ConvertInt(num);
        }
        else
        {
            TextObjNum.text = string.Empty;
        }
    }
}

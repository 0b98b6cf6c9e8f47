/*
 * Fills a skill tooltip's name, level, quality and description from a SkillBaseData. Literal
 * backslash-n pairs in the description become real line breaks.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using System;

public class FightSkillDetail : MonoBehaviour
{
    public Text Name;
    public Text Level;
    public Text Quality;
    public Text Describe;

	// Use this for initialization
	void Start ()
    { 
	}

    public void Init(SkillBaseData data)
    {
        Name.text = data.Name;
        Level.text = Lang.GetUIString(10007) + data.SkillLevel.ToString();
        Quality.text = UIHellper.GetStrQualityNameOnGradeForNoColor((QualityEnum)data.SkillQuality);
        Describe.text = data.SkillDescribe.Replace("\\n","\n"); ;
    }
}

/*
 * Fills one attacker entry from a packed id: the last two digits give the level, the next two give
 * the frame quality grade, and the id rounded down to hundreds plus one gives the hero table row
 * for the head icon.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;
using Common.Base;

public class AttackingSideInfoItem : MonoBehaviour {

    public AtlasImage mFream;
    public AtlasImage mIcon;
    public Text mNum;
    public Text mLevel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void Init(int id,int num) 
    {
        // For id 20305 the grade is 203 % 100 = 3, the level is 5 and the icon row is 20301.
        int grade = (id / 100) % 100;
        mFream.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)grade);
        mIcon.spriteName = TableDataManager.GetInstance().heroesTable.GetString(id/100*100+1, "fighthead");
        mNum.text = string.Format("X{0}", num);
        mLevel.text = string.Format("Lv.{0}", (id % 100).ToString());
    }
}

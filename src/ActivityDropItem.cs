/*
 * Fills one reward slot: loads the icon atlas named by atlasName, sets the icon sprite, picks a
 * frame sprite from the quality grade, and shows a count label only for a positive count.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;

public class ActivityDropItem : MonoBehaviour {

    public AtlasImage mIconImg;
    public AtlasImage mFream;
    public Text mNum;

	void Start () {
	
	}

    void Update()
    {
    }

    public void Info(int gread, string name, string atlasName, int num = -1)
    {
        mIconImg.atlas = Util.LoadResource<Atlas>(string.Format("Atlas/{0}", atlasName));
        mIconImg.spriteName = name;
        mFream.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)gread);

        // The default num of -1 hides the count label, and so does zero.
        if (num > 0)
        {
            mNum.gameObject.SetActive(true);
            mNum.text = num.ToString();
        }
        else
        {
            mNum.gameObject.SetActive(false);
        }
    }

}

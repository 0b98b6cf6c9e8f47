/*
 * Fills one attribute row with a name, before and after values and an icon sprite; the values
 * arrive as ready strings and are shown unchanged.
 */
using Common;
using UnityEngine;
using Common.Tools;
using UnityEngine.UI;

public class TrapAttributeItem : MonoBehaviour
{

    public Text mName;
    public Text mBeforText;
    public Text mAfterText;
    public AtlasImage mProImg;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitInfo(string name, string befornum, string afternum, string spritename)
    {
        mProImg.spriteName = spritename;
        mName.text = name;
        mBeforText.text = befornum;
        mAfterText.text = afternum;
    }
}

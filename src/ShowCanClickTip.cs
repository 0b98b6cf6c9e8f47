/*
 * Displays a swaying hint icon whose sprite is chosen from a hint type. Setting MType swaps the
 * sprite, and from Start the icon rocks about its z axis in an endless chain of half-second
 * tweens.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Common.Tools;

public class ShowCanClickTip : MonoBehaviour {

	public AtlasImage ImageTipIcon;
	public ShowCanClickTip()
	{

	}
	private ShowCanClickType mType;
	public ShowCanClickType MType
	{
		get { return mType;}
		// Setting the type updates the sprite at once, so ImageTipIcon must already be assigned; a
		// type with no case yields an empty sprite name.
		set {mType=value;ImageTipIcon.spriteName = GetIconNameByType(this.mType); }
	}
	string GetIconNameByType(ShowCanClickType PType)
	{
		string toReturn=string.Empty;
		switch (PType)
		{
		case ShowCanClickType.RsBuilding:
			toReturn = "prompt_lvup03";
			break;
		case ShowCanClickType.Barracks:
			toReturn = "prompt_barrac01";
			break;
		case ShowCanClickType.XueShiTa:
			toReturn = "prompt_lvup01";
			break;
		case ShowCanClickType.Pub:
			toReturn = "prompt_tavern01";
			break;
		case ShowCanClickType.Shop:
			toReturn = "prompt_shop01";
			break;
		case ShowCanClickType.TieJiangPu:
			toReturn = "prompt_lvup02";
			break;
		case ShowCanClickType.HEART_TREE:
			toReturn = "prompt_help01";
			break;
		case ShowCanClickType.CARRIAGE:
			toReturn = "prompt_lock01";
			break;
		}
		return toReturn;
	}

    void Start()
    {
        ImageTipIcon.transform.DOLocalRotate(new Vector3(0f, 0f, 10f), 0.5f).OnComplete(DoRotate);
    }
    void DoRotate()
    {
        ImageTipIcon.transform.DOLocalRotate(GetRotateTarget(), 0.5f).OnComplete(DoRotate).SetEase(Ease.InCubic);
    }

    Vector3 GetRotateTarget()
    {
        // A z angle that truncates to 9, as one just short of 10 does, sends the next swing to
        // -10; any other reading, including the 350 that -10 reads back as, sends it to 10, so the
        // icon swings both ways.
        return (int)ImageTipIcon.transform.localRotation.eulerAngles.z != 9 ? new Vector3(0f, 0f, 10f) : new Vector3(0f, 0f, -10f);
    }
}

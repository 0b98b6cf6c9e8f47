/*
 * Shows one gift bag entry: Init copies the name, picks the frame sprite for the quality grade
 * through UIHellper, and uses IconUrl as the icon's sprite name.
 */
using Common.Tools;
using UnityEngine;
using UnityEngine.UI;

public class SetGiftBagItem : MonoBehaviour
{
	public AtlasImage imgQuality;

	public AtlasImage imgIcon;

	public UnityEngine.UI.Text txtName;

	public void Init(SetGiftBagItemVo vo)
	{
		txtName.text = vo.Name;
		imgQuality.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)vo.Quality);
		imgIcon.spriteName = vo.IconUrl;
	}
}

/*
 * Shows one soldier's stats as text and a preview model under Contrainer; both of its buttons hide
 * the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISoldierDetailsPanel : MonoBehaviour 
{
	public Transform Contrainer;
	public Text TextHPValue;
	public Text TextAttackValue;
	public Text TextAttackRateValue;
	public Text TextArmorValue;
	public Text TextRangeValue;
	public Text TextDominantValue;
	public Text TextTranningTimetValue;
	public Text TextSpeedValue;

	private SoldierData mSoldierData;
	/// <summary>
	/// Replaces the preview model: every object under the container that carries an
	/// AnimationController is destroyed. Then the prefab named by uimodel under Prefab/Modules is
	/// instantiated and reset to the container's origin, with unit scale and no rotation, so
	/// repeated calls swap the model instead of stacking copies.
	/// </summary>
	public void InitSoldierData(SoldierData data)
	{
		mSoldierData = data;
		TextHPValue.text = mSoldierData.attackable.hp.ToString();
		TextAttackValue.text = mSoldierData.damage.baseDamage.ToString();
		TextAttackRateValue.text = mSoldierData.attack.ainterval.ToString();
		TextArmorValue.text = mSoldierData.damage.guard.ToString();
		TextRangeValue.text = mSoldierData.attack.arange.ToString();
		TextDominantValue.text = mSoldierData.NeedCommander.ToString();
		TextSpeedValue.text = mSoldierData.moveAI.MoveSpeed.ToString();
		var trans = Contrainer.GetComponentsInChildren<AnimationController> ();
		foreach (var item in trans) 
		{
			GameObject.Destroy (item.gameObject);
		}
		var model = (GameObject)GameObject.Instantiate (Util.LoadResource<GameObject>("Prefab/Modules/" + mSoldierData.uimodel));
		model.transform.SetParent (Contrainer);
		model.transform.localPosition = Vector3.zero;
		model.transform.localScale = Vector3.one;
		model.transform.localRotation = Quaternion.identity;
	}

	// Use this for initialization
	void Start () 
	{
		
	}
		
	public void OnButtonCloseClick()
	{
		this.gameObject.SetActive(false);
	}

	public void OnButtonReturnClick()
	{
		this.gameObject.SetActive(false);
	}
}

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BackgroundSlider : MonoBehaviour, IDragHandler {

	public Scrollbar BackgroundScrollbar;
	private Slider mSlider;

	// Use this for initialization
	void Start () {
		mSlider = this.gameObject.GetComponent<Slider>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Syncs only while dragging; a click without a drag leaves the scrollbar unchanged.
	/// </summary>
	public void OnDrag(PointerEventData data) {
		if(BackgroundScrollbar != null && mSlider != null){
			// Scrollbar value clamps to 0..1, so the slider's range must match.
			BackgroundScrollbar.value = mSlider.value;
		}
	}
}

/*
 * Copies the ScrollRect's vertical scrollbar position onto a separate Slider every frame, starting
 * the scrollbar at value 1, and lets callers set the scrollbar position.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundScrollRect : MonoBehaviour {
	public Slider BackgroundSlider;
	
	private Scrollbar mScrollbar;

	void Start()
	{
		mScrollbar = gameObject.GetComponent<ScrollRect>().verticalScrollbar;
		
		if (mScrollbar != null)
		{
			mScrollbar.value = 1;
		}
	}

	void Update()
	{
		if(mScrollbar != null && BackgroundSlider != null)
		{

			// Runs every frame, so the slider follows scrolling and any value set directly on the
			// slider is overwritten.
			BackgroundSlider.value = mScrollbar.value;
		}
	}

	public void SetScrollbarValue(float value)
	{
		if(mScrollbar != null)
		{
			mScrollbar.value = value;
		}
	}
}

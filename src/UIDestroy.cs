/*
 * Destroys its object when a touch or click lands outside it, unless UserGuideWhiteList.IfCanClick
 * returns false for it.
 */
using UnityEngine;
using Common.Base;


public class UIDestroy : MonoBehaviour
{
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
		if (Util.IsOnTouchDevice())
		{
			// A single touch is checked every frame it lasts, not only on release.
			if (Input.touchCount == 1)
			{
				Touch touch = Input.GetTouch(0);
				if (!Util.IsPointerClickUIObjectOrChild(touch.position, gameObject.transform))
				{
                    //如果点击的物体在指引白名单中，并且是下一步要点击的物体，则不销毁MessageBox
				    if (!UserGuideWhiteList.IfCanClick(gameObject)) return;
					Destroy(gameObject);
				}
			}
			else if (Input.touchCount > 1)
			{
				Touch touch = Input.GetTouch(0);
				Touch touch1 = Input.GetTouch(1);
				// With two or more touches, either of the first two landing outside is enough.
				if (!Util.IsPointerClickUIObjectOrChild(touch.position, gameObject.transform) || 
					!Util.IsPointerClickUIObjectOrChild(touch1.position, gameObject.transform))
				{
                    //如果点击的物体在指引白名单中，并且是下一步要点击的物体，则不销毁MessageBox
                    if (!UserGuideWhiteList.IfCanClick(gameObject)) return;
					Destroy(gameObject);
				}
			}
		}
		else if (Input.GetMouseButtonUp(0))
        {
            //如果点击的物体在指引白名单中，并且是下一步要点击的物体，则不销毁MessageBox
            if (!UserGuideWhiteList.IfCanClick(gameObject)) return;
			// The mouse is checked only when the left button is released, and the whitelist test
			// comes before the position test.
			if (!Util.IsPointerClickUIObjectOrChild(Input.mousePosition, gameObject.transform))
            {
                Destroy(gameObject);
            }
        }
    }
}

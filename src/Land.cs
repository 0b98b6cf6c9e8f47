/*
 * Decides whether a mouse release on this land object counts as a tap on the ground or only ends a
 * camera drag. Camera drag and stretch messages set a static flag that is shared by all instances
 * and readable through the static accessors. OnMouseUp uses that flag up: after a drag it only
 * clears the flag and stops the camera's drag. Otherwise it raycasts into the scene, broadcasts
 * the hit point and clears the building-editor selection. Listeners are added in Start and removed
 * in OnDestroy.
 */
using UnityEngine;
using Common.Base;

public class Land : MonoBehaviour
{
	//鼠标是否拖拽
	private static bool mDraged = false;
	/// <summary>
	/// Set in Start, so with several instances the one that started last is returned.
	/// </summary>
	private static GameObject sLandGameObject = null;
	
	void Start ()
	{
		Messenger.AddListener<object>("CAMERADRAG", OnCameraDrag);
		Messenger.AddListener("CAMERAL_STRETCH", OnCameraStretch);
		sLandGameObject = gameObject;

		Messenger.AddListener("NOTIFY_HIDE_BUILDING_AMONG_BTN", OnHideBuildingAmongBtn);	
	}

	/// <summary>
	/// Does the same reset as a plain tap in OnMouseUp, but skips the confirm-canvas check.
	/// </summary>
	void OnHideBuildingAmongBtn()
	{
		// 认为拖动单位时菜单隐藏表示终止了本次操作 
		Singleton<BuildingEditor>.GetInstance().CancelDrag();
		Singleton<BuildingEditor>.GetInstance().SetCurSelectedBuilding(null);
		Singleton<BuildingEditor>.GetInstance().SetCurSelectedBusinessman(null);
		Singleton<BuildingEditor>.GetInstance().SetCurSelectedHeartTree(null);
		Singleton<BuildingEditor>.GetInstance().SetCurSelectedCarriage(null);
		Messenger.Broadcast("BUILDING_END_PENDING");
	}
	
	void OnDestroy()
	{
		Messenger.RemoveListener<object>("CAMERADRAG", OnCameraDrag);
		Messenger.RemoveListener("CAMERAL_STRETCH", OnCameraStretch);
		Messenger.RemoveListener("NOTIFY_HIDE_BUILDING_AMONG_BTN", OnHideBuildingAmongBtn);
	}
	
	void OnCameraDrag(object obj)
	{		
		mDraged = true;
	}
	
	void OnCameraStretch()
	{
		// Zooming counts as a drag only on touch devices, so a mouse-wheel zoom does not swallow
		// the next click.
		if (Util.IsOnTouchDevice())
		{
			mDraged = true;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnMouseUp()
	{
		Vector2 pos = Input.mousePosition;
		if (Util.IsPointerOverUIObject(pos))
		{
			return;
		}
		// A release that ends a drag is consumed here so it is not also taken as a tap, and the
		// flag is reset for the next press.
		if (mDraged == true) 
		{
			mDraged = false;
			GameObject cam = GameObject.Find ("MainCamera");
			cam.GetComponent<CameraController>().SetStartDrag(false);
			return;
		}		
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray,out hit))
		{
			TouchLandEventArgs touchLandInfo = new TouchLandEventArgs();
			touchLandInfo.pos = hit.point;
			// While this is false, the tap is neither broadcast nor clears any selection.
			if( UserGuideWhiteList.IfCanTouchLand)
			{
				Messenger.Broadcast<object, Vector3>("TOUCH_LAND", this, hit.point);
				
				// While the create-building confirm canvas is open, the tap is still broadcast but
				// the current selection is kept.
				if(! Singleton<BuildingEditor>.GetInstance().IsCreateBuildingConfirmCanvasOpen() )
				{
					Singleton<BuildingEditor>.GetInstance().CancelDrag();
					Singleton<BuildingEditor>.GetInstance().SetCurSelectedBuilding(null);
					Singleton<BuildingEditor>.GetInstance().SetCurSelectedBusinessman(null);
					Singleton<BuildingEditor>.GetInstance().SetCurSelectedHeartTree(null);
					Singleton<BuildingEditor>.GetInstance().SetCurSelectedCarriage(null);	
					Messenger.Broadcast("BUILDING_END_PENDING");
				}

			}
		}
	}
	
	public static bool IsLandDraged()
	{
		return mDraged;
	}
	
	/// <summary>
	/// Lets other code set or clear the shared flag, for example to make the next release count as
	/// a drag.
	/// </summary>
	public static void SetLandDraged(bool bDraged)
	{
		mDraged = bDraged;
	}	

	public static GameObject GetLandGameObject()
	{
		return sLandGameObject;
	}
}

/*
 * Canvas raycast filter: a check callback, when set, decides each hit by screen point; otherwise
 * mIgnore decides.
 */
using UnityEngine;
using UnityEngine.UI;

//设置该Image是否可以接受射线检测
//例如这样的情况，当需要Button点击时，检测到的是背景图片时，就可能用到这个组件

public class UIRayCastIgnore : MonoBehaviour, ICanvasRaycastFilter
{
	private CheckPosFunc mCheckFunction = null;
	//true：如果回调方法没设置， 总是会忽略射线检测效果. false:如果回调方法没有设置，则总是接受射线检测效果
	private bool mIgnore = true;
    public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
	{
		// Returning false lets the ray pass through.
		return mCheckFunction != null? mCheckFunction(screenPoint) : !mIgnore;
	}

	public void SetCheckFucn(CheckPosFunc func)
	{
		mCheckFunction = null;
		mCheckFunction = func;
	}

	public void SetDefaultIgnore(bool ignore)
	{
		mIgnore = ignore;
	}
}

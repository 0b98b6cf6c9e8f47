using Common.Base;
using Common.ResMgr;
using Common.UI;
using UnityEngine;
using Common.Sound;

/// <summary>
/// 绑定平台控制器
/// </summary>
public class BindPlatformController : MonoBehaviour
{
    public BindPlatformController()
    {

    }

	// Use this for initialization
	void Start () {
        
	}
}

using Common.Base;
using UnityEngine;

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

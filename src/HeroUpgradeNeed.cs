using UnityEngine;
using UnityEngine.UI;
using NetProto;

/// <summary>
/// An empty MonoBehaviour; its Update does nothing.
/// </summary>
public class HeroUpgradeNeed : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
	}
}

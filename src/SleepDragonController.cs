using UnityEngine;

/// <summary>
/// Plays the "sleep" animation on start. The Anima* methods are empty targets for animation events.
/// </summary>
public class SleepDragonController : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
		GetComponent<Animator>().Play("sleep");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void AnimaSleepBegin()
	{
		
	}
	
	void AnimaSleepEnd()
	{
		
	}
}

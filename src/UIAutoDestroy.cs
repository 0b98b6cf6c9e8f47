using UnityEngine;

/// <summary>
/// Destroys its GameObject once 3 seconds of scaled time have passed.
/// </summary>
public class UIAutoDestroy : MonoBehaviour 
{
    private float mLifeTime = 3.0f;
	// Use this for initialization
	void Awake () 
	{
	
	}
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		mLifeTime -= Time.deltaTime;
		if (mLifeTime <= 0)
		{
			Destroy(gameObject);

		}
	}
}

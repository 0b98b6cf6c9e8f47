/*
 * Stores the SoldierData passed to Init and exposes it and its offset; Init must run before
 * armyOffset is read.
 */
using UnityEngine;

public class SoldierController : MonoBehaviour
{
	// Member Variable //
	private SoldierData mData;

    // Unity API //
	void Start () {
	}
	
	void Update () {
	}

	// Custom Method //
	public void Init( SoldierData data )
	{
		mData = data;
	}
	
	public Vector3 armyOffset
	{
		get
		{
			return mData.offset;
		}
	}

	public void OnSelect()
	{

	}

    public SoldierData GetArmySoldierData()
    {
        return mData;
    }
}

/*
 * In Awake it caches the Building component, only when WOType is Building, and always the
 * ImpactControllerManager component, so the getters need no lookup. For other types,
 * GetBuildingComponent returns null.
 */
using UnityEngine;

public class WorldObject : MonoBehaviour 
{
	public WorldObjectType WOType;
	public string ImpactEffectNameSuffix = string.Empty;
	
	private void Awake()
	{
		if (WOType == WorldObjectType.Building)
		{
			mBuildingComponent = gameObject.GetComponent<Building>();
		}
		mImpactControllerManagerComponent = gameObject.GetComponent<ImpactControllerManager>();
		
	}
	
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
	public Building GetBuildingComponent()
	{
		return mBuildingComponent;
	}
	public ImpactControllerManager GetImpactControllerManagerComponent()
	{
		return mImpactControllerManagerComponent;
	}
	
	
	/// <summary>
	/// Set only in Awake and only for Building objects; null otherwise.
	/// </summary>
	private Building mBuildingComponent;
	
	private ImpactControllerManager mImpactControllerManagerComponent;
}

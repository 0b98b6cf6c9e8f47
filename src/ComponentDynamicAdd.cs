/// <summary>
/// Adds components to this GameObject in Awake, resolving each entry of ComponentNames with
/// Type.GetType; on Android no name is resolved, so nothing is added.
/// </summary>
public class ComponentDynamicAdd : UnityEngine.MonoBehaviour {
	public string[] ComponentNames;
	void Awake()
	{
        bool isAndroid = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android;
        
		System.Type componentType = null;
		for(int i = 0 ; i < ComponentNames.Length ; i++)
		{
            if(!isAndroid)
            {
                componentType = System.Type.GetType(ComponentNames[i]);
            }
			if(componentType != null)
				this.gameObject.AddComponent(componentType);
		}
	}
}

using UnityEngine;
using UnityEngine.UI;
using NetProto;

/// <summary>
/// 缺少的资源item
/// </summary>
public class lossResourceItem : MonoBehaviour {
    public Image ResourceIcon;
    public Text ResourceCount;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="resID">CommonResourceID</param>
    /// <param name="resCount">资源数量</param>
    public void Init(int resID, int resCount)
    {
        // resID is a common resource id; the sprite path comes from the source mapping, and the
        // count is shown as given with no formatting.
        ResourceIcon.sprite = Util.LoadResource<Sprite>(UIHellper.GetSpriteNameDependOnSource(resID));
        ResourceCount.text = resCount.ToString();
    }
}

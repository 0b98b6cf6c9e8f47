/*
 * Labels a map button, places it at a world position and, when clicked, loads the scene named in
 * its MapButtonData. Init must run before any click, because OnClickButton reads the stored data.
 */
using UnityEngine.UI;
using UnityEngine;
using Common.Tools;
using Common.Base;

public class MapButtonData
{
    public string name;
    public string sceneName;
    public Vector3 pos;
}
public class MapButton : MonoBehaviour
{
    public Text ButtonText;
    MapButtonData mData;
    void Start () {

    }
	
	void Update () {

    }

    public void Init(MapButtonData data)
    {
        mData = data;

        ButtonText.text = data.name;

        this.transform.position = data.pos;
    }

    public void OnClickButton()
    {
        Singleton<SceneManager>.GetInstance().LoadScene(mData.sceneName);
    }
}

/*
 * A clickable scene object that opens the UI panel chosen by Type and controls a new-captain
 * effect. The effect turns on when the newest captain is owned and the ShowDefenceFight guide is
 * done, and turns off when there is no owned new captain. If the captain is owned but the guide is
 * unfinished, the effect keeps its current state.
 */
using UnityEngine;
using Common.Base;

public class ScenePortalController : MonoBehaviour
{
    public UnityEngine.GameObject GetCaptainEffect;
	public PanelName Type;
    public Callback TaskGuideHandlerCallBack;
    void Start()
    {
        Messenger.AddListener("CAPTAIN_GET_NEW_CAPTAIN", OnGetNewCaptain);
        // Called once directly so the effect matches the current data before any message arrives.
        OnGetNewCaptain();
    }

    private void OnGetNewCaptain()
    {
        CommanderHeroData data = Common.Base.Singleton<CommanderHeroManager>.GetInstance().GetNewGetCaptain();
        if (null != data && data.ifHave)
        {
            if(null != GetCaptainEffect && Common.Base.Singleton<UserGuideManager>.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.ShowDefenceFight))
            {
                GetCaptainEffect.gameObject.SetActive(true);
            }
        }
        else
        {
            if (null != GetCaptainEffect)
            {
                GetCaptainEffect.gameObject.SetActive(false);
            }
        }
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("CAPTAIN_GET_NEW_CAPTAIN", OnGetNewCaptain);
    }

    void OnMouseUp()
    {
        // While the guide whitelist has entries, only objects in it react to clicks.
        if(UserGuideWhiteList.WhiteList.Count > 0)
        {
            bool isInList = false;
            foreach(GameObject go in UserGuideWhiteList.WhiteList)
            {
                if(go == this.gameObject)
                {
                    isInList = true;
                    break;
                }
            }
            if (!isInList) return;
        }
        // A release that ends a land drag only clears the flag and opens nothing.
        if (Land.IsLandDraged())
        {
            Land.SetLandDraged(false);            
        }
        else
        {
            if (Util.IsPointerOverUIObject(Input.mousePosition))
            {
                return;
            }
			if(Type == PanelName.Pub)
			{
				MonoSceneSingleton<UIMain>.GetInstance().OpenPanel(PanelName.Pub, null);
			}
			else if(Type == PanelName.Activity)
			{
			}
            else if (Type == PanelName.Commander)
            {
                MonoSceneSingleton<UIMain>.GetInstance().OpenPanel(PanelName.Commander, null);
                if (null != GetCaptainEffect)
                {
                    GetCaptainEffect.gameObject.SetActive(false);
                }
            }
            // The callback runs after any panel opens, including for types that open none.
            if (TaskGuideHandlerCallBack != null)
            {
                TaskGuideHandlerCallBack();
            }
        }        
    }

    void Update()
    {
    }
}

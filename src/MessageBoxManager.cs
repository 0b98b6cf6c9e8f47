/*
 * Creates the game's dialog prefabs from resources and starts each through its component's init
 * method. Every Show method instantiates a fresh copy of one prefab, passes the arguments on and
 * records it in mbTemp, which CloseMessageBox uses. ShortInfo groups a shortage kind with parallel
 * arrays of needed types and amounts for the resources dialog.
 */
using UnityEngine;
using Common.Base;


/// <summary>
/// Holds one shortage entry; needTypes[i] pairs with needNumbers[i].
/// </summary>
public class ShortInfo
{
    public ShortType shortType;
    public int[] needTypes;
    public int[] needNumbers;

    public ShortInfo(ShortType stp,int[] nTypes,int[] nNumbers)
    {
        shortType = stp;
        needTypes = nTypes;
        needNumbers = nNumbers;
    }
}
public class MessageBoxManager : Singleton<MessageBoxManager>
{
    /// <summary>
    /// Only the last box shown is remembered, so CloseMessageBox closes just that one.
    /// </summary>
    private GameObject mbTemp;
    public void ShowMessageBox(string context, Callback<bool> callback, string okString = "", string cancelString = "",bool destroy = true)
    {
        GameObject mb = UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/Common/MessageBoxCanvas"));
        mb.GetComponent<MessageBoxCanvasController>().Init(context, callback, okString, cancelString, destroy);
        mbTemp = mb;
    }

    /// <summary>
    /// Same controller as ShowMessageBox but another prefab, and it always uses the default destroy
    /// behaviour.
    /// </summary>
    public void ShowMessageBoxSelect(string context, Callback<bool> callback, string okString = "", string cancelString = "")
    {
        GameObject mb = UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/Common/MessageBoxSelectCanvas"));
        mb.GetComponent<MessageBoxCanvasController>().Init(context, callback, okString, cancelString);
        mbTemp = mb;
    }

    public void ShowMessageBoxTextHint(string context, Callback<bool> callback)
    {
        GameObject mb = UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/Common/MessageBoxTextHintCanvas"));
        mb.GetComponent<MessageBoxTextHintCanvas>().Init(context, callback);
        mbTemp = mb;
    }

    public void ShowMessageBoxMaintain(string context, Callback callback)
    {
        GameObject mb = UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/Common/MessageBoxMaintainCanvas"));
        mb.GetComponent<MessageBoxMaintainCanvas>().Init(context, callback);
        mbTemp = mb;
    }
    public void ShowMessageBoxSelectAddIcon(string context, Callback<bool> callback,SourceType type,int value)
    {
        GameObject mb = UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/Common/MessageBoxSelectAddIconCanvas"));
        mb.GetComponent<MessageBoxSelectAddIconCanvas>().Init(context, callback,type,value);
        mbTemp = mb;
    }

    /// <summary>
    /// This method and the next two share one prefab and differ only in which init method they
    /// call.
    /// </summary>
    public void ShowMessageBoxWhenSourcesShort(Callback<bool> handler, int[] needSourceTypes, int[] needSourceNumbers)
    {
        GameObject mb = UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/Common/MessageBoxResourcesCanvas"));
        mb.GetComponent<UIGeneralTipsCanvasWithSources>().Init(handler, needSourceTypes, needSourceNumbers);
        mbTemp = mb;
    }

    public void ShowMessageBoxResources(Callback<bool> handler, int[] needSourceTypes, int[] needSourceNumbers)
    {
        GameObject mb = UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/Common/MessageBoxResourcesCanvas"));
        mb.GetComponent<UIGeneralTipsCanvasWithSources>().InitResources(handler, needSourceTypes, needSourceNumbers);
        mbTemp = mb;
    }

    public void ShowMessageBoxWhenSourcesAndItemsShort(Callback<bool> handler,params ShortInfo[] shorInfos)
    {
        GameObject mb = UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/Common/MessageBoxResourcesCanvas"));
        mb.GetComponent<UIGeneralTipsCanvasWithSources>().Init(handler, shorInfos);
        mbTemp = mb;
    }

    public void ShowMessageBoxRepatriatePanel(RepatriatePanelVo data, int type = 0, Callback callBack = null)
    {
        GameObject mb = UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/Common/RepatriatePanel"));
        mb.GetComponent<RepatriatePanel>().Show(data, type, callBack);
        mbTemp = mb;
    }

    public void CloseMessageBox()
    {
        // Unity's overloaded equality makes an already destroyed box compare equal to null, so a
        // repeat call skips Destroy.
        if (mbTemp != null)
            UnityEngine.GameObject.Destroy(mbTemp);
    }

    public override void OnUninitSingleton()
    {

    }
}

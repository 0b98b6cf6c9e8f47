/*
 * Shows a one-time panel. On open it puts one item slot into Container and starts an endless fade
 * on the prompt text. A click anywhere on the panel closes it. Closing writes 1 under a
 * LocalStorage key.
 */
using Common.Base;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BindAccountSetDoneCanvas : UIPanel
{
    public Text TextClickPmt;
    public Transform Container;

	// Use this for initialization
    void Start()
    {
        // The whole panel object is the click target, so a tap anywhere closes it; OnDestroy
        // clears this same handler.
        EventTriggerManager.SetClickHandler(gameObject, ClosePanel);
	}

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
    }

    protected override void OnOpenPanel()
    {
        InitBindAccountSetDone();
    }

    protected override void OnClosePanel()
    {
        //点击任意部位关闭Canvas  且本地保存这次已经弹出面板  save local

        LocalStorage.SetInt("facebookbindgetShow", 1);
    }

    public void InitBindAccountSetDone()
    {
        // int.Parse throws a FormatException if the table value is not a whole number, which stops
        // the slot and the fade from being set up.
        int temporaryPopupItems = int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100116, "value"));

        var itemSlot = Util.LoadResource<GameObject>("Prefab/Control/ItemSlot");
        var itemSlotInstance = GameObject.Instantiate(itemSlot);
        itemSlotInstance.transform.SetParent(Container);
        itemSlotInstance.transform.localPosition = Vector3.zero;
        itemSlotInstance.transform.localScale = Vector3.one;
        itemSlotInstance.GetComponent<ItemSlot>().InitItem(300031,true,1,itemSlotInstance.transform);
        #region TextClickPmt闪烁效果  
        // The first fade takes the prompt to alpha 0 over 0.9 s, and DoFlicker carries on from
        // there.
        TextClickPmt.DOFade(0, 0.9f).OnComplete(DoFlicker);
        #endregion
    }

    private void DoFlicker()
    {
        // The target comes from the current alpha: after reaching 0 the next tween goes to 1, and
        // the other way round. Each tween chains the next through OnComplete, and nothing here
        // ends the loop.
        TextClickPmt.DOFade(TextClickPmt.color.a == 0 ? 1 : 0, 0.9f).OnComplete(DoFlicker).SetEase(Ease.InCubic);
    }
}

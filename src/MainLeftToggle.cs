/*
 * Folds and unfolds a row of buttons by tweening its RectTransform width between 0 and 654 over
 * 0.2 seconds, swapping which toggle button is visible. Other code can ask through the
 * UNFOLD_FUNCTION_PANEL return message how long an unfold would take.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class MainLeftToggle : MonoBehaviour {

    public GameObject BtDown;

    public GameObject BtUp;

    public GameObject ShowBtns;

    RectTransform tfShowBtn;

    private bool mIsUnfold = true;
    private readonly float mUnfoldTime = 0.2f;

    private void Start()
    {
        tfShowBtn = ShowBtns.GetComponent<RectTransform>();
        EventTriggerManager.SetClickHandler(BtDown, OnBtDownClick);
        EventTriggerManager.SetClickHandler(BtUp, OnBtUpClick);

        Messenger.AddReturnListener("UNFOLD_FUNCTION_PANEL", onUnfoldPanel);
    }

    private object onUnfoldPanel()
    {
        // Returns the 0.2-second tween time while folded, and 0 while already unfolded.
        return mIsUnfold == false ? mUnfoldTime : 0;
    }

    void OnBtUpClick(GameObject go, PointerEventData eventData)
    {
        BtUp.gameObject.SetActive(false);
        BtDown.gameObject.SetActive(true);
        // The container is activated before the width grows, so the expansion is visible.
        ShowBtns.SetActive(true);

        mIsUnfold = true;

        DOTween.ToAxis(() =>
        {
            return tfShowBtn.sizeDelta;
        }, x => tfShowBtn.sizeDelta = x, 654, mUnfoldTime, AxisConstraint.X);
    }

    void OnBtDownClick(GameObject go, PointerEventData eventData)
    {
        BtUp.gameObject.SetActive(true);
        BtDown.gameObject.SetActive(false);
        mIsUnfold = false;

        // The container stays active while shrinking and is deactivated in OnComplete, only after
        // the width reaches 0.
        DOTween.ToAxis(() =>
        {
            return tfShowBtn.sizeDelta;
        }, x => tfShowBtn.sizeDelta = x, 0, mUnfoldTime, AxisConstraint.X).OnComplete(OnComplete);
        
    }
    
    private void OnComplete()
    {
        ShowBtns.SetActive(false);
    }
}

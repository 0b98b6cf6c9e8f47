/*
 * Base class for UI panels: OpenPanel and ClosePanel run the subclass hooks in a fixed order,
 * toggle the GameObject and track IsShow. A static counter, IfNotMainPanelOpen, tracks panels
 * marked BasePanel but not MainPanel, and closing a base panel broadcasts messages.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;


public class UIPanel : MonoBehaviour
{
    private GameObject mMaskPanel;
    private GameObject mCurPanel;
    private Transform mTf;
    private DialogData mDialogData;

    public bool BasePanel;
    public Callback CloseCallBack;
    public bool FullScreen = true;
    //是否是主界面属性
    public bool MainPanel;

    //记录当前主界面打开的非主界面数，当此界面打开时+1，当此界面关闭时-1.
    public static int IfNotMainPanelOpen = 0;
    
    /// <summary>
    /// Hides the inherited gameObject and transform with lookups cached on first access.
    /// </summary>
    public GameObject gameObject
    {
        get
        {
            if (mCurPanel == null)
            {
                mCurPanel = base.gameObject;
            }
            return mCurPanel;
        }
    }

    public Transform transform
    {
        get
        {
            if (mTf == null)
            {
                mTf = base.transform;
            }
            return mTf;
        }
    }

	//是否打开了界面且Active
	public bool IsShow
	{
		get;
		set;
	}

	protected void SetMaskPanelEnable()
    {
    }

    public void OpenPanel(DialogData data = null)
    {
		// Reopening a panel that is already shown and active only refreshes the data and calls
		// OnOpenPanel again; handlers are not added twice and the counter is not incremented.
		if (IsShow && gameObject.activeSelf)
		{
			InitData(data);
            OnOpenPanel();
            return;
		}
		else
		{
			IsShow = true;
			InitData(data);
		}
        AddEventHandlers();
        gameObject.SetActive(true);
        OnOpenPanel();
        if (BasePanel==true && MainPanel==false)
        {
            UIPanel.IfNotMainPanelOpen++;
        }
    }

    public void ClosePanel(GameObject go = null, PointerEventData eventData = null)
    {
        // Handlers are removed and OnClosePanel runs while the panel is still active; it is then
        // hidden and its dialog data dropped before the close callback.
        RemoveEventHandlers();
        OnClosePanel();
        gameObject.SetActive(false);
        if (mMaskPanel != null)
        {
            GameObject.Destroy(mMaskPanel);
            mMaskPanel = null;
        }

		IsShow = false;

		mDialogData = null;
        // Callback is cleared before it runs so it runs at most once per open.
        if (CloseCallBack != null)
        {
            Callback callBack = CloseCallBack;
            CloseCallBack = null;
            callBack();
        }

        // Full-screen base panels announce themselves through CLOSE_PANEL_HANDLER; non-main base
        // panels decrement the counter, matching OpenPanel's increment.
        if(BasePanel==true && FullScreen==true)
        {
            Messenger.Broadcast<UIPanel>("CLOSE_PANEL_HANDLER", this);
        }
        if (BasePanel == true && MainPanel == false)
        {
            UIPanel.IfNotMainPanelOpen--;
            Messenger.Broadcast("NOTIFY_CLOSE_BASE_NOT_MAIN_PANEL");
        }
    }

    protected DialogData CurDialogData
    {
        get
        {
            return mDialogData;
        }
    }

    protected virtual void InitData(DialogData data)
    {
		mDialogData = data;
    }

    protected virtual void OnOpenPanel()
    {
    }

    protected virtual void AddEventHandlers()
    {
    }

    protected virtual void RemoveEventHandlers()
    {
    }

    protected virtual void OnClosePanel()
    {

    }

    protected void ClosePanelHandler()
    {
        ClosePanel();
    }

    public virtual void UpdataInfo()
    {
    }

    public virtual void _OpenChild()
    {
        
    }

}

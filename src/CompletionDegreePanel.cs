/*
 * Lists every progress-reward row under mGrid and shows overall completion on a slider. OpenPanel
 * binds the close button and rebuilds the list from SevenDaysManager. ClosePanel unbinds the
 * button and hides the panel, so each opening builds the list again.
 */
using Common.Base;
using Common.Utils;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CompletionDegreePanel : MonoBehaviour 
{
	public GameObject mCloseBtn;
	public Slider mSlider;
	public Text SliderNum;
	public GameObject mGrid;
	// Use this for initialization
	void Start () 
	{
		
	}
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void ClearGrid()
	{
		for (int index = mGrid.transform.childCount - 1; index >=0; index--)
			Object.Destroy(mGrid.transform.GetChild(index).gameObject);
	}

    public void OpenPanel()
    {
		EventTriggerManager.SetClickHandler(mCloseBtn,ClosePanel);
		UpDataInfo();
    }

    public void ClosePanel(GameObject go, PointerEventData eventData)
    {
		EventTriggerManager.SetClickHandler(mCloseBtn,null);
		this.gameObject.SetActive(false);
    }

	//更新信息
	public void UpDataInfo()
	{
		ClearGrid();
		var item= Util.LoadResource<GameObject>("Prefab/Control/CompletionDegreeItem");
		var dic = Singleton<SevenDaysManager>.GetInstance().GetProDic();
		int comoletionNum = Singleton<SevenDaysManager>.GetInstance().GetComoletionNum();
		foreach (var data in dic)
		{
			// One row is instantiated per dictionary entry and given unit scale and zero local
			// position before Init draws it.
			var obj = Instantiate<GameObject>(item);
			var _item = obj.GetComponent<CompletionDegreeItem>();
			_item.transform.SetParent(mGrid.transform);
			_item.transform.localScale = Vector3.one;
			_item.transform.localPosition = Vector3.zero;
			_item.Init(data.Value);
		}
		// The completion number is a percentage: 45 sets the slider to 0.45 and the text to "45%".
		mSlider.value = comoletionNum / 100f;
		SliderNum.text = string.Format("{0}%",comoletionNum);
	}
	
}

/*
 * Shows one goods slot in the shop grid: its name, quality frame, icon, stock and price. The price
 * turns red when the player holds less of the cost currency than CostNum. A click on its buy
 * button broadcasts the slot's data on the message ShopCanvas listens to, which opens the buy
 * panel.
 */
using UnityEngine;
using Common.Base;
using Common.Tools;
using UnityEngine.UI;
using Common;
using NetProto;
using UnityEngine.EventSystems;

public class ShoppingMalItem : MonoBehaviour {
    
    public AtlasImage mFreamImg;
    public AtlasImage mIconImg;
    public Text mCostNumText;
    public AtlasImage mCostTypeImg;
    public Text mNumText;
    public Text mName;
    public Image mBuyBtn;
    public AtlasImage mTypeImg;
    
    ShoppongMalItemData mData;

    // Use this for initialization
    void Start () {
        // Registers the click in Start, so the handler is attached when the instantiated item
        // first runs.
        EventTriggerManager.SetClickHandler(mBuyBtn.gameObject, OnClickItem);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnClickItem(GameObject go, PointerEventData eventData)
    {
        if (mData.Num == 0)
        {
            return;
        }
        Messenger.Broadcast<ShoppongMalItemData>("SET_SHOP_CUR_GOODS", mData);
    }

    public void Init(ShoppongMalItemData data)
    {
        mData = data;
        mName.text = mData.Name;
        mFreamImg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mData.Quality);
        mIconImg.atlas = Util.LoadResource<Atlas>(string.Format("Atlas/{0}", mData.AtlasName));
        mIconImg.spriteName = mData.IconPath;
        UpdataCostNum();
        mCostTypeImg.spriteName = _GetCostImgName(mData.CostType);
        mTypeImg.spriteName = mData.mTypeImgName;
        // A sold-out slot shows 0 and a gray button, and OnClickItem ignores clicks on it.
        if (mData.Num > 0)
        {
            mNumText.gameObject.SetActive(true);
            mNumText.text = mData.Num.ToString();
            mBuyBtn.material = null;
        }
        else
        {
            mNumText.text = "0";
            mBuyBtn.material = Util.LoadResource<Material>("Materials/ImageGray");
        }
    }

    public void UpdataCostNum()
    {
        // Compares the price against the player's money of type CostType. For example, a cost of
        // 300 with 250 owned shows 300 in red.
        if (mData.CostNum <= PlayerManager.GetInstance().GetMoney((SourceType)mData.CostType))
        {
            mCostNumText.text = mData.CostNum.ToString();
        }
        else
        {
            mCostNumText.text = string.Format("<color=#DC0A0AFF>{0}</color>", mData.CostNum);
        }
    }
    private string _GetCostImgName(int type)
    {
        string imgname = TableDataManager.GetInstance().resource.GetString(type, "icon");
        return imgname;
    }
}

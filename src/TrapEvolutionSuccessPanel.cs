/*
 * Shows the result of an evolution: Info activates the panel, shows quality names before and
 * after, and fills a grid with one row per attribute comparing values at the previous quality with
 * the new ones. The OK button only hides the panel.
 */
using Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TrapEvolutionSuccessPanel : MonoBehaviour
{
    public Text mBeforeGrade;
    public Text mAfterGrade;
    public GameObject mOkBtn;
    public GameObject mGrid;

    public RectTransform mBgImgTra;

    // Use this for initialization
    void Start()
    {
        EventTriggerManager.SetClickHandler(mOkBtn.gameObject, OnOkBtnClick);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Info(TrapAndStatueBase data)
    {
        // Null data leaves the panel neither shown nor cleared.
        if(data == null)
        {
            return;
        }
        gameObject.SetActive(true);
        // Old rows go first so each call lists only this building's attributes.
        ClearAttGrid();

        mBeforeGrade.text = UIHellper.GetStrQualityNameOnGrade((QualityEnum)(data.Quality-1));
        mAfterGrade.text = UIHellper.GetStrQualityNameOnGrade((QualityEnum)data.Quality);
        
        // The comparison building uses the same ids at one quality lower; e.g. evolved quality 4
        // compares against quality 3.
        TrapAndStatueBase mBeforTrap = new TrapAndStatueBase();
        mBeforTrap.Quality = data.Quality - 1;
        mBeforTrap.InitById(data.id, data.dataId);

        // Rows follow CreateableType's attribute list; names and icons come from the evolved data.
        int[] attArr = UIHellper.GetTypeArr(data.CreateableType);
        GameObject itemsourceTra = Util.LoadResource<GameObject>("Prefab/Control/EvolutionSuccessArrItem");
        for (int i = 0; i < attArr.Length; i++)
        {
            GameObject obj = Instantiate<GameObject>(itemsourceTra);
            obj.transform.SetParent(mGrid.transform);
            obj.transform.localScale = Vector3.one;
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.localPosition = Vector3.zero;
            EvolutionSuccessArrItem itemsc = obj.GetComponent<EvolutionSuccessArrItem>();

            string mName1 = UIHellper.GetShowNameByType((BuildAttributeType)attArr[i], data);
            string mIcon1 = UIHellper.GetShowIconByType((BuildAttributeType)attArr[i], data);

            string mBeforscore = UIHellper.GetShowValuesByBuildData((BuildAttributeType)attArr[i], mBeforTrap);
            string mAfterscore = UIHellper.GetShowValuesByBuildData((BuildAttributeType)attArr[i], data);

            itemsc.Info(i, mName1, mBeforscore, mAfterscore, mIcon1);
        }


    }

    private void ClearAttGrid()
    {
        // Walks every child from last to first.
        for (int length = mGrid.transform.childCount, i = length - 1; i >= 0; i--)
        {
            Destroy(mGrid.transform.GetChild(i).gameObject);
        }
    }

    private void OnOkBtnClick(GameObject go, PointerEventData eventData)
    {
        gameObject.SetActive(false);
    }
}

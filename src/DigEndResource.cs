/*
 * Shows what a finished dig yields. InitPanel stores the dig point and fills the ResourceInfos
 * slots from its dig table row. OnBack destroys the panel.
 */
using System.Collections.Generic;
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.UI;

public class DigEndResource : MonoBehaviour
{
    private msg_DigPoint mDigPoint;
    public List<GameObject> ResourceInfos = new List<GameObject>();

    void Start()
    {

    }


    void Update()
    {

    }

    public void InitPanel(msg_DigPoint digPoint)
    {
        mDigPoint = digPoint;
        SetPanelInfo();
    }

    private void SetPanelInfo()
    {
        // The column suffix is the depth's letter: 96 + 1 is 'a', so dig_deep 1 reads gaintypea
        // and gainamounta, and dig_deep 2 reads the 'b' columns. Both arrays are indexed by the
        // same slot.
        int[] GainType = Singleton<TableDataManager>.GetInstance().digTable.GetIntArray((int)mDigPoint.dataid, "gaintype" + (char)(96 + mDigPoint.dig_deep));
        int[] GetNumber = Singleton<TableDataManager>.GetInstance().digTable.GetIntArray((int)mDigPoint.dataid, "gainamount" + (char)(96 + mDigPoint.dig_deep));
        for (int i = 0; i < ResourceInfos.Count; i++)
        {
            if (ResourceInfos[i] == null)
            {
                continue;
            }
            // Slots beyond the gain list are hidden; each earlier slot gets gain type i's sprite
            // and amount i in its Text child.
            if (i >= GainType.Length)
            {
                ResourceInfos[i].SetActive(false);
                continue;
            }
            else
            {
                ResourceInfos[i].GetComponent<Image>().sprite = Util.LoadResource<Sprite>(UIHellper.GetSpriteNameDependOnSource(GainType[i]));
                ResourceInfos[i].transform.FindChild("Text").gameObject.GetComponent<Text>().text = GetNumber[i].ToString();
            }
        }
    }

    public void OnBack()
    {
        Destroy(gameObject);
    }
}

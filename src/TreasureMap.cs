/*
 * Row view that stores a TreasureData and shows its name. A click finds the scene object
 * TreasureMapCanvas and activates its HasBeenPanel child.
 */
using UnityEngine;
using UnityEngine.UI;
public class TreasureMap : MonoBehaviour
{
        public TreasureData mTreasureData;
        public Text TreasureName;

        public void Init(TreasureData data)
        {
                mTreasureData = data;
                TreasureName.text = mTreasureData.name;
        }

        public void OnClick()
        {
                // Both lookups are by name at click time, so a missing object causes a null
                // dereference here.
                GameObject temp = GameObject.Find("TreasureMapCanvas").gameObject.transform.Find("HasBeenPanel").gameObject;
                temp.SetActive(true);
        }
}

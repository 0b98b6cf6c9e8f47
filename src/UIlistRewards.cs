/*
 * Fills Container with reward icons for a PvE attack map when the scene starts. Rewards from the
 * map's table row come first, with types from its gaintype array paired by index with gainamount.
 * One icon per entry of MapDataManager's reward item list follows. Each icon is a fresh RewardIcon
 * prefab placed under Container with its transform reset, its Image child given the sprite for the
 * type or item id and its Text child given the count.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.UI;

public class UIlistRewards: MonoBehaviour
{
    public GameObject  Container;

    // Use this for initialization
    void Start()
    {
        // Other map modes leave the container as it is.
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVE)
        {
            int iMapID = MonoSingleton<MapDataManager>.GetInstance().GetEnterMapID();
            int[] typeArray = Singleton<TableDataManager>.GetInstance().mapidTable.GetIntArray(iMapID, "gaintype");
            int[] amountArray = Singleton<TableDataManager>.GetInstance().mapidTable.GetIntArray(iMapID, "gainamount");

            // The loop runs over the type array, so amountArray is indexed with the same i and
            // needs at least as many entries.
            for (int i = 0; i < typeArray.Length; i++)
            {
                GameObject poolObject = Instantiate(Util.LoadResource<GameObject>("Prefab/Control/RewardIcon"));
                if (poolObject == null)
                {
                    continue;
                }
                poolObject.transform.SetParent(Container.transform);
                // Position, scale and rotation are reset after parenting, so the icon sits at the
                // container's origin, unscaled and unrotated.
                poolObject.transform.localPosition = Vector3.zero;
                poolObject.transform.localScale = Vector3.one;
                poolObject.transform.localRotation = Quaternion.identity;
                poolObject.transform.FindChild("Image").gameObject.GetComponent<Image>().sprite = Util.LoadResource<Sprite>(UIHellper.GetSpriteNameDependOnSource(typeArray[i]));
                poolObject.transform.FindChild("Text").gameObject.GetComponent<Text>().text = amountArray[i].ToString();
            }
            // The reward item list is fetched again on each pass and for each field; each entry's
            // itemid picks the sprite and its count sets the label.
            for(int j = 0; j < MonoSingleton<MapDataManager>.GetInstance().GetRewardItemList().Count; j++)
            {
                GameObject poolObject = Instantiate(Util.LoadResource<GameObject>("Prefab/Control/RewardIcon"));
                if(poolObject == null)
                {
                    continue;
                }
                poolObject.transform.SetParent(Container.transform);
                poolObject.transform.localPosition = Vector3.zero;
                poolObject.transform.localScale = Vector3.one;
                poolObject.transform.localRotation = Quaternion.identity;
                poolObject.transform.FindChild("Image").gameObject.GetComponent<Image>().sprite = Util.LoadResource<Sprite>(UIHellper.GetSpriteNameDependOnSource(MonoSingleton<MapDataManager>.GetInstance().GetRewardItemList()[j].itemid));
                poolObject.transform.FindChild("Text").gameObject.GetComponent<Text>().text = MonoSingleton<MapDataManager>.GetInstance().GetRewardItemList()[j].count.ToString();
            }



        }
    }
}

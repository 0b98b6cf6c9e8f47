using Common.Base;
using UnityEngine;

/// <summary>
/// The attackers of a kingdom defence fight: one AttackingSideInfoItem per hero of the defense
/// table row, with its count.
/// </summary>
public class AttackingSideInfoPanel : MonoBehaviour
{
    public Transform ItemContainer;
    public AttackingSideInfoItem ItemTemplate;

    public void Init(int defenseId)
    {
        for (int i = ItemContainer.childCount - 1; i >= 0; i--)
        {
            Destroy(ItemContainer.GetChild(i).gameObject);
        }
        TableInfo table = Singleton<TableDataManager>.GetInstance().defenseTable;
        int[] heroes = table.GetIntArray(defenseId, "heroid");
        int[] nums = table.GetIntArray(defenseId, "heronum");
        for (int i = 0; i < heroes.Length; i++)
        {
            if (heroes[i] == -1)
            {
                continue;
            }
            AttackingSideInfoItem item = Instantiate(ItemTemplate);
            item.transform.SetParent(ItemContainer, false);
            item.gameObject.SetActive(true);
            item.Init(heroes[i], i < nums.Length ? nums[i] : 1);
        }
    }
}

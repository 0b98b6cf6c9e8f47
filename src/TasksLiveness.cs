using System.Collections.Generic;
using Common.Base;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The liveness bar of the daily tasks: the player's liveness and one box per row of the
/// activity box table. A box whose liveness is reached and that is not yet claimed calls the
/// given callback with its id when clicked.
/// </summary>
public class TasksLiveness : MonoBehaviour
{
    public Text txtLiveness;
    public Slider sliderLiveness;
    /// <summary>The boxes, in the order of the activity box table.</summary>
    public ItemSlot[] boxes;
    /// <summary>The claimed mark of each box.</summary>
    public GameObject[] goGot;

    private int mLiveness;
    private List<uint> mGotBoxes;
    private Callback<ItemSlot.SlotType, object, object> mCallBack;

    public void Show(int liveness, List<uint> gotBoxes, Callback<ItemSlot.SlotType, object, object> callBack)
    {
        mLiveness = liveness;
        mGotBoxes = gotBoxes;
        mCallBack = callBack;
        gameObject.SetActive(true);
        Refresh();
    }

    /// <summary>A box was claimed.</summary>
    public void Updata(uint actId)
    {
        if (mGotBoxes != null && !mGotBoxes.Contains(actId))
        {
            mGotBoxes.Add(actId);
        }
        Refresh();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void OnDispose()
    {
        for (int i = 0; i < boxes.Length; i++)
        {
            boxes[i].ClickCallBack = null;
        }
        mCallBack = null;
        mGotBoxes = null;
    }

    private void Refresh()
    {
        TableInfo table = Singleton<TableDataManager>.GetInstance().activityboxTable;
        List<int> ids = table.GetIDList();
        int maxLiveness = 0;
        for (int i = 0; i < ids.Count && i < boxes.Length; i++)
        {
            int need = table.GetInt(ids[i], "liveness");
            maxLiveness = Mathf.Max(maxLiveness, need);
            bool got = mGotBoxes != null && mGotBoxes.Contains((uint)ids[i]);
            boxes[i].InitItem(table.GetInt(ids[i], "itemid"), true);
            boxes[i].TempData = ids[i];
            boxes[i].ClickCallBack = (!got && mLiveness >= need) ? mCallBack : null;
            if (i < goGot.Length)
            {
                goGot[i].SetActive(got);
            }
        }
        txtLiveness.text = mLiveness.ToString();
        sliderLiveness.value = maxLiveness > 0 ? Mathf.Clamp01((float)mLiveness / maxLiveness) : 0f;
    }
}

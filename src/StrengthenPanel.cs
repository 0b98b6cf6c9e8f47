using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The smithy's page for one trap or totem: the level-up view for the level-up types, the
/// evolution view for the evolution types.
/// </summary>
public class StrengthenPanel : MonoBehaviour
{
    public GameObject mCloseBtn;
    public UplevelPanel mUplevelPanel;
    public TrapAndTotemEvoluItem mEvoluItem;

    public void RefreshTraps(OpenTrapListType type, TrapAndStatueBase traps)
    {
        bool evolve = type == OpenTrapListType.EVOTRAP || type == OpenTrapListType.EVOTOTEM;
        mUplevelPanel.gameObject.SetActive(!evolve);
        mEvoluItem.gameObject.SetActive(evolve);
        if (traps == null)
        {
            return;
        }
        if (evolve)
        {
            mEvoluItem.InitInfo(traps);
        }
        else
        {
            mUplevelPanel.Init(traps);
        }
    }

    public void OnCloseBtnClick(GameObject go, PointerEventData eventData)
    {
        gameObject.SetActive(false);
    }
}

/*
 * Shows a hero's name and a model made from "Prefab/Modules/" plus the hero's uimodel, placed
 * under HeroRotateParent with a reset transform. Init destroys any earlier model first, so
 * repeated calls keep just one. CloseUI hides this object and HeroismInterfacePanel.
 */
using UnityEngine;
using UnityEngine.UI;

using Common.Base;
using UnityEngine.EventSystems;
using NetProto;

public class QualityHero : MonoBehaviour
{
    ArmyHeroData mData;
    public GameObject HeroRotateParent;
    public GameObject current;
    public GameObject HeroismInterfacePanel;
    public Text Name;
    public void Init(ArmyHeroData data)
    {
        if (current != null)
        {
            Destroy(current);
            current = null;
        }
        mData = data;
        Name.text = mData.name;
        current = Instantiate(Util.LoadResource<GameObject>("Prefab/Modules/" + mData.uimodel));
        current.transform.SetParent(HeroRotateParent.transform);
        current.transform.localPosition = Vector3.zero;
        current.transform.localRotation = Quaternion.identity;
        current.transform.localScale = Vector3.one;

    }
    public void CloseUI()
    {
        gameObject.SetActive(false);
        HeroismInterfacePanel.SetActive(false);
    }
}

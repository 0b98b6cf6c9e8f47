/*
 * Shows a tip beside the player's own map point that opens the king defense panel. Start binds the
 * button and caches the world position of the self point's defense icon. Init starts a coroutine
 * that waits a frame, fills the description, resets scale and places the tip relative to that
 * icon.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Common.Utils;
using Common.Base;

public class KingDefenseTip : MonoBehaviour
{
    public Button DefenseButton;
    public Text Describe;

    private Vector3 mSelfPointIconPos = Vector3.zero;

    // Use this for initialization
    void Start()
    {
        EventTriggerManager.SetClickHandler(DefenseButton.gameObject, OpenKingDefensePanel);

        // World position of the self point's main-base defense icon, the anchor for placing the
        // tip.
        mSelfPointIconPos = MonoSingleton<MapDataManager>.GetInstance().GetSelfPoint().GetComponent<Map_SelfPoint>().IconOfHaveMainBaseDefense.gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnDestroy()
    {
    }

    public void Init(int levelID, int difficultID)
    {
        StartCoroutine(ShowTipDelay(levelID, difficultID));
    }

    IEnumerator ShowTipDelay(int levelID, int difficultID)
    {
        // Waiting one frame lets Start run first when Init is called right after the tip is
        // created, so the cached icon position is set before SetLocalPos reads it.
        yield return null;
        if (levelID > 0)
        {
            // Describe's current text is its own format template, with the difficulty as {0} and
            // the level as {1}; a levelID of 0 or less leaves the template unchanged.
            Describe.text = string.Format(Describe.text, UIHellper.GetKingDefenseDifficult(difficultID), levelID);
            
        }

        gameObject.transform.localScale = Vector3.one;
        SetLocalPos();
        yield return null;
    }

    void SetLocalPos()
    {
        // Converts the icon position to viewport coordinates and lets BigMap place the panel from
        // that and the panel height.
        gameObject.transform.localPosition = BigMap.GetTipPanelLocalPos(Camera.main.WorldToViewportPoint(mSelfPointIconPos), gameObject.GetComponent<RectTransform>().rect.height);
    }

    public void OpenKingDefensePanel(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Opens the scene's KingDefensePanel with a null argument.
        MonoSceneSingleton<UIMap>.GetInstance().KingDefensePanel.GetComponent<KingDefensePanel>().OpenPanel(null);
    }

}

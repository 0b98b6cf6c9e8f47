/*
 * Fills an upgrade panel for one soldier. InitSoldierData stores the soldier, loads a next-level
 * copy to show stat gains, shows the diamond cost and upgrade time, and swaps the model under
 * Contrainer. OnButtonCompleteQuicklyClick later reuses the stored soldier, so InitSoldierData
 * must run first. The close, return and CloseAllTechUI handlers only deactivate objects.
 */
using Common;
using Common.Base;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TechUpgradePanel : UIPanel
{
    public Transform SoldierDisplayPanel;

    public Text TextHPValue;
    public Text TextAttackValue;
    public Text TextGuradValue;

    private SoldierData mSoldierData;

    public Text TextMasonryValue;
    public Text TextMasonryValueRed;
    public Text TextColdValue;
    public Text TextColdValueRed;
    public Text TextUpLevelTime;

    public Transform Contrainer;


    private bool isLevelUpQuickly;

    public void InitSoldierData(SoldierData data)
    {
        mSoldierData = data;

        SoldierData previewData;

        // Level 20 is treated as the cap: the preview is then the soldier itself, so every gain
        // shows as +0.
        if (mSoldierData.level != 20)
        {
            previewData = new SoldierData();
            previewData.InitById(mSoldierData.id, mSoldierData.LevelOneID, mSoldierData.level + 1);
        }
        else
        {
            previewData = mSoldierData;
        }

        // Each stat line is the current value plus a green difference; e.g. hp 120 now and 135 at
        // the next level shows 120+15.
        TextHPValue.text = mSoldierData.attackable.hp + "<color=#00ff00ff>+" +
                           (previewData.attackable.hp - mSoldierData.attackable.hp) + "</color>";
        TextAttackValue.text = mSoldierData.damage.baseDamage + "<color=#00ff00ff>+" +
                               (previewData.damage.baseDamage - mSoldierData.damage.baseDamage) + "</color>";
        TextGuradValue.text = mSoldierData.damage.guard + "<color=#00ff00ff>+" +
                              (previewData.damage.guard - mSoldierData.damage.guard) + "</color>";

        TextMasonryValue.text = mSoldierData.GetLevelUpSpeedUpNeedDiamondNumber().ToString();
        TextMasonryValueRed.text = mSoldierData.GetLevelUpSpeedUpNeedDiamondNumber().ToString();

        // Only one cost text is visible: the plain one when diamonds cover the cost (equality
        // counts as enough), the red one otherwise.
        if (Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond) >=
            mSoldierData.GetLevelUpSpeedUpNeedDiamondNumber())
        {
            TextMasonryValue.gameObject.SetActive(true);
            TextMasonryValueRed.gameObject.SetActive(false);
        }
        else
        {
            TextMasonryValue.gameObject.SetActive(false);
            TextMasonryValueRed.gameObject.SetActive(true);
        }

        TextUpLevelTime.text = Util.GetNeedTimeStr((ulong) mSoldierData.upgradingtime).ToString();

        // Models from an earlier call are found by their AnimationController and destroyed, so
        // reopening the panel for another soldier doesn't stack them.
        AnimationController[] sAnimationControllers =
            Contrainer.GetComponentsInChildren<AnimationController>();

        foreach (var avatarsc in sAnimationControllers)
        {
            Destroy(avatarsc.gameObject);
        }

        GameObject go = Instantiate(Util.LoadResource<GameObject>("Prefab/Modules/" + mSoldierData.uimodel));
        // SetParent keeps world position, so the local transform is reset afterwards to sit the
        // model at the container's origin.
        go.transform.SetParent(Contrainer);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.localRotation = Quaternion.identity;
    }

    void Start()
    {
        SetMaskPanelEnable();
    }


    void OnDestroy()
    {
        
    }

    public void OnButtonCloseClick()
    {
        gameObject.SetActive(false);
    }

    public void OnButtonReturnClick()
    {
        gameObject.SetActive(false);
    }

    public void OnButtonCompleteQuicklyClick()
    {
        // Same test as the cost colouring in InitSoldierData; when diamonds fall short, a select
        // box offering the shop appears instead.
        if (Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond) >=
            mSoldierData.GetLevelUpSpeedUpNeedDiamondNumber())
        {
            SendSoldierUpLevelMsg(true);
        }
        else
        {
            Singleton<MessageBoxManager>.GetInstance()
                .ShowMessageBoxSelect(
                    "<color=#FFFFFFFF><size=" + 50 + ">钻石不足!\n</size></color>\n\n\n<color=#5FD2EFFF><size=30>你需要获得更多的钻石吗？</size></color>",
                    null, "前往商店", "");
        }
    }

    public void OnButtonUpLevelClick()
    {
    }

    void OnSourcesNotEnoughFeedback(bool pk)
    {
    }

    void SendSoldierUpLevelMsg(bool isQuick)
    {
    }
    
    public void CloseAllTechUI()
    {
        gameObject.SetActive(false);
        // Find only sees active objects, so the canvas must be active when this runs.
        GameObject.Find("TechupgradeCanvas").SetActive(false);
    }
}

using Common.Base;
using UnityEngine;

/// <summary>
/// 战斗场景控制：whether the battle runs and the round clock (GlobalConfig.FightTimePerRound
/// seconds). When the clock runs out the attacker has failed: a loss for the player on the
/// attack side, a win when the player defends.
/// </summary>
public class FightSceneController : MonoSceneSingleton<FightSceneController>
{
    private bool mStarted;
    private bool mRecording;
    private float mRemainTime;

    protected override void OnSingletonAwake()
    {
        ResetTimeCount();
    }

    public bool BattleIsStarted()
    {
        return mStarted;
    }

    public void SetBattleStart()
    {
        mStarted = true;
        // The video clock starts with the first start, not again after a pause.
        if (!mRecording)
        {
            mRecording = true;
            FightManager.GetInstance().SetStartRecordVideoTime();
        }
    }

    public void SetBattlePause()
    {
        mStarted = false;
    }

    public float GetFightRemainTime()
    {
        return mRemainTime;
    }

    public void ResetTimeCount()
    {
        mRemainTime = Singleton<GlobalConfig>.GetInstance().FightTimePerRound;
    }

    void Update()
    {
        if (!mStarted || FightManager.GetInstance().IsGameOver())
        {
            return;
        }
        mRemainTime -= Time.deltaTime;
        if (mRemainTime <= 0)
        {
            mRemainTime = 0;
            mStarted = false;
            FightManager.GetInstance().GameOver(FightManager.GetInstance().GetMyArmySide() == ArmySide.Defend ? EFightResult.Succese : EFightResult.Fail);
        }
    }
}

/*
 * Drives the on-screen controls of a fight replay. Start returns early in the map editor or when
 * the entered map mode is neither replay mode; otherwise it loads the round time from
 * GlobalConfig, shows the timer, speed and back controls, and starts FightCommandPlayer at normal
 * speed. The speed button cycles 1x, 2x and 4x by scaling Time.timeScale relative to the current
 * multiple. FixedUpdate counts the round time down, updating the timer text about once a second
 * and ending the fight when the count reaches zero. Replay and back both restore normal speed
 * before loading a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using Common.Base;
using Common.Tools;

public class VideoReplay : MonoBehaviour
{
    #region UI控件
    public Text TimeText;
    public Text ReplaySpeed;

    public GameObject TimeFrame;
    public GameObject ReplayButton;
    public GameObject ChangeSpeedButton;
    public GameObject BackButton;

    float mTimeCount = 0f;
    float mLastUpdateTime = 0f;
    /// <summary>
    /// Current speed multiple. Time.timeScale stays at its starting value times this number only
    /// while every change goes through SetPlaySpeed and then updates this field.
    /// </summary>
    int mCurrentPlaySpeedMultiple = 1;
    private float mUpdateInterval = 1.0f;
    #endregion

    #region 函数
    
    
    // Use this for initialization
    void Start() 
    {
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            return;
        }
        EnterMapModle iModle = MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle();
        if(iModle != EnterMapModle.FIGHT_VIDEO_REPLAY && iModle != EnterMapModle.FIGHT_PVE_VIDEO_REPLAY)
        {
            return; 
        }
        mTimeCount = (float)Singleton<GlobalConfig>.GetInstance().FightTimePerRound;
        BeginShow();
        OnPlay();
    }
    
    // Update is called once per frame
    void Update() 
    {
	
	}

    void DestroyBuildings()
    {
    }
    public void OnPlay()
    {
        SetPlaySpeed(1);
        MonoSingleton<FightCommandPlayer>.GetInstance().StartReplay();
    }

    public void OnReplay()
    {
        // Buildings are handed to FightCommandPlayer before the scene reloads: the PvP replay list
        // for FIGHT_VIDEO_REPLAY, otherwise the ranking-check player's buildings.
        EnterMapModle iEnterMapModle = MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle();
        if (EnterMapModle.FIGHT_VIDEO_REPLAY == iEnterMapModle)
        {
            List<MapBuilding> iBuildingList = MonoSingleton<MapDataManager>.GetInstance().GetVieoBuildingInforPVP();
            MonoSingleton<FightCommandPlayer>.GetInstance().SetBuildingInfo(iBuildingList);
        }
        else
        {
            List<MapBuilding> BuildingList = MonoSingleton<MapDataManager>.GetInstance().GetRankingCheckPlayerBuilding();
            MonoSingleton<FightCommandPlayer>.GetInstance().SetBuildingInfo(BuildingList);
        }
        // SetPlaySpeed divides by the old multiple, so it must run before the field is reset to 1;
        // from 4x, timeScale is multiplied by 0.25.
        SetPlaySpeed(1);
        mCurrentPlaySpeedMultiple = 1;
        Singleton<SceneManager>.GetInstance().LoadScene(MonoSingleton<MapDataManager>.GetInstance().GetEnterSceneName());
    }

    public void OnBack()
    {
        MonoSingleton<FightCommandPlayer>.GetInstance().EndReplay();
        SetPlaySpeed(1);
        mCurrentPlaySpeedMultiple = 1;
        Singleton<SceneManager>.GetInstance().LoadScene("map");
    }

    /// <summary>
    /// Multiplies timeScale by the ratio of the new multiple to the current one: going from 2 to 4
    /// multiplies by 2, and from 4 back to 1 by 0.25. It does not update mCurrentPlaySpeedMultiple,
    /// so callers set that afterwards.
    /// </summary>
    void SetPlaySpeed(int speedMultiple)    
    {
        //播放速度扩大/缩小倍数
        Time.timeScale *= ((float)speedMultiple * (1.0f / (float)mCurrentPlaySpeedMultiple));
    }

    public void OnChangePlaySpeed(GameObject go, PointerEventData eventData)
    {
        // Cycles 1, 2, 4 and back to 1; any other stored multiple leaves the speed unchanged.
        switch (mCurrentPlaySpeedMultiple)
        {
            case 1:
                {
                    SetPlaySpeed(2);
                    mCurrentPlaySpeedMultiple = 2;
                }
                break;
            case 2:
                {
                    SetPlaySpeed(4);
                    mCurrentPlaySpeedMultiple = 4;

                }
                break;
            case 4:
                {
                    SetPlaySpeed(1);
                    mCurrentPlaySpeedMultiple = 1;
                }
                break;
            default:
                break;
        }
    }

    public void BeginShow()
    {
        TimeFrame.SetActive(true);
        ReplayButton.SetActive(false);
        ChangeSpeedButton.SetActive(true);
        BackButton.SetActive(true);
    }

    /// <summary>
    /// Shows the replay button and hides the speed button; the timer frame and back button keep
    /// their state.
    /// </summary>
    public void PlayEnd()//播放结束
    {
        ReplayButton.SetActive(true);
        ChangeSpeedButton.SetActive(false);
    }

    void FixedUpdate()
    {
        if(MonoSingleton<MapDataManager>.GetInstance() == null)
        {
            return; 
        }
        //只有观看视频的时候执行下列代码
        if(MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor ||
            (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.FIGHT_VIDEO_REPLAY 
            && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.FIGHT_PVE_VIDEO_REPLAY) 
            || MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor 
            || MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == 0)
        {
             return;
        }

        // The countdown stops once the fight is over or about to be.
        if (MonoSceneSingleton<FightManager>.GetInstance().IsGameOver() || MonoSceneSingleton<FightManager>.GetInstance().IsPreGameOver())
        {
            return;
        }

        // The count drops every fixed step, but the text and zero check run only after at least
        // mUpdateInterval of Time.time has passed since the last check, so the fight can end up to
        // about a second after the count crosses zero. Both use scaled time, so at 4x the count
        // runs out four times sooner in real time.
        mTimeCount -= Time.deltaTime;
        if((Time.time - mLastUpdateTime) < mUpdateInterval)
        {
            return;
        }
        mLastUpdateTime = Time.time;

        if (mTimeCount <= 0)
        {
            // At zero the fight ends with EFightResult.NONE instead of a win or loss.
            MonoSceneSingleton<FightManager>.GetInstance().GameOver(EFightResult.NONE);
        }
        else
        {
            TimeText.text = Util.FormatTimeMMSS(mTimeCount);
        }

    }

    #endregion

}

/*
 * Loading screen that frees unused assets, starts an async load of SceneManager.loadingSceneName
 * and animates a progress bar while a timer swaps random tips. Scene activation is held back until
 * the displayed bar reaches full, and the tip timer and list are released just before. For an
 * ATTACK_PVP load into a scene other than the map or the main scene, it also opens the PvP loading
 * animation.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Common.Base;

/// <summary>
/// 加载界面
/// </summary>
public class UILoading : MonoBehaviour
{
	public Slider slider;
	public Text ProcessText;
    public Text txtTips;
    private string nextSceneName;
	private uint mTimerId = 0;
	
	private List<int> mList;
	
	// PVP动画播放脚本
	public PvPLoadingCanvas MPvPLoadingCanvas;

    void Start()
    {
        txtTips.text = string.Empty;
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

		//重新设置tips组
		mList = new List<int>();
		// Tip ids 10010 to 10030, 21 entries, rebuilt on each Start.
		for (int i = 0; i <= 20; ++i)
		{
			mList.Add(10010 + i);
		}

		//添加定时器
		if (mTimerId == 0)
		{
			// Registered only when no timer id is held; it is deleted when loading finishes.
			mTimerId = TimerManager.AddTimer(0, 3000, OnTimer);
		}
        LoadingScene(Singleton<SceneManager>.GetInstance().loadingSceneName);

        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVP
            && Singleton<SceneManager>.GetInstance().loadingSceneName != "map" // 如果是从home 进入map，播放3级动画
            && Singleton<SceneManager>.GetInstance().loadingSceneName != Singleton<GlobalConfig>.GetInstance().MainSceneName) // 如果是从home 进入fp，播放动画
        {
            MPvPLoadingCanvas.OpenPanel();
        }
        else
        {
            MPvPLoadingCanvas.gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// 定时器处理，改变tips显示状态
	/// </summary>
	void OnTimer()
	{
		// The chosen id is removed, so no tip repeats during one load.
		int randValue = Singleton<RandomControler>.GetInstance().GetARandomValue(0, mList.Count - 1);
		int id = mList[randValue];
		mList.RemoveAt(randValue);
		txtTips.text = Singleton<TableDataManager>.GetInstance().rawTextTable.GetString(id, "helpremarks");
	}

    public void LoadingScene(string sceneName)
    {
        nextSceneName = sceneName;
        StartCoroutine(LoadingStart());
    }
    
    public float speed1 = 0.01f;
    public float speed2 = 0.03f;

    private AsyncOperation op;
    
    private float displayProgress = 0.0f;
    private float toProgress = 0.0f;
    IEnumerator LoadingStart()
    {
        op = Application.LoadLevelAsync(nextSceneName);
        // With activation off, the load halts near 0.9 progress until this flag is set at the end.
        op.allowSceneActivation = false;

        // Phase one advances the bar by speed1 per frame up to 0.85 (85 frames at 0.01), stopping
        // early once real progress passes 0.89.
        if (op.progress < 0.89f)
        {
            while (displayProgress < 0.85)
            {
                //像UICanvas添加进度条

                displayProgress += speed1;

                //如果真是进度比显示进度大也表示已经加载完成，跳出循环
                if (op.progress > 0.89f)
                {
                    break;
                }

                slider.value = displayProgress;
                int showNumber = Mathf.FloorToInt(displayProgress*100);
                showNumber = showNumber <= 100 ? showNumber : 100;
                ProcessText.text = showNumber.ToString() + "%";
                yield return new WaitForEndOfFrame();
            }
        }
        toProgress = 1.0f;

        // Phase two fills to 1.0 at speed2 per frame whatever the real progress is; the value can
        // overshoot 1, so the percentage is capped at 100.
        while (displayProgress < this.toProgress)
        {
            displayProgress += speed2;
            
            slider.value = displayProgress;
            int showNumber = Mathf.FloorToInt(displayProgress * 100);
            showNumber = showNumber <= 100 ? showNumber : 100;
            ProcessText.text = showNumber.ToString() + "%";
            yield return new WaitForEndOfFrame();
        }
		//删除定时器
		if (mTimerId > 0)
		{
			TimerManager.DelTimer(mTimerId);
		}
		mTimerId = 0;
		if (mList != null)
		{
			mList.Clear();
			mList = null;
		}

        op.allowSceneActivation = true;
    }
}

/*
 * Animates the loading text on the start screen by appending a dot every 0.3 seconds, and logs the
 * app version once at start.
 */
using UnityEngine;
using Common.Base;
using UnityEngine.UI;

public class InitSceneCanvas : MonoBehaviour
{
	public Image imgBg;
	public Image imgSplash;
	public Text txtDesc;
	public Transform img;

	private bool mNeedLoadObb = false;

    private string mStr = "loading";
    private int mTimes;
	void Awake()
	{	
	}

    void Start()
	{
        GLogger.LogInformation(1, string.Empty, string.Format("version number:{0}", Application.version));
        txtDesc.text = mStr;
        mTimes = 0;
        InvokeRepeating("CountDownTime", 0.0f, 0.3f);
    }
    private void CountDownTime()
    {
        txtDesc.text += ".";
        mTimes += 1;
        // The fifth call resets the text instead of leaving five dots, so it cycles through zero
        // to four dots. The repeat is cancelled on destroy.
        if (mTimes > 4)
        {
            txtDesc.text = mStr;
            mTimes = 0;
        }
    }
    void OnDestroy()
    {
        CancelInvoke("CountDownTime");
    }
}

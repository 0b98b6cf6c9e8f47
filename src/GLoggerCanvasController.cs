/*
 * Collects log lines in an on-screen panel that hides itself in Start and reappears whenever text
 * is appended. Appends are ignored until SetEnable(true) is called and while the pause toggle is
 * on. A static flag reports that the panel exists from Start until OnDestroy.
 */
using Common.Tools;
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
public class GLoggerCanvasController : MonoSingleton<GLoggerCanvasController>
{
    public Text TextContent;
    public Toggle TogglePause;
    public Button ButtonClose;
    public static bool GLoggerCanvasIsExist = false;
    private bool mEnable = false;
    // Use this for initialization
    void Start()
    {
        GLoggerCanvasIsExist = true;
        gameObject.SetActive(false);
    }

    public void AddText(string text)
    {
        if (TogglePause.isOn || !mEnable)
            return;
        gameObject.SetActive(true);
        // Each line is added after a newline, and the text is never trimmed.
        TextContent.text += "\n" + text;
    }
    public void OnClose()
    {
        gameObject.SetActive(false);
    }

    public void SetEnable(bool enable)
    {
        mEnable = enable;
    }

    void OnDestroy()
    {
        GLoggerCanvasIsExist = false;
    }
	public override void OnUninitSingleton()
	{
	}
}

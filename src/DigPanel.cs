/*
 * Dig panel for one dig point. Init stores the point and, for each depth from 1 to the table's
 * deepamount not listed in digeds, adds a depth marker and a resource panel. Each depth column is
 * read as an array whose index 0 is a depth value that places both widgets vertically. Index 1 is
 * the digger level required to open the depth. DoBack only hides the panel.
 */
using NetProto;
using System;
using UnityEngine;
using UnityEngine.UI;
using Common.Base;

public class DigPanel : MonoBehaviour
{
    public Text RemainDigTime;

    private msg_DigPoint DigPoint;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnDestroy()
    {

    }

    public void Init(msg_DigPoint TempDP)
    {
        DigPoint = TempDP;

        InitDigPanel();
    }

    public void DoBack()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns the inverse of the background's scale per axis, so a child under it ends up at unit
    /// size. Axes with zero or negative scale keep 1; e.g. (2, 0.5, 0) gives (0.5, 2, 1).
    /// </summary>
    private Vector3 GetScale(Transform BackgroundTransform)
    {
        if (BackgroundTransform == null)
        {
            return Vector3.one;
        }
        Vector3 TempScale = Vector3.one;
        if (BackgroundTransform.transform.localScale.x > 0)
        {
            TempScale.x = 1 / BackgroundTransform.transform.localScale.x;
        }
        if (BackgroundTransform.transform.localScale.y > 0)
        {
            TempScale.y = 1 / BackgroundTransform.transform.localScale.y;
        }
        if (BackgroundTransform.transform.localScale.z > 0)
        {
            TempScale.z = 1 / BackgroundTransform.transform.localScale.z;
        }
        return TempScale;
    }

    /// <summary>
    /// Maps depth to a y offset from the panel center: 0 is half the height up, 600 the center,
    /// 1200 half the height down. Example: height 800 and depth 300 gives 800 * 0.25 = 200. x is a
    /// fixed 133 from the left-middle anchor the caller sets.
    /// </summary>
    private Vector3 GetDigResPosButtonPosition(int TempDeep)
    {
        Vector3 ThisPosition = new Vector3();
        ThisPosition.x = 133;
        ThisPosition.y = this.gameObject.GetComponent<RectTransform>().rect.height * (0.5f - TempDeep * 1.0f / 1200);
        ThisPosition.z = 0;
        return ThisPosition;
    }

    /// <summary>
    /// Same depth mapping against the background's height with x at 0. A missing background returns
    /// Vector3.one.
    /// </summary>
    private Vector3 GetDigResourcePanelPosition(int TempDeep, Transform BackgroundTransform)
    {
        if (BackgroundTransform == null)
        {
            return Vector3.one;
        }
        Vector3 ThisPosition = new Vector3();
        ThisPosition.x = 0;
        ThisPosition.y = (BackgroundTransform.gameObject.GetComponent<RectTransform>().rect.height) * (0.5f - TempDeep * 1.0f / 1200);
        ThisPosition.z = 0;
        return ThisPosition;
    }

    /// <summary>
    /// TempDeep is the depth letter, so 'a' reads column deepa. The marker goes under this panel
    /// labelled with infos[0], and the resource panel goes under Background, scaled to cancel the
    /// background's scale.
    /// </summary>
    private void CreateDigResPanel(char TempDeep, bool diggerIslevelUP)
    {
        int NowLevel = Singleton<PlayerData>.GetInstance().GetDiggerLevel();

        int[] infos = Singleton<TableDataManager>.GetInstance().digTable.GetIntArray((int)DigPoint.dataid, "deep" + TempDeep);

        GameObject TempDigResPosButton = Instantiate(Util.LoadResource<GameObject>("Prefab/Control/DigResPosButton"));
        Transform BackgroundTransform = gameObject.transform.FindChild("Background");
        if (TempDigResPosButton != null)
        {
            Transform BasicTransform = TempDigResPosButton.transform.FindChild("Text");
            if (BasicTransform != null)
            {
                BasicTransform.gameObject.GetComponent<Text>().text = infos[0].ToString();
            }
            TempDigResPosButton.transform.SetParent(gameObject.transform);
            TempDigResPosButton.transform.localScale = Vector3.one;
            TempDigResPosButton.transform.localPosition = GetDigResPosButtonPosition(infos[0]);
            Vector2 LeftAnchor = new Vector2(0.0f, 0.5f);
            TempDigResPosButton.GetComponent<RectTransform>().anchorMax = LeftAnchor;
            TempDigResPosButton.GetComponent<RectTransform>().anchorMin = LeftAnchor;
        }

        GameObject TempDigResourcePanel = Instantiate(Util.LoadResource<GameObject>("Prefab/Control/DigResourcePanel"));
        if (TempDigResourcePanel != null)
        {
            DigResourcePanel drp = TempDigResourcePanel.GetComponent<DigResourcePanel>();
            if (drp != null)
            {
                // The depth is open only when the digger level reaches infos[1], no dig is running
                // or finished, and the digger is not upgrading. For example, level 5 against a
                // requirement of 6 stays closed.
                bool open = (NowLevel >= infos[1]) && !MonoSingleton<MapDataManager>.GetInstance().IsDigging() && !MonoSingleton<MapDataManager>.GetInstance().IsDigEnd() && !diggerIslevelUP;
                drp.Init((int)DigPoint.dataid, TempDeep, DigPoint.pos, open);
            }
            TempDigResourcePanel.transform.SetParent(BackgroundTransform);
            TempDigResourcePanel.transform.localScale = GetScale(BackgroundTransform);
            TempDigResourcePanel.transform.localPosition = GetDigResourcePanelPosition(infos[0], BackgroundTransform);
        }
    }

    private void InitDigPanel()
    {
        if (RemainDigTime != null)
        {
            RemainDigTime.text = DigPoint.remain_digtimes.ToString();
        }

        bool diggerIslevelUP = Singleton<PlayerData>.GetInstance().DiggerIsLevelUP();//挖掘机升级，限制玩家继续挖掘
        int DeepAmount = Singleton<TableDataManager>.GetInstance().digTable.GetInt((int)DigPoint.dataid, "deepamount");
        // Depths start at 1; adding 96 turns 1 into 'a' and 2 into 'b', matching the table column
        // letters.
        for (int i = 1; i <= DeepAmount; i++)
        {
            if (!DigPoint.digeds.Contains((uint)i))
            {
                CreateDigResPanel((char)(i + 96), diggerIslevelUP);
            }
        }
    }
}

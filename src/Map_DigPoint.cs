/*
 * Shows a countdown over a dig point on the map and opens the dig panel when the point is clicked.
 * Init stores the server message and, when digtm is nonzero, shows the timer and reads the needed
 * time from the dig table. Update then refreshes the text about once a second and hides the timer
 * once the server time has passed digtm by NeedTime. OnClick hands the same message to DigPanel
 * only while no dig is running and digging is not over.
 */
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.UI;

public class Map_DigPoint : MonoBehaviour
{
    /// <summary>
    /// The message whose digtm Update sets to 0 when the dig finishes, which lets OnClick through
    /// again.
    /// </summary>
    private msg_DigPoint DigPoint;

    public GameObject RemainTimeGO;
    public Slider RemainTimeSlider;
    public Text RemainTimeText;


    private int NeedTime;

    /// <summary>
    /// Starts at 1 so the first Update with a running dig refreshes the text at once instead of a
    /// second later.
    /// </summary>
    private float RefreshRemainTimeTextInterval = 1.0f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (DigPoint.digtm > 0)
        {
            RefreshRemainTimeTextInterval += Time.deltaTime;
            if (RefreshRemainTimeTextInterval >= 1.0f)
            {
                SetRemainTimeText();
                // Both checks are needed because the times are unsigned, and subtracting while the
                // server time is not yet past digtm would wrap to a huge value. Example: digtm
                // 1000, NeedTime 60, server time 1070 gives 70 >= 60, so the dig ends.
                if (ServerTimer.GetInstance().GetServerTime() > DigPoint.digtm
                && ServerTimer.GetInstance().GetServerTime() - DigPoint.digtm >= (ulong)NeedTime)
                {
                    DigPoint.digtm = 0;
                    RemainTimeGO.SetActive(false);
                }
                RefreshRemainTimeTextInterval = 0.0f;
            }
        }

    }

    public void SetDigNeedTime()
    {
        // The column name is "time" plus a letter taken from dig_deep: 1 gives "timea", 2 gives
        // "timeb".
        NeedTime = TableDataManager.GetInstance().digTable.GetInt((int)DigPoint.dataid, "time" + (char)(DigPoint.dig_deep + 96));
        RemainTimeGO.SetActive(true);
    }


    private void SetRemainTimeText()
    {
        if (NeedTime == 0)
        {
            TableDataManager.GetInstance().digTable.GetInt((int)DigPoint.dataid, "time" + (char)(DigPoint.dig_deep + 96));

        }

        ulong timeAlready = 0;
        if (ServerTimer.GetInstance().GetServerTime() > DigPoint.digtm)
        {
            timeAlready = ServerTimer.GetInstance().GetServerTime() - DigPoint.digtm;
        }
        RemainTimeText.text = Util.GetNeedTimeStr((ulong)NeedTime - timeAlready);
    }

    public void Init(msg_DigPoint TempDP)
    {
        DigPoint = TempDP;
        if (DigPoint.digtm > 0)
        {
            RemainTimeGO.SetActive(true);
            SetDigNeedTime();
        }
        else
        {
            RemainTimeGO.SetActive(false);
        }
        Util.SetMapPointPos(gameObject, TempDP.pos);
    }

    public void OnClick()
    {
        // A drag that ends over the point must not count as a click.
        if (MapCameraController.IsDraggedInCurClick)
            return;
        //点击挖洞点
        //1、判断是否在挖洞
        if (DigPoint.digtm > 0)
            return;
        //2、判断是否挖玩
        if (MapDataManager.GetInstance().IsDigEnd())
            return;
        // Each lookup below returns quietly if the map canvas, its UIMap component or its DigPanel
        // is absent.
        GameObject GO = GameObject.Find("UIMapCanvas");
        if (GO == null)
            return;
        UIMap UIComponent = GO.GetComponent<UIMap>();
        if (UIComponent == null)
            return;
        if (UIComponent.DigPanel == null)
            return;
        DigPanel DP = UIComponent.DigPanel.GetComponent<DigPanel>();
        if (DP == null)
            return;
        DP.Init(DigPoint);
        UIComponent.DigPanel.SetActive(true);
    }
}

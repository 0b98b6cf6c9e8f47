/*
 * Places a robbery point on the map and shows the robber's name and level in its PointInfoPanel
 * child. A click does nothing beyond the camera drag check.
 */
using NetProto;
using UnityEngine;
using UnityEngine.UI;

public class Map_RobPoint : MonoBehaviour
{
    private msg_RobPoint RobPoint;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(msg_RobPoint TempRP)
    {
        RobPoint = TempRP;
        InitInfoPanel();
        Util.SetMapPointPos(gameObject, TempRP.pos);
    }

    private void InitInfoPanel()
    {
        // Children are found by name: a missing PointInfoPanel skips both texts, while a missing
        // Name or Level skips only that one.
        Transform robPointPanel = gameObject.transform.FindChild("PointInfoPanel");
        if (robPointPanel == null)
        {
            return;
        }
        Transform robName = robPointPanel.FindChild("Name");
        if (robName != null)
        {
            robName.gameObject.GetComponent<Text>().text = RobPoint.robber_name;
        }
        Transform level = robPointPanel.FindChild("Level");
        if (level != null)
        {
            level.gameObject.GetComponent<Text>().text = RobPoint.robber_lev.ToString();
        }
    }

    public void OnClick()
    {
        if (MapCameraController.IsDraggedInCurClick)
            return;
    }
}

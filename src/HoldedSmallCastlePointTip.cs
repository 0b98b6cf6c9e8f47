/*
 * Fills a tip for a small castle point from table data alone, following cloud id to resource point
 * to building to get the produced resource icon and output. Init stores the cloud id and builds
 * the panel at once.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Utils;
using Common.Base;

public class HoldedSmallCastlePointTip : MonoBehaviour
{
    public Common.Tools.AtlasImage ResourceIcon;
    public Text ProdeceSpeed;

    int mCloudID = 0;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(int cloudID)
    {
        mCloudID = cloudID;
        InitPanelInfo();
    }

    void InitPanelInfo()
    {
        int TempPointID = Singleton<TableDataManager>.GetInstance().exploreTable.GetInt(mCloudID, "resourcepoint");
        int TempDataID = Singleton<TableDataManager>.GetInstance().resourcepointTable.GetInt(TempPointID, "resourcebuildingid");
        int ResourceType = Singleton<TableDataManager>.GetInstance().resourseBuildingTable.GetInt(TempDataID, "producetype");
        ResourceIcon.spriteName = UIHellper.GetSpriteNameDependOnSource(ResourceType);
        float TempRewardDegradation = float.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100095, "value"), System.Globalization.CultureInfo.InvariantCulture); 
        // Here the config value is the percent of production shown, not a reduction per boss
        // point: production 1000 with value 10 shows 100; the int cast truncates.
        ProdeceSpeed.text = ((int)(Singleton<TableDataManager>.GetInstance().resourseBuildingTable.GetInt(TempDataID, "production") * TempRewardDegradation / 100 ) ).ToString();
    }
}

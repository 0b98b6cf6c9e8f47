/*
 * Fills a tip for a held large castle point with its name and level, produced resource icon and
 * reduced output. Init stores the cloud id and position and builds the panel at once; if
 * MapDataManager has no resource point at that position, the panel is left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;

public class HoldedBigCastlePointTip : MonoBehaviour
{
    public Text NameAndLevel;
    public Common.Tools.AtlasImage ResourceIcon;
    public Text ProdeceSpeed;

    int mCloudID = 0;
    int mPosition = 0;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(int cloudID, int pos)
    {
        mCloudID = cloudID;
        mPosition = pos;
        InitPanelInfo();
    }

    void InitPanelInfo()
    {
        if (!MonoSingleton<MapDataManager>.GetInstance().GetMapPoints().ResPoints.ContainsKey(mPosition)) return;

        // The held point's dataid is the resourseBuildingTable row for level, resource type and
        // production.
        int TempDataID = (int)MonoSingleton<MapDataManager>.GetInstance().GetMapPoints().ResPoints[mPosition].Info.dataid;
        int TempPointID = Singleton<TableDataManager>.GetInstance().exploreTable.GetInt(mCloudID, "resourcepoint");
        System.Text.StringBuilder TempNameSb =  new System.Text.StringBuilder(Singleton<TableDataManager>.GetInstance().resourcepointTable.GetString(TempPointID, "name"));
        TempNameSb.Append(" LV.").Append(Singleton<TableDataManager>.GetInstance().resourseBuildingTable.GetInt(TempDataID, "level"));
        NameAndLevel.text = TempNameSb.ToString();

        int ResourceType = Singleton<TableDataManager>.GetInstance().resourseBuildingTable.GetInt(TempDataID, "producetype");
        ResourceIcon.spriteName = UIHellper.GetSpriteNameDependOnSource(ResourceType);

        // Invariant culture parses the config value the same way on any device locale. Output is
        // production × (1 − value/100 × (bosspoint count − 1)): production 1000, value 10 and
        // three boss points give 1000 × 0.8 = 800; the int cast truncates.
        float TempRewardDegradation = float.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100095, "value"), System.Globalization.CultureInfo.InvariantCulture); 
        int TempRewardTimes = Singleton<TableDataManager>.GetInstance().exploreTable.GetIntArray(mCloudID, "bosspoint").Length - 1; 
        ProdeceSpeed.text =  ((int)(Singleton<TableDataManager>.GetInstance().resourseBuildingTable.GetInt(TempDataID, "production") * (1 - (TempRewardDegradation / 100 * TempRewardTimes)))).ToString();
    }
}

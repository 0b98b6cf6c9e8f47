/*
 * Fills a building detail panel from a MapBuilding: name, level, description, up to six attribute
 * rows and a 3D preview model. InitBuildingNamePanel hides all six attribute slots, then enables
 * one slot per type returned by UIHellper.GetTypeArr and fills its name, value and icon through
 * UIHellper. It finally calls SetModel, which is static and needs only a container object and the
 * building data.
 */
using UnityEngine;
using System;
using Common.Tools;

/// <summary>
/// 建筑名称面板
/// </summary>
public class BuildingNamePanel : UIPanel
{
    public UnityEngine.UI.Text BuildingName;
    public UnityEngine.UI.Text BuildingLevel;
    public GameObject TipText;
    public GameObject TipTextBackground;
    public UnityEngine.UI.Text Describe;
    public GameObject BuildingModel;
    private MapBuilding mBuildingData;
    public UnityEngine.UI.Button CloseUIBtn;
    public GameObject[] Attributes;
    public UnityEngine.UI.Text[] AttributeNames;
    public UnityEngine.UI.Text[] AttributeValues;
    public AtlasImage[] AttributeIcons;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="data">data</param>
    public void InitBuildingNamePanel(MapBuilding data)
    {
        mBuildingData = data;
        BuildingName.text = mBuildingData.Name;
        BuildingLevel.text = "Lv." + mBuildingData.LevelNum;
        Describe.text = data.represent;
        // All six slots are hidden first so none stays visible from a previous building; the type
        // array must have no more entries than Attributes, since it indexes that array.
        for (int i = 0; i < 6; i++)
        {
            Attributes[i].gameObject.SetActive(false);
        }

        int[] attribute = UIHellper.GetTypeArr(data.CreateableType);
        for (int i = 0; i < attribute.Length; i++)
        {
            Attributes[i].gameObject.SetActive(true);
            AttributeNames[i].text = UIHellper.GetShowNameByType((BuildAttributeType)attribute[i], data);
            AttributeValues[i].text = UIHellper.GetShowValuesByBuildData((BuildAttributeType)attribute[i], data);
            AttributeIcons[i].spriteName = UIHellper.GetShowIconByType((BuildAttributeType)attribute[i], data);
        }

        //加载建筑模型
        SetModel(BuildingModel, mBuildingData);
    }

    //加载建筑模型
    public static void SetModel(GameObject BuildingModelPanel, MapBuilding TempBD)
    {
        // Any earlier model is removed by destroying every child of the container, from the last
        // index down.
        int Count = BuildingModelPanel.transform.childCount;
        for (int i = Count - 1; i >= 0; i--)
        {
            UnityEngine.Object.Destroy(BuildingModelPanel.transform.GetChild(i).gameObject);
        }
        int[] Factor = TempBD.uimodelfactor;
        // With fewer than five factors the panel stays empty, because the old children have
        // already been destroyed.
        if (Factor.Length < 5)
        {
            return;
        }
        Vector3 TempPos = new Vector3(0, Factor[0], -900);//位置X永远为0，偏移量的YZ属于提供坐标的YZ
        // Factor[1] is a percentage: 150 gives a uniform scale of 1.5.
        float Factor1 = Factor[1] * 1.0f / 100;//模型缩放比例
        Vector3 vo3 = new Vector3(Factor[2], Factor[3], Factor[4]);//模型旋转坐标
        // The prefab is loaded from Prefab/Modules/ followed by the building's uimodel name.
        GameObject TempGo = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Modules/" + TempBD.uimodel));
        TempGo.transform.SetParent(BuildingModelPanel.transform);
        TempGo.transform.localPosition = TempPos;
        TempGo.transform.localRotation = Quaternion.Euler(vo3);
        Vector3 TempS = new Vector3(Factor1, Factor1, Factor1);
        TempGo.transform.localScale = TempS;
    }
}

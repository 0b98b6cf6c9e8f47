/*
 * Spawns a burst of flying experience-point objects when the FlYING_EXP_POINT_CREATE message
 * arrives with a building type and that building's GameObject. Start registers the listener and
 * caches two scene objects by name: the parent that new points attach to and the target they are
 * sent toward. OnDestroy removes the listener. The number of points comes from a fixed per-type
 * table, and each point is placed at its own spread position around the building before being
 * handed the target.
 */
using System.Collections.Generic;
using UnityEngine;
using Common.Base;
public class FlyingExpPointControler : MonoSceneSingleton<FlyingExpPointControler>
{
    private GameObject mGameObjectHandle;
    private GameObject mFlyingTarget;
    /// <summary>
    /// Set to the burst size on each message. Nothing else in this class changes it.
    /// </summary>
    public int createNum = 0;
    /// <summary>
    /// Reset to zero at the start of each burst.
    /// </summary>
    public int destroyNum = 0;
    // Use this for initialization
    void Start()
    {
        Messenger.AddListener<MapBuildingCreateableType, GameObject>("FlYING_EXP_POINT_CREATE", OnBuildCreateOrUplevel);
        // Both lookups run once here, and the handler uses the results without null checks, so
        // these objects must be in the scene before the first message.
        mGameObjectHandle = GameObject.Find("GameObjectHandle");
        mFlyingTarget = GameObject.Find("FlyingExpTarget");
    }
    private void OnBuildCreateOrUplevel(MapBuildingCreateableType arg1, GameObject go)
    {
        int n = GetCreateFlyingPointNum(arg1);
        // Types missing from the table give zero, so nothing is spawned.
        if (n == 0)
        {
            return;
        }
        //创建n个实例
        
        createNum = n;
        destroyNum = 0;
        // The prefab is loaded once per message and then cloned n times.
        GameObject FlyingExpPoint = ResourceLoader.LoadResource<GameObject>("Prefab/UIFight/FlyingExpPoint");
        // Asks for exactly n points within 500 units of the building, one for each instance
        // created below.
        List<Vector3> vectors = Singleton<RandomControler>.GetInstance().GetSpreadPointsInDisc(go.transform.position, 500.0f, n);
        for (int i = 0; i < n; i++)
        {
            GameObject FlyingExpPointObj = Instantiate(FlyingExpPoint);
            FlyingExpPointObj.transform.SetParent(mGameObjectHandle.transform);
            Util.SetAttachmentUIPosition(FlyingExpPointObj, vectors[i], 0.0f, mGameObjectHandle);
            FlyingExpPointObj.GetComponent<FlyingExpPoint>().SetTarget(vectors[i], mFlyingTarget, 0);
        }
    }
    void OnDestroy()
    {
        // The message name and type arguments must match the AddListener call exactly, or the
        // handler stays registered.
        Messenger.RemoveListener<MapBuildingCreateableType, GameObject>("FlYING_EXP_POINT_CREATE", OnBuildCreateOrUplevel);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.N))
        {
            
        }
    }
    //根据不同建筑等级 获得不同的创建数量 建筑类型
    private int GetCreateFlyingPointNum(MapBuildingCreateableType type)
    {
        // Listed types give 5, 8 or 10 (ZhuJidi is 10), and any type not listed falls through with
        // 0.
        int n = 0;
        switch(type)
        {
            case MapBuildingCreateableType.JianTa:
                n = 5;
                break;
            case MapBuildingCreateableType.TuShiChe:
                n = 5;
                break;
            case MapBuildingCreateableType.JuNuTa:
                n = 5;
                break;
            case MapBuildingCreateableType.ShanDianTa:
                n = 5;
                break;
            case MapBuildingCreateableType.FaShiTa:
                n = 5;
                break;
            case MapBuildingCreateableType.BingTa:
                n = 5;
                break;
            case MapBuildingCreateableType.HUOYANTA:
                n = 5;
                break;
            case MapBuildingCreateableType.BingYing:
                n = 8;
                break;
            case MapBuildingCreateableType.QiShiDaTing:
                n = 8;
                break;
            case MapBuildingCreateableType.TieJiangPu:
                n = 8;
                break;
            case MapBuildingCreateableType.NeiZhengDaTing:
                n = 8;
                break;
            case MapBuildingCreateableType.HuiTuShi:
                n = 8;
                break;
            case MapBuildingCreateableType.XueShiTa:
                n = 8;
                break;
            case MapBuildingCreateableType.TanXianXueHui:
                n = 8;
                break;
            case MapBuildingCreateableType.EXCHEQUER:
                n = 8;
                break;
            case MapBuildingCreateableType.TIMBER_LIBRARY:
                n = 8;
                break;
            case MapBuildingCreateableType.STONE_STOREHOUSE:
                n = 8;
                break;
            case MapBuildingCreateableType.CRYSTAL_LIBRARY:
                n = 8;
                break;
            case MapBuildingCreateableType.ZhuJidi:
                n = 10;
                break;
        }
        return n;
    }
}

/*
 * Drives the big map screen. On start it asks the map data manager to draw the box, boss, self and
 * activity points, and computes the shared canvas expand factor. It then registers a network
 * handler for message 20601 and builds the cloud overlays from the explore table. Cloud objects
 * are found as children named by their table ID and kept in mMapClouds, keyed by that ID, until
 * they are opened. Clicks arrive as Messenger events and spawn tip or explore panels, which
 * GetTipPanelLocalPos places using the mExpandFactor value set by CalculateExpandFactor. Every
 * handler added in Start is removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NetProto;
using UnityEngine.UI;
using Common.Base;
using Common.Utils;

public class BigMap : MonoBehaviour {
	
    /// <summary>
    /// Clouds still present on the map, keyed by explore-table ID. An entry leaves when its cloud
    /// is opened or was already opened at start, so a missing key means there is no clickable
    /// cloud.
    /// </summary>
    private Dictionary<int, CloudStruct> mMapClouds           = new Dictionary<int, CloudStruct>();
	public float                MapWidth;
    public float                MapHeight;
    public Transform            UIMapCanvasTransform;

    /// <summary>
    /// Canvas reference units per screen pixel. It is static so GetTipPanelLocalPos can be called
    /// without an instance; CalculateExpandFactor sets it and leaves it unchanged when no canvas is
    /// assigned.
    /// </summary>
    public static float mExpandFactor;

	void Start () 
    {
        MonoSingleton<MapDataManager>.GetInstance().ShowBoxPoints(MonoSingleton<MapDataManager>.GetInstance().GetMapPoints().BoxPoints);
        MonoSingleton<MapDataManager>.GetInstance().ShowBossPoint();
        MonoSingleton<MapDataManager>.GetInstance().ShowSelfPoint();
        MonoSingleton<MapDataManager>.GetInstance().ShowActPoint();

        //Calculate Expand Factor
        CalculateExpandFactor();

        // OnOpenCloud decodes this message's reply as msg_g2c_map_open_cloud. OnDestroy must
        // remove the handler with the same ID.
        NetMsgQueue.AddHandler(20601, OnOpenCloud);

        //Create MapCloud
        InitMapCloud();

        // The three listeners pair with removals in OnDestroy. BigMapBtnHelper broadcasts
        // CLICK_MAP_CLOUD with its cloud ID.
        Messenger.AddListener<int>("CLICK_MAP_CLOUD", OnCloudClick);
        Messenger.AddListener<Vector3>("CLICK_MY_LOCATION", OnClickMyLocation);
        Messenger.AddListener<Vector3, SourceType>("CLICK_RESOURCE_POINT_WHEN_LOCK_STATE", OnClickBossPoint);
    }

	void Update () 
    {
	}

    void OnDestroy()
    {
        NetMsgQueue.RemoveHandler(20601, OnOpenCloud);
        Messenger.RemoveListener<int>("CLICK_MAP_CLOUD", OnCloudClick);
        Messenger.RemoveListener<Vector3>("CLICK_MY_LOCATION", OnClickMyLocation);
        Messenger.RemoveListener<Vector3, SourceType>("CLICK_RESOURCE_POINT_WHEN_LOCK_STATE", OnClickBossPoint);
    }


    /// <summary>
    /// Runs only while the map data manager reports isopen. A positive levelID picks the
    /// in-progress prefab; zero or negative picks the not-in-progress one. The tip becomes the
    /// first canvas child, so it draws behind later siblings, and it starts at zero scale.
    /// </summary>
    private void ShowKingDefenseTip(int levelID, int difficultID)
    {
        if (!MonoSingleton<MapDataManager>.GetInstance().isopen)
        {
            return;
        }

        GameObject instance = null;
        if (levelID > 0)
        {
            instance = Instantiate(Util.LoadResource<GameObject>("Prefab/Control/DefenseInProgress"));
        }
        else
        {
            instance = Instantiate(Util.LoadResource<GameObject>("Prefab/Control/DefenseNotInProgress"));
        }

        instance.transform.SetParent(UIMapCanvasTransform);
        instance.transform.SetAsFirstSibling();

        instance.transform.localScale = Vector3.zero;
        instance.GetComponent<KingDefenseTip>().Init(levelID, difficultID);
    }

    /// <summary>
    /// Formats UI string 13019 with the resource table's name for the given source type. The tip
    /// stays at zero scale until ShowTipDelay parents and places it.
    /// </summary>
    private void OnClickBossPoint(Vector3 bossPointPos, SourceType type)
    {
        GameObject instance = Instantiate(Util.LoadResource<GameObject>("Prefab/Control/BossPointTipWhenLock"));
        instance.transform.localScale = Vector3.zero;
        instance.GetComponent<BossPointTipWhenLock>().Init(
         string.Format(Lang.GetUIString(13019), Singleton<TableDataManager>.GetInstance().resource.GetString((int)type, "name")));
        StartCoroutine(ShowTipDelay(instance, bossPointPos));
    }

    /// <summary>
    /// When isopen is set, shows the king defense tip with UIMap's current level and difficulty
    /// IDs. Otherwise it shows a plain location tip at the self icon.
    /// </summary>
    private void OnClickMyLocation(Vector3 selfPointIconPos)
	{
        if (MonoSingleton<MapDataManager>.GetInstance().isopen)
	    {
	        ShowKingDefenseTip(MonoSceneSingleton<UIMap>.GetInstance().GetCurKingDefenseLevelID(), MonoSceneSingleton<UIMap>.GetInstance().GetCurKingDefenseDifficultID());
	    }
        else
	    {
	        ShowNoDefenseTip(selfPointIconPos);
	    }
		
	}


    private void ShowNoDefenseTip(Vector3 selfPointIconPos)
    {
        GameObject instance = Instantiate(Util.LoadResource<GameObject>("Prefab/Control/MyLocation"));
        instance.transform.localScale = Vector3.zero;

        StartCoroutine(ShowTipDelay(instance, selfPointIconPos));
    }

    /// <summary>
    /// Parents and shows the tip only after a one-frame wait. It then passes the tip's
    /// RectTransform height so the panel sits above the point instead of centered on it.
    /// </summary>
    IEnumerator ShowTipDelay(GameObject tip, Vector3 pos)
    {
        yield return null;
        tip.transform.SetParent(UIMapCanvasTransform);
        tip.transform.localScale = Vector3.one;
        tip.transform.localPosition = GetTipPanelLocalPos(
            Camera.main.WorldToViewportPoint(pos),
            tip.GetComponent<RectTransform>().rect.height);
        yield return null;
    }
    
    /// <summary>
    /// Ignores the click if the camera was dragged during it, if the cloud is no longer tracked, or
    /// if the radar level is below the cloud's reqradar. Otherwise it opens an explore panel above
    /// the cloud's Image child, calls Init when an Explore component exists, and broadcasts
    /// NOTIFY_CLICK_CLOUD.
    /// </summary>
    public void OnCloudClick(int cloudID)
    {
        if (MapCameraController.IsDraggedInCurClick == true)
        {
            return;
        }
        
        if (!mMapClouds.ContainsKey(cloudID))
        {
            return;
        }

        int reqradar = Singleton<TableDataManager>.GetInstance().exploreTable.GetInt(cloudID, "reqradar");
        if (Singleton<PlayerData>.GetInstance().GetRadarLevel() < reqradar)
        {
            return;
        }

        GameObject temp = (GameObject)Instantiate(Util.LoadResource<GameObject>("Prefab/Control/ExplorePanel"));
        temp.transform.SetParent(UIMapCanvasTransform);
        temp.transform.localScale = Vector3.one;
        temp.transform.localPosition = GetTipPanelLocalPos(
            Camera.main.WorldToViewportPoint(mMapClouds[cloudID].CloudGO.transform.Find("Image").position),
            temp.GetComponent<RectTransform>().rect.height);
        Explore tempexplore = temp.GetComponent<Explore>();

        if (tempexplore != null)
        {
            tempexplore.Init(cloudID);
        }

        Messenger.Broadcast<int>("NOTIFY_CLICK_CLOUD", cloudID);
    }
    

    /// <summary>
    /// Turns a viewport point (0..1 per axis) into an offset from the canvas center in reference
    /// units, then lifts it by half the panel height. Example: screen 1920x1080, factor 1, viewport
    /// (0.75, 0.5), height 200 gives x = 1440 - 960 = 480 and y = 0 + 100 = 100.
    /// </summary>
    public static Vector3 GetTipPanelLocalPos(Vector3 viewPos, float panelHeight)
    {
        return new Vector3
        {
            x = (Screen.width * viewPos.x - Screen.width / 2) * mExpandFactor,
            y = (Screen.height * viewPos.y - Screen.height / 2) * mExpandFactor + panelHeight / 2
        };
    }
    
    /// <summary>
    /// Walks each explore-table ID and looks for a child transform named by that ID; IDs with no
    /// child are skipped and never tracked. Remaining clouds get one of three looks by radar level
    /// and are added to mMapClouds. Finally, any cloud MapDataManager lists as opened is destroyed
    /// and untracked.
    /// </summary>
    private void InitMapCloud()
    {
        var effectPrefab = ResourceLoader.LoadResource<GameObject>("Prefab/UIEffect/uieffect_opencloud", null);

        List<int> cloudids = Singleton<TableDataManager>.GetInstance().exploreTable.GetIDList();
        for (int i = 0; i < cloudids.Count; i++)
        {
            Transform cloudtransform = gameObject.transform.FindChild(cloudids[i].ToString());
            if (cloudtransform == null)
            {
                continue;
            }

            // Opentype 2 clouds compare base building level, not radar level, against reqradar.
            // They continue before tracking whether or not they were destroyed, so clicks never
            // reach them.
            if (Singleton<TableDataManager>.GetInstance().exploreTable.GetInt(cloudids[i], "opentype") == 2)
            {
                if (Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() >=
                    Singleton<TableDataManager>.GetInstance().exploreTable.GetInt(cloudids[i], "reqradar"))
                {
                    Destroy(cloudtransform.gameObject);
                }
                continue;
            }

            int needradar = Singleton<TableDataManager>.GetInstance().exploreTable.GetInt(cloudids[i], "reqradar");
            // Openable now, e.g. reqradar 3 with radar level 3 or more. The cloud shows its name,
            // hides the Image, plays the open effect in its place and shows the gold cost.
            if (needradar <= Singleton<PlayerData>.GetInstance().GetRadarLevel())
            {
                Transform textName = cloudtransform.FindChild("CloudName");
                if (textName != null)
                {
                    textName.gameObject.GetComponent<Text>().text = Singleton<TableDataManager>.GetInstance().exploreTable.GetString(cloudids[i], "name");
                }


                Transform image = cloudtransform.FindChild("Image");
                if (image != null)
                {
                    image.gameObject.SetActive(false);
                }

                // Parented to the Image's parent at the Image's local position, so the effect
                // appears exactly where the hidden image was.
                GameObject effect = GameObject.Instantiate(effectPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                effect.transform.SetParent(image.parent);
                effect.transform.localPosition = image.localPosition;



                Transform text = cloudtransform.FindChild("Text");
                if (text != null)
                {
                    int cost = Singleton<TableDataManager>.GetInstance().exploreTable.GetInt(cloudids[i], "costresourceamount");
                    // The cost text is red while current gold is below the cost and a fixed
                    // highlight color otherwise.
                    if (Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Gold) < cost)
                    {
                        text.gameObject.GetComponent<Text>().color = Color.red;
                    }
                    else
                    {
                        text.gameObject.GetComponent<Text>().color = new Color(1.0f, 0.682f ,0.0f);
                    }
                    text.gameObject.GetComponent<Text>().text = cost.ToString();
                }

                // Clouds not yet opened are reported to UIMap as openable, together with their
                // world position.
                if (MonoSingleton<MapDataManager>.GetInstance().GetOpenedClouds().Contains((uint)cloudids[i]) == false)
                {
                    MonoSceneSingleton<UIMap>.GetInstance().AddCurCanOpenCloud(cloudids[i], cloudtransform.position);
                }
            }
            else if (needradar == Singleton<PlayerData>.GetInstance().GetRadarLevel() + 1)
            {
                // Exactly one level short, e.g. needs 4 with radar 3. The text shows UI string
                // 13009 with the required level and the resource icon is hidden.
                Transform text = cloudtransform.FindChild("Text");
                if (text != null)
                {
                    text.gameObject.GetComponent<Text>().text = string.Format(Lang.GetUIString(13009), needradar);
                }
                text = cloudtransform.FindChild("ResourceIcon");
                if (text != null)
                {
                    text.gameObject.SetActive(false);
                }
            }
            else
            {
                // Two or more levels short: the text, image and resource icon are all hidden.
                Transform text = cloudtransform.FindChild("Text");
                if (text != null)
                {
                    text.gameObject.SetActive(false);
                }
                text = cloudtransform.FindChild("Image");
                if (text != null)
                {
                    text.gameObject.SetActive(false);
                }
                text = cloudtransform.FindChild("ResourceIcon");
                if (text != null)
                {
                    text.gameObject.SetActive(false);
                }
            }

            // Every cloud reaching this point is tracked, including locked ones, so OnCloudClick
            // can find it. A repeated ID would make Add throw.
            CloudStruct newMapCloud     = new CloudStruct();
            newMapCloud.NeedRadarLevel = needradar;
            newMapCloud.CloudGO        = cloudtransform.gameObject;
            mMapClouds.Add(cloudids[i], newMapCloud);
        }

        //去除已经打开过的地图
        for (int i = 0; i < MonoSingleton<MapDataManager>.GetInstance().GetOpenedClouds().Count; i++)
        {
            // Opened IDs are stored as uint and cast to int to match the keys. Opened IDs that
            // were never tracked are ignored.
            if (mMapClouds.ContainsKey((int)MonoSingleton<MapDataManager>.GetInstance().GetOpenedClouds()[i]) == true)
            {
                Destroy(mMapClouds[(int)MonoSingleton<MapDataManager>.GetInstance().GetOpenedClouds()[i]].CloudGO);
                mMapClouds.Remove((int)MonoSingleton<MapDataManager>.GetInstance().GetOpenedClouds()[i]);
            }
        }



    }

    /// <summary>
    /// Destroys and untracks the cloud. An unknown or already removed ID does nothing.
    /// </summary>
    private void DestroyCloud(int cloudID)
    {
        if (mMapClouds.ContainsKey(cloudID) == false)
        {
            return;
        }

        Destroy(mMapClouds[cloudID].CloudGO);
        mMapClouds.Remove(cloudID);
    }

    /// <summary>
    /// On success it removes the cloud, records its ID as opened and shows the new box points and
    /// the cloud's boss point. It then sets the gold cap and money, plays a sound and broadcasts
    /// NOTIFY_OPEN_CLOUD. The screen unlock and server time update run whatever the result.
    /// </summary>
    private void OnOpenCloud(System.Object Sender, System.EventArgs Pack)
    {
        msg_g2c_map_open_cloud BaseData = new msg_g2c_map_open_cloud();
        BaseData = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_map_open_cloud>();
        if (BaseData.result == RET.RET_SUCCESS)
        {
            DestroyCloud(BaseData.cloud_id);
            MonoSingleton<MapDataManager>.GetInstance().GetOpenedClouds().Add((uint)BaseData.cloud_id);

            Dictionary<int, BoxPointStruct> TempBPS = new Dictionary<int, BoxPointStruct>();
            for (int i = 0; i < BaseData.BoxPointArr.Count; i++)
            {
                BoxPointStruct Temp = new BoxPointStruct();
                Temp.Info = BaseData.BoxPointArr[i];
                Temp.PointGameObject = null;
                // Box points are keyed by pos; two with the same pos in one reply would make Add
                // throw.
                TempBPS.Add(BaseData.BoxPointArr[i].pos, Temp);
            }
            for (int i = 0; i < BaseData.PvpPointArr.Count; i++)
            {
                PvpPointStruct Temp = new PvpPointStruct();
                Temp.Info = BaseData.PvpPointArr[i];
                Temp.PointGameObject = null;
            }
            if (BaseData.BossPointArr.Count > 0)
            {
                BossPointStruct Temp = new BossPointStruct();
                Temp.Info = BaseData.BossPointArr[0];
                Temp.PointGameObject = null;
                // Only the first boss point in the reply is stored, under the key
                // Util.MakeBossPointPos builds from its dataid.
                MonoSingleton<MapDataManager>.GetInstance().GetMapPoints().BossPoints.Add(Util.MakeBossPointPos((int)BaseData.BossPointArr[0].dataid), Temp);
            }
            for (int i = 0; i < BaseData.DefensePointArr.Count; i++)
            {
                DefensePointStruct Temp = new DefensePointStruct();
                Temp.Info = BaseData.DefensePointArr[i];
                Temp.PointGameObject = null;
            }
            MonoSingleton<MapDataManager>.GetInstance().ShowBossPointInSpecifyCloud(BaseData.cloud_id);
            MonoSingleton<MapDataManager>.GetInstance().ShowBoxPoints(TempBPS);

            Singleton<PlayerManager>.GetInstance().SetMoneyMax(BaseData.money_bound);

            MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_map_spy");

            Singleton<PlayerManager>.GetInstance().SetMoney(BaseData.money, FirebaseAnalytics.Param.open_big_map, 0);

            Messenger.Broadcast<int>("NOTIFY_OPEN_CLOUD", BaseData.cloud_id);
        }
        // Placed outside the success branch, so the screen is unlocked for failed results too.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        Singleton<ServerTimer>.GetInstance().UpdateTime(BaseData.server_timestamps);
    }

    /// <summary>
    /// Uses the larger per-axis ratio of reference size to screen size. Example: reference 1280x720
    /// on 2560x1080 gives 0.5 and 0.667, so 0.667 is used. The canvas must carry a CanvasScaler.
    /// </summary>
    private void CalculateExpandFactor()
    {
        if (UIMapCanvasTransform == null)
        {
            return;
        }

        float referenceWidth    = UIMapCanvasTransform.GetComponent<CanvasScaler>().referenceResolution.x;
        float referenceHeight   = UIMapCanvasTransform.GetComponent<CanvasScaler>().referenceResolution.y;

        float widthExpandScale  = referenceWidth / Screen.width;
        float heightExpandScale = referenceHeight / Screen.height;

        BigMap.mExpandFactor    = widthExpandScale > heightExpandScale ? widthExpandScale : heightExpandScale;
    }
}

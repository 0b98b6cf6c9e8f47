/*
 * Drives one big-castle map point through three states. LOCK shows the resource point name and
 * boss-point progress, CAN_ATTACK offers the PVE stronghold panel, and PRODUCING shows a resource
 * tip that can be tapped to collect. Init caches the server point data and table lookups, then
 * InitPointInfo draws the current state. While producing, Update re-checks every 15 seconds
 * whether anything has accumulated, shows the tip when it has, and wobbles the tip icon every 5
 * seconds while it is visible. A collect comes from a tap, which sends a request answered by the
 * reply overload of CollectMyResource, or from the ONE_KEY_COLLECT_RESOURCE message; either one
 * flies an effect to the UIMap target when the amount grew.
 */
using Common.Base;
using Common.Tools;
using DG.Tweening;
using NetProto;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Map_BigCastlePoint : MonoBehaviour
{
    public AtlasImage PointIcon;
    public AtlasImage TipBackground;
    public AtlasImage ResourceIconBackground;
    public AtlasImage ResourceIcon;
    private msg_BossPoint BossPoint;
    public Text Name;
    public GameObject CanClickArea;
    public GameObject SpeedDownArrow;

    public Text BossPointProgress;
    /// <summary>
    /// Shown as the numerator of the LOCK-state progress text.
    /// </summary>
    int mCurCanAttackIndex;

    int mCloudID;
    int mMapID;
    ResourcePointState mCurState;
    int mPosition;
	int mBossPointID;

    /// <summary>
    /// Server data of the resource point at the Init position. It stays null when MapDataManager
    /// has no entry, which CheckShowPopTip and OnResSpeedChange treat as nothing to show.
    /// </summary>
    msg_ResPoint mResPointInfo;

    SourceType mProduceResourceType;

    /// <summary>
    /// Time.time of the last pop-tip check; checks are mPopTipRefreshInterval seconds apart.
    /// </summary>
    float mPopTipLastRefreshTime;
    int mPopTipRefreshInterval = 15;

    /// <summary>
    /// Icon wobble: every 5 s the icon moves 15 units left in 0.12 s, then across to 15 units right
    /// in 0.24 s, then back to its start in 0.12 s, taking 0.48 s in all.
    /// </summary>
    float mResourceIconMoveInterval = 5f;
    int mResourceIconMoveOffset = 15;
    float mResourceIconMoveHalfTime = 0.12f;
    float mResourceIconOriginalXPos;
    float mResourceIconLastMoveTime;

    /// <summary>
    /// Money per SourceType after the latest collect, indexed by (int)SourceType; ShowAnimation
    /// reads the collected type's amount from it.
    /// </summary>
    List<uint> mResourceNumAfterOneKeyCollect = new List<uint>();

    void Awake()
    {
        if (ResourceIcon != null)
        {
            // Every wobble ends at this x, so it is captured before any tween moves the icon.
            mResourceIconOriginalXPos = ResourceIcon.gameObject.transform.localPosition.x;
        }
    }
    void Start()
    {
        Messenger.AddListener<List<uint>>("ONE_KEY_COLLECT_RESOURCE", OnOneKeyCollectResource);
        Messenger.AddListener("ON_PLAYER_DATA_CHANGE", OnPlayerDataChange);
        Messenger.AddListener("MAP_RES_SPEED_CHANGE", OnResSpeedChange);

        EventTriggerManager.SetClickHandler(CanClickArea, this.OnClick);
    }

    // Update is called once per frame
    void Update()
    {
        //一段时间之后会弹出tip
        if (mCurState == ResourcePointState.PRODUCING && !ResourceIconBackground.gameObject.activeSelf && Time.time - mPopTipLastRefreshTime > mPopTipRefreshInterval)
        {
            // The timer below is reset even when nothing has accumulated, so the next check is
            // another full interval away.
            if (CheckShowPopTip())
            {
                ResourceIcon.spriteName = UIHellper.GetSpriteNameDependOnSource((int)mProduceResourceType);
                RefreshPopTipBackground();
                ResourceIconBackground.gameObject.SetActive(true);
            }
            mPopTipLastRefreshTime = Time.time;
        }

        if (ResourceIconBackground != null && ResourceIconBackground.gameObject.activeSelf && Time.time - mResourceIconLastMoveTime > mResourceIconMoveInterval)
        {
            mResourceIconLastMoveTime = Time.time;
            ResourceIconMove();
        }
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<List<uint>>("ONE_KEY_COLLECT_RESOURCE", OnOneKeyCollectResource);
        Messenger.RemoveListener("ON_PLAYER_DATA_CHANGE", OnPlayerDataChange);
        Messenger.RemoveListener("MAP_RES_SPEED_CHANGE", OnResSpeedChange);

        EventTriggerManager.SetClickHandler(CanClickArea, null);
    }


    void ResourceIconMove()
    {
        if (ResourceIcon == null)
        {
            return;
        }
        if (ResourceIconBackground != null && !ResourceIconBackground.gameObject.activeSelf)
        {
            return;
        }
        ResourceIconMove1();
    }

    void ResourceIconMove1()
    {
        // The three moves chain through OnComplete, each starting where the previous one ended.
        ResourceIcon.gameObject.transform.DOLocalMoveX(mResourceIconOriginalXPos - mResourceIconMoveOffset, mResourceIconMoveHalfTime).SetEase(Ease.Linear).OnComplete(ResourceIconMove2);
    }

    void ResourceIconMove2()
    {
        ResourceIcon.gameObject.transform.DOLocalMoveX(mResourceIconOriginalXPos + mResourceIconMoveOffset, 2 * mResourceIconMoveHalfTime).SetEase(Ease.Linear).OnComplete(ResourceIconMove3);
    }

    void ResourceIconMove3()
    {
        ResourceIcon.gameObject.transform.DOLocalMoveX(mResourceIconOriginalXPos, mResourceIconMoveHalfTime).SetEase(Ease.Linear);
    }

    void RefreshPopTipBackground()
    {
        if (mCurState != ResourcePointState.PRODUCING || ResourceIconBackground == null)
        {
            return;
        }
        // d_zyd marks a collectable tip and d_zyd02 marks storage at or above its maximum. OnClick
        // treats d_zyd02 as not collectable and opens the info tip instead.
        if (PlayerManager.GetInstance().GetMoney(mProduceResourceType) < PlayerManager.GetInstance().GetMoneyMax(mProduceResourceType))
        {
            SetPopTipBackground("d_zyd");
        }
        else
        {
            SetPopTipBackground("d_zyd02");
        }
    }

    void OnResSpeedChange()
    {
        if (mCurState != ResourcePointState.PRODUCING)
        {
            return;
        }
        if (mResPointInfo == null)
        {
            return;
        }
        // Shows the speed-down arrow while near_enemy is positive; points that are not producing
        // ignore the message.
        if (mResPointInfo.near_enemy > 0)
        {
            SpeedDownArrow.SetActive(true);
        }
        else
        {
            SpeedDownArrow.SetActive(false);
        }
    }

    void OnPlayerDataChange()
    {
        RefreshPopTipBackground();
    }

    void OnOneKeyCollectResource(List<uint> playerMoneyAfterCollect)
    {
        // Only a point whose tip is visible reacts to a one-key collect.
        if (ResourceIconBackground == null || !ResourceIconBackground.gameObject.activeSelf)
        {
            return;
        }
        mResourceNumAfterOneKeyCollect = playerMoneyAfterCollect;
        // A larger amount after the collect means this point's resource was gathered, so the
        // effect plays and the tip hides. If nothing was gained and storage is full, the tip
        // switches to the full background.
        if (PlayerManager.GetInstance().GetMoney(mProduceResourceType) < mResourceNumAfterOneKeyCollect[(int)mProduceResourceType])
        {
            ShowAnimation(mProduceResourceType);
            ResourceIconBackground.gameObject.SetActive(false);
        }
        else if (PlayerManager.GetInstance().GetMoney(mProduceResourceType) == PlayerManager.GetInstance().GetMoneyMax(mProduceResourceType))
        {
            SetPopTipBackground("d_zyd02");
        }
    }

    void SetPopTipBackground(string spriteName)
    {
        ResourceIconBackground.spriteName = spriteName;
    }

    void OnMoveComplete(GameObject effect)
    {
        GameObject.Destroy(effect);

    }

    void ShowAnimation(SourceType type)
    {
        Vector2 tempV = Util.GetUIPosition(this.transform.position);
        // Skips the effect when the point lies off screen, with each screen half-extent scaled by
        // BigMap.mExpandFactor. For example, with a 1920-wide screen and a factor of 1.5, x must
        // stay within ±1440.
        if (tempV.x < Screen.width / 2 * BigMap.mExpandFactor * -1 || tempV.x > Screen.width / 2 * BigMap.mExpandFactor || tempV.y < Screen.height / 2 * BigMap.mExpandFactor * -1 || tempV.y > Screen.height / 2 * BigMap.mExpandFactor)
        {
            return;
        }

        string resPath = string.Empty;
        Vector3 targetPos = Vector3.zero;
        // Each of the four resource types has its own effect prefab and its own flight target on
        // UIMap.
        switch (type)
        {
            case SourceType.Gold:
                resPath = "Prefab/UIEffect/effects_ui_getgold";
                targetPos = MonoSceneSingleton<UIMap>.GetInstance().EffectTargetForGold.GetComponent<RectTransform>().position;
                break;
            case SourceType.Wood:
                resPath = "Prefab/UIEffect/effects_ui_getwood";
                targetPos = MonoSceneSingleton<UIMap>.GetInstance().EffectTargetForWood.GetComponent<RectTransform>().position;
                break;
            case SourceType.Stone:
                resPath = "Prefab/UIEffect/effects_ui_getstone";
                targetPos = MonoSceneSingleton<UIMap>.GetInstance().EffectTargetForStone.GetComponent<RectTransform>().position;
                break;
            case SourceType.Obsidian:
                resPath = "Prefab/UIEffect/effects_ui_getmonster_crystal";
                targetPos = MonoSceneSingleton<UIMap>.GetInstance().EffectTargetForMonsterCrystal.GetComponent<RectTransform>().position;
                break;
        }

        GameObject effect = GameObject.Instantiate(Common.Base.ResourceLoader.LoadResource<GameObject>(resPath), Vector3.zero, Quaternion.identity) as GameObject;
        // The effect is given the post-collect amount for this type.
        effect.GetComponent<ResourceCollectEffect>().Init(type, mResourceNumAfterOneKeyCollect[(int)type]);
        MonoSceneSingleton<EffectCanvasController>.GetInstance().AddEffect(effect.GetComponent<RectTransform>(), tempV);
        // Converts the target's position into UI coordinates through the UI camera before
        // tweening.
        Vector3 convertedPos = (Vector3)Util.GetUIPosition(targetPos, MonoSceneSingleton<UICamera>.GetInstance().GetCamera());
        var moveTween = effect.GetComponent<RectTransform>().DOLocalMove(convertedPos, 1f, false);
        moveTween.SetAutoKill(true);
        // The effect destroys itself when its one-second flight ends.
        moveTween.OnComplete(() => { OnMoveComplete(effect); });
        moveTween.Play();

    }
    #region ExtraAction
    public void OnClick(GameObject obj, PointerEventData eventData)
    {
        if (MapCameraController.IsDraggedInCurClick)
        {
            return;
        }

        if (mCurState == ResourcePointState.CAN_ATTACK)
        {
            // is_view > 0 opens the panel in viewed mode; BossPoint is set only when Init received
            // a boss point.
            Map_PVEPoint.ShwoStrongholdPanelForPVE(BossPoint.is_view > 0 ? true : false, mMapID, mPosition, gameObject);
        }
        else if (mCurState == ResourcePointState.PRODUCING)
        {
            // Tapping a visible, non-full tip collects. A full or hidden tip instead opens the
            // castle info tip, placed beside the point.
            if (ResourceIconBackground.gameObject.activeSelf && ResourceIconBackground.spriteName != "d_zyd02")
            {
                CollectMyResource();
            }
            else
            {
                GameObject tipObj = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/BigCastleTip")) as GameObject;
                HoldedBigCastlePointTip tip = tipObj.GetComponent<HoldedBigCastlePointTip>();
                tip.Init(mCloudID, mPosition);
                if (tipObj != null)
                {
                    float width, height, itemWidth, itemHeight;
                    width = tipObj.GetComponent<RectTransform>().rect.width;
                    height = tipObj.GetComponent<RectTransform>().rect.height;
                    itemWidth = gameObject.GetComponent<RectTransform>().rect.width;
                    itemHeight = gameObject.GetComponent<RectTransform>().rect.height;
                    Util.SetStrongholdPos(tipObj, Camera.main.WorldToViewportPoint(gameObject.transform.position), width, height, itemWidth, itemHeight);
                }
            }
        }
        else if (mCurState == ResourcePointState.LOCK)
        {
            // A locked point finds its produce type through the explore, resource point and
            // resource building tables, then broadcasts it with the point's world position.
            int resourcePointId = TableDataManager.GetInstance().exploreTable.GetInt(mCloudID, "resourcepoint");
            int resourceBuildId = TableDataManager.GetInstance().resourcepointTable.GetInt(resourcePointId, "resourcebuildingid");
            SourceType type = (SourceType)TableDataManager.GetInstance().resourseBuildingTable.GetInt(resourceBuildId, "producetype");
            Messenger.Broadcast("CLICK_RESOURCE_POINT_WHEN_LOCK_STATE", gameObject.transform.position, type);
        }
    }
    #endregion

    public void Init(ResourcePointState state, int cloudID, int pos, int curCanAttackIndex, msg_BossPoint tempBP = null)
    {
        mCloudID = cloudID;
        mCurState = state;
        mPosition = pos;
        mCurCanAttackIndex = curCanAttackIndex;

        // This lookup uses the pos argument, before a boss point can replace mPosition below.
        if (MapDataManager.GetInstance().GetMapPoints().ResPoints.ContainsKey(mPosition))
        {
            mResPointInfo = MapDataManager.GetInstance().GetMapPoints().ResPoints[mPosition].Info;
            if (mCurState == ResourcePointState.PRODUCING)
            {
                // The produced type is read only in PRODUCING; other states keep the default
                // value.
                mProduceResourceType = (SourceType)TableDataManager.GetInstance().resourseBuildingTable.GetInt((int)mResPointInfo.dataid, "producetype");
            }
        }

        if (tempBP != null)
        {
            BossPoint = tempBP;
            mMapID = TableDataManager.GetInstance().bosspointTable.GetInt((int)BossPoint.dataid, "chapterid");
            // With a boss point, the map id and position come from its dataid instead of the
            // arguments.
            mPosition = Util.MakeBossPointPos((int)BossPoint.dataid);
        }
        var pointArray = TableDataManager.GetInstance().exploreTable.GetIntArray(cloudID, "bosspoint");
		// The last entry of the explore row's bosspoint list supplies the point icon in every
		// state.
		mBossPointID = pointArray[pointArray.Length-1];

        InitPointInfo();

        Util.SetMapPointPos(gameObject, mPosition);
    }

    /// <summary>
    /// 初始化据点信息面板
    /// </summary>
    void InitPointInfo()
    {
        int resourcePointID = 0;
        int resourceBuildingID = 0;
        switch (mCurState)
        {
            case ResourcePointState.LOCK:
                resourcePointID = TableDataManager.GetInstance().exploreTable.GetInt(mCloudID, "resourcepoint");
                Name.text = TableDataManager.GetInstance().resourcepointTable.GetString(resourcePointID, "name");

                TipBackground.spriteName = "d_wkq6";
                var pointArr1 = TableDataManager.GetInstance().exploreTable.GetIntArray(mCloudID, "bosspoint");
                // Progress counts the bosspoint list minus its last entry: with four entries and
                // index 2 it reads 2/3.
                BossPointProgress.text = mCurCanAttackIndex.ToString() + "/" + (pointArr1.Length - 1).ToString();

                break;
            case ResourcePointState.CAN_ATTACK:
                // mMapID is set only when Init received a boss point.
                Name.text = TableDataManager.GetInstance().mapidTable.GetString(mMapID, "name");

                TipBackground.spriteName = "d_pvp";
                break;
            case ResourcePointState.PRODUCING:
                resourcePointID = TableDataManager.GetInstance().exploreTable.GetInt(mCloudID, "resourcepoint");
                Name.text = TableDataManager.GetInstance().resourcepointTable.GetString(resourcePointID, "name");

                if (CheckShowPopTip())
                {
                    ResourceIcon.spriteName = UIHellper.GetSpriteNameDependOnSource((int)mProduceResourceType);

                    RefreshPopTipBackground();

                    ResourceIconBackground.gameObject.SetActive(true);
                }
                else
                {
                    ResourceIconBackground.gameObject.SetActive(false);
                }
                // Restarts the pop-tip timer from the moment the point was drawn.
                mPopTipLastRefreshTime = Time.time;

                if (mResPointInfo.near_enemy > 0)
                {
                    SpeedDownArrow.SetActive(true);
                }
                else
                {
                    SpeedDownArrow.SetActive(false);
                }

                break;
        }

		PointIcon.spriteName = TableDataManager.GetInstance().bosspointTable.GetString (mBossPointID, "pointimag");
    }

    bool CheckShowPopTip()
    {
        if (mResPointInfo == null)
        {
            return false;
        }
        ulong useTime = MapDataManager.GetInstance().GetResPointLastSettlementTime(mResPointInfo.pos);
        ulong curTime = ServerTimer.GetInstance().GetServerTime();
        // Guards the unsigned subtraction below when server time is behind the last settlement
        // time.
        if (curTime < useTime)
        {
            return false;
        }
        // Elapsed milliseconds become hours, multiplied by the hourly speed, plus stored
        // production, truncated to int. With 30 minutes elapsed, speed 10 and production 0: 0.5 ×
        // 10 = 5, so the tip shows. After 5 minutes, 0.83 truncates to 0 and it does not.
        int output = (int)((curTime - useTime) * 1f / 1000 / 3600 * mResPointInfo.speed + mResPointInfo.production);
        return output > 0;
    }

    void CollectMyResource()
    {
        msg_c2g_map_res_collect msg = new msg_c2g_map_res_collect();

        msg.guid = PlayerManager.GetInstance().guid;
        msg.pos = mPosition;

        // The screen stays locked until the reply overload of CollectMyResource unlocks it.
        NetController.Send<msg_c2g_map_res_collect>((ushort)eTrolMsg.c2g_map_res_collect, msg);

        LockCanvasManager.GetInstance().LockScreen();
    }

    public void CollectMyResource(msg_g2c_map_res_collect msg)
    {
        if (msg.result == (uint)eErrorCode.SUCCESS)
        {
            // A gain is any increase of this type's money in the reply over the amount
            // PlayerManager reports here.
            if (PlayerManager.GetInstance().GetMoney(mProduceResourceType) < msg.money[(int)mProduceResourceType])
            {
                mResourceNumAfterOneKeyCollect = msg.money;
                ShowAnimation(mProduceResourceType);
                ResourceIconBackground.gameObject.SetActive(false);

                // Subtracts the gain from the point's stored production and restarts accrual from
                // now, so CheckShowPopTip counts from zero elapsed time again.
                MapDataManager.GetInstance().ReduceResPointCurProduce(mPosition, (msg.money[(int)mProduceResourceType] - (uint)PlayerManager.GetInstance().GetMoney(mProduceResourceType)));
                MapDataManager.GetInstance().SetResPointLastSettlementTime(mPosition, ServerTimer.GetInstance().GetServerTime());
            }
            else if (PlayerManager.GetInstance().GetMoney(mProduceResourceType) == PlayerManager.GetInstance().GetMoneyMax(mProduceResourceType))
            {
                SetPopTipBackground("d_zyd02");
            }
        }

        // Unlocking, the time sync and the sound run whatever the result code was.
        LockCanvasManager.GetInstance().UnlockScreen();
        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
        MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_main_get");
    }
}

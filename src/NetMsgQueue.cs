/*
 * Buffers incoming network packages and hands them to per-ID handlers on Unity's main loop.
 * Producers call AddMsg, which enqueues under mLock; Update drains the whole queue each frame
 * under the same lock and calls the delegate stored in MsgHandlers for each package's ID, passing
 * a null sender. MsgHandlers is filled in OnSingletonAwake from the public events and can be
 * extended at runtime through the static AddHandler and RemoveHandler. When a handler throws, the
 * message is logged and LockCanvasManager.UnlockScreen is called, and the loop goes on with the
 * remaining packages.
 */
using UnityEngine;
using System.Collections;
public class NetMsgQueue:Common.Base.MonoSingleton<NetMsgQueue>
{
	/// <summary>
	/// Packages waiting for the next Update. They are only touched inside lock(mLock), which lets
	/// AddMsg run on another thread while Update drains.
	/// </summary>
	private System.Collections.Generic.Queue<EventArgsNetPackage> MsgQueue = new System.Collections.Generic.Queue<EventArgsNetPackage>();
	/// <summary>
	/// Maps a package ID to the delegate Update invokes. An entry can hold null: OnSingletonAwake
	/// copies each event's value at that moment, which is null if it has no subscribers, and
	/// RemoveHandler can subtract the last handler while leaving the key.
	/// </summary>
	private  System.Collections.Generic.Dictionary<int,System.EventHandler> MsgHandlers=new System.Collections.Generic.Dictionary<int, System.EventHandler>();
	#region 取值逻辑，记得增加。ConnectHandler是最简单的例子
	/// <summary>
	/// Each event is backed by a plain delegate field. Subscribing with += after OnSingletonAwake
	/// builds a new delegate and does not change the value already copied into MsgHandlers, so
	/// handlers added that late are reached only through AddHandler.
	/// </summary>
	public event System.EventHandler ConnectHandler;
	public event System.EventHandler LoginHandler;
	public event System.EventHandler GetUidHandler;
	
	public event System.EventHandler LoginCheckG2C;
	public event System.EventHandler GetRoleG2C;
	public event System.EventHandler GetBuildingsG2C;
	public event System.EventHandler CanCelBuildingLevelUPG2C;
	public event System.EventHandler BuildingSpeedLevelUPG2C;
	public event System.EventHandler SetBuildingPosG2C;
	public event System.EventHandler BuildingLevelUPCompleted;
	public event System.EventHandler CreateBuildingG2C;
	public event System.EventHandler G2CPitfallOrTotemSet;
	public event System.EventHandler G2cTrapTotemRecover;
	public event System.EventHandler G2cTrapTotemResolve;
	public event System.EventHandler G2cTrapTotemLevelUp;
	public event System.EventHandler G2cTrapTotemLevelUpComplete;
	public event System.EventHandler G2cTrapTotemLevelUpSpeed;
	public event System.EventHandler G2cTrapTotemEvoLve;
	public event System.EventHandler BuildingLevelUPG2C;
	public event System.EventHandler BuildingDestroyG2C;
	public event System.EventHandler G2CGetAllHeros;
	public event System.EventHandler G2CHeroLevelUP;
	public event System.EventHandler HeartBeat;
	public event System.EventHandler G2CHeroGradeUp;
	public event System.EventHandler G2CHeroQuicklyRecover;
	public event System.EventHandler G2CHeroRepatriation;
	public event System.EventHandler G2CHeroTalentUpLevel;
	public event System.EventHandler MapResSpeedChange;
	public event System.EventHandler MapFightChangePVP;
	public event System.EventHandler G2CMapPointPush;
	public event System.EventHandler MapLogG2C;
	public event System.EventHandler MapLogCheckG2C;
	public event System.EventHandler OpenCloudG2C;
	public event System.EventHandler OnMapLookG2C;
	public event System.EventHandler OnOpenBoxG2C;
	public event System.EventHandler OnMapDigG2C;
	public event System.EventHandler OnMapAttackG2C;
	public event System.EventHandler OnMapDetectPVEG2C;
	public event System.EventHandler OnMapDetectPVPG2C;
	public event System.EventHandler OnMapPVEFightResultG2C;
	public event System.EventHandler OnMapDigCollectG2C;
	public event System.EventHandler G2CHeroSoldierTrainningOver;
	public event System.EventHandler OnGetFightVideo;
	public event System.EventHandler OnGetLogReward;
	public event System.EventHandler OnAttackCalcResult;
	public event System.EventHandler OnExpeditionResult;
	public event System.EventHandler OnAdventureResult;
	public event System.EventHandler OnExpeditionFight;
	public event System.EventHandler OnAttackLoadStatus;
	public event System.EventHandler OnKingDefenceFight;
	public event System.EventHandler OnDefenceLoadStatus;
	public event System.EventHandler G2CHeroRequestRandom;
	public event System.EventHandler G2CHeroSyncHeroBattle;
	public event System.EventHandler G2CHeroSoldierAll;
	public event System.EventHandler G2CItemRequestInfo;
	public event System.EventHandler G2CItemSale;
	public event System.EventHandler G2CItemComposeAndUse;
	public event System.EventHandler G2CItemSysOperation;
	public event System.EventHandler G2CTreassureRequestInfo;
	public event System.EventHandler G2CTreasuresLevelup;
	public event System.EventHandler G2CTreasuresSale;
	public event System.EventHandler G2CTreasuresEquip;
	public event System.EventHandler G2CResBuildingLevelUp;
	public event System.EventHandler G2CResBuildingLevelUpComplete;
	public event System.EventHandler G2CResBuildingLevelUpQuickly;
	public event System.EventHandler G2CResBuildingLoadInfo;
	public event System.EventHandler G2CResBuildingResourceCollect;
	public event System.EventHandler G2CBarrackSelectHeors;
	public event System.EventHandler G2CBarrackLookHeros;
	public event System.EventHandler G2CPitfallAndTotemLoad;
	public event System.EventHandler G2CBuildingCompose;
	public event System.EventHandler G2CUserGuideLoad;
	public event System.EventHandler G2CUserGuideChapterCompleted;
	public event System.EventHandler G2CRankGetSigleListData;
	public event System.EventHandler G2CRankGetPlayerData;
	public event System.EventHandler G2CCaptainLoad;
	public event System.EventHandler G2CCaptainSkillLevelUp;
	public event System.EventHandler G2CCaptainRecoverComplete;
	public event System.EventHandler G2CCaptainRecoverSpeed;
	public event System.EventHandler G2CCaptainFightReady;
	public event System.EventHandler G2CExcuteGmCmd;
	public event System.EventHandler G2CFriendLoad;
	public event System.EventHandler G2CFriendReqAdd;
	public event System.EventHandler G2CFriendReqAddPush;
	public event System.EventHandler G2CFriendDealReq;
	public event System.EventHandler G2CFriendDealReqPush;
	public event System.EventHandler G2CFriendDelete;
	public event System.EventHandler G2CFriendDeletePush;
	public event System.EventHandler G2CFriendSendPower;
	public event System.EventHandler G2CFriendSendPowerPush;
	public event System.EventHandler G2CFriendSendChat;
	public event System.EventHandler G2CFriendSendChatPush;
	public event System.EventHandler G2CFriendSearch;
	public event System.EventHandler G2CLoadOtherInfo;
	public event System.EventHandler G2CFriendMaybe;
	public event System.EventHandler G2CFriendDatasChangePush;
	public event System.EventHandler G2CSignLoad;
	public event System.EventHandler G2CSignLoadResult;
	public event System.EventHandler G2CChangePhoto;
	public event System.EventHandler G2CChatWordSend;
	public event System.EventHandler G2CChatWordRequest;
	public event System.EventHandler G2CGetDeadlineReward;




	#endregion
	private void Start()
	{
	}
	private void Update()
	{
		// Handlers run while mLock is held, so an AddMsg from another thread waits until the whole
		// queue is drained. C# locks are reentrant, so a handler calling AddMsg on this thread
		// does not block, and its package is handled in this same loop.
		lock(mLock)
		{
			while(MsgQueue.Count > 0)
			{
				EventArgsNetPackage tempP=MsgQueue.Dequeue();
				System.EventHandler tempHandler=null;
				// IDs never registered take the else branch and are only logged. A registered ID
				// whose delegate is null still passes TryGetValue.
				if(MsgHandlers.TryGetValue(tempP.ID,out tempHandler))
				{
					try
					{
						// The sender is always null, so handlers read everything from the
						// EventArgsNetPackage. A null delegate throws NullReferenceException here
						// and ends in the catch below.
						tempHandler(null, tempP);
					}
					catch(System.Exception e)
					{
						// Only the message is logged, not the stack trace. Unlocking the screen
						// keeps a failed handler from leaving the LockCanvasManager lock in place,
						// and the while loop then moves on to the next package.
						Common.Base.GLogger.LogError(e.Message);
						Common.Base.Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
					}
				}
				else
				{
					Common.Base.GLogger.Log(string.Format("NetPackage ID = {0}  No Handler!!",tempP.ID));
				}
			}
		}
	}
	/// <summary>
	/// This only enqueues, so the package is dispatched at a later Update and not inside this call.
	/// </summary>
	public void AddMsg(EventArgsNetPackage TempMsg)
	{
		lock(mLock)
		{
			MsgQueue.Enqueue(TempMsg);
		}
	}
	/// <summary>
	/// The key must already exist, because the indexer read throws KeyNotFoundException otherwise;
	/// AddHandler calls HandlerInternal first for that reason. Adding e to a null entry yields e
	/// itself. Adding it to an existing delegate appends e, so e runs after the earlier handlers,
	/// and adding the same e twice makes it run twice.
	/// </summary>
	private void AddHandlerInternal(int key,System.EventHandler e)
	{
		MsgHandlers[key]=MsgHandlers[key]+e;
	}
	/// <summary>
	/// Missing keys are ignored. Subtraction removes the last occurrence of e from the invocation
	/// list. If e was the only handler, the value becomes null but the key stays, so later packages
	/// with this ID land in Update's catch instead of the "No Handler" log.
	/// </summary>
	private void RemoveHandlerInternal(int key,System.EventHandler e)
	{
		if(MsgHandlers.ContainsKey(key))
		{
			MsgHandlers[key]=MsgHandlers[key]-e;
		}
	}
	/// <summary>
	/// Seeds a missing key with mHandlerInternal. Nothing in this class ever subscribes to it, so
	/// its value is null, and this step only creates the entry for AddHandlerInternal to read.
	/// Existing entries, including those copied in OnSingletonAwake, are left untouched.
	/// </summary>
	private void HandlerInternal(int key)
	{
		if(!MsgHandlers.ContainsKey(key))
		{
			MsgHandlers[key]=mHandlerInternal;
		}
	}
	/// <summary>
	/// Lets callers unregister without holding the instance; nothing happens when GetInstance
	/// returns null.
	/// </summary>
	public static void RemoveHandler(int key,System.EventHandler e)
	{
		NetMsgQueue tempI=GetInstance();
		if(tempI!=null)
		{
			tempI.RemoveHandlerInternal(key,e);
		}
	}
	private event System.EventHandler mHandlerInternal;
	/// <summary>
	/// HandlerInternal must create the key before AddHandlerInternal reads it. This works for IDs
	/// not listed in OnSingletonAwake and for listed ones, whose copied delegate gets e appended.
	/// </summary>
	public static void AddHandler(int key,System.EventHandler e)
	{
		NetMsgQueue tempI=GetInstance();
		if(tempI!=null)
		{
			tempI.HandlerInternal(key);
			tempI.AddHandlerInternal(key,e);
		}
	}
	/// <summary>
	/// Shared by AddMsg and Update to guard MsgQueue.
	/// </summary>
	private object mLock=new object();
	void OnDestroy()
	{
		// Only logs; the queue and the handler map are left as they are.
		Common.Base.GLogger.Log("NetMsgQueue destroyed");
	}
	
	public override void OnUninitSingleton ()
	{
	}
	/// <summary>
	/// Fills MsgHandlers with the current value of each event, so the dictionary holds snapshots
	/// rather than live links to the events. A later write to the same key replaces an earlier one.
	/// </summary>
	protected override void OnSingletonAwake ()
	{
		#region 添加字典里数据，只有数据逻辑需要添加，自动回调就加到这里
		MsgHandlers[(int)ProtoIndexes.G2C_PlayerLogin]=LoginHandler;
		// These replies are keyed by the C2G_LoginCheck and C2G_GetRole IDs, so trace them by
		// those IDs.
		MsgHandlers[(int)ProtoIndexes.C2G_LoginCheck]=LoginCheckG2C;
		MsgHandlers[(int)ProtoIndexes.C2G_GetRole]=GetRoleG2C;
		
		MsgHandlers[(int)ProtoIndexes.G2C_GetBuildings]=GetBuildingsG2C;
		MsgHandlers[(int)ProtoIndexes.G2C_CancelBuildingLevelUp]=CanCelBuildingLevelUPG2C;
		MsgHandlers[(int)ProtoIndexes.G2C_BuildingSpeedLevelUp]=BuildingSpeedLevelUPG2C;
		MsgHandlers[(int)ProtoIndexes.G2C_SetBuildingPos]=SetBuildingPosG2C;
		MsgHandlers[(int)ProtoIndexes.G2CBuildingLevelUpComplete]=BuildingLevelUPCompleted;
		MsgHandlers[(int)ProtoIndexes.G2C_CreateBuilding]=CreateBuildingG2C;
		MsgHandlers[(int)ProtoIndexes.G2C_BuildingLevelUp]=BuildingLevelUPG2C;
		MsgHandlers[(int)ProtoIndexes.G2C_DestroyBuilding]=BuildingDestroyG2C;
	
		MsgHandlers[(int)ProtoIndexes.G2C_GetAllHeros]=G2CGetAllHeros;
		MsgHandlers[(int)ProtoIndexes.G2C_HeroLevelUp]=G2CHeroLevelUP;
		
		MsgHandlers[(int)ProtoIndexes.G2C_HeartBeat]=HeartBeat;
		MsgHandlers[(int)ProtoIndexes.G2C_HeroGradeUp]=G2CHeroGradeUp;
		
		MsgHandlers[(int)ProtoIndexes.G2C_HeroQuicklyRecover]=G2CHeroQuicklyRecover;
		MsgHandlers[(int)ProtoIndexes.G2C_HeroRepatriation]=G2CHeroRepatriation;
		MsgHandlers[(int)ProtoIndexes.G2C_HeroTalentUpLevel]=G2CHeroTalentUpLevel;
		MsgHandlers[(int)ProtoIndexes.G2C_MapResSpeedChange]=MapResSpeedChange;
		MsgHandlers[(int)ProtoIndexes.G2C_MapFightChangePVP]=MapFightChangePVP;
		MsgHandlers[(int)ProtoIndexes.G2C_MapPointPush]=G2CMapPointPush;
		MsgHandlers[(int)ProtoIndexes.G2C_MapLog]=MapLogG2C;

		MsgHandlers[(int)ProtoIndexes.G2C_MapLogCheck]=MapLogCheckG2C;
		MsgHandlers[(int)ProtoIndexes.G2C_OpenCloud]=OpenCloudG2C;
		MsgHandlers[(int)ProtoIndexes.G2C_MapLook]=OnMapLookG2C;
		MsgHandlers[(int)ProtoIndexes.G2C_OpenBox]=OnOpenBoxG2C;
		
		MsgHandlers[(int)ProtoIndexes.G2C_MapDig]=OnMapDigG2C;
		MsgHandlers[(int)ProtoIndexes.G2C_MapAttack]=OnMapAttackG2C;

		
		MsgHandlers[(int)ProtoIndexes.G2C_MapDetectPVE]=OnMapDetectPVEG2C;
		
		MsgHandlers[(int)ProtoIndexes.G2C_MapDetectPVP]=OnMapDetectPVPG2C;
		
		MsgHandlers[(int)ProtoIndexes.G2C_MapPVEFightResult]=OnMapPVEFightResultG2C;
		
		
		
		MsgHandlers[(int)ProtoIndexes.G2C_HeroSoldierTrainingOver]=G2CHeroSoldierTrainningOver;
		


		// These keys lack the G2C prefix but are dispatched the same way as every other entry.
		MsgHandlers[(int)ProtoIndexes.GetFightVideo]=OnGetFightVideo;
		MsgHandlers[(int)ProtoIndexes.GetLogReward]=OnGetLogReward;

		
		MsgHandlers[(int)ProtoIndexes.QueryAttackResult]=OnAttackCalcResult;
		MsgHandlers[(int)ProtoIndexes.QueryAdventureResult]=OnAdventureResult;
		MsgHandlers[(int)ProtoIndexes.QueryAttackLoadStatus]=OnAttackLoadStatus;
		// QueryKingSwitchAttackResult and DefenceFightResult both get OnKingDefenceFight, so
		// packages with either ID reach the same handlers.
		MsgHandlers[(int)ProtoIndexes.QueryKingSwitchAttackResult]=OnKingDefenceFight;
		MsgHandlers[(int)ProtoIndexes.DefenceFightResult]=OnKingDefenceFight;
		
		
		
		
		
		MsgHandlers[(int)ProtoIndexes.G2C_HeroRequestRandom]=G2CHeroRequestRandom;	
		
		MsgHandlers[(int)ProtoIndexes.G2C_HeroSoldierAll]=G2CHeroSoldierAll;
		
		MsgHandlers[(int)ProtoIndexes.G2C_ItemRequestInfo]=G2CItemRequestInfo;
		MsgHandlers[(int)ProtoIndexes.G2C_ItemSale]=G2CItemSale;
		MsgHandlers[(int)ProtoIndexes.G2C_ItemComposeAndUse]=G2CItemComposeAndUse;
		MsgHandlers[(int)ProtoIndexes.G2C_TreassureRequestInfo]=G2CTreassureRequestInfo;
		MsgHandlers[(int)ProtoIndexes.G2C_TreasuresLevelup]=G2CTreasuresLevelup;
		MsgHandlers[(int)ProtoIndexes.G2C_TreasuresSale]=G2CTreasuresSale;
		MsgHandlers[(int)ProtoIndexes.G2C_TreasuresEquip]=G2CTreasuresEquip;

		
		MsgHandlers[(int)ProtoIndexes.G2C_ResBuildingLevelUp]=G2CResBuildingLevelUp;
		MsgHandlers[(int)ProtoIndexes.G2C_ResBuildingLevelUpComplete]=G2CResBuildingLevelUpComplete;
		MsgHandlers[(int)ProtoIndexes.G2C_ResBuildingLevelUpQuickly]=G2CResBuildingLevelUpQuickly;
		MsgHandlers[(int)ProtoIndexes.G2C_ResBuildingLoadInfo]=G2CResBuildingLoadInfo;
		MsgHandlers[(int)ProtoIndexes.G2C_ResBuildingResourceCollect]=G2CResBuildingResourceCollect;
		MsgHandlers[(int)ProtoIndexes.G2C_BarrackSelectHeros]=G2CBarrackSelectHeors;
		MsgHandlers[(int)ProtoIndexes.G2C_BarrackLookHeros]=G2CBarrackLookHeros;
		
		
		
		// G2CLoadBuildingsQueried is routed to G2CPitfallAndTotemLoad, so the ID and event names
		// differ here.
		MsgHandlers[(int)ProtoIndexes.G2CLoadBuildingsQueried]=G2CPitfallAndTotemLoad;
		MsgHandlers[(int)ProtoIndexes.G2CCreatePitfallOrTotem]=G2CPitfallOrTotemSet;
		MsgHandlers[(int)ProtoIndexes.G2CTrapTotemRecover]=G2cTrapTotemRecover;
		MsgHandlers[(int)ProtoIndexes.G2CTrapTotemLevelUp]=G2cTrapTotemLevelUp;
		MsgHandlers[(int)ProtoIndexes.G2CTrapTotemLevelUpComplete]=G2cTrapTotemLevelUpComplete;
		MsgHandlers[(int)ProtoIndexes.G2CTrapTotemLevelUpSpeed]=G2cTrapTotemLevelUpSpeed;
		MsgHandlers[(int)ProtoIndexes.G2CTrapTotemEvolve]=G2cTrapTotemEvoLve;
		
		// The G2C_Rewards IDs feed the G2CUserGuide events, so search by ID when tracing these
		// replies.
		MsgHandlers[(int)ProtoIndexes.G2C_RewardsLoad]=G2CUserGuideLoad;
		MsgHandlers[(int)ProtoIndexes.G2C_RewardsChapterCompleted]=G2CUserGuideChapterCompleted;
		
		MsgHandlers[(int)ProtoIndexes.G2C_GetAllCaptinAttributes]=G2CCaptainLoad;
		MsgHandlers[(int)ProtoIndexes.G2C_CaptainSkillLevelUp]=G2CCaptainSkillLevelUp;
		MsgHandlers[(int)ProtoIndexes.G2C_CaptainRecoverComplete]=G2CCaptainRecoverComplete;
		MsgHandlers[(int)ProtoIndexes.G2C_CaptainRecoverSpeed]=G2CCaptainRecoverSpeed;
		MsgHandlers[(int)ProtoIndexes.G2C_CaptainFightReady]=G2CCaptainFightReady;
		
		MsgHandlers[(int)ProtoIndexes.G2C_ExcuteGmCmd]=G2CExcuteGmCmd;
		MsgHandlers[(int)ProtoIndexes.G2C_FriendGetAllData]=G2CFriendLoad;
		MsgHandlers[(int)ProtoIndexes.G2C_FriendReqAdd]=G2CFriendReqAdd;
		MsgHandlers[(int)ProtoIndexes.G2C_FriendReqAddPush]=G2CFriendReqAddPush;
		MsgHandlers[(int)ProtoIndexes.G2C_FriendDealReq]=G2CFriendDealReq;
		MsgHandlers[(int)ProtoIndexes.G2C_FriendDealReqPush]=G2CFriendDealReqPush;
		MsgHandlers[(int)ProtoIndexes.G2C_FriendDelete]=G2CFriendDelete;
		MsgHandlers[(int)ProtoIndexes.G2C_FriendDeletePush]=G2CFriendDeletePush;
		MsgHandlers[(int)ProtoIndexes.G2C_FriendSendPower]=G2CFriendSendPower;
		MsgHandlers[(int)ProtoIndexes.G2C_PriendSendPowerPush]=G2CFriendSendPowerPush;
		MsgHandlers[(int)ProtoIndexes.G2C_FriendSendChat]=G2CFriendSendChat;
		MsgHandlers[(int)ProtoIndexes.G2C_FriendSendChatPush]=G2CFriendSendChatPush;
		// GetRoleBuildingAndHandsInfo packages go to G2CLoadOtherInfo.
		MsgHandlers[(int)ProtoIndexes.GetRoleBuildingAndHandsInfo]=G2CLoadOtherInfo;
		MsgHandlers[(int)ProtoIndexes.G2C_FriendMaybe]=G2CFriendMaybe;
		MsgHandlers[(int)ProtoIndexes.G2C_FriendDatasChangePush]=G2CFriendDatasChangePush;
		
		MsgHandlers[(int)ProtoIndexes.G2C_SignLoad]=G2CSignLoad;
		MsgHandlers[(int)ProtoIndexes.G2C_SignLoadResult]=G2CSignLoadResult;
		MsgHandlers[(int)ProtoIndexes.G2C_ChangePhoto]=G2CChangePhoto;
		
		MsgHandlers[(int)ProtoIndexes.G2C_ChatWordSend]=G2CChatWordSend;
		MsgHandlers[(int)ProtoIndexes.G2C_ChatWordRequest]=G2CChatWordRequest;
		
		// A new ID added in this block gets only the handlers subscribed to its event before this
		// method runs. Anything attached later must go through AddHandler.
		MsgHandlers[(int)ProtoIndexes.G2C_GetDeadlineReward]=G2CGetDeadlineReward;
		
		#endregion 添加字典里数据，只有数据逻辑需要添加，自动回调就加到这里
	}
}

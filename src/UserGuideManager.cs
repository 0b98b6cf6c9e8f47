/*
 * Runs a step-by-step tutorial as a state machine keyed by one shared GuideStepInfo, which holds a
 * guide group and a step number. Game screens broadcast Messenger events, and each handler checks
 * the current group and step, moves the step on, and then opens a dialogue through
 * CreateGuideWordCanvas, points the guide agent at a target through SendGuideStepBase, moves the
 * camera with a DOTween tween, or locks and unlocks input through the two white lists. Finished
 * groups are kept in mGroupFlags and reported to the server by CompleteGroup. On scene entry,
 * OnEnterSceneDelay walks the groups in a fixed order and starts the first one whose predecessor
 * is done and whose GetSpecialGuideGroupIfOk check passes. Closed dialogues come back through
 * OnCloseGuideWord, and the scripted fight steps continue through EnterNextStep after camera
 * tweens and timed delays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using NetProto;
using DG.Tweening;
using Firebase.Analytics;
using Common.Base;

/// <summary>
/// Built once through the Singleton base. The constructor both seeds the completion flags and
/// subscribes the event handlers, so no guide event is handled before the instance exists.
/// </summary>
public class UserGuideManager : Singleton<UserGuideManager>
{
	/// <summary>
	/// When UserGuideWhiteList.IfExcuteGuide is false, every group in mGroupIds is marked done and
	/// the method returns before any Messenger or network handler is registered, so none of the
	/// handlers below runs for this instance.
	/// </summary>
	public UserGuideManager()
	{
		if (UserGuideWhiteList.IfExcuteGuide == false)
		{
			// Dictionary.Add throws on a duplicate key, so mGroupIds must list each group once;
			// the same holds for the loop in the guided path below.
			for (int i = 0; i < mGroupIds.Length; i++)
			{
				mGroupFlags.Add(mGroupIds[i], true);
			}
			return;
		}
		GLogger.LogInformation(1, "userGuide", "初始化指引");
		for (int i = 0; i < mGroupIds.Length; i++)
		{
			// A group counts as done when its enum value, cast to uint, is in guideDoneIDs. For
			// example, if guideDoneIDs holds only (uint)GuideGroupEnum.BuildJianTa, BuildJianTa
			// starts as true and every other group starts as false.
			bool exe = UserGuideWhiteList.guideDoneIDs.Contains((uint)mGroupIds[i]);
			mGroupFlags.Add(mGroupIds[i], exe);
		}
		// Resets the shared step state before any handler can read it, so the first scene or
		// camera event starts from no running group.
		mGuideStepInfo.Clean();
		// Message 20701 is routed to OnCompleteGuideGroupResponse, which parses it as
		// msg_g2c_guide_chapter_completed, the counterpart type of the msg_c2g message that
		// CompleteGroup sends under 10701.
		NetMsgQueue.AddHandler(20701
			,OnCompleteGuideGroupResponse);

		// Most handlers below compare the current group and step and return without effect when
		// they do not match, so an event fired at an unexpected step is simply ignored.
		Messenger.AddListener("NOTIFY_BARRACK_DESTROY", OnBarrackDestroy);
		// ENTER_SCENE goes to OnEnterSceneDelay, which chooses and starts the next group, while
		// ENTER_SCENE_NO_DELAY goes to OnEnterScene, which records the scene and locks input; both
		// write curSceneType.
		Messenger.AddListener<SceneType, string>("ENTER_SCENE", OnEnterSceneDelay);
		Messenger.AddListener<SceneType, string>("ENTER_SCENE_NO_DELAY", OnEnterScene);
		Messenger.AddListener("NOTIFY_CAMERA_START_MOVE_OVER", OnCameraStartMoveOver);
		Messenger.AddListener("CLOSE_GUIDE_WORD", OnCloseGuideWord);
		Messenger.AddListener("OPEN_CREATE_BUILDING_PANEL", OnOpenCreateBuildingPanel);
		Messenger.AddListener<BuildwType>("CREATE_BUILDING_SWITCH_PANEL", OnCreateBuildingSwitchPanel);
		Messenger.AddListener("OPEN_CREATE_BUILDING_CONFIRM", OnOpenCreateBuildingConfirmPanel);
		Messenger.AddListener<int>("NOTIFY_BUILDING_CREATE", OnCreateBuilding);
		Messenger.AddListener<MapBuildingCreateableType>("NOTIFY_UPLEVEL_BUILDING_DONE", OnUpLevelBuildingDone);
		Messenger.AddListener<MapBuildingCreateableType>("NOTIFY_CREATE_BUILDING_DONE", OnCreateBuildingDone);
		Messenger.AddListener("NOTIFY_OPEN_SQUAD", OnOpenSquadCanvas);
		Messenger.AddListener("NOTIFY_OPEN_PUB", OnOpenPubCanvas);
		Messenger.AddListener("NOTIFY_ON_GET_PUB_HERO", OnGetPubHero);
		Messenger.AddListener("NOTIFY_ON_GET_PUB_HERO_CLOSE", OnGetPubHeroClose);
		Messenger.AddListener("NOTIFY_CLOSE_PUB", OnPubCanvasClose);
		Messenger.AddListener("NOTIFY_CLOSE_SQUAD", OnSquadCanvasClose);
		Messenger.AddListener("NOTIFY_OPEN_SQUAD_SET_HERO_PANEL", OnSquadSetHeroPanelOpen);
		Messenger.AddListener("NOTIFY_CLOSE_SQUAD_SET_HERO_PANEL", OnSquadSetHeroPanelClose);
		Messenger.AddListener("NOTIFY_SET_HERO_BATTLE", OnSetHeroBattle);
		Messenger.AddListener("NOTIFY_OPEN_ENEMY_STRONGHOLDPANEL", OnOpenEnemyStrongHoldPanel);
		Messenger.AddListener("NOTIFY_PLACE_ARMY", OnPlaceOneArmy);
		Messenger.AddListener("NOTIFY_FIGHT_HERO_SELECT", OnFightHeroSelect);
		Messenger.AddListener("NOTIFY_FIGHT_CAPTAIN_SELECT", OnFightCaptainSelect);
		Messenger.AddListener("NOTIFY_FIGHT_SKILL_SELECT", OnFightSkillSelect);
		Messenger.AddListener("NOTIFY_PLACE_SKILL", OnPlaceOneSkill);
		Messenger.AddListener("NOTIFY_CANMDER_SKILL_START", OnPlaceDragonSkill);
		Messenger.AddListener<bool>("NOTIFY_FIGHT_RESULT_SHOW", OnFightResultShow);
		Messenger.AddListener("NOTIFY_CLICK_RETURN_MAP_FROM_BATTLE", OnReturnMapClick);
		Messenger.AddListener<bool>("NOTIFY_BUILDING_AMONG_BTN", OnBuildingAmongBtnChange);
		Messenger.AddListener("NOTIFY_BUILDING_UPLEVEL_PANEL_OPEN", OnBuildingUplevelPanelOpen);
		Messenger.AddListener<int>("NOTIFY_BUILDING_UPLEVEL_CLICK", OnBuildingUplevelClick);
		Messenger.AddListener("NOTIFY_BARRACKS_PANEL_OPEN", OnBarracksPanelOpen);
		Messenger.AddListener("NOTIFY_BARRACKS_SET_HERO", OnBarrackSetHero);
		Messenger.AddListener("NOTIFY_BARRACKS_PANEL_CLOSE", OnBarrackPanelClose);
		Messenger.AddListener("NOTIFY_OPEN_DEFENCE_STRONGHOLDPANEL", OnOpenDefenceStrongHoldPanel);
		Messenger.AddListener("NOTIFY_OPEN_SQUAD_CANVAS_WHEN_CAN_SUPPLY_SOLDIER", OnOpenSquadCanvasWhenCanSupplySoldier);
		Messenger.AddListener("NOTIFY_SQUAD_CANVAS_SUPPLY_SOLDIER_DONE", OnSquadCanvasSupplySoldierDone);
		Messenger.AddListener("NOTIFY_RESOURCEBUILDING_CANVAS_OPEN", OnResourceBuildingCanvasOpen);
		Messenger.AddListener("NOTIFY_RB_UPLEVEL_DONE", OnRBUplevelDone);
		Messenger.AddListener("NOTIFY_RESOURCEBUILDING_CANVAS_CLOSE", OnResourceBuildingCanvasClose);
		Messenger.AddListener<HeroListItemType, bool>("NOTIFY_OPEN_HEROLIST_PANEL", OnHeroListPanelOpen);
		Messenger.AddListener("NOTIFY_HERO_UPLEVEL_DONE", OnHeroUpLevelDone);
		Messenger.AddListener("NOTIFY_CLOSE_HERO_PANEL", CloseHeroPanel);
		Messenger.AddListener("NOTIFY_HERO_INFOTOP_OPEN", OnHeroInfomationTopPanelOpen);
		Messenger.AddListener("NOTIFY_HERO_UPSKILL_SURE_OPEN", OnHeroUpSkillSurePanelOpen);
		Messenger.AddListener("NOTIFY_HERO_UPSKILL_STONE_CONTAINER_OPEN", OnHeroUpSkillStoneContainerOpen);
		Messenger.AddListener("NOTIFY_HERO_UPSKILL_STONE_SELECT", OnHeroUpSkillStoneSelect);
		Messenger.AddListener("NOTIFY_HERO_UPSKILL_DONE", OnHeroUpSkillDone);
		Messenger.AddListener("NOTIFY_HERO_UPSKILL_SURE_CLOSE", OnHeroUpSkillSurePanelClose);
		Messenger.AddListener<ArmyHeroData, HeroListItemType>("HERO_Base_Select", OnHeroListItemSelect);
		Messenger.AddListener("NOTIFY_HERO_INFOTOP_CLOSE", OnHeroInfomationTopPanelClose);
		Messenger.AddListener("NOTIFY_HERO_UP_GRADE_OPEN", OnHeroUpGradeSurePanelOpen);
		Messenger.AddListener("NOTIFY_OPEN_GET_CAPTAIN", OnGetCaptainOpen);
		Messenger.AddListener("NOTIFY_CLOSE_GET_CAPTAIN", OnGetCaptainClose);
		Messenger.AddListener("NOTIFY_CLOSE_CAPTAIN_CANVAS", OnCaptainCanvasClose);
		Messenger.AddListener("NOTIFY_OPEN_CAPTAIN_CANVAS", OnCaptainCanvasOpen);
		Messenger.AddListener("NOTIFY_LOAD_SCENE", OnStartLoadScene);
		Messenger.AddListener("COMMANDERPLACE", OnCommanderPlace);
		Messenger.AddListener<int>("NOTIFY_OPEN_CLOUD", OpenCloud);
		Messenger.AddListener<int>("NOTIFY_CLICK_CLOUD", ClickCloud);
		Messenger.AddListener("NOTIFY_HERO_UP_GRADE_DONE", OnHeroUpgradeDone);
		Messenger.AddListener("NOTIFY_HERO_UP_GRADE_SUCCESS_OPEN", OnHeroUpGradeSuccessOpen);
		Messenger.AddListener("NOTIFY_HERO_UP_GRADE_SUCCESS_CLOSE", OnHeroUpGradeSuccessClose);
		Messenger.AddListener("NOTIFY_SET_CAPTAIN_OPEN", OnSquadSetCaptainPanelOpen);
		Messenger.AddListener("NOTIFY_SET_CAPTAIN_BATTLE", OnSetCaptainBattle);
		Messenger.AddListener("NOTIFY_SET_CAPTAIN_PANEL_CLOSE", OnSquadSetCaptainPanelClose);
		Messenger.AddListener("NOTIFY_OPEN_TASKS", OnOpenTasks);
		Messenger.AddListener("NOTIFY_QUWST_REWARD", OnQuwstReward);
		Messenger.AddListener("NOTIFY_OPEN_GENERAL_GET_OBJ", OnOpenGetObjPanel);
		Messenger.AddListener("NOTIFY_CLOSE_GENERAL_GET_OBJ", OnCloseGetObjPanel);
		Messenger.AddListener("NOTIFY_CLOSE_TASKS", OnCloseTasks);
		Messenger.AddListener("NOTIFY_HIDE_FINGER", OnHideFinger);
		// The camera auto-move callback passes back the step info and the target object;
		// OnCameraMoveDone uses that object for the 3D arrow and, for some groups, as the only
		// white-list entry.
		Messenger.AddListener<GuideStepInfo, GameObject>("NOTIFY_CAMERA_AUTO_MOVE_END_GUIDE", OnCameraMoveDone);
		Messenger.AddListener("NOTIFY_OPEN_SET_CANVAS", OnOpenSetCanvas);
		Messenger.AddListener("NOTIFY_OPEN_CHANGE_PHOTO_PANEL", OnOpenChangePhotoPanel);
		Messenger.AddListener("NOTIFY_CLOSE_CHANGE_PHOTO_PANEL", OnCloseChangePhotoPanel);
		Messenger.AddListener("NOTIFY_CLOSE_SET_CANVAS", OnCloseSetCanvas);
		Messenger.AddListener("NOTIFY_FIGHT_CAMERA_MOVE_OVER", OnFightCameraMoveOver);
		Messenger.AddListener("NOTIFY_CLOSE_BASE_NOT_MAIN_PANEL", OnCloseBaseNotMainPanel);
		Messenger.AddListener("NOTIFY_UNlOCK_CLOUD", OnUnlockResPoint);
		// Acknowledgement from the guide agent; OnAgentReceiveInfo clears the pending record made
		// by SendGuideStepBase when its group and step match.
		Messenger.AddListener<GuideStepInfo>("NOTIFY_GUIDE_AGENT_RECEIVE", OnAgentReceiveInfo);
		Messenger.AddListener("NOTIFY_OPEN_GROUP_BATTLE_PANEL", OnPveBattleOpen);
		Messenger.AddListener("NOTIFY_OPEN_BIND_FACEBOOK", OnOpenBindFaceBookInSetcavas);
		Messenger.AddListener("NOTIFY_BindFaceBookBtnClick", OnBindFacebookBtnClick);
	}
	/// <summary>
	/// Last scene type reported by either scene-entry handler; it reads Main until the first scene
	/// event arrives.
	/// </summary>
	private SceneType curSceneType = SceneType.Main;
	/// <summary>
	/// Most recent placement marker spawned in the ShowFight flow. Markers are removed by name in
	/// CleanPlaceArmyPoint, not through this field, so older markers are still found there.
	/// </summary>
	private GameObject mPlaceArmyPointForShowFight;
	/// <summary>
	/// Supplied from outside through SetMoveControllerForSpecial. OnCloseGuideWord resumes it and
	/// drops the reference at ShowDefenceFight step 170, so it must be set before that dialogue
	/// closes.
	/// </summary>
	private MoveController mMoveControllerForSpecial;
	/// <summary>
	/// Added to the user-guide white list 0.3 s after a skill is selected at ShowFight step 30400;
	/// supplied from outside through SetBuildingForUseSkill.
	/// </summary>
	private GameObject mBuildingForUseSkill;
	public void SetBuildingForUseSkill(GameObject building)
	{
		mBuildingForUseSkill = building;
	}
	/// <summary>
	/// Every group this manager tracks. The constructor creates one mGroupFlags entry per item, and
	/// mGroupFlags[...] lookups elsewhere throw KeyNotFoundException for any group left out of this
	/// array. The order here does not sequence the groups; OnEnterSceneDelay and the step handlers
	/// do.
	/// </summary>
	GuideGroupEnum[] mGroupIds = new GuideGroupEnum[]
	{
		GuideGroupEnum.BuildJianTa,
		GuideGroupEnum.ShowDefenceFight,
		GuideGroupEnum.ShowFight,
		GuideGroupEnum.UpLevelBaseTo2,
		GuideGroupEnum.BuildQiShiDaTing,
		GuideGroupEnum.ExplorePub,
		GuideGroupEnum.UpHeroLevel,
		GuideGroupEnum.UpHeroSkill,
		GuideGroupEnum.UpHeroGrade,
		GuideGroupEnum.BuildHuiTuShi,
		GuideGroupEnum.DragonsUnlock,
		GuideGroupEnum.UnlockCloud,
		GuideGroupEnum.SetAllBattle,
		GuideGroupEnum.Mission1_1,
		GuideGroupEnum.UnlockJinKuang,
		GuideGroupEnum.BuildRsBuild,
		GuideGroupEnum.UpLevelJinKuang,
		GuideGroupEnum.BuildJinKu,
		GuideGroupEnum.BuildMuCaiKu,
		GuideGroupEnum.UpLevelBaseTo3,
		GuideGroupEnum.GetAchievement,
		GuideGroupEnum.ChoosePlayerPhoto,
		GuideGroupEnum.FaceBookMache,
		GuideGroupEnum.FaceBookShow,
		GuideGroupEnum.GuideEnd,
		GuideGroupEnum.EnterMap,
		GuideGroupEnum.EnterBase

	};
	/// <summary>
	/// True means the group is done. Seeded in the constructor and set only by CompleteGroup, which
	/// writes true, so no code in this class turns a group back to not done.
	/// </summary>
	Dictionary<GuideGroupEnum, bool> mGroupFlags = new Dictionary<GuideGroupEnum, bool>();
	/// <summary>
	/// Current group and step shared by every handler. Step values are per-group labels rather than
	/// counters, so jumps such as 4 to 145, 30000 to 30020 or 9 to 195 are part of the flow.
	/// </summary>
	GuideStepInfo mGuideStepInfo = new GuideStepInfo();
	/// <summary>
	/// A queue of group numbers created with the manager.
	/// </summary>
	Queue<int> mDelayGroups = new Queue<int>();

	/// <summary>
	/// Pans the camera to a configured position over a configured time after a barrack is
	/// destroyed; the chain continues in OnCameraMoveEndAfterBarrackDestroy and then, 0.5 s later,
	/// in EnterNextStep.
	/// </summary>
	void OnBarrackDestroy()
	{
		//让镜头移过来
		Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
		MainCamera.GetInstance().gameObject.transform.DOMove(GuideCanvasController.GetInstance().CameraMoveEndPosAfterBarrackDestroy
		                                                       ,GuideCanvasController.GetInstance().CameraMoveTimeAfterBarrackDestroy)
			.Play().OnComplete(OnCameraMoveEndAfterBarrackDestroy);
	}

	void OnCameraMoveEndAfterBarrackDestroy()
	{
		// Once the camera has arrived, land touches, the camera and both white lists are locked
		// and the game is paused, so the player cannot act while the next dialogue is prepared.
		UserGuideWhiteList.IfCanTouchLand = false;
		Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
		EventTriggerManager.ClearWhiteList();
		UserGuideWhiteList.ClearWhiteList();
		EventTriggerManager.AddWhiteList(null);//禁止点击一切UI
		UserGuideWhiteList.AddWhiteList(null);
		Messenger.Broadcast<bool>("NOTIFY_PAUSE",true);
		// A 0.5 s wait after pausing before EnterNextStep runs with whatever step is current at
		// that moment.
		MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(OnCameraMoveEndAndPauseAfterBarrackDestroy,0.5f,0);
	}

	void OnCameraMoveEndAndPauseAfterBarrackDestroy(params object[] parameters)
	{
		EnterNextStep();
	}

	public MoveController GetMoveControllerForSpecial()
	{
		return mMoveControllerForSpecial;
	}

	public void SetMoveControllerForSpecial(MoveController controller)
	{
		mMoveControllerForSpecial =controller;
	}
	/// <summary>
	/// Lets outside code set the group and step directly. Handlers match against these values, so a
	/// pair that no handler expects leaves the guide waiting until some event for that pair
	/// arrives.
	/// </summary>
	public void SetGuideStepInfo(GuideGroupEnum group,int step)
	{
		mGuideStepInfo.Group = group;
		mGuideStepInfo.Step = step;
	}

	public GuideStepInfo GetGuideStepInfo()
	{
		return mGuideStepInfo;
	}

	/// <summary>
	/// Removes the guide arrow on NOTIFY_HIDE_FINGER without changing the group or step.
	/// </summary>
	void OnHideFinger()
	{
		MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
	}

	/// <summary>
	/// Runs when the opening camera move ends. An undone and eligible BuildJianTa is set to step 1
	/// and its dialogue opened directly, bypassing StartGroup, so StartGroup's arrow clearing,
	/// white-list reset and IsNowInGuide flag are not applied. An undone ShowDefenceFight starts
	/// its scripted camera move instead. When both are done, normal routing runs through
	/// OnEnterSceneDelay for the Main scene.
	/// </summary>
	void OnCameraStartMoveOver()
	{
		if(!mGroupFlags[GuideGroupEnum.BuildJianTa]
		   && GetSpecialGuideGroupIfOk(GuideGroupEnum.BuildJianTa))
		{
			mGuideStepInfo.Group = GuideGroupEnum.BuildJianTa;
			mGuideStepInfo.Step = 1;
			CreateGuideWordCanvas(mGuideStepInfo);
		}
		else if (!mGroupFlags[GuideGroupEnum.ShowDefenceFight])
		{
			// Sets ShowDefenceFight step 1 without StartGroup, then locks all input before the
			// camera move so the player cannot interfere with the scripted defence fight.
			mGuideStepInfo.Group = GuideGroupEnum.ShowDefenceFight;
			mGuideStepInfo.Step = 1;
			EventTriggerManager.ClearWhiteList();
			EventTriggerManager.AddWhiteList(null);//禁止点击一切UI
			UserGuideWhiteList.ClearWhiteList();
			UserGuideWhiteList.AddWhiteList(null);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			UserGuideWhiteList.IfCanTouchLand = true;
			MainUiNames[] uiNames = new MainUiNames[] {
				
			};
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			BuildingEditor.GetInstance().SetCurSelectedBuilding(null);
			// Uses the same target, duration and completion handler as OnCreateBuildingDone uses
			// after the BuildJianTa building, so both ways into ShowDefenceFight continue from
			// OnCameraMoveEndAfterBuildingCreate.
			MainCamera.GetInstance().gameObject.transform.DOMove(GuideCanvasController.GetInstance().CameraTarPosAfterBuildingCreate
			                                                       ,GuideCanvasController.GetInstance().CameraMoveTimeAfterBuildingCreate)
				.Play().OnComplete(OnCameraMoveEndAfterBuildingCreate);

		}
		else
		{
			// With both opening groups done, this falls back to the ordinary Main scene routing
			// with an empty scene name.
			OnEnterSceneDelay(SceneType.Main, string.Empty);
		}
	}


	/// <summary>
	/// Before a scene load, removes the arrow and clears the event-trigger white list; the check
	/// skips both when GuideCanvasController.GetInstance returns null.
	/// </summary>
	void OnStartLoadScene()
	{
		if(GuideCanvasController.GetInstance() != null)
		{
			GuideCanvasController.GetInstance().ClearArrow();
			EventTriggerManager.ClearWhiteList();
		}
	}


	private void SendHideAmongBuildingBtnMessage()
	{
		Messenger.Broadcast("NOTIFY_HIDE_BUILDING_AMONG_BTN");
	}

	/// <summary>
	/// Decides whether a group may start now, based on player state, and returns false once the
	/// group is done. As a side effect it completes groups whose goal the player already reached
	/// another way. For example, with the base at level 2 and building type 61201 already present,
	/// BuildJinKu gets ok false, CompleteGroup marks it done, and the method returns false.
	/// </summary>
	private bool GetSpecialGuideGroupIfOk(GuideGroupEnum groupEnum)
	{
		bool ok = false;
		switch(groupEnum)
		{
			case GuideGroupEnum.UpHeroSkill:
				
				// UpHeroSkill and several other groups need the base building at exactly level 2,
				// unlike GetAchievement and ChoosePlayerPhoto, which accept level 2 or higher.
				ok = Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() == 2;
				break;
			case GuideGroupEnum.UpHeroGrade:
				ok = Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() == 2;
				break;
			case GuideGroupEnum.BuildJinKu:
				// The building groups follow one pattern: eligible at base level 2 while the
				// building type is missing, and completed on sight once it exists.
				ok = (Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() == 2) && !Singleton<PlayerData>.GetInstance().HasBuildingType(61201);
				if(Singleton<PlayerData>.GetInstance().HasBuildingType(61201)
				   && !mGroupFlags[groupEnum])
				{
					CompleteGroup(groupEnum);
				}
				break;
			case GuideGroupEnum.BuildMuCaiKu:
				ok = (Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel()== 2)  && !Singleton<PlayerData>.GetInstance().HasBuildingType(61301);
				if(Singleton<PlayerData>.GetInstance().HasBuildingType(61301)
				   && !mGroupFlags[groupEnum])
				{
					CompleteGroup(groupEnum);
				}
				break;
			case GuideGroupEnum.UpLevelBaseTo3:
				ok = Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() == 2;
				// UpLevelBaseTo3 may start at level 2 and is completed on sight when the base is
				// at level 3.
				if(Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() == 3
				   && !mGroupFlags[groupEnum])
				{
					CompleteGroup(groupEnum);
				}
				break;
			case GuideGroupEnum.BuildJianTa:
				// BuildJianTa is eligible while exactly one building of type 20101 exists and is
				// completed when there are exactly two; with zero, or three or more, it neither
				// starts nor completes here.
				ok = (Singleton<PlayerData>.GetInstance().GetBuildingTypeCount(20101)==1);
				if(Singleton<PlayerData>.GetInstance().GetBuildingTypeCount(20101)==2 && !mGroupFlags[groupEnum])
				{
					CompleteGroup(groupEnum);
				}
				break;
			case GuideGroupEnum.ShowDefenceFight:
				{
					// Always eligible, so only the completion flag gates ShowDefenceFight.
					ok = true;
				}
				break;
			case GuideGroupEnum.ShowFight:
			{
				// Eligible only when MapDataManager reports map 100001.
				ok = MonoSingleton<MapDataManager>.GetInstance().HasSpecifyMapID(100001);
			}
				break;
			case GuideGroupEnum.UpLevelBaseTo2:
			{
                ok = Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() == 1;
                // UpLevelBaseTo2 is eligible at base level 1 and completed on sight at level 2.
                if(Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() == 2 && !mGroupFlags[groupEnum])
				{
					CompleteGroup(groupEnum);
				}
			}
				break;
			case GuideGroupEnum.BuildQiShiDaTing:		
			{
                ok = Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() == 2 && !Singleton<PlayerData>.GetInstance().HasBuildingType(60101);
                if(Singleton<PlayerData>.GetInstance().HasBuildingType(60101) && !mGroupFlags[groupEnum])
                {
                    CompleteGroup(groupEnum);
                }
			}
				break;
			case GuideGroupEnum.ExplorePub:
			{
                ok = (Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() == 2);
			}		
				break;
			case GuideGroupEnum.UpHeroLevel:
				{
                    ok = (Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() == 2); 
                    // LessThanFull becomes true if any hero is exactly level 9; if none is, the
                    // group is completed here. For example, heroes at levels 3 and 9 keep it open,
                    // while heroes at levels 3 and 10, or an empty hero list, complete it.
                    bool LessThanFull = false;
					List<ArmyHeroData> temHeroes = ArmyHeroManager.GetInstance().GetHeros();
					for (int i = 0; i < temHeroes.Count; i ++)
					{
						if (temHeroes[i].level == 9)
						{
							LessThanFull = true;
						}
					}
					if (!LessThanFull && !mGroupFlags[groupEnum])
					{
						CompleteGroup(groupEnum);
					}
				}
				break;
			case GuideGroupEnum.BuildHuiTuShi:		
				{
					ok = (Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() == 2) && !Singleton<PlayerData>.GetInstance().HasBuildingType(60401);
					if (Singleton<PlayerData>.GetInstance().HasBuildingType(60401) && !mGroupFlags[groupEnum])
					{
						CompleteGroup(groupEnum);
					}
				}		
				break;
			case GuideGroupEnum.DragonsUnlock:
			{
                ok = Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() == 2;
			}		
				break;
			case GuideGroupEnum.UnlockCloud:
                // UnlockCloud requires building type 60401, the same type BuildHuiTuShi checks
                // for.
                ok = (Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() == 2) && Singleton<PlayerData>.GetInstance().HasBuildingType(60401);
				break;
			case GuideGroupEnum.SetAllBattle:
			{
                ok = Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() == 2;
			}
				break;
			case GuideGroupEnum.Mission1_1:
				// Mission1_1 also needs MapDataManager to report map 100003.
				ok = (Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() == 2)
					&& MonoSingleton<MapDataManager>.GetInstance().HasSpecifyMapID(100003);
				break;
			case GuideGroupEnum.UnlockJinKuang:
			{
                ok = Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() == 2;
			}
				break;
			case GuideGroupEnum.BuildRsBuild:
			{
                ok = (Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() == 2) && !Singleton<PlayerData>.GetInstance().HasBuildingType(60301);
                if(Singleton<PlayerData>.GetInstance().HasBuildingType(60301) && !mGroupFlags[groupEnum])
                {
                    CompleteGroup(groupEnum);
                }
			}
				break;
			case GuideGroupEnum.UpLevelJinKuang:
			{
                // UpLevelJinKuang requires building type 60301, the type BuildRsBuild checks for.
                ok = (Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() == 2) && Singleton<PlayerData>.GetInstance().HasBuildingType(60301);
			}
				break;
			case GuideGroupEnum.GetAchievement:
			{
                ok = Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() >= 2;
			}
				break;
			case GuideGroupEnum.ChoosePlayerPhoto:
			{
                ok = Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() >= 2;
			}
				break;
			case GuideGroupEnum.FaceBookMache:
			{
				// Eligible only while the account is not bound to Facebook; a bound account has
				// the group completed here.
				ok = !PlayerManager.GetInstance().BindFacebok;
				if (PlayerManager.GetInstance().BindFacebok && !mGroupFlags[GuideGroupEnum.FaceBookMache])
				{
					CompleteGroup(GuideGroupEnum.FaceBookMache);
				}
			}
				break;
			case GuideGroupEnum.GuideEnd:
				// GuideEnd, EnterMap and EnterBase have no condition besides their completion
				// flag.
				ok = true;
				break;
			case GuideGroupEnum.EnterMap:
				ok = true;
				break;
			case GuideGroupEnum.EnterBase:
				ok = true;
				break;
            // Any other group, FaceBookShow among them, keeps ok false, so StartGroup refuses it.
            default:
				break;
		}
		// The flag is read after the switch, so a group completed by the side effects above
		// already returns false in the same call.
		return ok && !mGroupFlags[groupEnum];
	}

	/// <summary>
	/// Records the scene and locks all input at once. The second block repeats the same lock when
	/// the scene is Main and ifClean reports true. In this class, OnEnterSceneDelay is the scene
	/// handler that can release the lock.
	/// </summary>
	void OnEnterScene(SceneType arg1, string arg2)
	{
        curSceneType = arg1;
        EventTriggerManager.ClearWhiteList();
        UserGuideWhiteList.ClearWhiteList();
        EventTriggerManager.AddWhiteList(null);//禁止点击一切UI
        UserGuideWhiteList.AddWhiteList(null);
        Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);

        if (curSceneType == SceneType.Main
            && mGuideStepInfo.ifClean())
        {
            EventTriggerManager.ClearWhiteList();
            UserGuideWhiteList.ClearWhiteList();
            EventTriggerManager.AddWhiteList(null);//禁止点击一切UI
            UserGuideWhiteList.AddWhiteList(null);
            Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);
        }
	}
    /// <summary>
    /// Routes the guide on scene entry. In Main and in Map it tests groups in a fixed order, and
    /// the first group whose predecessor flag is set and whose eligibility check passes is started,
    /// ending the method. EnterMap and EnterBase act as routing groups that point the player to the
    /// other scene when the next group lives there. If nothing starts, input, camera and arrow are
    /// released. In Fight it releases input unless a scripted fight group is current.
    /// </summary>
    void OnEnterSceneDelay(SceneType type, string sceneName = "")
    {
        curSceneType = type;

        if(curSceneType == SceneType.Main)
        {
			// Arriving in Main finishes the EnterBase routing step, so its state is cleared before
			// the next group is chosen.
			if (mGuideStepInfo.Step == 1
				&& mGuideStepInfo.Group == GuideGroupEnum.EnterBase)
			{
				mGuideStepInfo.Clean();
			}
			// ShowDefenceFight is done but ShowFight is not. ShowFight is started from the Map
			// branch, so the player is first pointed at the map through EnterMap.
			if (mGroupFlags[GuideGroupEnum.ShowDefenceFight] && !mGroupFlags[GuideGroupEnum.ShowFight])
			{
				StartGroup(GuideGroupEnum.EnterMap);
				return;
			}
			if (mGroupFlags[GuideGroupEnum.ShowFight]
				&& GetSpecialGuideGroupIfOk(GuideGroupEnum.UpLevelBaseTo2))
			{
				StartGroup(GuideGroupEnum.UpLevelBaseTo2);
				return;
			}
			if (mGroupFlags[GuideGroupEnum.UpLevelBaseTo2] 
				&& GetSpecialGuideGroupIfOk(GuideGroupEnum.BuildQiShiDaTing))
			{
				StartGroup(GuideGroupEnum.BuildQiShiDaTing);
				return;
			}
			if (mGroupFlags[GuideGroupEnum.BuildQiShiDaTing]
				&& GetSpecialGuideGroupIfOk(GuideGroupEnum.ExplorePub))
			{
				StartGroup(GuideGroupEnum.ExplorePub);
				return;
			}
			if (mGroupFlags[GuideGroupEnum.ExplorePub]
				&& GetSpecialGuideGroupIfOk(GuideGroupEnum.UpHeroLevel))
			{
				StartGroup(GuideGroupEnum.UpHeroLevel);
				return;
			}
			if (mGroupFlags[GuideGroupEnum.UpHeroLevel]
			   && GetSpecialGuideGroupIfOk(GuideGroupEnum.UpHeroSkill))
			{
				StartGroup(GuideGroupEnum.UpHeroSkill);
				return;
			}
			if (mGroupFlags[GuideGroupEnum.UpHeroSkill]
			   && GetSpecialGuideGroupIfOk(GuideGroupEnum.UpHeroGrade))
			{
				StartGroup(GuideGroupEnum.UpHeroGrade);
				return;
			}
			if (mGroupFlags[GuideGroupEnum.UpHeroGrade]
			   && GetSpecialGuideGroupIfOk(GuideGroupEnum.BuildHuiTuShi))
			{
				StartGroup(GuideGroupEnum.BuildHuiTuShi);
				return;
			}
			if (mGroupFlags[GuideGroupEnum.BuildHuiTuShi]
				&& GetSpecialGuideGroupIfOk(GuideGroupEnum.DragonsUnlock))
			{
				StartGroup(GuideGroupEnum.DragonsUnlock);
				return;
			}
			// After DragonsUnlock, the next four groups start in the Map branch, so while any of
			// them is undone the player is routed to the map.
			if (mGroupFlags[GuideGroupEnum.DragonsUnlock])
			{
				if (!mGroupFlags[GuideGroupEnum.UnlockCloud]
					|| !mGroupFlags[GuideGroupEnum.SetAllBattle]
					|| !mGroupFlags[GuideGroupEnum.Mission1_1]
					|| !mGroupFlags[GuideGroupEnum.UnlockJinKuang])
				{
					StartGroup(GuideGroupEnum.EnterMap);
					return;
				}
			}
			if (mGroupFlags[GuideGroupEnum.UnlockJinKuang]
				&& GetSpecialGuideGroupIfOk(GuideGroupEnum.BuildRsBuild))
			{
				StartGroup(GuideGroupEnum.BuildRsBuild);
				return;
			}
			if (mGroupFlags[GuideGroupEnum.BuildRsBuild]
				&& GetSpecialGuideGroupIfOk(GuideGroupEnum.UpLevelJinKuang))
			{
				StartGroup(GuideGroupEnum.UpLevelJinKuang);
				return;
			}
			if (mGroupFlags[GuideGroupEnum.UpLevelJinKuang]
				&& GetSpecialGuideGroupIfOk(GuideGroupEnum.BuildJinKu))
			{
				StartGroup(GuideGroupEnum.BuildJinKu);
				return;
			}
			if (mGroupFlags[GuideGroupEnum.BuildJinKu]
				&& GetSpecialGuideGroupIfOk(GuideGroupEnum.BuildMuCaiKu))
			{
				StartGroup(GuideGroupEnum.BuildMuCaiKu);
				return;
			}
			if (mGroupFlags[GuideGroupEnum.BuildMuCaiKu]
				&& GetSpecialGuideGroupIfOk(GuideGroupEnum.UpLevelBaseTo3))
			{
				StartGroup(GuideGroupEnum.UpLevelBaseTo3);
				return;
			}
			if (mGroupFlags[GuideGroupEnum.UpLevelBaseTo3]
				&& GetSpecialGuideGroupIfOk(GuideGroupEnum.GetAchievement))
			{
				StartGroup(GuideGroupEnum.GetAchievement);
				return;
			}
			if (mGroupFlags[GuideGroupEnum.GetAchievement]
				&& GetSpecialGuideGroupIfOk(GuideGroupEnum.ChoosePlayerPhoto))
			{
				StartGroup(GuideGroupEnum.ChoosePlayerPhoto);
				return;
			}
			if (mGroupFlags[GuideGroupEnum.ChoosePlayerPhoto]
				&& GetSpecialGuideGroupIfOk(GuideGroupEnum.FaceBookMache))
			{
				StartGroup(GuideGroupEnum.FaceBookMache);
				return;
			}
			// Reaches GuideEnd when FaceBookMache is done, or when it is neither done nor
			// eligible, as for a bound account. GuideEnd itself is eligible until it is done.
			if (mGroupFlags[GuideGroupEnum.FaceBookMache]
				|| (!GetSpecialGuideGroupIfOk(GuideGroupEnum.FaceBookMache) && !mGroupFlags[GuideGroupEnum.FaceBookMache]))
			{
				if (GetSpecialGuideGroupIfOk(GuideGroupEnum.GuideEnd))
				{
					StartGroup(GuideGroupEnum.GuideEnd);
					return;
				}
			}
			// No group was started: white lists and arrow are cleared, camera and land touch are
			// released, and IsNowInGuide is turned off.
			EventTriggerManager.ClearWhiteList();
			UserGuideWhiteList.ClearWhiteList();
			GuideCanvasController.GetInstance().ClearArrow();
			
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",true);
			UserGuideWhiteList.IfCanTouchLand = true;
			MainUiNames[] uiNames = new MainUiNames[] {
				
			};
			// Sends NOTIFY_MAIN_UI_CONTROL with false, the opposite flag to the one the group
			// starts send.
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, false);

			UserGuideWhiteList.IsNowInGuide = false;
        }
        else if(curSceneType == SceneType.Map)
        {
			// Logs the group name followed by the step, for example "ShowFight21".
			Common.Base.GLogger.Log(mGuideStepInfo.Group.ToString()+mGuideStepInfo.Step);
			// Step 21 is set by OnReturnMapClick after the ShowFight result. On arrival in the map
			// it becomes 22, whose dialogue holds the two post-fight lines; closing it clears the
			// step and starts EnterBase.
			if(mGuideStepInfo.Group == GuideGroupEnum.ShowFight
				&& mGuideStepInfo.Step == 21)
			{
				EventTriggerManager.ClearWhiteList();
				UserGuideWhiteList.ClearWhiteList();
				mGuideStepInfo.Step = 22;
				CreateGuideWordCanvas(mGuideStepInfo);
				return;
			}
			// Arriving in the map finishes the EnterMap routing step, so its state is cleared
			// before the groups below are tested.
			if (mGuideStepInfo.Step == 1
				&& mGuideStepInfo.Group == GuideGroupEnum.EnterMap)
			{
				mGuideStepInfo.Clean();
			}
			if (mGroupFlags[GuideGroupEnum.ShowDefenceFight]
				&& GetSpecialGuideGroupIfOk(GuideGroupEnum.ShowFight))
			{
				StartGroup(GuideGroupEnum.ShowFight);
				return;
			}
			// After ShowFight the following groups live in Main, so until BuildQiShiDaTing is done
			// the player is sent back through EnterBase.
			if(mGroupFlags[GuideGroupEnum.ShowFight] && !mGroupFlags[GuideGroupEnum.BuildQiShiDaTing])
			{
				StartGroup(GuideGroupEnum.EnterBase);
				return;
			}
			if (mGroupFlags[GuideGroupEnum.DragonsUnlock]
				&& GetSpecialGuideGroupIfOk(GuideGroupEnum.UnlockCloud))
			{
				StartGroup(GuideGroupEnum.UnlockCloud);
				return;
			}
			if (mGroupFlags[GuideGroupEnum.UnlockCloud]
			   && GetSpecialGuideGroupIfOk(GuideGroupEnum.SetAllBattle))
			{
				StartGroup(GuideGroupEnum.SetAllBattle);
				return;
			}
			// Mission1_1 is tested before UnlockJinKuang with the same predecessor, so
			// UnlockJinKuang starts only once Mission1_1 is done or not eligible.
			if (mGroupFlags[GuideGroupEnum.SetAllBattle]
				&& GetSpecialGuideGroupIfOk(GuideGroupEnum.Mission1_1))
			{
				StartGroup(GuideGroupEnum.Mission1_1);
				return;
			}
			if (mGroupFlags[GuideGroupEnum.SetAllBattle]
				&& GetSpecialGuideGroupIfOk(GuideGroupEnum.UnlockJinKuang))
			{
				StartGroup(GuideGroupEnum.UnlockJinKuang);
				return;
			}
			// BuildRsBuild lives in Main, so after UnlockJinKuang the player is routed back to
			// base.
			if (mGroupFlags[GuideGroupEnum.UnlockJinKuang]
				&& !mGroupFlags[GuideGroupEnum.BuildRsBuild])
			{
				StartGroup(GuideGroupEnum.EnterBase);
				return;
			}
			EventTriggerManager.ClearWhiteList();
			UserGuideWhiteList.ClearWhiteList();
			GuideCanvasController.GetInstance().ClearArrow();
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",true);
			UserGuideWhiteList.IfCanTouchLand = true;
			
		}
		else if(curSceneType == SceneType.Fight
			&& mGuideStepInfo.Group != GuideGroupEnum.ShowDefenceFight
			&& mGuideStepInfo.Group != GuideGroupEnum.ShowFight)
		{
			EventTriggerManager.ClearWhiteList();
			UserGuideWhiteList.ClearWhiteList();
			GuideCanvasController.GetInstance().ClearArrow();
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",true);
			UserGuideWhiteList.IfCanTouchLand = true;
		}

    }

    /// <summary>
    /// Opens a dialogue for the given group and step. It locks the user-guide white list, clears
    /// the event-trigger white list, instantiates a new GuideWordCanvas prefab on each call, and
    /// fills it from GetWordsAndVoiceByGroupEnum. For a pair with no lines, ShowData is still
    /// called with nothing added. Closing the dialogue is handled through the CLOSE_GUIDE_WORD
    /// message in OnCloseGuideWord.
    /// </summary>
    public void CreateGuideWordCanvas(GuideStepInfo pInfo)
    {
        UserGuideWhiteList.ClearWhiteList();
        UserGuideWhiteList.AddWhiteList(null);
        EventTriggerManager.ClearWhiteList();

        GameObject uiroot = UnityEngine.Object.Instantiate(Common.Base.ResourceLoader.LoadResource<GameObject>("Prefab/Guide/GuideWordCanvas")) as GameObject;
        if (uiroot != null)
        {
            List<GuideWordData> words = GetWordsAndVoiceByGroupEnum(pInfo);
            for(int i = 0; i < words.Count; i++)
            {
                uiroot.GetComponent<GuideWordController>().AddData(words[i]);
            }
            uiroot.GetComponent<GuideWordController>().ShowData();
        }
    }

	/// <summary>
	/// Advances scripted fight steps in answer to timed and external callbacks rather than player
	/// input. Some steps open the dialogue with the current step's lines and then move the step (11
	/// to 12, 12 to 120, 180 to 200), so the next OnCloseGuideWord is handled under the new step.
	/// Others move the step first so the dialogue shows the new step's lines. Pairs not listed do
	/// nothing.
	/// </summary>
	public void EnterNextStep()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.ShowDefenceFight)
		{
			if(mGuideStepInfo.Step == 1)
			{
				// ShowDefenceFight trace: step 1 becomes 10 here; closing that dialogue shows the
				// enemies and sets 11; step 11 here shows its line and moves to 12; closing at 12
				// starts the camera move before the skill.
				mGuideStepInfo.Step = 10;
				CreateGuideWordCanvas(mGuideStepInfo);
				
			}
			else if(mGuideStepInfo.Step == 10)
			{
				// Step 25 has no lines in GetWordsAndVoiceByGroupEnum, so this canvas opens with
				// no entries, and OnCloseGuideWord does nothing at 25.
				mGuideStepInfo.Step = 25;
				CreateGuideWordCanvas(mGuideStepInfo);
			}
			else if(mGuideStepInfo.Step == 11)
			{
				CreateGuideWordCanvas(mGuideStepInfo);	
				mGuideStepInfo.Step = 12;
			}
			else if(mGuideStepInfo.Step == 12)
			{
				CreateGuideWordCanvas(mGuideStepInfo);
				mGuideStepInfo.Step = 120;
			}
			else if(mGuideStepInfo.Step == 25)
			{
				
				// Step 35 shows one line; OnCloseGuideWord has an empty branch for 35.
				mGuideStepInfo.Step = 35;
				CreateGuideWordCanvas(mGuideStepInfo);
			}
			else if(mGuideStepInfo.Step == 150)
			{
				// The step is left unchanged at 150 and 170; OnCloseGuideWord moves 150 to 170 and
				// 170 to 180.
				CreateGuideWordCanvas(mGuideStepInfo);	
			}
			else if(mGuideStepInfo.Step == 170)
			{
				CreateGuideWordCanvas(mGuideStepInfo);	
			}
			else if(mGuideStepInfo.Step == 180)
			{
				CreateGuideWordCanvas(mGuideStepInfo);	
				mGuideStepInfo.Step = 200;
			}
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.ShowFight)
		{
			// These ShowFight steps are mostly reached from the delayed pause callbacks after
			// camera moves; for example, OnCameraMoveEndAndPauseAfterFirstPlaceArmy sets 30100 and
			// then calls here. The step is kept so that OnCloseGuideWord acts on it.
			if(mGuideStepInfo.Step == 30000)
			{
				UserGuideWhiteList.IfCanTouchLand = false;
				CreateGuideWordCanvas(mGuideStepInfo);
			}
			else if(mGuideStepInfo.Step == 30100
				|| mGuideStepInfo.Step == 30800
				|| mGuideStepInfo.Step == 31000
				|| mGuideStepInfo.Step == 31800)
			{
				UserGuideWhiteList.IfCanTouchLand = false;
				CreateGuideWordCanvas(mGuideStepInfo);
			}
			else if (mGuideStepInfo.Step == 30300)
			{
				UserGuideWhiteList.IfCanTouchLand = false;
				CreateGuideWordCanvas(mGuideStepInfo);
				// Step 30300 also shows the skill placement area before the skill is chosen.
				Messenger.Broadcast<bool>("NOTIFY_SHOW_SKILL_AREA",true);
			}
			else if(mGuideStepInfo.Step == 30550)
			{
				// 30550 is set by OnPlaceOneSkill. It and 30600 each lead to a dialogue, for 30600
				// and 30700, with input locked.
				mGuideStepInfo.Step = 30600;
				UserGuideWhiteList.IfCanTouchLand = false;
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
				EventTriggerManager.ClearWhiteList();
				CreateGuideWordCanvas(mGuideStepInfo);
			}
			else if(mGuideStepInfo.Step == 30600)
			{
				mGuideStepInfo.Step = 30700;
				UserGuideWhiteList.IfCanTouchLand = false;
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);
				EventTriggerManager.ClearWhiteList();
				CreateGuideWordCanvas(mGuideStepInfo);
			}
			else if (mGuideStepInfo.Step == 31500)
			{
				// After the last army placement at 31500, the enemy appearance dialogue (31600)
				// and then the pre-dragon dialogue (31700) follow.
				mGuideStepInfo.Step = 31600;
				UserGuideWhiteList.IfCanTouchLand = false;
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);
				EventTriggerManager.ClearWhiteList();
				CreateGuideWordCanvas(mGuideStepInfo);
			}
			else if (mGuideStepInfo.Step == 31600)
			{
				mGuideStepInfo.Step = 31700;
				CreateGuideWordCanvas(mGuideStepInfo);
			}
			
		}
	}

	/// <summary>
	/// Starts a group at step 1 when GetSpecialGuideGroupIfOk allows it, then runs that group's
	/// opening action. It returns at once when the group is already current, so repeated scene
	/// entries do not restart a running group. Most groups open with a dialogue and lock camera and
	/// land touches; ShowFight, EnterMap and EnterBase point the agent instead, and GuideEnd
	/// completes and tears down the guide.
	/// </summary>
	void StartGroup(GuideGroupEnum groupEnum)
	{
		if (mGuideStepInfo.Group == groupEnum) return;

		if(GetSpecialGuideGroupIfOk(groupEnum))
		{
			Common.Base.GLogger.Log("开始组"+ groupEnum);
			MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
			mGuideStepInfo.Group = groupEnum;
			mGuideStepInfo.Step = 1;
			// Both white lists are cleared and IsNowInGuide is set before the per-group branch, so
			// no entry from the previous group carries over.
			EventTriggerManager.ClearWhiteList();
			UserGuideWhiteList.ClearWhiteList();
			UserGuideWhiteList.IsNowInGuide = true;
		}
		else
		{
			return;
		}
		if(groupEnum == GuideGroupEnum.BuildJianTa)
		{
			MainUiNames[] uiNames = new MainUiNames[] {
				
			};
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			SendHideAmongBuildingBtnMessage();
			CreateGuideWordCanvas(mGuideStepInfo);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			UserGuideWhiteList.IfCanTouchLand = false;
		}
		else if(groupEnum == GuideGroupEnum.ShowDefenceFight)
		{
			MainUiNames[] uiNames = new MainUiNames[] {
				
			};
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			SendHideAmongBuildingBtnMessage();
			CreateGuideWordCanvas(mGuideStepInfo);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			UserGuideWhiteList.IfCanTouchLand = false;
		}
		else if(groupEnum == GuideGroupEnum.ShowFight)
		{

			MainUiNames[] uiNames = new MainUiNames[] {
			
			};
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);

			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			UserGuideWhiteList.IfCanTouchLand = false;
			// The step is already 1; the agent is sent ShowFight step 1, which OnCameraMoveDone
			// and OnOpenEnemyStrongHoldPanel handle next.
			mGuideStepInfo.Step = 1;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
			
			// Puts the three managers into their guide data mode for the scripted fight;
			// OnFightResultShow calls CleanGuideFaleData only on a win.
			ArmyHeroManager.GetInstance().SetGuideFaleData();
			CommanderHeroManager.GetInstance().SetGuideFaleData();
			TreasureManager.GetInstance().SetGuideFaleData();

		}
		else if(groupEnum == GuideGroupEnum.BuildQiShiDaTing)
		{
			MainUiNames[] uiNames = new MainUiNames[] {
				
			};
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			SendHideAmongBuildingBtnMessage();
			CreateGuideWordCanvas(mGuideStepInfo);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			UserGuideWhiteList.IfCanTouchLand = false;
		}
		else if(groupEnum == GuideGroupEnum.ExplorePub)
		{
			MainUiNames[] uiNames = new MainUiNames[] {
				
			};
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			SendHideAmongBuildingBtnMessage();
			CreateGuideWordCanvas(mGuideStepInfo);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			UserGuideWhiteList.IfCanTouchLand = false;
		}

		else if(groupEnum == GuideGroupEnum.SetAllBattle)
		{
			CreateGuideWordCanvas(mGuideStepInfo);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			UserGuideWhiteList.IfCanTouchLand = false;

		}
		else if(groupEnum == GuideGroupEnum.Mission1_1)
		{
			CreateGuideWordCanvas(mGuideStepInfo);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			UserGuideWhiteList.IfCanTouchLand = false;
		}
		else if(groupEnum == GuideGroupEnum.UnlockJinKuang)
		{
			CreateGuideWordCanvas(mGuideStepInfo);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			UserGuideWhiteList.IfCanTouchLand = false;
		}
		else if(groupEnum == GuideGroupEnum.UpLevelBaseTo2)
		{
			CreateGuideWordCanvas(mGuideStepInfo);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			UserGuideWhiteList.IfCanTouchLand = false;
		}
		else if(groupEnum == GuideGroupEnum.BuildRsBuild)
		{
			MainUiNames[] uiNames = new MainUiNames[] {
				
			};
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			SendHideAmongBuildingBtnMessage();
			CreateGuideWordCanvas(mGuideStepInfo);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			UserGuideWhiteList.IfCanTouchLand = false;
		}
		else if(groupEnum == GuideGroupEnum.UpLevelJinKuang)
		{
			MainUiNames[] uiNames = new MainUiNames[] {
				
			};
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			SendHideAmongBuildingBtnMessage();
			CreateGuideWordCanvas(mGuideStepInfo);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			UserGuideWhiteList.IfCanTouchLand = false;
		}
		else if(groupEnum == GuideGroupEnum.BuildHuiTuShi)
		{
			MainUiNames[] uiNames = new MainUiNames[] {
				
			};
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			SendHideAmongBuildingBtnMessage();
			CreateGuideWordCanvas(mGuideStepInfo);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			UserGuideWhiteList.IfCanTouchLand = false;
		}
		else if(groupEnum == GuideGroupEnum.UpHeroLevel)
		{
			MainUiNames[] uiNames = new MainUiNames[] { 
				
			};
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			SendHideAmongBuildingBtnMessage();
			CreateGuideWordCanvas(mGuideStepInfo);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			UserGuideWhiteList.IfCanTouchLand = false;
		}
		else if(groupEnum == GuideGroupEnum.UpHeroSkill)
		{

			// A one-element array holding the default MainUiNames value, where most branches send
			// an empty array.
			MainUiNames[] uiNames = new MainUiNames[1];
			
			
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			SendHideAmongBuildingBtnMessage();
			CreateGuideWordCanvas(mGuideStepInfo);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			UserGuideWhiteList.IfCanTouchLand = false;
		}
		else if(groupEnum == GuideGroupEnum.UpHeroGrade)
		{

			MainUiNames[] uiNames = new MainUiNames[1];
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			SendHideAmongBuildingBtnMessage();
			CreateGuideWordCanvas(mGuideStepInfo);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			UserGuideWhiteList.IfCanTouchLand = false;
		}
		else if(groupEnum == GuideGroupEnum.UnlockCloud)
		{
			CreateGuideWordCanvas(mGuideStepInfo);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			UserGuideWhiteList.IfCanTouchLand = false;
		}
		else if(groupEnum == GuideGroupEnum.BuildJinKu)
		{
			CreateGuideWordCanvas(mGuideStepInfo);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			UserGuideWhiteList.IfCanTouchLand = false;
		}
		else if(groupEnum == GuideGroupEnum.BuildMuCaiKu)
		{
			CreateGuideWordCanvas(mGuideStepInfo);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			UserGuideWhiteList.IfCanTouchLand = false;
		}
		else if (groupEnum == GuideGroupEnum.GetAchievement)
		{
			MainUiNames[] uiNames = new MainUiNames[] {
				
			};
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			SendHideAmongBuildingBtnMessage();
			CreateGuideWordCanvas(mGuideStepInfo);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);
			UserGuideWhiteList.IfCanTouchLand = false;
		}
		else if (groupEnum == GuideGroupEnum.ChoosePlayerPhoto)
		{
			MainUiNames[] uiNames = new MainUiNames[] {
				
			};
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			SendHideAmongBuildingBtnMessage();
			CreateGuideWordCanvas(mGuideStepInfo);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);
			UserGuideWhiteList.IfCanTouchLand = false;
		}
		else if(groupEnum == GuideGroupEnum.UpLevelBaseTo3)
		{
			MainUiNames[] uiNames = new MainUiNames[] { 
				
			};
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			SendHideAmongBuildingBtnMessage();
			CreateGuideWordCanvas(mGuideStepInfo);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			UserGuideWhiteList.IfCanTouchLand = false;
		}
		else if(groupEnum == GuideGroupEnum.DragonsUnlock)
		{
			MainUiNames[] uiNames = new MainUiNames[] {
				
			};
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			SendHideAmongBuildingBtnMessage();
			CreateGuideWordCanvas(mGuideStepInfo);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);
			UserGuideWhiteList.IfCanTouchLand = false;
		}
		else if(groupEnum == GuideGroupEnum.FaceBookMache)
		{
			MainUiNames[] uiNames = new MainUiNames[] {
				
			};
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			SendHideAmongBuildingBtnMessage();
			CreateGuideWordCanvas(mGuideStepInfo);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);
			UserGuideWhiteList.IfCanTouchLand = false;
		}
		else if(groupEnum == GuideGroupEnum.GuideEnd)
		{
			// mGuideStepInfo.Group was set to GuideEnd just above, so this completes GuideEnd
			// itself, which also sends the tutorial-complete report, and CleanGuideUI then resets
			// the step and releases input.
			CompleteGroup(mGuideStepInfo.Group);		
			CleanGuideUI();
		}
		else if (groupEnum == GuideGroupEnum.EnterMap)
		{
			// Enables the map button during the EnterMap routing group, then points the agent at
			// it with EnterMap step 1.
			MainUiNames[] uiNames = new[] {MainUiNames.BtMap};
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);
			UserGuideWhiteList.IfCanTouchLand = false;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
		else if (groupEnum == GuideGroupEnum.EnterBase)
		{
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);
			UserGuideWhiteList.IfCanTouchLand = false;
		}
		


	}
	/// <summary>
	/// Maps a group and step to dialogue entries, each a text id with a sound clip name or the
	/// string "-1", and returns an empty list for pairs that are not listed. The first block uses
	/// else-if chains per group and the rest uses independent ifs; the pairs do not overlap, so
	/// each pair is filled by at most one block.
	/// </summary>
	public List<GuideWordData> GetWordsAndVoiceByGroupEnum(GuideStepInfo pInfo)
	{
		List<GuideWordData> pos = new List<GuideWordData>();
		if(pInfo.Group == GuideGroupEnum.BuildJianTa)
		{
			// BuildJianTa has lines only for step 1, so the later steps of that group show no
			// dialogue.
			if(pInfo.Step == 1)
			{
				pos.Add(new GuideWordData(300001,"snd_guid_girl1"));
				pos.Add(new GuideWordData(300002,"snd_guid_huichongzi1"));
				pos.Add(new GuideWordData(300101,"snd_guid_girl2"));
			}
		}
		else if(pInfo.Group == GuideGroupEnum.ShowDefenceFight)
		{
			if(pInfo.Step == 1)
			{
				pos.Add(new GuideWordData(303601,"snd_guid_deathknight1"));
				pos.Add(new GuideWordData(303602,"snd_guid_deathknight4"));
			}
			else if(pInfo.Step == 10)
			{
				pos.Add(new GuideWordData(303701,"snd_guid_deathknight2"));
				pos.Add(new GuideWordData(303702,"snd_guid_deathknight5"));
			}
			else if(pInfo.Step == 11)
			{
				pos.Add(new GuideWordData(303801,"snd_guid_diyufashi1"));
			}
			else if(pInfo.Step == 12)
			{
				pos.Add(new GuideWordData(300206,"snd_guid_girl44"));
			}
			else if(pInfo.Step == 25 )
			{

			}
			else if(pInfo.Step == 35)
			{
				pos.Add(new GuideWordData(303901,"snd_guid_zhanmu1"));
			}
			else if(pInfo.Step == 150)
			{
				pos.Add(new GuideWordData(300201,"snd_guid_girl3"));
				pos.Add(new GuideWordData(300202,"snd_guid_shijunzhe1"));
				pos.Add(new GuideWordData(300203,"snd_guid_gongjue1"));
				pos.Add(new GuideWordData(300204,"snd_guid_hongpaonv1"));
			}
			else if(pInfo.Step == 170)
			{
				pos.Add(new GuideWordData(300205,"snd_guid_deathknight3"));
			}
			else if(pInfo.Step == 180)
			{
				pos.Add(new GuideWordData(303901,"snd_guid_zhanmu1"));
			}
		}
		else if(pInfo.Group == GuideGroupEnum.ShowFight)
		{
			if(pInfo.Step == 30000)
			{
				pos.Add(new GuideWordData(304001,"snd_guid_zhanmu2"));
				pos.Add(new GuideWordData(300301,"snd_guid_tiewei1"));
			}
			else if(pInfo.Step == 30100)
			{
				pos.Add(new GuideWordData(300302,"snd_guid_hongpaonv2"));
			}
			else if (pInfo.Step == 30300)
			{
				pos.Add(new GuideWordData(300303,"snd_guid_hongpaonv3"));
			}
			else if (pInfo.Step == 30600)
			{
				pos.Add(new GuideWordData(300304,"snd_guid_hongpaonv4"));
			}
			else if (pInfo.Step == 30700)
			{
				pos.Add(new GuideWordData(300305,"snd_guid_hongpaonv5"));
			}
			else if (pInfo.Step == 30800)
			{
				pos.Add(new GuideWordData(300306, "snd_guid_shouyeren1"));
			}
			else if (pInfo.Step == 31000)
			{
				pos.Add(new GuideWordData(300307, "snd_guid_zhanmu3"));
			}
			else if (pInfo.Step == 31600)
			{
				pos.Add(new GuideWordData(300308, "snd_guid_deathking1"));
			}
			else if (pInfo.Step == 31700 )
			{
				pos.Add(new GuideWordData(300309, "snd_guid_gongjue2"));
				pos.Add(new GuideWordData(300310, "snd_guid_hongpaonv6"));
			}
			else if (pInfo.Step == 31800)
			{
				pos.Add(new GuideWordData(300311, "snd_guid_hongpaonv7"));
			}
		}
		// ShowFight steps 145, 126 and 22 are outside the else-if chain above but are still
		// reached, because that chain adds nothing for those steps.
		if(pInfo.Group == GuideGroupEnum.ShowFight && pInfo.Step == 145)
		{
			pos.Add(new GuideWordData(300301, "snd_guid_zhanmu2"));
		}
		if(pInfo.Group == GuideGroupEnum.ShowFight && pInfo.Step == 126)
		{
			pos.Add(new GuideWordData(300302, "snd_guid_hongpaonv2"));
		}
		if(pInfo.Group == GuideGroupEnum.ShowFight && pInfo.Step == 22)
		{
			pos.Add(new GuideWordData(300401,"snd_guid_deathking2"));
			pos.Add(new GuideWordData(300402,"snd_guid_girl4"));
		}
		// Steps 2 and 3 of UpLevelBaseTo2, like several other second steps below, carry a single
		// entry with "-1" in place of a clip name.
		if(pInfo.Group == GuideGroupEnum.UpLevelBaseTo2 && pInfo.Step == 1)
		{
			pos.Add(new GuideWordData(300501,"snd_guid_zhanmu4"));
			pos.Add(new GuideWordData(300502,"snd_guid_hongpaonv8"));
			pos.Add(new GuideWordData(300503,"snd_guid_gongjue3"));
			pos.Add(new GuideWordData(300601,"snd_guid_girl13"));
		}
		if(pInfo.Group == GuideGroupEnum.UpLevelBaseTo2 && pInfo.Step == 2)
		{
			pos.Add(new GuideWordData(400201,"-1"));
		}
		if(pInfo.Group == GuideGroupEnum.UpLevelBaseTo2 && pInfo.Step == 3)
		{
			pos.Add(new GuideWordData(400202,"-1"));
		}
		if(pInfo.Group == GuideGroupEnum.BuildQiShiDaTing && pInfo.Step == 1)
		{
			pos.Add(new GuideWordData(300602,"snd_guid_girl5"));
		}
		if(pInfo.Group == GuideGroupEnum.BuildQiShiDaTing && pInfo.Step == 2)
		{
			pos.Add(new GuideWordData(400301,"-1"));
		}
		if(pInfo.Group == GuideGroupEnum.ExplorePub && pInfo.Step == 1)
		{
			pos.Add(new GuideWordData(300701,"snd_guid_girl45"));
			pos.Add(new GuideWordData(300702,"snd_guid_girl6"));
		}
		if(pInfo.Group == GuideGroupEnum.ExplorePub && pInfo.Step == 2)
		{
			pos.Add(new GuideWordData(400401,"-1"));
		}
		if(pInfo.Group == GuideGroupEnum.UpHeroLevel && pInfo.Step == 1)
		{
			pos.Add(new GuideWordData(300801,"snd_guid_girl46"));
		}
		if(pInfo.Group == GuideGroupEnum.UpHeroLevel && pInfo.Step == 4)
		{
			pos.Add(new GuideWordData(300901,"snd_guid_girl19"));
			pos.Add(new GuideWordData(300902,"snd_guid_girl47"));
		}
		if(pInfo.Group == GuideGroupEnum.UpHeroLevel && pInfo.Step == 5)
		{
			pos.Add(new GuideWordData(300903,"snd_guid_girl48"));
		}
		if(pInfo.Group == GuideGroupEnum.UpHeroSkill && pInfo.Step == 1)
		{
			pos.Add(new GuideWordData(300801,"snd_guid_girl46"));
		}

		if(pInfo.Group == GuideGroupEnum.UpHeroSkill && pInfo.Step == 4)
		{
			pos.Add(new GuideWordData(301001,"snd_guid_girl49"));
		}
		if(pInfo.Group == GuideGroupEnum.UpHeroSkill && pInfo.Step == 8)
		{
			pos.Add(new GuideWordData(301002,"snd_guid_girl50"));
		}
		if(pInfo.Group == GuideGroupEnum.UpHeroGrade && pInfo.Step == 1)
		{
			pos.Add(new GuideWordData(300801,"snd_guid_girl46"));
		}
		if(pInfo.Group == GuideGroupEnum.UpHeroGrade && pInfo.Step == 3)
		{
			pos.Add(new GuideWordData(301101,"snd_guid_girl51"));
		}
		if(pInfo.Group == GuideGroupEnum.UpHeroGrade && pInfo.Step == 8)
		{
			pos.Add(new GuideWordData(301201,"snd_guid_girl20"));
		}
		if(pInfo.Group == GuideGroupEnum.BuildHuiTuShi && pInfo.Step == 1)
		{
			pos.Add(new GuideWordData(301301,"snd_guid_girl52"));
		}
		if(pInfo.Group == GuideGroupEnum.BuildHuiTuShi && pInfo.Step == 2)
		{
			pos.Add(new GuideWordData(400501,"-1"));
		}
		if(pInfo.Group == GuideGroupEnum.DragonsUnlock && pInfo.Step == 1)
		{
			pos.Add(new GuideWordData(301401,"snd_guid_girl53"));
			pos.Add(new GuideWordData(301402,"snd_guid_girl28"));
		}
		if(pInfo.Group == GuideGroupEnum.DragonsUnlock && pInfo.Step == 5)
		{
			pos.Add(new GuideWordData(301501,"snd_guid_girl55"));
			pos.Add(new GuideWordData(301502,"snd_guid_girl56"));
		}
		if(pInfo.Group == GuideGroupEnum.UnlockCloud && pInfo.Step == 1)
		{
			pos.Add(new GuideWordData(301601,"snd_guid_girl21"));
		}
		if(pInfo.Group == GuideGroupEnum.SetAllBattle && pInfo.Step == 1)
		{
			pos.Add(new GuideWordData(301701,"snd_guid_girl7"));
		}
		if(pInfo.Group == GuideGroupEnum.SetAllBattle && pInfo.Step == 4)
		{
			pos.Add(new GuideWordData(301801,"snd_guid_girl8"));
		}
		if(pInfo.Group == GuideGroupEnum.SetAllBattle && pInfo.Step == 10)
		{
			pos.Add(new GuideWordData(301901,"snd_guid_girl57"));
		}
		if(pInfo.Group == GuideGroupEnum.Mission1_1 && pInfo.Step == 1)
		{
			pos.Add(new GuideWordData(301701,"snd_guid_girl7"));
		}
		if(pInfo.Group == GuideGroupEnum.UnlockJinKuang && pInfo.Step == 1)
		{
			pos.Add(new GuideWordData(302001,"snd_guid_girl11"));
		}
		if(pInfo.Group == GuideGroupEnum.BuildRsBuild && pInfo.Step == 1)
		{
			pos.Add(new GuideWordData(302201,"snd_guid_girl14"));
		}
		if(pInfo.Group == GuideGroupEnum.BuildRsBuild && pInfo.Step == 2)
		{
			pos.Add(new GuideWordData(400801,"-1"));
		}
		if(pInfo.Group == GuideGroupEnum.UpLevelJinKuang && pInfo.Step == 1)
		{
			pos.Add(new GuideWordData(302301,"snd_guid_girl15"));
		}
		if(pInfo.Group == GuideGroupEnum.BuildJinKu && pInfo.Step == 1)
		{
			pos.Add(new GuideWordData(302501,"snd_guid_girl24"));
		}
		if(pInfo.Group == GuideGroupEnum.BuildJinKu && pInfo.Step == 2)
		{
			pos.Add(new GuideWordData(400901,"-1"));
		}
		if(pInfo.Group == GuideGroupEnum.BuildMuCaiKu && pInfo.Step == 1)
		{
			pos.Add(new GuideWordData(302601,"snd_guid_girl25"));
		}
		if(pInfo.Group == GuideGroupEnum.BuildMuCaiKu && pInfo.Step == 2)
		{
			pos.Add(new GuideWordData(401001,"-1"));
		}
		if(pInfo.Group == GuideGroupEnum.UpLevelBaseTo3 && pInfo.Step == 1)
		{
			pos.Add(new GuideWordData(302701,"snd_guid_girl30"));
		}
		if(pInfo.Group == GuideGroupEnum.GetAchievement && pInfo.Step == 1)
		{
			pos.Add(new GuideWordData(302801,"snd_guid_girl31"));
		}
		if(pInfo.Group == GuideGroupEnum.GetAchievement && pInfo.Step == 2)
		{
			pos.Add(new GuideWordData(401201,"-1"));
		}
		if(pInfo.Group == GuideGroupEnum.GetAchievement && pInfo.Step == 5)
		{
			pos.Add(new GuideWordData(303001,"snd_guid_girl32"));
		}
		if(pInfo.Group == GuideGroupEnum.ChoosePlayerPhoto && pInfo.Step == 1)
		{
			pos.Add(new GuideWordData(303101,"snd_guid_girl26"));
		}
		if(pInfo.Group == GuideGroupEnum.ChoosePlayerPhoto && pInfo.Step == 2)
		{
			pos.Add(new GuideWordData(401301,"-1"));
		}
		if(pInfo.Group == GuideGroupEnum.ChoosePlayerPhoto && pInfo.Step == 3)
		{
			pos.Add(new GuideWordData(303201,"snd_guid_girl27"));
		}
		if(pInfo.Group == GuideGroupEnum.ChoosePlayerPhoto && pInfo.Step == 5)
		{
			pos.Add(new GuideWordData(303301,"snd_guid_girl58"));
		}
		if (pInfo.Group == GuideGroupEnum.FaceBookMache && pInfo.Step == 1)
		{
			pos.Add(new GuideWordData(303301, "snd_guid_girl58"));
		}
		if (pInfo.Group == GuideGroupEnum.EnterMap && pInfo.Step == 1)
		{
			pos.Add(new GuideWordData(400601, "-1"));
		}
		if (pInfo.Group == GuideGroupEnum.EnterBase && pInfo.Step == 1)
		{
			pos.Add(new GuideWordData(400101, "-1"));
		}
		if (pInfo.Group == GuideGroupEnum.Mission1_1 && pInfo.Step == 6)
		{
			pos.Add(new GuideWordData(400701, "-1"));
		}
		if (pInfo.Group == GuideGroupEnum.Mission1_1 && pInfo.Step == 7)
		{
			pos.Add(new GuideWordData(400702, "-1"));
		}
		if (pInfo.Group == GuideGroupEnum.Mission1_1 && pInfo.Step == 8)
		{
			pos.Add(new GuideWordData(400703, "-1"));
		}
		return pos;
	}
	/// <summary>
	/// Used as a tween OnUpdate callback, so it broadcasts CAMERAL_STRETCH and CAMERADRAG on each
	/// update of the camera move.
	/// </summary>
	void OnCameraMoveForUserGuide()
	{
		Messenger.Broadcast("CAMERAL_STRETCH");
		Messenger.Broadcast<object>("CAMERADRAG", MainCamera.GetInstance().gameObject);
	}

	/// <summary>
	/// Returns the GuideEnd completion flag, so it reads true once the final group is done.
	/// </summary>
	public bool IfNowInGuide()
	{
		return mGroupFlags[GuideGroupEnum.GuideEnd];
	}

	
	/// <summary>
	/// Handles a closed dialogue, and the step at that moment decides what follows. Build groups at
	/// step 1 move to step 2 and enable the build button, ShowDefenceFight and ShowFight steps
	/// trigger fight actions, and many other groups move from 1 to 2 and point the agent. A second
	/// chain runs after the first and sees any step the first one changed.
	/// </summary>
	void OnCloseGuideWord()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.BuildJianTa && mGuideStepInfo.Step == 1
		   ||mGuideStepInfo.Group == GuideGroupEnum.BuildQiShiDaTing && mGuideStepInfo.Step == 1
		   ||mGuideStepInfo.Group == GuideGroupEnum.BuildRsBuild && mGuideStepInfo.Step == 1
			||mGuideStepInfo.Group == GuideGroupEnum.BuildHuiTuShi && mGuideStepInfo.Step == 1
			||mGuideStepInfo.Group == GuideGroupEnum.BuildJinKu && mGuideStepInfo.Step == 1
			||mGuideStepInfo.Group == GuideGroupEnum.BuildMuCaiKu && mGuideStepInfo.Step == 1)
		{
			// Only the build button is enabled for the build groups at step 2.
			MainUiNames[] uiNames = new [] {
				MainUiNames.BtBuild
			};
			mGuideStepInfo.Step = 2;
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
			if(mGuideStepInfo.Group == GuideGroupEnum.BuildJianTa)
			{
				// Only BuildJianTa sets OpenCreateBuildingPanelChoose, to 1.
				UserGuideWhiteList.OpenCreateBuildingPanelChoose = 1;
			}
			
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.ShowDefenceFight)
		{
			// In ShowDefenceFight every close first locks event-trigger UI, then acts on the step.
			EventTriggerManager.ClearWhiteList();
			EventTriggerManager.AddWhiteList(null);//禁止点击一切UI
			if(mGuideStepInfo.Step == 1)
			{
				// Closing the step 1 dialogue begins the battle; EnterNextStep later moves the
				// step from 1 to 10.
				MonoSceneSingleton<FightSceneController>.GetInstance().SetBattleStart();

			}
			else if(mGuideStepInfo.Step == 10)
			{
				
				MonoSceneSingleton<UIMain>.GetInstance().ShowAllEnemyForUserGuideDefenseFight();
				mGuideStepInfo.Step = 11;
			}
			else if(mGuideStepInfo.Step == 12)
			{
				// Closing at step 12 moves the camera, and OnCameraMoveEndBeforeSkill then casts
				// the demonstration skill.
				MainCamera.GetInstance().gameObject.transform
					.DOMove(GuideCanvasController.GetInstance().CameraTarPosBeforeSkill
					        ,GuideCanvasController.GetInstance().CameraMoveTimeAfterBuildingCreate)
						.Play().OnComplete(OnCameraMoveEndBeforeSkill);
			}
			else if(mGuideStepInfo.Step == 25 )
			{

			}
			else if(mGuideStepInfo.Step == 35)
			{
				
			}
			else if(mGuideStepInfo.Step == 120)
			{
				
				// Closing at 120 moves the camera after the skill; OnCameraMoveEndAfterSkill shows
				// the player's armies and sets 150.
				MainCamera.GetInstance().gameObject.transform
					.DOMove(GuideCanvasController.GetInstance().CameraTarPosAfterSkill
				        ,GuideCanvasController.GetInstance().CameraMoveTimeAfterBuildingCreate)
					.Play().OnComplete(OnCameraMoveEndAfterSkill);
			}
			else if(mGuideStepInfo.Step == 150)
			{

				MainCamera.GetInstance().gameObject.transform
					.DOMove(GuideCanvasController.GetInstance().CameraTarPosBeforeBattle
					        ,GuideCanvasController.GetInstance().CameraMoveTimeAfterBuildingCreate)
						.Play().OnComplete(OnCameraMoveEndBeforeBattle);
				// Set before the camera move ends. OnCameraMoveEndBeforeBattle then asks UIMain to
				// run its EnterNextStep after 1 s, and closing the 170 dialogue resumes the paused
				// mover.
				mGuideStepInfo.Step = 170;

			}
			else if(mGuideStepInfo.Step == 170)
			{
				// Throws if SetMoveControllerForSpecial was not called before this step.
				mMoveControllerForSpecial.Resume();
				mMoveControllerForSpecial = null;
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",true);
				
				MonoSceneSingleton<FightSceneController>.GetInstance().SetBattleStart();
				mGuideStepInfo.Step = 180;
			}

			else if(mGuideStepInfo.Step == 200)
			{
				// ShowDefenceFight ends at 200, after EnterNextStep turned 180 into 200; EnterMap
				// then routes the player to the map, where ShowFight starts.
				CompleteGroup(GuideGroupEnum.ShowDefenceFight);
				StartGroup(GuideGroupEnum.EnterMap);
			}
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.ShowFight)
		{
			if(mGuideStepInfo.Step == 30000)
			{
				UserGuideWhiteList.IfCanTouchLand = false;
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
				// At 30000: remove any marker, re-enable land touch 0.2 s later, set 30020, and
				// point the agent's container at index 1. Choosing the hero then sets the step
				// back to 30000 and places the first marker in OnFightHeroSelect.
				CleanPlaceArmyPoint();
				MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(SetCanTouchLand,0.2f, true);
				mGuideStepInfo.Step = 30020;
				EventTriggerManager.ClearWhiteList();
				SendGuideStepInfoToGuideAgentContainer(mGuideStepInfo, 1);
			}
			else if(mGuideStepInfo.Step == 30100)
			{
				UserGuideWhiteList.IfCanTouchLand = false;
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
				mGuideStepInfo.Step = 30200;
				CleanPlaceArmyPoint();
				MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(SetCanTouchLand,0.2f, true);
				// Ends at 30220; OnFightHeroSelect turns 30220 back into 30200 and spawns the
				// second marker at PlaceArmyPos[1].
				mGuideStepInfo.Step = 30220;
				EventTriggerManager.ClearWhiteList();
				SendGuideStepInfoToGuideAgentContainer(mGuideStepInfo, 3);
			}
			else if (mGuideStepInfo.Step == 30300)
			{
				mGuideStepInfo.Step = 30400;
				UserGuideWhiteList.IfCanTouchLand = false;
				// Only the z value, 90, reaches the agent through SendGuideStepInfoToGuideAgent.
				SendGuideStepInfoToGuideAgent(mGuideStepInfo, new Vector3(0, 0, 90));
			}
			else if(mGuideStepInfo.Step == 30600)
			{
				UserGuideWhiteList.IfCanTouchLand = false;
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
				EventTriggerManager.ClearWhiteList();
				UserGuideWhiteList.ClearWhiteList();
				EventTriggerManager.AddWhiteList(null);
				UserGuideWhiteList.AddWhiteList(null);
				// At 30600: lock all input and flash the barrack progress; EnterNextStep then
				// moves the step to 30700.
				Messenger.Broadcast("NOTIFY_BARRACK_PROGRESS_FLASH");
				Messenger.Broadcast<bool>("NOTIFY_REFRESH_BARRACK_PROGRESS_TOGGLE", false);
			}
			else if(mGuideStepInfo.Step == 30700)
			{
				UserGuideWhiteList.IfCanTouchLand = false;
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
				// Camera tween with per-update stretch and drag broadcasts. It ends in
				// OnCameraMoveEndAfterBarracProgressFlash, which after 0.5 s sets 30800 and calls
				// EnterNextStep.
				MainCamera.GetInstance().gameObject.transform
					.DOMove(GuideCanvasController.GetInstance().CameraMoveEndPosAfterBarracProgressFlash
				        ,GuideCanvasController.GetInstance().CameraMoveTimeAfterBarracProgressFlash)
					.Play().OnComplete(OnCameraMoveEndAfterBarracProgressFlash).OnUpdate(OnCameraMoveForUserGuide);
			}
			else if(mGuideStepInfo.Step == 30800)
			{
				UserGuideWhiteList.IfCanTouchLand = false;
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
				mGuideStepInfo.Step = 30900;
				CleanPlaceArmyPoint();
				Messenger.Broadcast<int>("NOTIFY_ARMY_SELECT", 0);
				MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(SetCanTouchLand,0.2f, true);
				// Ends at 30820; the container points at index 4, and OnFightHeroSelect at 30820
				// returns to 30900 with a marker at PlaceArmyPos[2].
				mGuideStepInfo.Step = 30820;
				SendGuideStepInfoToGuideAgentContainer(mGuideStepInfo, 4);
			}
			else if (mGuideStepInfo.Step == 31000)
			{
				EventTriggerManager.ClearWhiteList();
				UserGuideWhiteList.ClearWhiteList();
				EventTriggerManager.AddWhiteList(null);
				UserGuideWhiteList.AddWhiteList(null);
				UserGuideWhiteList.IfCanTouchLand = false;
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);
				// 31100 places its marker at PlaceArmyPos[3]; each placement in OnPlaceOneArmy
				// then goes 31100, 31200, 31300, 31400, 31500, each with the next PlaceArmyPos
				// entry.
				mGuideStepInfo.Step = 31100;
				CleanPlaceArmyPoint();
				mPlaceArmyPointForShowFight = UnityEngine.Object.Instantiate(Common.Base.ResourceLoader.LoadResource<GameObject>("Prefab/Guide/PlaceArmyPoint104007")) as GameObject;
				mPlaceArmyPointForShowFight.transform.position = GetPlacePosition(mGuideStepInfo);
				Messenger.Broadcast<int>("NOTIFY_ARMY_SELECT", 0);
				MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(SetCanTouchLand, 0.2f, true);
				// Both delayed calls run after 0.2 s, once the marker exists: one re-enables land
				// touch, the other re-sends the current step to the agent.
				MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(TempFunc, 0.2f, 0);
			}
			else if (mGuideStepInfo.Step == 31600)
			{
				Messenger.Broadcast<bool>("NOTIFY_PAUSE", false);
				UserGuideWhiteList.IfCanTouchLand = false;
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);
				EventTriggerManager.ClearWhiteList();
				UserGuideWhiteList.ClearWhiteList();
				EventTriggerManager.AddWhiteList(null);
				UserGuideWhiteList.AddWhiteList(null);
				// Closing at 31600 unpauses the game and brings in the enemy army; EnterNextStep
				// moves the step to 31700.
				MonoSceneSingleton<FightManager>.GetInstance().AppearEnemyArmyForUserGuideFight();
			}
			else if (mGuideStepInfo.Step == 31700)
			{
				UserGuideWhiteList.IfCanTouchLand = false;
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);
				EventTriggerManager.ClearWhiteList();
				UserGuideWhiteList.ClearWhiteList();
				EventTriggerManager.AddWhiteList(null);
				UserGuideWhiteList.AddWhiteList(null);
				// Dragon sequence: camera move, commander placed at MyDragonAppearPos, wait
				// WaitTimeAfterDragonAppear, pause, wait 0.5 s, then set 31800 and show its
				// dialogue through EnterNextStep.
				MainCamera.GetInstance().gameObject.transform
					.DOMove(GuideCanvasController.GetInstance().CameraMoveEndPosBeforeMyDragonAppear
							, GuideCanvasController.GetInstance().CameraMoveTimeBeforeMyDragonAppear)
					.Play().OnComplete(OnCameraMoveEndBeforeMyDragonAppear);
			}
			else if (mGuideStepInfo.Step == 31800)
			{
				// Last scripted ShowFight step: enables the commander skill button and plays its
				// hint animation.
				mGuideStepInfo.Step = 31900;
				EventTriggerManager.ClearWhiteList();
				Messenger.Broadcast<bool>("NOTIFY_COMMANDER_SKILLBTN_TOGGLE", true);
				Messenger.Broadcast("NOTIFY_SHOW_COMMANDER_SKILL_GUIDE_ANIMATION_TO_BTN");
			}

		}
		// This second chain runs after the first, so it sees any step the first one just set.
		if(mGuideStepInfo.Group == GuideGroupEnum.ShowFight
		   && mGuideStepInfo.Step == 22)
		{
			// Step 22 comes from OnEnterSceneDelay in the map after the fight; the step is cleared
			// and the player is routed back to base.
			mGuideStepInfo.Clean();
			StartGroup(GuideGroupEnum.EnterBase);
		}
		else if (mGuideStepInfo.Group == GuideGroupEnum.ShowFight
				 && mGuideStepInfo.Step == 145)
		{
			// After the 145 dialogue, set by OnFightCameraMoveOver at step 4, the step becomes 5
			// and the marker goes to GetPlacePosition for ShowFight step 5, which falls in the
			// case for steps up to 13: (289, 3, -3067).
			mGuideStepInfo.Step = 5;
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);
			UserGuideWhiteList.IfCanTouchLand = true;
			CleanPlaceArmyPoint();
			GameObject pp = UnityEngine.Object.Instantiate(Common.Base.ResourceLoader.LoadResource<GameObject>("Prefab/Guide/PlaceArmyPoint104007")) as GameObject;
			pp.transform.position = GetPlacePosition(mGuideStepInfo);
			MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(TempFunc, 0.2f, 0);
		}
		else if (mGuideStepInfo.Group == GuideGroupEnum.ShowFight
				 && mGuideStepInfo.Step == 126)
		{
			// 126 becomes 13 with agent value 90; OnFightSkillSelect at 13 moves it to 14.
			mGuideStepInfo.Step = 13;
			UserGuideWhiteList.IfCanTouchLand = false;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, new Vector3(0, 0, 90));
		}
		else if (mGuideStepInfo.Group == GuideGroupEnum.UpLevelBaseTo2
				 && mGuideStepInfo.Step == 1)
		{
			MainUiNames[] uiNames = new MainUiNames[] { 
				
			};
			mGuideStepInfo.Step = 2;
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.ExplorePub
				&& mGuideStepInfo.Step == 1)
		{
			MainUiNames[] uiNames = new MainUiNames[] {
				
			};
			mGuideStepInfo.Step = 2;
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.UpHeroLevel
		        && mGuideStepInfo.Step ==1)
		{
			// Same one-element default-value array as in StartGroup for the hero groups.
			MainUiNames[] uiNames = new MainUiNames[1];
			mGuideStepInfo.Step = 2;
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
		else if (mGuideStepInfo.Group == GuideGroupEnum.UpHeroLevel
				 && mGuideStepInfo.Step == 4)
		{
			// UpHeroLevel jumps from 4 to 145 while the hero list is shown. OnHeroListItemSelect
			// at 145 moves it to 5, and OnHeroUpLevelDone accepts either 5 or 145.
			mGuideStepInfo.Step = 145;
			SendGuideStepInfoToGuideAgentContainer(mGuideStepInfo, 0);
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.UpHeroSkill
		        && mGuideStepInfo.Step ==1)
		{
			MainUiNames[] uiNames = new MainUiNames[1];
			mGuideStepInfo.Step = 2;
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
		else if (mGuideStepInfo.Group == GuideGroupEnum.UpHeroSkill
				 && mGuideStepInfo.Step == 4)
		{
			mGuideStepInfo.Step = 5;
			SendGuideStepInfoToGuideAgentContainer(mGuideStepInfo, 0);
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.UpHeroGrade
		        && mGuideStepInfo.Step ==1)
		{
			MainUiNames[] uiNames = new MainUiNames[1];
			mGuideStepInfo.Step = 2;
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
		else if (mGuideStepInfo.Group == GuideGroupEnum.UpHeroGrade
				 && mGuideStepInfo.Step == 8)
		{
			// The step 8 dialogue ends UpHeroGrade; BuildHuiTuShi then starts if eligible.
			mGuideStepInfo.Clean();
			StartGroup(GuideGroupEnum.BuildHuiTuShi);
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.DragonsUnlock
				&& mGuideStepInfo.Step ==1)
		{
			MainUiNames[] uiNames = new MainUiNames[] {
				
			};
			mGuideStepInfo.Step = 2;
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.DragonsUnlock
				&& mGuideStepInfo.Step ==5)
		{
			MainUiNames[] uiNames = new [] {
				MainUiNames.BtMap
			};
			// Enables the map button, clears the step and routes to the map, where UnlockCloud
			// starts.
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			mGuideStepInfo.Clean();
			StartGroup(GuideGroupEnum.EnterMap);
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.UnlockCloud
				&& mGuideStepInfo.Step ==1)
		{
			mGuideStepInfo.Step = 2;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.SetAllBattle
				&& mGuideStepInfo.Step ==1)
		{
			mGuideStepInfo.Step = 2;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
		else if (mGuideStepInfo.Group == GuideGroupEnum.SetAllBattle
				 && mGuideStepInfo.Step == 4)
		{
			mGuideStepInfo.Step = 5;
			SendGuideStepInfoToGuideAgentContainer(mGuideStepInfo, 0);
		}
		else if (mGuideStepInfo.Group == GuideGroupEnum.SetAllBattle
				 && mGuideStepInfo.Step == 10)
		{
			mGuideStepInfo.Step = 11;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
		else if (mGuideStepInfo.Group == GuideGroupEnum.GetAchievement
				 && mGuideStepInfo.Step == 1)
		{
			MainUiNames[] uiNames = new MainUiNames[1];
			mGuideStepInfo.Step = 2;
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.Mission1_1
		        && mGuideStepInfo.Step ==1)
		{
			mGuideStepInfo.Step = 2;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
		else if (mGuideStepInfo.Group == GuideGroupEnum.UpLevelJinKuang
				 && mGuideStepInfo.Step == 1)
		{
			MainUiNames[] uiNames = new MainUiNames[] {
				
			};
			mGuideStepInfo.Step = 2;
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			// Broadcasts directly rather than through SendGuideStepBase, so no pending record is
			// made; OnCameraMoveDone at step 2 continues the group.
			Messenger.Broadcast<GuideStepInfo, Vector3>("NOTIFY_GUIDE_AGENT_MOVE_TO_TAR", mGuideStepInfo, Vector3.zero);
			
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.UnlockJinKuang
		        && mGuideStepInfo.Step ==1)
		{
			mGuideStepInfo.Step = 2;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.UpLevelBaseTo3
				&& mGuideStepInfo.Step == 1)
		{
			MainUiNames[] uiNames = new MainUiNames[] {
				
			};
			mGuideStepInfo.Step = 2;
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
		else if (mGuideStepInfo.Group == GuideGroupEnum.GetAchievement
				 && mGuideStepInfo.Step == 5)
		{
			mGuideStepInfo.Clean();
			StartGroup(GuideGroupEnum.ChoosePlayerPhoto);
		}
		else if (mGuideStepInfo.Group == GuideGroupEnum.ChoosePlayerPhoto
				 && mGuideStepInfo.Step == 1)
		{
			MainUiNames[] uiNames = new MainUiNames[] {
				
			};
			mGuideStepInfo.Step = 2;
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, new Vector3(0, 0, 180));
		}
		else if (mGuideStepInfo.Group == GuideGroupEnum.ChoosePlayerPhoto
				 && mGuideStepInfo.Step == 5)
		{
			mGuideStepInfo.Step = 6;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
		else if (mGuideStepInfo.Group == GuideGroupEnum.FaceBookMache
				 && mGuideStepInfo.Step == 1)
		{
			MainUiNames[] uiNames = new MainUiNames[] {
				
			};
			mGuideStepInfo.Step = 2;
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
			// FaceBookMache is completed as soon as its first dialogue closes; step 2 ends when
			// the building button is hidden or the bind button is pressed.
			CompleteGroup(GuideGroupEnum.FaceBookMache);
		}
	}

	/// <summary>
	/// Runs when the camera has reached the agent's target arg2 and puts a 3D arrow on it. For
	/// UpLevelJinKuang step 2, DragonsUnlock and ExplorePub, arg2 also becomes the single
	/// white-list entry, so only that object can be touched. For other pairs, only the arrow is
	/// shown.
	/// </summary>
	void OnCameraMoveDone(GuideStepInfo arg1, GameObject arg2)
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.UpLevelJinKuang
		        && mGuideStepInfo.Step ==2)
		{
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			UserGuideWhiteList.IfCanTouchLand = false;
			mGuideStepInfo.Step = 3;
			MonoSingleton<GuideCanvasController>.GetInstance().ArrowThreeD(arg2);
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
			UserGuideWhiteList.ClearWhiteList();
			UserGuideWhiteList.AddWhiteList(arg2);
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.ShowFight && mGuideStepInfo.Step == 1)
		{
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			UserGuideWhiteList.IfCanTouchLand = false;
			MonoSingleton<GuideCanvasController>.GetInstance().ArrowThreeD(arg2);
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.DragonsUnlock)
		{
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			UserGuideWhiteList.IfCanTouchLand = false;
			MonoSingleton<GuideCanvasController>.GetInstance().ArrowThreeD(arg2);
			UserGuideWhiteList.ClearWhiteList();
			UserGuideWhiteList.AddWhiteList(arg2);
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.ExplorePub)
		{
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			UserGuideWhiteList.IfCanTouchLand = false;
			MonoSingleton<GuideCanvasController>.GetInstance().ArrowThreeD(arg2);
			UserGuideWhiteList.ClearWhiteList();
			UserGuideWhiteList.AddWhiteList(arg2);
		}
		else
		{
			MonoSingleton<GuideCanvasController>.GetInstance().ArrowThreeD(arg2);
		}
	}
	/// <summary>
	/// Build preview opened at step 2: move to 3, point the container at the building's list index,
	/// and snap the camera to a fixed position for that building; BuildJianTa moves to 3 without
	/// the camera snap.
	/// </summary>
	void OnOpenCreateBuildingPanel()
	{
		Common.Base.GLogger.Log("打开建造预览");
		if(mGuideStepInfo.Group == GuideGroupEnum.BuildJianTa
		        && mGuideStepInfo.Step ==2)
		{
			mGuideStepInfo.Step = 3;
			SendGuideStepInfoToGuideAgentContainer(mGuideStepInfo, 0);
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.BuildQiShiDaTing
		        && mGuideStepInfo.Step ==2)
		{
			mGuideStepInfo.Step = 3;
			SendGuideStepInfoToGuideAgentContainer(mGuideStepInfo, 0);
			SetCameraPosQuickly(new Vector3(-4395,4500,-5100));
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.BuildRsBuild
		        && mGuideStepInfo.Step ==2)
		{
			mGuideStepInfo.Step = 3;
			SendGuideStepInfoToGuideAgentContainer(mGuideStepInfo, 2);
			SetCameraPosQuickly(new Vector3(-3847,4500,-2869));
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.BuildHuiTuShi
		        && mGuideStepInfo.Step ==2)
		{
			mGuideStepInfo.Step = 3;
			SendGuideStepInfoToGuideAgentContainer(mGuideStepInfo, 1);
			SetCameraPosQuickly(new Vector3(-5076, 4500, -4463));
		}
		else if (mGuideStepInfo.Group == GuideGroupEnum.BuildJinKu
				 && mGuideStepInfo.Step == 2)
		{
			mGuideStepInfo.Step = 3;
			SendGuideStepInfoToGuideAgentContainer(mGuideStepInfo, 5);
			SetCameraPosQuickly(new Vector3(-2937,4500,-4711));
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.BuildMuCaiKu
		        && mGuideStepInfo.Step ==2)
		{
			mGuideStepInfo.Step = 3;
			SendGuideStepInfoToGuideAgentContainer(mGuideStepInfo, 6);
			SetCameraPosQuickly(new Vector3(-5420, 4500, -3759));
		}
	}
	void OnCreateBuildingSwitchPanel(BuildwType type)
	{

	}

	/// <summary>
	/// The confirmation panel at step 3 moves each build group to step 4 and points the agent at
	/// the confirm control.
	/// </summary>
	void OnOpenCreateBuildingConfirmPanel()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.BuildJianTa
		   && mGuideStepInfo.Step == 3)
		{
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			mGuideStepInfo.Step = 4;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.BuildQiShiDaTing
				&& mGuideStepInfo.Step == 3)
		{
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			mGuideStepInfo.Step = 4;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.BuildRsBuild
				&& mGuideStepInfo.Step == 3)
		{
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			mGuideStepInfo.Step = 4;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.BuildHuiTuShi
				&& mGuideStepInfo.Step == 3)
		{
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			mGuideStepInfo.Step = 4;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
		else if (mGuideStepInfo.Group == GuideGroupEnum.BuildJinKu
				 && mGuideStepInfo.Step == 3)
		{
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);
			mGuideStepInfo.Step = 4;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.BuildMuCaiKu
				&& mGuideStepInfo.Step == 3)
		{
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			mGuideStepInfo.Step = 4;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
	}

	/// <summary>
	/// At step 4 of a build group, the group completes only if buildId is the expected type, but
	/// the step is left either way: BuildJianTa goes to 5 to wait for OnCreateBuildingDone, and the
	/// others are cleared. For example, BuildQiShiDaTing at step 4 with buildId 60301 clears the
	/// step and leaves the group undone.
	/// </summary>
	void OnCreateBuilding(int buildId)
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.BuildJianTa
		   && mGuideStepInfo.Step == 4)
		{
			if(buildId == 20101)
			{
				CompleteGroup(GuideGroupEnum.BuildJianTa);
				EventTriggerManager.ClearWhiteList();
				UserGuideWhiteList.ClearWhiteList();
				EventTriggerManager.AddWhiteList(null);//禁止点击一切UI
				UserGuideWhiteList.AddWhiteList(null);
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
				UserGuideWhiteList.IfCanTouchLand = true;
			}
			mGuideStepInfo.Step =5;
			MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
		}

		else if(mGuideStepInfo.Group == GuideGroupEnum.BuildQiShiDaTing
		   && mGuideStepInfo.Step == 4)
		{
			if(buildId == 60101)
			{
				CompleteGroup(GuideGroupEnum.BuildQiShiDaTing);
				EventTriggerManager.ClearWhiteList();
				UserGuideWhiteList.ClearWhiteList();
				EventTriggerManager.AddWhiteList(null);//禁止点击一切UI
				UserGuideWhiteList.AddWhiteList(null);
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
				UserGuideWhiteList.IfCanTouchLand = true;

			}
			mGuideStepInfo.Clean();
			MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
		}

		else if(mGuideStepInfo.Group == GuideGroupEnum.BuildRsBuild
		   && mGuideStepInfo.Step == 4)
		{
			if(buildId == 60301)
			{
				CompleteGroup(GuideGroupEnum.BuildRsBuild);
				EventTriggerManager.ClearWhiteList();
				UserGuideWhiteList.ClearWhiteList();
				EventTriggerManager.AddWhiteList(null);//禁止点击一切UI
				UserGuideWhiteList.AddWhiteList(null);
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
				UserGuideWhiteList.IfCanTouchLand = true;
			}
			mGuideStepInfo.Clean();
			MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.BuildHuiTuShi
		   && mGuideStepInfo.Step == 4)
		{
			if(buildId == 60401)
			{
				CompleteGroup(GuideGroupEnum.BuildHuiTuShi);
				EventTriggerManager.ClearWhiteList();
				UserGuideWhiteList.ClearWhiteList();
				EventTriggerManager.AddWhiteList(null);//禁止点击一切UI
				UserGuideWhiteList.AddWhiteList(null);
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
				UserGuideWhiteList.IfCanTouchLand = true;
			}
			mGuideStepInfo.Clean();
			MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.BuildJinKu
		        && mGuideStepInfo.Step == 4)
		{
			if(buildId == 61201)
			{
				CompleteGroup(GuideGroupEnum.BuildJinKu);
				EventTriggerManager.ClearWhiteList();
				UserGuideWhiteList.ClearWhiteList();
				EventTriggerManager.AddWhiteList(null);//禁止点击一切UI
				UserGuideWhiteList.AddWhiteList(null);
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
				UserGuideWhiteList.IfCanTouchLand = true;	
			}
			mGuideStepInfo.Clean();
			MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.BuildMuCaiKu
		        && mGuideStepInfo.Step == 4)
		{
			if(buildId == 61301)
			{
				CompleteGroup(GuideGroupEnum.BuildMuCaiKu);
				EventTriggerManager.ClearWhiteList();
				UserGuideWhiteList.ClearWhiteList();
				EventTriggerManager.AddWhiteList(null);//禁止点击一切UI
				UserGuideWhiteList.AddWhiteList(null);
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
				UserGuideWhiteList.IfCanTouchLand = true;
			}
			mGuideStepInfo.Clean();
			MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
		}
	}

	void OnCameraMoveEndBeforeBattle()
	{
		// Unity Invoke finds UIMain's method by its string name after 1 s, so renaming that method
		// gives no compile error.
		MonoSceneSingleton<UIMain>.GetInstance().Invoke("EnterNextStep", 1);
	}


	void OnCameraMoveEndAfterSkill()
	{
		MonoSceneSingleton<UIMain>.GetInstance()
				.ShowAllMyArmyForUserGuideDefenseFight();
		// Sets 150 after showing the player's armies; EnterNextStep at 150 then opens the
		// four-line dialogue.
		mGuideStepInfo.Step = 150;
	}

	void OnCameraMoveEndBeforeSkill()
	{
		// Creates a normal, non-initiative, attack-side skill with the configured id at the
		// configured position to demonstrate a skill. The as-casts rely on MakeSkillData returning
		// a SkillNormalData for NormalSkill; otherwise they throw NullReferenceException.
		SkillTreasureData skillData = SkillManager.MakeSkillData(0, SkillKind.NormalSkill,
				MonoSingleton<GuideCanvasController>.GetInstance().SkillIDForDefenseFight, 0);
		skillData.Enable = true;
		(skillData as SkillNormalData).IsInitiativeSkill = false;
		(skillData as SkillNormalData).SkillSourceArmySide = ArmySide.Attack;
		SkillManager.GetInstance().AddSkillNormal(
				MonoSingleton<GuideCanvasController>.GetInstance().SkillPosForForDefenseFight, skillData as SkillNormalData);


		// UIMain runs its follow-up dialogue 7.5 s after the skill is added, again by method name.
		MonoSceneSingleton<UIMain>.GetInstance().Invoke("ShowGuideDialogueAfterSkill", 7.5f);

	}

	void OnCameraMoveEndAndPauseAfterBarracProgressFlash(params object[] parameters)
	{
		mGuideStepInfo.Step = 30800;
		EnterNextStep();
	}

	void OnCameraMoveEndAfterBarracProgressFlash()
	{
		// Waits 0.5 s after the camera arrives, then sets 30800 and advances.
		MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(OnCameraMoveEndAndPauseAfterBarracProgressFlash,0.5f,0);
	}

	void OnCameraMoveEndBeforeMyDragonAppear()
	{
		// Unpauses so the commander can be placed and its appearance effect played, with the
		// commander skill button hidden until step 31800.
		Messenger.Broadcast<bool>("NOTIFY_PAUSE", false);
		MonoSceneSingleton<FightManager>.GetInstance().PlaceCommander(null, GuideCanvasController.GetInstance().MyDragonAppearPos);
		Messenger.Broadcast<bool>("NOTIFY_COMMANDER_SKILLBTN_TOGGLE", false);
		MonoSceneSingleton<FightManager>.GetInstance().ShowDragonAppearEffectForUserGuide();
		MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(OnCameraMoveEndAfterMyDragonAppear, GuideCanvasController.GetInstance().WaitTimeAfterDragonAppear, 0);
	}

	void OnCameraMoveEndAfterMyDragonAppear(params object[] parameters)
	{
		// Pauses again after WaitTimeAfterDragonAppear and waits 0.5 s more before the 31800
		// dialogue.
		Messenger.Broadcast<bool>("NOTIFY_PAUSE", true);
		MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(OnCameraMoveEndAndPauseBeforeMyDragonAppear, 0.5f, 0);
	}
	void OnCameraMoveEndAndPauseBeforeMyDragonAppear(params object[] parameters)
	{
		mGuideStepInfo.Step = 31800;
		EnterNextStep();
	}
	void OnCameraMoveEndAfterBuildingCreate()
	{
		// ShowDefenceFight step 1: after the camera move, shows the first army and asks UIMain to
		// open the dialogue after 1 s.
		MonoSceneSingleton<UIMain>.GetInstance()
			.ShowFirstArmyForUserGuideDefenseFight();
		MonoSceneSingleton<UIMain>.GetInstance().Invoke("CreateGuideWordCanvas", 1f);
	}

	/// <summary>
	/// Runs when a building finishes. The JianTa building at BuildJianTa step 5 hands over to
	/// ShowDefenceFight step 1 with the same camera move as OnCameraStartMoveOver. Other building
	/// types start a follow-up group only when ifClean reports true and the named group is undone;
	/// StartGroup then applies its own eligibility check.
	/// </summary>
	void OnCreateBuildingDone(MapBuildingCreateableType buildingType)
	{
		if(buildingType == MapBuildingCreateableType.JianTa
		   && mGuideStepInfo.Step == 5
		   && mGuideStepInfo.Group == GuideGroupEnum.BuildJianTa)
		{
			mGuideStepInfo.Step = 1;
			mGuideStepInfo.Group = GuideGroupEnum.ShowDefenceFight;
			EventTriggerManager.ClearWhiteList();
			EventTriggerManager.AddWhiteList(null);//禁止点击一切UI
			UserGuideWhiteList.ClearWhiteList();
			UserGuideWhiteList.AddWhiteList(null);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			UserGuideWhiteList.IfCanTouchLand = true;
			MainUiNames[] uiNames = new MainUiNames[] {
				
			};
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			BuildingEditor.GetInstance().SetCurSelectedBuilding(null);
			MainCamera.GetInstance().gameObject.transform
				.DOMove(GuideCanvasController.GetInstance().CameraTarPosAfterBuildingCreate
				        ,GuideCanvasController.GetInstance().CameraMoveTimeAfterBuildingCreate)
					.Play().OnComplete(OnCameraMoveEndAfterBuildingCreate);

		}
		if (buildingType == MapBuildingCreateableType.QiShiDaTing
			&& mGuideStepInfo.ifClean() && !mGroupFlags[GuideGroupEnum.ExplorePub])
		{
			EventTriggerManager.ClearWhiteList();
			UserGuideWhiteList.ClearWhiteList();
			StartGroup(GuideGroupEnum.ExplorePub);
		}
		if (buildingType == MapBuildingCreateableType.HuiTuShi && mGuideStepInfo.ifClean() 
			&& !mGroupFlags[GuideGroupEnum.DragonsUnlock])
		{
			EventTriggerManager.ClearWhiteList();
			UserGuideWhiteList.ClearWhiteList();
			StartGroup(GuideGroupEnum.DragonsUnlock);
		}
		if (buildingType == MapBuildingCreateableType.NeiZhengDaTing && mGuideStepInfo.ifClean()
			&& !mGroupFlags[GuideGroupEnum.UpLevelJinKuang])
		{
			EventTriggerManager.ClearWhiteList();
			UserGuideWhiteList.ClearWhiteList();
			SendHideAmongBuildingBtnMessage();
			StartGroup(GuideGroupEnum.UpLevelJinKuang);
		}
		if (buildingType == MapBuildingCreateableType.EXCHEQUER && mGuideStepInfo.ifClean()
			&& !mGroupFlags[GuideGroupEnum.BuildMuCaiKu])
		{
			EventTriggerManager.ClearWhiteList();
			UserGuideWhiteList.ClearWhiteList();
			SendHideAmongBuildingBtnMessage();
			StartGroup(GuideGroupEnum.BuildMuCaiKu);
		}
		// A finished TIMBER_LIBRARY starts UpLevelBaseTo3 while ChoosePlayerPhoto is undone.
		if (buildingType == MapBuildingCreateableType.TIMBER_LIBRARY
			&& mGuideStepInfo.ifClean()
			&& !mGroupFlags[GuideGroupEnum.ChoosePlayerPhoto])
		{
			EventTriggerManager.ClearWhiteList();
			UserGuideWhiteList.ClearWhiteList();
			SendHideAmongBuildingBtnMessage();
			StartGroup(GuideGroupEnum.UpLevelBaseTo3);
		}
	}

	void OnOpenPubCanvas()
	{
		// ExplorePub step 20 is set in OnBuildingAmongBtnChange once the building button is
		// hidden; opening the pub canvas then moves to 3.
		if(mGuideStepInfo.Group == GuideGroupEnum.ExplorePub
			&& mGuideStepInfo.Step == 20)
		{
			mGuideStepInfo.Step = 3;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
	}

	void OnGetPubHero()
	{
		if (mGuideStepInfo.Group == GuideGroupEnum.ExplorePub
			&& mGuideStepInfo.Step == 3)
		{
			// Completed as soon as the hero is obtained; steps 4 and 5 only lead the player out of
			// the pub.
			CompleteGroup(GuideGroupEnum.ExplorePub);
			mGuideStepInfo.Step = 4;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
	}

	void OnGetPubHeroClose()
	{
		if (mGuideStepInfo.Group == GuideGroupEnum.ExplorePub
			&& mGuideStepInfo.Step == 4)
		{
			mGuideStepInfo.Step = 5;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, new Vector3(0, 0, 180));
		}
	}

	void OnPubCanvasClose()
	{
		if (mGuideStepInfo.Group == GuideGroupEnum.ExplorePub
			&& mGuideStepInfo.Step == 5)
		{
			EventTriggerManager.ClearWhiteList();
			UserGuideWhiteList.ClearWhiteList();
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",true);
			UserGuideWhiteList.IfCanTouchLand = true;
			// Closing the pub at step 5 releases input, clears the step and starts UpHeroLevel.
			mGuideStepInfo.Clean();
			MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
			StartGroup(GuideGroupEnum.UpHeroLevel);
		}
	}

	/// <summary>
	/// Opening the squad canvas: SetAllBattle step 3 shows dialogue 4. For ShowFight 2 or
	/// Mission1_1 3, the supply step is skipped when soldiers are full. For example, ShowFight 2
	/// with soldierIsFull true becomes 4; with false it becomes 3, and
	/// OnSquadCanvasSupplySoldierDone then moves 3 to 4.
	/// </summary>
	void OnOpenSquadCanvas()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.SetAllBattle
		        && mGuideStepInfo.Step ==3)
		{
			mGuideStepInfo.Step = 4;
			CreateGuideWordCanvas(mGuideStepInfo);
		}
		else if((mGuideStepInfo.Group == GuideGroupEnum.ShowFight && mGuideStepInfo.Step == 2)
		        || (mGuideStepInfo.Group == GuideGroupEnum.Mission1_1 && mGuideStepInfo.Step == 3))
		{
			if(soldierIsFull)
			{
				mGuideStepInfo.Step ++;
				mGuideStepInfo.Step ++;
				SendGuideStepInfoToGuideAgent(mGuideStepInfo, new Vector3());
			}
			else
			{
				mGuideStepInfo.Step ++;
				SendGuideStepInfoToGuideAgent(mGuideStepInfo, new Vector3());
			}
		}
	}
    /// <summary>
    /// Starts true. NOTIFY_OPEN_SQUAD_CANVAS_WHEN_CAN_SUPPLY_SOLDIER sets it false and a finished
    /// supply sets it true again, so the false value affects the skip only if it arrives before
    /// NOTIFY_OPEN_SQUAD.
    /// </summary>
    bool soldierIsFull = true;
	void OnOpenSquadCanvasWhenCanSupplySoldier()
	{
        soldierIsFull = false;


    }
	
	void OnSquadCanvasSupplySoldierDone()
	{
        soldierIsFull = true;
        // The flag was just set true, so the inner test passes whenever the outer one does.
        if ((mGuideStepInfo.Group == GuideGroupEnum.ShowFight && mGuideStepInfo.Step == 3)
		        || (mGuideStepInfo.Group == GuideGroupEnum.Mission1_1 && mGuideStepInfo.Step == 4))
		{
			if(soldierIsFull)
			{
				mGuideStepInfo.Step ++;
				SendGuideStepInfoToGuideAgent(mGuideStepInfo, new Vector3());
			} 
		}
	}

	/// <summary>
	/// SetAllBattle step 5 becomes 6 and the container points at index 1 when the set-hero panel
	/// opens.
	/// </summary>
	void OnSquadSetHeroPanelOpen()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.SetAllBattle
		   && mGuideStepInfo.Step ==5)
		{
			mGuideStepInfo.Step = 6;
			SendGuideStepInfoToGuideAgentContainer(mGuideStepInfo, 1);
		}
	}

	void OnSquadSetCaptainPanelOpen()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.SetAllBattle
		   && mGuideStepInfo.Step ==11)
		{
			mGuideStepInfo.Step = 12;
			SendGuideStepInfoToGuideAgentContainer(mGuideStepInfo, 0);
		}
	}

	/// <summary>
	/// Three hero assignments in a row move SetAllBattle through 6, 7, 8 and 9, pointing the
	/// container at index 0 and then 2, and finally the agent with value 180.
	/// </summary>
	void OnSetHeroBattle()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.SetAllBattle
		   && mGuideStepInfo.Step ==6)
		{
			mGuideStepInfo.Step = 7;
			SendGuideStepInfoToGuideAgentContainer(mGuideStepInfo, 0);
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.SetAllBattle
		   && mGuideStepInfo.Step ==7)
		{
			mGuideStepInfo.Step = 8;
			SendGuideStepInfoToGuideAgentContainer(mGuideStepInfo, 2);
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.SetAllBattle
		   && mGuideStepInfo.Step ==8)
		{
			mGuideStepInfo.Step = 9;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, new Vector3(0,0,180));
		}
	}

	void OnSetCaptainBattle()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.SetAllBattle
		   && mGuideStepInfo.Step ==12)
		{
			mGuideStepInfo.Step = 13;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
	}

	void OnSquadSetHeroPanelClose()
	{
		// SetAllBattle completes at step 9 and shows dialogue 10; closing it moves to 11 for the
		// captain assignment.
		if(mGuideStepInfo.Group == GuideGroupEnum.SetAllBattle
		   && mGuideStepInfo.Step ==9)
		{
			mGuideStepInfo.Step = 10;
			CompleteGroup(GuideGroupEnum.SetAllBattle);
			CreateGuideWordCanvas(mGuideStepInfo);
		}

	}

	void OnSquadSetCaptainPanelClose()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.SetAllBattle
		   && mGuideStepInfo.Step ==13)
		{
			mGuideStepInfo.Step = 14;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
	}

	void OnSquadCanvasClose()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.SetAllBattle
		   && mGuideStepInfo.Step ==14)
		{
			// After SetAllBattle step 14, the state switches to Mission1_1 at step 5 without
			// StartGroup, skipping Mission1_1 steps 1 to 4. A later StartGroup(Mission1_1) returns
			// early because that group is already current.
			mGuideStepInfo.Clean();
			MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
			mGuideStepInfo.Group = GuideGroupEnum.Mission1_1;
			mGuideStepInfo.Step = 5;
		}
	}

	/// <summary>
	/// One handler for three groups whose stronghold step has different numbers; each moves up by
	/// one, so SetAllBattle 2 becomes 3 and ShowFight 1 becomes 2.
	/// </summary>
	void OnOpenEnemyStrongHoldPanel()
	{
		if((mGuideStepInfo.Group == GuideGroupEnum.ShowFight && mGuideStepInfo.Step == 1)
		   || (mGuideStepInfo.Group == GuideGroupEnum.SetAllBattle 
		       && mGuideStepInfo.Step ==2)
		   || (mGuideStepInfo.Group == GuideGroupEnum.Mission1_1 && mGuideStepInfo.Step == 2))
		{
			mGuideStepInfo.Step ++;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
	}

	/// <summary>
	/// The fight camera has arrived. ShowFight 4 becomes 145 and shows its dialogue; Mission1_1 5
	/// becomes 6 with a marker at Mission1_1's fixed position.
	/// </summary>
	void OnFightCameraMoveOver()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.ShowFight
		   && mGuideStepInfo.Step == 4)
		{
			mGuideStepInfo.Step = 145;
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);
			UserGuideWhiteList.IfCanTouchLand = false;
			EventTriggerManager.ClearWhiteList();
			UserGuideWhiteList.ClearWhiteList();
			CreateGuideWordCanvas(mGuideStepInfo);
		}
		else if (mGuideStepInfo.Group == GuideGroupEnum.Mission1_1
				 && mGuideStepInfo.Step == 5)
		{
			mGuideStepInfo.Step = 6;
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);
			UserGuideWhiteList.IfCanTouchLand = true;
			CleanPlaceArmyPoint();
			GameObject pp = UnityEngine.Object.Instantiate(Common.Base.ResourceLoader.LoadResource<GameObject>("Prefab/Guide/PlaceArmyPoint104007")) as GameObject;
			pp.transform.position = GetPlacePosition(mGuideStepInfo);
			MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(TempFunc, 0.2f, 0);
		}
	}

	/// <summary>
	/// Reads the first parameter as a bool; every call in this class passes true.
	/// </summary>
	void SetCanTouchLand(params object[] parameters)
	{
		UserGuideWhiteList.IfCanTouchLand = (bool)parameters[0];
	}
	/// <summary>
	/// Re-sends the current step to the agent; scheduled 0.2 s after a marker is spawned.
	/// </summary>
	void TempFunc(params object[] parameters)
	{
		SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
	}

	/// <summary>
	/// Returns the placement marker position for a step. ShowFight steps in the 30000s and 31000s
	/// index GuideCanvasController.PlaceArmyPos 0 to 7, or use SkillPosForFight at 30500. Other
	/// ShowFight steps up to 13, step 14 and any Mission1_1 step use fixed coordinates; anything
	/// else returns Vector3.zero. For example, ShowFight 31300 returns PlaceArmyPos[5].
	/// </summary>
	public Vector3 GetPlacePosition(GuideStepInfo info)
	{
		Vector3 pos = Vector3.zero;
		if (info.Group == GuideGroupEnum.ShowFight)
		{
			if (info.Step == 30000)
			{
				return MonoSingleton<GuideCanvasController>.GetInstance().PlaceArmyPos[0];
				
			}
			else if (info.Step == 30200)
			{
				return MonoSingleton<GuideCanvasController>.GetInstance().PlaceArmyPos[1];
			}
			else if (info.Step == 30500)
			{
				return MonoSingleton<GuideCanvasController>.GetInstance().SkillPosForFight;
			}
			else if (info.Step == 30900)
			{
				return MonoSingleton<GuideCanvasController>.GetInstance().PlaceArmyPos[2];
			}
			else if (info.Step == 31100)
			{
				return MonoSingleton<GuideCanvasController>.GetInstance().PlaceArmyPos[3];
			}
			else if (info.Step == 31200)
			{
				return MonoSingleton<GuideCanvasController>.GetInstance().PlaceArmyPos[4];
			}
			else if (info.Step == 31300)
			{
				return MonoSingleton<GuideCanvasController>.GetInstance().PlaceArmyPos[5];
			}
			else if (info.Step == 31400)
			{
				return MonoSingleton<GuideCanvasController>.GetInstance().PlaceArmyPos[6];
			}
			else if (info.Step == 31500)
			{
				return MonoSingleton<GuideCanvasController>.GetInstance().PlaceArmyPos[7];
			}
		}
		if (info.Group == GuideGroupEnum.ShowFight
			&& info.Step <= 13)
		{
			pos =  new Vector3(289, 3, -3067);
			
		}
		else if(info.Group == GuideGroupEnum.ShowFight
			&& info.Step == 14)
		{
			pos =  new Vector3(292, 0, 131);
			
		}
		else if(info.Group == GuideGroupEnum.Mission1_1)
		{
			pos =  new Vector3(-2859,0,1333);	
		}
		return pos;
	}

	/// <summary>
	/// Third placement chain: camera move with stretch and drag broadcasts, pause, 0.5 s wait, then
	/// EnterNextStep at the 31000 already set by OnPlaceOneArmy.
	/// </summary>
	void OnMoveCameraAfterThirdPlaceArmy(params object[] parameters)
	{
		UserGuideWhiteList.IfCanTouchLand = false;
		Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
		MainCamera.GetInstance().gameObject.transform
			.DOMove(MonoSingleton<GuideCanvasController>.GetInstance().CameraMoveEndPosAfterThirdPlaceArmy
			        ,MonoSingleton<GuideCanvasController>.GetInstance().CameraMoveTimeAfterThirdPlaceArmy)
				.Play().OnComplete(OnCameraMoveEndAfterThirdPlaceArmy).OnUpdate(OnCameraMoveForUserGuide);
	}

	void OnMoveCameraAfterSecondPlaceArmy(params object[] parameters)
	{
		Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
		MainCamera.GetInstance().gameObject.transform
				.DOMove(MonoSingleton<GuideCanvasController>.GetInstance().CameraMoveEndPosAfterSecondPlaceArmy
				        ,MonoSingleton<GuideCanvasController>.GetInstance().CameraMoveTimeAfterSecondPlaceArmy)
				.Play().OnComplete(OnCameraMoveEndAfterSecondPlaceArmy);
	}

	/// <summary>
	/// First placement chain: camera move, pause, 0.5 s wait, then step 30100 and its dialogue
	/// through EnterNextStep; the second chain does the same with 30300.
	/// </summary>
	void OnMoveCameraAfterFirstPlaceArmy(params object[] parameters)
	{
		Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
		MainCamera.GetInstance().gameObject.transform
				.DOMove(MonoSingleton<GuideCanvasController>.GetInstance().CameraMoveEndPosAfterFirstPlaceArmy
				        ,MonoSingleton<GuideCanvasController>.GetInstance().CameraMoveTimeAfterFirstPlaceArmy)
				.Play().OnComplete(OnCameraMoveEndAfterFirstPlaceArmy);
	}

	void OnCameraMoveEndAfterThirdPlaceArmy()
	{
		Messenger.Broadcast<bool>("NOTIFY_PAUSE", true);
		MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(OnCameraMoveEndAndPauseAfterThirdPlaceArmy, 0.5f, 0);
	}

	void OnCameraMoveEndAfterSecondPlaceArmy()
	{
		Messenger.Broadcast<bool>("NOTIFY_PAUSE", true);
		MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(OnCameraMoveEndAndPauseAfterSecondPlaceArmy, 0.5f, 0);
		
	}

	void OnCameraMoveEndAfterFirstPlaceArmy()
	{
		Messenger.Broadcast<bool>("NOTIFY_PAUSE", true);
		MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(OnCameraMoveEndAndPauseAfterFirstPlaceArmy, 0.5f, 0);
	}

	void OnCameraMoveEndAndPauseAfterThirdPlaceArmy(params object[] parameters)
	{
		EnterNextStep();
	}
	void OnCameraMoveEndAndPauseAfterSecondPlaceArmy(params object[] parameters)
	{
		mGuideStepInfo.Step = 30300;
		EnterNextStep();
	}
	void OnCameraMoveEndAndPauseAfterFirstPlaceArmy(params object[] parameters)
	{
		mGuideStepInfo.Step = 30100;
		EnterNextStep();
	}

	/// <summary>
	/// An army was placed. The marker is removed first, then the step decides. ShowFight 30000,
	/// 30200 and 30900 unpause and start delayed camera moves; 31100 to 31400 move on to the next
	/// marker; 31500 releases input. Mission1_1 goes 6, 7, 8 with new markers and releases input at
	/// 9.
	/// </summary>
	void OnPlaceOneArmy()
	{
		CleanPlaceArmyPoint();
		if(mGuideStepInfo.Group == GuideGroupEnum.ShowFight)
		{
			if(mGuideStepInfo.Step == 30000)
			{
				MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
				Messenger.Broadcast<bool>("NOTIFY_PAUSE", false);
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",true);
				UserGuideWhiteList.IfCanTouchLand = false;
				Messenger.Broadcast<bool>("NOTIFY_SHOW_EXIT_BTN",false);
				Messenger.Broadcast<bool>("NOTIFY_SHOW_SKILL_AREA", false);
				MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(
						OnMoveCameraAfterFirstPlaceArmy, 
						MonoSingleton<GuideCanvasController>.GetInstance().WaitTime1ForMoveCamera,
						0);
			}
			else if(mGuideStepInfo.Step == 30200)
			{
				MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
				Messenger.Broadcast<bool>("NOTIFY_PAUSE", false);
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",true);
				UserGuideWhiteList.IfCanTouchLand = false;

				MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(
						OnMoveCameraAfterSecondPlaceArmy,
						MonoSingleton<GuideCanvasController>.GetInstance().WaitTime2ForMoveCamera,
						0);
			}
			else if(mGuideStepInfo.Step == 30900)
			{
				mGuideStepInfo.Step = 31000;
				MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
				Messenger.Broadcast<bool>("NOTIFY_PAUSE", false);
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",true);
				UserGuideWhiteList.IfCanTouchLand = true;
				EventTriggerManager.ClearWhiteList();
				Messenger.Broadcast<bool>("NOTIFY_SKILLBTN_TOGGLE", true);
				MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(
						OnMoveCameraAfterThirdPlaceArmy,
						MonoSingleton<GuideCanvasController>.GetInstance().WaitTimeAfterThirdPlaceArmy,
						0);
			}
			else if (mGuideStepInfo.Step == 31100)
			{
				EventTriggerManager.ClearWhiteList();
				UserGuideWhiteList.ClearWhiteList();
				EventTriggerManager.AddWhiteList(null);
				UserGuideWhiteList.AddWhiteList(null);
				UserGuideWhiteList.IfCanTouchLand = false;
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);
				mGuideStepInfo.Step = 31200;
				CleanPlaceArmyPoint();
				mPlaceArmyPointForShowFight = UnityEngine.Object.Instantiate(Common.Base.ResourceLoader.LoadResource<GameObject>("Prefab/Guide/PlaceArmyPoint104007")) as GameObject;
				mPlaceArmyPointForShowFight.transform.position = GetPlacePosition(mGuideStepInfo);
				Messenger.Broadcast<int>("NOTIFY_ARMY_SELECT", 0);
				MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(SetCanTouchLand, 0.2f, true);
				MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(TempFunc, 0.2f, 0);
			}
			else if (mGuideStepInfo.Step == 31200)
			{
				EventTriggerManager.ClearWhiteList();
				UserGuideWhiteList.ClearWhiteList();
				EventTriggerManager.AddWhiteList(null);
				UserGuideWhiteList.AddWhiteList(null);
				UserGuideWhiteList.IfCanTouchLand = false;
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);
				mGuideStepInfo.Step = 31300;
				CleanPlaceArmyPoint();
				mPlaceArmyPointForShowFight = UnityEngine.Object.Instantiate(Common.Base.ResourceLoader.LoadResource<GameObject>("Prefab/Guide/PlaceArmyPoint104007")) as GameObject;
				mPlaceArmyPointForShowFight.transform.position = GetPlacePosition(mGuideStepInfo);
				Messenger.Broadcast<int>("NOTIFY_ARMY_SELECT", 0);
				MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(SetCanTouchLand, 0.2f, true);
				MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(TempFunc, 0.2f, 0);
			}
			else if (mGuideStepInfo.Step == 31300)
			{
				EventTriggerManager.ClearWhiteList();
				UserGuideWhiteList.ClearWhiteList();
				EventTriggerManager.AddWhiteList(null);
				UserGuideWhiteList.AddWhiteList(null);
				UserGuideWhiteList.IfCanTouchLand = false;
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);
				mGuideStepInfo.Step = 31400;
				CleanPlaceArmyPoint();
				mPlaceArmyPointForShowFight = UnityEngine.Object.Instantiate(Common.Base.ResourceLoader.LoadResource<GameObject>("Prefab/Guide/PlaceArmyPoint104007")) as GameObject;
				mPlaceArmyPointForShowFight.transform.position = GetPlacePosition(mGuideStepInfo);
				Messenger.Broadcast<int>("NOTIFY_ARMY_SELECT", 0);
				MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(SetCanTouchLand, 0.2f, true);
				MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(TempFunc, 0.2f, 0);
			}
			else if (mGuideStepInfo.Step == 31400)
			{
				EventTriggerManager.ClearWhiteList();
				UserGuideWhiteList.ClearWhiteList();
				EventTriggerManager.AddWhiteList(null);
				UserGuideWhiteList.AddWhiteList(null);
				UserGuideWhiteList.IfCanTouchLand = false;
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);
				mGuideStepInfo.Step = 31500;
				CleanPlaceArmyPoint();
				mPlaceArmyPointForShowFight = UnityEngine.Object.Instantiate(Common.Base.ResourceLoader.LoadResource<GameObject>("Prefab/Guide/PlaceArmyPoint104007")) as GameObject;
				mPlaceArmyPointForShowFight.transform.position = GetPlacePosition(mGuideStepInfo);
				Messenger.Broadcast<int>("NOTIFY_ARMY_SELECT", 0);
				MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(SetCanTouchLand, 0.2f, true);
				MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(TempFunc, 0.2f, 0);
			}
			else if (mGuideStepInfo.Step == 31500)
			{
				Messenger.Broadcast<bool>("NOTIFY_PAUSE", false);
				UserGuideWhiteList.ClearWhiteList();
				EventTriggerManager.ClearWhiteList();
				Messenger.Broadcast<bool>("NOTIFY_SKILLBTN_TOGGLE", true);
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",true);
				UserGuideWhiteList.IfCanTouchLand = true;
				MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
			}
			// ShowFight returns here, so the Mission1_1 branch is not tested.
			return;
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.Mission1_1)
		{
			if(mGuideStepInfo.Step == 6)
			{
				mGuideStepInfo.Step = 7;
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
				UserGuideWhiteList.IfCanTouchLand = true;
				CleanPlaceArmyPoint();
				GameObject pp = UnityEngine.Object.Instantiate(Common.Base.ResourceLoader.LoadResource<GameObject>("Prefab/Guide/PlaceArmyPoint104007")) as GameObject;
				pp.transform.position = GetPlacePosition(mGuideStepInfo);
				SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
			}
			else if(mGuideStepInfo.Step == 7)
			{
				mGuideStepInfo.Step = 8;
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
				UserGuideWhiteList.IfCanTouchLand = true;
				CleanPlaceArmyPoint();
				GameObject pp = UnityEngine.Object.Instantiate(Common.Base.ResourceLoader.LoadResource<GameObject>("Prefab/Guide/PlaceArmyPoint104007")) as GameObject;
				pp.transform.position = GetPlacePosition(mGuideStepInfo);
				SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
			}
			else if(mGuideStepInfo.Step == 8)
			{
				mGuideStepInfo.Step = 9;
				Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",true);
				UserGuideWhiteList.IfCanTouchLand = true;
				UserGuideWhiteList.ClearWhiteList();
				EventTriggerManager.ClearWhiteList();			
				MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
			}
		}
	}

	/// <summary>
	/// Three separate ifs, but each sets a step none of the others tests, so one call matches at
	/// most one of them.
	/// </summary>
	void OnFightHeroSelect()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.ShowFight
		   && mGuideStepInfo.Step == 30020)
		{
			mGuideStepInfo.Step = 30000;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
			// The marker position comes from a new info with the same group and step rather than
			// from the shared one.
			mPlaceArmyPointForShowFight = UnityEngine.Object.Instantiate(Common.Base.ResourceLoader.LoadResource<GameObject>("Prefab/Guide/PlaceArmyPoint104007")) as GameObject;
			GuideStepInfo info = new GuideStepInfo();
			info.Group = GuideGroupEnum.ShowFight;
			info.Step = 30000;
			mPlaceArmyPointForShowFight.transform.position = GetPlacePosition(info);
		}
		if(mGuideStepInfo.Group == GuideGroupEnum.ShowFight
		   && mGuideStepInfo.Step == 30220)
		{
			mGuideStepInfo.Step = 30200;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
			mPlaceArmyPointForShowFight = UnityEngine.Object.Instantiate(Common.Base.ResourceLoader.LoadResource<GameObject>("Prefab/Guide/PlaceArmyPoint104007")) as GameObject;
			GuideStepInfo info = new GuideStepInfo();
			info.Group = GuideGroupEnum.ShowFight;
			info.Step = 30200;
			mPlaceArmyPointForShowFight.transform.position = GetPlacePosition(info);

		}
		if(mGuideStepInfo.Group == GuideGroupEnum.ShowFight
		   && mGuideStepInfo.Step == 30820)
		{
			mGuideStepInfo.Step = 30900;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
			mPlaceArmyPointForShowFight = UnityEngine.Object.Instantiate(Common.Base.ResourceLoader.LoadResource<GameObject>("Prefab/Guide/PlaceArmyPoint104007")) as GameObject;
			GuideStepInfo info = new GuideStepInfo();
			info.Group = GuideGroupEnum.ShowFight;
			info.Step = 30900;
			mPlaceArmyPointForShowFight.transform.position = GetPlacePosition(info);

		}
	}

	void OnFightCaptainSelect()
	{
		if (mGuideStepInfo.Group == GuideGroupEnum.ShowFight 
			&& mGuideStepInfo.Step == 15)
		{
			mGuideStepInfo.Step = 16;
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);
			UserGuideWhiteList.IfCanTouchLand = true;
			CleanPlaceArmyPoint();
			GameObject pp = UnityEngine.Object.Instantiate(Common.Base.ResourceLoader.LoadResource<GameObject>("Prefab/Guide/PlaceArmyPoint104007")) as GameObject;
			pp.transform.position = GetPlacePosition(mGuideStepInfo);
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
	}

	/// <summary>
	/// Commander placed at ShowFight 125: the step becomes 126 and its dialogue opens; closing it
	/// moves to 13.
	/// </summary>
	void OnCommanderPlace()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.ShowFight
		        && mGuideStepInfo.Step == 125)
		{
			
			mGuideStepInfo.Step = 126;
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			UserGuideWhiteList.IfCanTouchLand = false;
			EventTriggerManager.ClearWhiteList();
			UserGuideWhiteList.ClearWhiteList();
			CreateGuideWordCanvas(mGuideStepInfo);
		}
	}
	void AddSpecialBuildingToUserGuideWhiteList(params object[] parameters)
	{
		UserGuideWhiteList.AddWhiteList(mBuildingForUseSkill);
	}

	void OnFightSkillSelect()
	{
		if (mGuideStepInfo.Group == GuideGroupEnum.ShowFight
			&& mGuideStepInfo.Step == 30400)
		{
			mGuideStepInfo.Step = 30500;
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);
			UserGuideWhiteList.IfCanTouchLand = true;
			CleanPlaceArmyPoint();
			mPlaceArmyPointForShowFight = UnityEngine.Object.Instantiate(Common.Base.ResourceLoader.LoadResource<GameObject>("Prefab/Guide/PlaceArmyPoint104007")) as GameObject;
			mPlaceArmyPointForShowFight.transform.position = GetPlacePosition(mGuideStepInfo);
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
			// Adds mBuildingForUseSkill to the user-guide white list 0.3 s after the agent is
			// pointed at the skill position.
			MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(AddSpecialBuildingToUserGuideWhiteList, 0.3f, 0);
		}
		else if (mGuideStepInfo.Group == GuideGroupEnum.ShowFight
			&& mGuideStepInfo.Step == 13)
		{
			mGuideStepInfo.Step = 14;
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);
			UserGuideWhiteList.IfCanTouchLand = true;
			CleanPlaceArmyPoint();
			GameObject pp = UnityEngine.Object.Instantiate(Common.Base.ResourceLoader.LoadResource<GameObject>("Prefab/Guide/PlaceArmyPoint104007")) as GameObject;
			pp.transform.position = GetPlacePosition(mGuideStepInfo);
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
	}

	/// <summary>
	/// A skill was placed. At 30500 the game unpauses and input is released until EnterNextStep
	/// runs at 30550; at 14 input is released and the step becomes 15 for the captain selection.
	/// </summary>
	void OnPlaceOneSkill()
	{
		CleanPlaceArmyPoint();
		if(mGuideStepInfo.Group == GuideGroupEnum.ShowFight
		        && mGuideStepInfo.Step == 30500)
		{
			mGuideStepInfo.Step = 30550;
			Messenger.Broadcast<bool>("NOTIFY_PAUSE",false);
			UserGuideWhiteList.ClearWhiteList();
			EventTriggerManager.ClearWhiteList();
			Messenger.Broadcast<bool>("NOTIFY_SKILLBTN_TOGGLE", true);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",true);
			UserGuideWhiteList.IfCanTouchLand = true;
			MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
		}
		else if (mGuideStepInfo.Group == GuideGroupEnum.ShowFight
			&& mGuideStepInfo.Step == 14)
		{
			mGuideStepInfo.Step = 15;
			UserGuideWhiteList.ClearWhiteList();
			EventTriggerManager.ClearWhiteList();
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", true);
			UserGuideWhiteList.IsArrowAmongDrogon = false;
			UserGuideWhiteList.IfCanTouchLand = true;
			MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
		}

	}

	/// <summary>
	/// Finds the marker by Unity's clone name for the PlaceArmyPoint104007 prefab. GameObject.Find
	/// returns a single active object, so one marker is destroyed per call.
	/// </summary>
	void CleanPlaceArmyPoint()
	{
		GameObject pp = GameObject.Find("PlaceArmyPoint104007(Clone)");
		if (pp != null)
		{
			UnityEngine.Object.Destroy(pp);
		}
	}
	void OnPlaceDragonSkill()
	{
	}

	/// <summary>
	/// Fight result: the step becomes 20 for ShowFight or 10 for Mission1_1 on both win and loss,
	/// but completing the group, and for ShowFight clearing the guide data, happens only on a win.
	/// </summary>
	void OnFightResultShow(bool ifwin)
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.ShowFight)
		{
			mGuideStepInfo.Step = 20;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
			if (ifwin)
			{
				CompleteGroup(GuideGroupEnum.ShowFight);
				ArmyHeroManager.GetInstance().CleanGuideFaleData();
				CommanderHeroManager.GetInstance().CleanGuideFaleData();
				TreasureManager.GetInstance().CleanGuideFaleData();
			}
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.Mission1_1)
		{
			mGuideStepInfo.Step = 10;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
			if (ifwin)
			{
				CompleteGroup(GuideGroupEnum.Mission1_1);
			}
		}
	}

	void OnReturnMapClick()
	{
		// Return to map after ShowFight: step 21 is handled on map entry in OnEnterSceneDelay.
		// After Mission1_1 the step is simply cleared.
		if (mGuideStepInfo.Group == GuideGroupEnum.ShowFight
			&& mGuideStepInfo.Step == 20)
		{
			UserGuideWhiteList.ClearWhiteList();
			EventTriggerManager.ClearWhiteList();
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", true);
			UserGuideWhiteList.IsArrowAmongDrogon = false;
			UserGuideWhiteList.IfCanTouchLand = true;
			MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
			mGuideStepInfo.Step = 21;
		}
		else if (mGuideStepInfo.Group == GuideGroupEnum.Mission1_1
			&& mGuideStepInfo.Step == 10)
		{
			UserGuideWhiteList.ClearWhiteList();
			EventTriggerManager.ClearWhiteList();
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", true);
			UserGuideWhiteList.IsArrowAmongDrogon = false;
			UserGuideWhiteList.IfCanTouchLand = true;
			MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
			mGuideStepInfo.Clean();
		}
	}

	void OnOpenDefenceStrongHoldPanel()
	{

	}
	/// <summary>
	/// Base building upgrade finished. During UpLevelBaseTo2, at any step, this clears the step and
	/// starts BuildQiShiDaTing. Separately, after GuideEnd, in Main with no other panel open and
	/// the base at level 3, it shows one standalone dialogue with a FlyingPointInfo argument.
	/// </summary>
	void OnUpLevelBuildingDone(MapBuildingCreateableType buildingType)
	{
		if(buildingType == MapBuildingCreateableType.ZhuJidi
		   && mGuideStepInfo.Group == GuideGroupEnum.UpLevelBaseTo2)
		{
			EventTriggerManager.ClearWhiteList();
			UserGuideWhiteList.ClearWhiteList();
			mGuideStepInfo.Clean();
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE",false);
			UserGuideWhiteList.IfCanTouchLand = false;
			MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
			StartGroup(GuideGroupEnum.BuildQiShiDaTing);
		}
		if (buildingType == MapBuildingCreateableType.ZhuJidi
			&& mGroupFlags[GuideGroupEnum.GuideEnd]
			&& MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Main
			&& UIPanel.IfNotMainPanelOpen == 0)
		{
			if (Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() == 3)
			{
				GameObject uiroot = UnityEngine.Object.Instantiate(Common.Base.ResourceLoader.LoadResource<GameObject>("Prefab/Guide/GuideWordCanvas")) as GameObject;
				if (uiroot != null)
				{
					List<GuideWordData> words = new List<GuideWordData>();
					words.Add(new GuideWordData(304101, "-1"));
					for (int i = 0; i < words.Count; i++)
					{
						uiroot.GetComponent<GuideWordController>().AddData(words[i]);
					}
					uiroot.GetComponent<GuideWordController>().ShowData(FlyingPointInfo.NightKingInvade);
				}
			}
		}
	}

	/// <summary>
	/// IfInFront true locks the user-guide white list; false moves the step on. UpLevelBaseTo2 2
	/// goes to 3 and 4 to 5 (arrow cleared, event triggers locked, no agent); UpLevelBaseTo3 2 to 3
	/// and 4 to 5; UpLevelJinKuang 3 to 4; ExplorePub 2 to 20; FaceBookMache 2 ends in GuideEnd.
	/// </summary>
	void OnBuildingAmongBtnChange(bool IfInFront)
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.UpLevelBaseTo2
		   && mGuideStepInfo.Step == 2)
		{
			if(IfInFront)
			{
				UserGuideWhiteList.ClearWhiteList();
				UserGuideWhiteList.AddWhiteList(null);
			}
			else
			{
				mGuideStepInfo.Step = 3;
				SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
			}
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.UpLevelBaseTo3
		   && mGuideStepInfo.Step == 2)
		{
			if(IfInFront)
			{
				UserGuideWhiteList.ClearWhiteList();
				UserGuideWhiteList.AddWhiteList(null);
			}
			else
			{
				mGuideStepInfo.Step = 3;
				SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
			}
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.UpLevelBaseTo2
			&& mGuideStepInfo.Step == 4)
		{
			if(IfInFront)
			{
				UserGuideWhiteList.ClearWhiteList();
				UserGuideWhiteList.AddWhiteList(null);
			}
			else
			{
				mGuideStepInfo.Step = 5;
				MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
				EventTriggerManager.ClearWhiteList();
				EventTriggerManager.AddWhiteList(null);
			}
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.UpLevelBaseTo3
			&& mGuideStepInfo.Step == 4)
		{
			if(IfInFront)
			{
				UserGuideWhiteList.ClearWhiteList();
				UserGuideWhiteList.AddWhiteList(null);
			}
			else
			{
				mGuideStepInfo.Step = 5;
				SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
			}
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.UpLevelJinKuang
			&& mGuideStepInfo.Step == 3)
		{
			if(IfInFront)
			{
				UserGuideWhiteList.ClearWhiteList();
				UserGuideWhiteList.AddWhiteList(null);
			}
			else
			{
				mGuideStepInfo.Step = 4;
				SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
			}
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.ExplorePub
		        && mGuideStepInfo.Step == 2)
		{
			if(IfInFront)
			{
				UserGuideWhiteList.ClearWhiteList();
				UserGuideWhiteList.AddWhiteList(null);
			}
			else
			{
				mGuideStepInfo.Step = 20;
				SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
			}
		}
		else if (mGuideStepInfo.Group == GuideGroupEnum.FaceBookMache
			&& mGuideStepInfo.Step == 2)
		{
			if (IfInFront)
			{
				UserGuideWhiteList.ClearWhiteList();
				UserGuideWhiteList.AddWhiteList(null);
			}
			else
			{
				mGuideStepInfo.Clean();
				StartGroup(GuideGroupEnum.GuideEnd);
			}
		}

	}

	/// <summary>
	/// The upgrade panel opening at step 3 moves either base upgrade group to 4 and points the
	/// agent at the upgrade control.
	/// </summary>
	void OnBuildingUplevelPanelOpen()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.UpLevelBaseTo2 
		   && mGuideStepInfo.Step == 3)
		{
			mGuideStepInfo.Step = 4;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
		else if(mGuideStepInfo.Group == GuideGroupEnum.UpLevelBaseTo3
		   && mGuideStepInfo.Step == 3)
		{
			mGuideStepInfo.Step = 4;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
	}

	/// <summary>
	/// UpLevelBaseTo2 completes on the click at step 4 but keeps its step until
	/// OnUpLevelBuildingDone clears it. UpLevelBaseTo3 clears, completes and starts GetAchievement
	/// at once.
	/// </summary>
	void OnBuildingUplevelClick(int type)
	{
		if (mGuideStepInfo.Group == GuideGroupEnum.UpLevelBaseTo2
			&& mGuideStepInfo.Step == 4)
		{
			CompleteGroup(GuideGroupEnum.UpLevelBaseTo2);
		}
		if (mGuideStepInfo.Group == GuideGroupEnum.UpLevelBaseTo3
			&& mGuideStepInfo.Step == 4)
		{
			mGuideStepInfo.Clean();
			CompleteGroup(GuideGroupEnum.UpLevelBaseTo3);
			StartGroup(GuideGroupEnum.GetAchievement);
		}
	}

	void OnBarracksPanelOpen()
	{

	}

	void OnBarrackSetHero()
	{

	}

	void OnBarrackPanelClose()
	{

	}

	void OnResourceBuildingCanvasOpen()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.UpLevelJinKuang
		   && mGuideStepInfo.Step == 4)
		{
			mGuideStepInfo.Step = 5;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
	}

	void OnRBUplevelDone()
	{
		// No step check: the resource upgrade finishing completes UpLevelJinKuang at any step.
		if(mGuideStepInfo.Group == GuideGroupEnum.UpLevelJinKuang)
		{
			CompleteGroup(GuideGroupEnum.UpLevelJinKuang);
			mGuideStepInfo.Step = 6;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, new Vector3(0,0,180));
		}
	}

	void OnResourceBuildingCanvasClose()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.UpLevelJinKuang
		   && mGuideStepInfo.Step == 6)
		{
			// Closing the resource canvas at step 6 clears the step and starts BuildJinKu.
			mGuideStepInfo.Clean();
			StartGroup(GuideGroupEnum.BuildJinKu);
		}
	}

	/// <summary>
	/// Hero list events: ifInStart true locks event triggers and clears the arrow, false moves the
	/// step on. The item type chooses the pairs: Hero for the first steps of the three hero groups,
	/// Uplevel for UpHeroLevel 3, Upgrade for UpHeroGrade 3. The ifs are separate, but UpHeroSkill
	/// moving from 2 to 4 does not match its later check for 3.
	/// </summary>
	void OnHeroListPanelOpen(HeroListItemType tempHeroListItemType, bool ifInStart)
	{
		if(tempHeroListItemType == HeroListItemType.Hero)
		{
			if(mGuideStepInfo.Group == GuideGroupEnum.UpHeroLevel
			   && mGuideStepInfo.Step == 2)
			{
				if(ifInStart)
				{
					EventTriggerManager.ClearWhiteList();
					EventTriggerManager.AddWhiteList(null);
					MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
				}
				else
				{
					mGuideStepInfo.Step = 3;
					SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
				}
			}
			if(mGuideStepInfo.Group == GuideGroupEnum.UpHeroSkill
			   && mGuideStepInfo.Step == 2)
			{
				if(ifInStart)
				{
					EventTriggerManager.ClearWhiteList();
					EventTriggerManager.AddWhiteList(null);
					MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
				}
				else
				{
					mGuideStepInfo.Step = 4;
					CreateGuideWordCanvas(mGuideStepInfo);
				}
			}
			if(mGuideStepInfo.Group == GuideGroupEnum.UpHeroGrade
			   && mGuideStepInfo.Step == 2)
			{
				if(ifInStart)
				{
					EventTriggerManager.ClearWhiteList();
					EventTriggerManager.AddWhiteList(null);
					MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
				}
				else
				{
					mGuideStepInfo.Step = 3;
					SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
				}
			}
			if(mGuideStepInfo.Group == GuideGroupEnum.UpHeroSkill
			   && mGuideStepInfo.Step == 3)
			{
				if(ifInStart)
				{
					EventTriggerManager.ClearWhiteList();
					EventTriggerManager.AddWhiteList(null);
					MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
				}
				else
				{
					mGuideStepInfo.Step = 4;
					CreateGuideWordCanvas(mGuideStepInfo);
				}
			}
		}
		if (tempHeroListItemType == HeroListItemType.Uplevel)
		{
			if (mGuideStepInfo.Group == GuideGroupEnum.UpHeroLevel
				&& mGuideStepInfo.Step == 3)
			{
				if (ifInStart)
				{
					EventTriggerManager.ClearWhiteList();
					EventTriggerManager.AddWhiteList(null);
					MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
				}
				else
				{
					// Pulses SliderExpPool up to 1.2 and back, 0.5 s each way, before showing step
					// 4; if it is not found, step 4 shows at once.
					GameObject temp = GameObject.Find("SliderExpPool");
					if (temp != null)
					{
						temp.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.5f).OnComplete(OnSecondStupidMove);
					}
					else
					{
						mGuideStepInfo.Step = 4;
						CreateGuideWordCanvas(mGuideStepInfo);
					}
				}
			}
		}
		if (tempHeroListItemType == HeroListItemType.Upgrade)
		{
			if (mGuideStepInfo.Group == GuideGroupEnum.UpHeroGrade
				&& mGuideStepInfo.Step == 3)
			{
				if (ifInStart)
				{
					EventTriggerManager.ClearWhiteList();
					EventTriggerManager.AddWhiteList(null);
					MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
				}
				else
				{
					mGuideStepInfo.Step = 4;
					SendGuideStepInfoToGuideAgentContainer(mGuideStepInfo, 0);
				}
			}
		}
	}

	void OnSecondStupidMove()
	{
		// No null check here; it relies on SliderExpPool still being found 0.5 s after the first
		// lookup.
		GameObject temp = GameObject.Find("SliderExpPool");
		temp.transform.DOScale(Vector3.one, 0.5f).OnComplete(OnStupidShiningComplete);
		
	}

	void OnStupidShiningComplete()
	{
		mGuideStepInfo.Step = 4;
		CreateGuideWordCanvas(mGuideStepInfo);
	}

	void OnHeroInfomationTopPanelOpen()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.UpHeroSkill
		   && mGuideStepInfo.Step == 5)
		{
			mGuideStepInfo.Step = 6;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
	}

	void OnHeroUpSkillSurePanelOpen()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.UpHeroSkill
		   && mGuideStepInfo.Step == 6)
		{
			mGuideStepInfo.Step = 7;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
	}

	void OnHeroUpSkillStoneContainerOpen()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.UpHeroSkill
		   && mGuideStepInfo.Step == 7)
		{
			mGuideStepInfo.Step = 8;
			SendGuideStepInfoToGuideAgentContainer(mGuideStepInfo, 0);
		}
	}

	void OnHeroUpSkillStoneSelect()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.UpHeroSkill
		   && mGuideStepInfo.Step == 8)
		{
			mGuideStepInfo.Step = 9;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
	}

	void OnHeroUpSkillDone()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.UpHeroSkill
		   && mGuideStepInfo.Step == 9)
		{
			// UpHeroSkill completes at 195; closing the sure panel moves to 10, and closing the
			// info panel at 10 switches to UpHeroGrade step 3.
			mGuideStepInfo.Step = 195;
			CompleteGroup(GuideGroupEnum.UpHeroSkill);
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, new Vector3(0, 0, 180));
		}
	}

	void OnHeroUpSkillSurePanelClose()
	{
		if (mGuideStepInfo.Group == GuideGroupEnum.UpHeroSkill
			&& mGuideStepInfo.Step == 195)
		{
			mGuideStepInfo.Step = 10;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, new Vector3(0, 0, 180));
		}
	}

	void OnHeroInfomationTopPanelClose()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.UpHeroSkill
		   && mGuideStepInfo.Step == 10)
		{
			// Switches to UpHeroGrade at step 3 without StartGroup, skipping its opening dialogue
			// and steps 1 and 2.
			mGuideStepInfo.Group = GuideGroupEnum.UpHeroGrade;
			mGuideStepInfo.Step = 3;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, new Vector3(0, 0, 180));
		}
	}

	void OnHeroListItemSelect(ArmyHeroData arg1, HeroListItemType arg2)
	{
		if (mGuideStepInfo.Group == GuideGroupEnum.UpHeroLevel
			&& mGuideStepInfo.Step == 145)
		{
			mGuideStepInfo.Step = 5;
			SendGuideStepInfoToGuideAgentContainer(mGuideStepInfo, 0);
		}
	}

	void OnHeroUpLevelDone()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.UpHeroLevel)
		{
			// Accepts 5 or 145, so upgrading from either point ends the group; it then goes
			// straight to UpHeroSkill step 3, skipping that group's opening dialogue and steps 1
			// and 2.
			if (mGuideStepInfo.Step == 5 || mGuideStepInfo.Step == 145 )
			{
				CompleteGroup(GuideGroupEnum.UpHeroLevel);
				mGuideStepInfo.Group = GuideGroupEnum.UpHeroSkill;
				mGuideStepInfo.Step = 3;
				SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
			}
		}
	}

	void CloseHeroPanel()
	{
		if (mGuideStepInfo.Group == GuideGroupEnum.UpHeroGrade
			&& mGuideStepInfo.Step == 7)
		{
			// Closing the hero panel at 7 opens the step 8 dialogue; closing that starts
			// BuildHuiTuShi.
			mGuideStepInfo.Step = 8;
			CreateGuideWordCanvas(mGuideStepInfo);
		}
	}

	void OnHeroUpGradeSurePanelOpen()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.UpHeroGrade
		   && mGuideStepInfo.Step == 4)
		{
			mGuideStepInfo.Step = 5;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
	}

	void OnHeroUpgradeDone()
	{
		if (mGuideStepInfo.Group == GuideGroupEnum.UpHeroGrade
			&& mGuideStepInfo.Step == 5)
		{
			// Completed when the upgrade finishes at step 5; the success panel then moves the step
			// to 6 and 7 only to lead the player out.
			CompleteGroup(GuideGroupEnum.UpHeroGrade);
		}
	}

	void OnHeroUpGradeSuccessOpen()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.UpHeroGrade
		   && mGuideStepInfo.Step == 5)
		{
			mGuideStepInfo.Step = 6;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
	}

	void OnHeroUpGradeSuccessClose()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.UpHeroGrade
		   && mGuideStepInfo.Step == 6)
		{
			mGuideStepInfo.Step = 7;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, new Vector3(0, 0, 180));
		}
	}

	/// <summary>
	/// DragonsUnlock completes at step 2 whether the get-captain panel or the captain canvas opens
	/// first. CompleteGroup is called again at step 3 and resends the server message, since it does
	/// not check the flag.
	/// </summary>
	void OnGetCaptainOpen()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.DragonsUnlock
		        && mGuideStepInfo.Step ==2)
		{
			EventTriggerManager.ClearWhiteList();
			UserGuideWhiteList.ClearWhiteList();
			mGuideStepInfo.Step = 3;
			MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
			CompleteGroup(GuideGroupEnum.DragonsUnlock);
		}
	}

	void OnGetCaptainClose()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.DragonsUnlock
		        && mGuideStepInfo.Step == 3)
		{
			EventTriggerManager.ClearWhiteList();
			UserGuideWhiteList.ClearWhiteList();
			mGuideStepInfo.Step = 4;
			MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, new Vector3(0, 0, 180));
			CompleteGroup(GuideGroupEnum.DragonsUnlock);
		}
	}

	void OnCaptainCanvasOpen()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.DragonsUnlock
		        && mGuideStepInfo.Step == 2)
		{
			EventTriggerManager.ClearWhiteList();
			UserGuideWhiteList.ClearWhiteList();
			MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
			CompleteGroup(GuideGroupEnum.DragonsUnlock);
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
	}

	void OnCaptainCanvasClose()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.DragonsUnlock
		        && mGuideStepInfo.Step == 4)
		{
			mGuideStepInfo.Step = 5;
			CreateGuideWordCanvas(mGuideStepInfo);
		}
	}

	/// <summary>
	/// Marks the group done, sends message 10701 with the player guid and the enum value as
	/// chapter, and reports the enum number as a string through the REST helper's FTUE call.
	/// GuideEnd also reports tutorial completion, and BuildJianTa logs the Firebase TUTORIAL_BEGIN
	/// event when SDKFactory.GetInterface is not null. Repeated calls for the same group send
	/// everything again.
	/// </summary>
	void CompleteGroup(GuideGroupEnum pEnum)
	{
		mGroupFlags[pEnum] = true;
        msg_c2g_guide_chapter_completed pp = new msg_c2g_guide_chapter_completed();
        pp.guid = PlayerManager.GetInstance().guid;
        pp.chapter = (uint)pEnum;
		NetController.Send<msg_c2g_guide_chapter_completed>(10701,pp);
		DranoNexRestApi.FTUE(((int)pEnum).ToString());
	    if (pEnum == GuideGroupEnum.GuideEnd)
	    {
	        DranoNexRestApi.TutorialComplete();
	    }
		else if (pEnum == GuideGroupEnum.BuildJianTa && SDKFactory.GetInterface != null)
		{
			SDKFactory.GetInterface.LogEvent(FirebaseAnalytics.Event.TUTORIAL_BEGIN, null);
		}
	}

	/// <summary>
	/// Only the server timestamp from the reply is used, to update ServerTimer.
	/// </summary>
	void OnCompleteGuideGroupResponse(object sender, EventArgs pk)
	{
		msg_g2c_guide_chapter_completed pp = ((EventArgsNetPackage)pk).package.
                                                GetProtoData<msg_g2c_guide_chapter_completed>();
		ServerTimer.GetInstance().UpdateTime(pp.server_timestamps);

	}

	void OpenCloud(int id)
	{
		// Cloud 100002 is the one the UnlockCloud group targets: ClickCloud at step 2 moves to 3,
		// and opening it at step 3 completes the group and starts SetAllBattle.
		if(id == 100002
		   && mGuideStepInfo.Group == GuideGroupEnum.UnlockCloud
		   && mGuideStepInfo.Step == 3)
		{
			CompleteGroup(GuideGroupEnum.UnlockCloud);
			mGuideStepInfo.Clean();
			StartGroup(GuideGroupEnum.SetAllBattle);
		}
	}

	void ClickCloud(int id)
	{
		if(id == 100002
			&& mGuideStepInfo.Group == GuideGroupEnum.UnlockCloud
			&& mGuideStepInfo.Step == 2)
		{
			mGuideStepInfo.Step = 3;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
	}

	void OnOpenTasks()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.GetAchievement
			&& mGuideStepInfo.Step == 2)
		{
			mGuideStepInfo.Step = 3;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
	}

	void OnQuwstReward()
	{
		if (mGuideStepInfo.Group == GuideGroupEnum.GetAchievement
			&& mGuideStepInfo.Step == 3)
		{
			// GetAchievement completes either on the reward at step 3 or when the item panel
			// closes at 145.
			CompleteGroup(GuideGroupEnum.GetAchievement);
		}
	}

	void OnOpenGetObjPanel()
	{
		
		if (mGuideStepInfo.Group == GuideGroupEnum.GetAchievement
			&& mGuideStepInfo.Step == 3)
		{
			// The item panel opening at step 3 moves to 145; its close moves to 4, and closing the
			// task list at 4 opens dialogue 5.
			mGuideStepInfo.Step = 145;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, new Vector3(0,0,180));
		}
	}

	void OnCloseGetObjPanel()
	{
		if (mGuideStepInfo.Group == GuideGroupEnum.GetAchievement
			&& mGuideStepInfo.Step == 145)
		{
			mGuideStepInfo.Step = 4;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, new Vector3(0, 0, 180));
			CompleteGroup(GuideGroupEnum.GetAchievement);
		}
	}

	void OnCloseTasks()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.GetAchievement
			&& mGuideStepInfo.Step == 4)
		{
			mGuideStepInfo.Step = 5;
			UserGuideWhiteList.ClearWhiteList();
			EventTriggerManager.ClearWhiteList();
			MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
			MainUiNames[] uiNames = new MainUiNames[] {
				
			};
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, true);
			SendHideAmongBuildingBtnMessage();
			CreateGuideWordCanvas(mGuideStepInfo);
			Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);
			UserGuideWhiteList.IfCanTouchLand = false;
		}
	}

	void OnPveBattleOpen()
	{


	}

	void OnOpenSetCanvas()
	{
		// Opening the settings canvas at ChoosePlayerPhoto step 2 moves to 3; opening the photo
		// panel at 3 moves to 4 and releases input for the choice.
		if (mGuideStepInfo.Group == GuideGroupEnum.ChoosePlayerPhoto
			&& mGuideStepInfo.Step == 2)
		{
			mGuideStepInfo.Step = 3;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
	}

	void OnBindFacebookBtnClick()
	{
		if (mGuideStepInfo.Group == GuideGroupEnum.FaceBookMache
			&& mGuideStepInfo.Step == 2)
		{
			mGuideStepInfo.Clean();
			StartGroup(GuideGroupEnum.GuideEnd);
		}
	}

	void OnOpenChangePhotoPanel()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.ChoosePlayerPhoto
		   && mGuideStepInfo.Step == 3)
		{
			mGuideStepInfo.Step = 4;
			EventTriggerManager.ClearWhiteList();
			UserGuideWhiteList.ClearWhiteList();
			MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
			UserGuideWhiteList.IfCanTouchLand = true;
		}
	}

	void OnCloseChangePhotoPanel()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.ChoosePlayerPhoto
		   && mGuideStepInfo.Step == 4)
		{
			// Closing the photo panel completes the group and moves to 6; closing the settings
			// canvas at 6 picks the next group.
			CompleteGroup(GuideGroupEnum.ChoosePlayerPhoto);
			mGuideStepInfo.Step = 6;
			SendGuideStepInfoToGuideAgent(mGuideStepInfo, Vector3.zero);
		}
	}

	void OnCloseSetCanvas()
	{
		if(mGuideStepInfo.Group == GuideGroupEnum.ChoosePlayerPhoto
		   && mGuideStepInfo.Step == 6)
		{
			// FaceBookMache starts when eligible, otherwise GuideEnd; StartGroup repeats the
			// eligibility check.
			if (GetSpecialGuideGroupIfOk(GuideGroupEnum.FaceBookMache))
			{
				StartGroup(GuideGroupEnum.FaceBookMache);
			}
			else
			{
				StartGroup(GuideGroupEnum.GuideEnd);
			}
		}
	}

	void OnCloseBaseNotMainPanel()
	{

	}

	void OnUnlockResPoint()
	{
		if (mGuideStepInfo.Group == GuideGroupEnum.UnlockJinKuang
			&& mGuideStepInfo.Step == 2)
		{
			mGuideStepInfo.ifClean();
			// UnlockJinKuang completes at step 2 and routes the player back to base through
			// EnterBase.
			CompleteGroup(GuideGroupEnum.UnlockJinKuang);
			StartGroup(GuideGroupEnum.EnterBase);
		}
	}


	/// <summary>
	/// Only vec.z reaches the agent, cast to int, which truncates: (0, 0, 180) gives 180 and a z of
	/// 90.7f gives 90.
	/// </summary>
	void SendGuideStepInfoToGuideAgent(GuideStepInfo info, Vector3 vec)
	{
		SendGuideStepBase(info, (int)vec.z, 0);
	}

	/// <summary>
	/// The container variant sends a list index for the agent to point at instead of a vector.
	/// </summary>
	void SendGuideStepInfoToGuideAgentContainer(GuideStepInfo info, int indexGo)
	{
		SendGuideStepBase(info, indexGo, 1);

	}

	/// <summary>
	/// agentType 0 broadcasts NOTIFY_GUIDE_AGENT with Vector3(0, 0, agentValue), and 1 broadcasts
	/// NOTIFY_GUIDE_AGENT_CONTAINER with the int; any other type broadcasts nothing, though the
	/// pending record may already have been made.
	/// </summary>
	void SendGuideStepBase(GuideStepInfo info, int agentValue, int agentType)
	{
		GuideAgentHelper pp = new GuideAgentHelper(info, agentValue, agentType);
		// A helper is recorded only while PendingGuideAgents is empty, so at most one entry is pending;
		// sends made while one is pending are still broadcast but not recorded.
		if (MonoSingleton<MonoUtil>.GetInstance().PendingGuideAgents.Count == 0)
		{
			MonoSingleton<MonoUtil>.GetInstance().PendingGuideAgents.Add(pp);
			// Restarts MonoUtil's timer at the moment the pending entry is recorded.
			MonoSingleton<MonoUtil>.GetInstance().SetTimerToNow();
		}
		if (agentType == 0)
		{
			Messenger.Broadcast<GuideStepInfo, Vector3>("NOTIFY_GUIDE_AGENT", info, new Vector3(0, 0, agentValue));
		}
		else if (agentType == 1)
		{
			Messenger.Broadcast<GuideStepInfo, int>("NOTIFY_GUIDE_AGENT_CONTAINER", info, agentValue);
		}
		else
		{
			return;
		}
	}

	void OnAgentReceiveInfo(GuideStepInfo info)
	{
		CancelClockInfo(info);
	}

	/// <summary>
	/// Clears the whole pending list when any entry matches both group and step; an acknowledgement
	/// for another pair leaves the list as it is.
	/// </summary>
	void CancelClockInfo(GuideStepInfo info)
	{
		for (int i = 0; i < MonoSingleton<MonoUtil>.GetInstance().PendingGuideAgents.Count; i++)
		{
			if (MonoSingleton<MonoUtil>.GetInstance().PendingGuideAgents[i].info.Group == info.Group
				&& MonoSingleton<MonoUtil>.GetInstance().PendingGuideAgents[i].info.Step == info.Step)
			{
				MonoSingleton<MonoUtil>.GetInstance().PendingGuideAgents.Clear();
				break;
			}
		}
	}

	/// <summary>
	/// Moves Camera.main instantly with no tween, then sends CAMERAL_STRETCH; Camera.main is null
	/// when no camera is tagged MainCamera.
	/// </summary>
	void SetCameraPosQuickly(Vector3 pos)
	{
		UnityEngine.Camera.main.transform.position = pos;
		Messenger.Broadcast("CAMERAL_STRETCH");
	}

	/// <summary>
	/// Completes FaceBookShow whenever the bind panel in settings opens, with no step check, so
	/// each opening sends the completion message again.
	/// </summary>
	void OnOpenBindFaceBookInSetcavas()
	{
		CompleteGroup(GuideGroupEnum.FaceBookShow);
	}

	/// <summary>
	/// Teardown used when GuideEnd starts: clears the step, both white lists and the arrow, frees
	/// camera and land touch, and sends NOTIFY_MAIN_UI_CONTROL with false.
	/// </summary>
	private void CleanGuideUI()
	{
		mGuideStepInfo.Clean();
		EventTriggerManager.ClearWhiteList();
		UserGuideWhiteList.ClearWhiteList();
		MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
		Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", true);
		UserGuideWhiteList.IfCanTouchLand = true;
		MainUiNames[] uiNames = new MainUiNames[] {

        };
		Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", uiNames, false);
	}

    /// <summary>
    /// Returns false for a group missing from mGroupFlags, where the indexer used elsewhere would
    /// throw KeyNotFoundException.
    /// </summary>
    public bool GuideGroupIsCompleted(GuideGroupEnum group)
    {
        if (!mGroupFlags.ContainsKey(group))
        {
            return false;
        }

        return mGroupFlags[group];
    }
}

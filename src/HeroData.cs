/*
 * Serializable base for a unit's data: audio names, identity, model presentation, and nested
 * attack, damage, target and movement settings. InitById is an empty hook for subclasses.
 * InitFromModelTable copies presentation and combat values from a model table row. The
 * soldier-count methods give defaults.
 */
using UnityEngine;
using System;
using Common.Base;

[Serializable]
public class HeroData
{
    //动作
    public string selectAudio;
    public string placeAudio;
    public string retargetAudio;
	public string recruitAudio;

    //基本信息
    public int id;
	//武将ID
	public int heroID;
    public string name;
    public int modelID;
    public string model;
    public float ModelScale;
    public float angle = 0;
    public Vector3 offset = Vector3.zero;

    //英雄天赋id
    public int talentID;
    //兵种介绍
    public string Desc;
    //品质
    public int Quality;
    public string uimodel = string.Empty;
    
    public AttackData attack = new AttackData();
    public DamageData damage = new DamageData();
    public AttackableData attackable = new AttackableData();
    public MoveAIData moveAI = new MoveAIData();
    public SearchEnemyData searchEnemy = new SearchEnemyData();

    //当前可用士兵个数
    public int currentsoliderNumber;

    public HeroData()
    {
    }

    public virtual void InitById(int Id, int iDataId)
    {
    }

    /// <summary>
    /// Loads the row for the instance's modelID field, so that field must be set before calling.
    /// </summary>
    public void InitFromModelTable(int modelID)
    {
        ModelData modelData = new ModelData();
        modelData.InitByID(this.modelID);
        attack.MinAttackInterval = modelData.MinAttackInterval;
        uimodel = modelData.uimodel;
        model = modelData.model;
        ModelScale = modelData.HeroModelScale;
        moveAI.RotateSpeed = modelData.rotatespeed;
        angle = modelData.angle;
        // A throwing value of 1 marks a ranged attacker.
        attack.bIsRemote = (modelData.throwing == 1);
        attack.attackAudio = modelData.attacksound;
        attack.bulletInfo.bulletSpeed = modelData.missilesspeed;
        attack.bulletInfo.bulletModel = modelData.missilesmodel;
        attack.bulletInfo.hitAudio = modelData.hitsound;
        attackable.heightOffset = modelData.heightoffset;
        // The model's heightoffset feeds both heightOffset and HealthHeight.
        attackable.HealthHeight = modelData.heightoffset;
        attackable.attackableRange = modelData.attackablerange;
		attackable.hitYOffset = modelData.hitYOffset;
		attackable.scale = modelData.bloodStripSize;
		attackable.deathAudio = modelData.deathsound;

        placeAudio = modelData.placesound;
        selectAudio = modelData.selectsound;
        retargetAudio = modelData.retargetsound;
		recruitAudio = modelData.recruitsound;
    }

    /// <summary>
    /// Returns 0 unless overridden.
    /// </summary>
    public virtual int GetTotalSoldierNumber()
    {
        return 0;
    }
    
    public virtual int GetCurSoldierCount()
    {
        return currentsoliderNumber;
    }
}

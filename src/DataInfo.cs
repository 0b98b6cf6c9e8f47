/*
 * Defines serializable data records for units: attack settings, hit points and display offsets for
 * attackable objects, and army makeup with an enable flag. AttackTargets keeps a single nearest
 * candidate. Heroes, soldiers and buildings share that slot, so one kind gets no precedence over
 * another; only a strictly smaller distance replaces the current pick.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
[Serializable]
public class AttackData
{
    //攻击范围
    public int arange;
    //攻击间隔
    public int ainterval;
    public int MinAttackInterval = -1;
    //是否远程，近战为FALSE
    public bool bIsRemote;
    //是否攻击防空目标
    public bool bIsAir;
    //是否可以攻击防空目标
    public bool bCanAttackAir;
    public string attackAudio = string.Empty;
    public int AttackPriorRange;
    public BulletInfo bulletInfo = new BulletInfo();
    public List<int> AttackPriors = new List<int>();
}
[Serializable]
public class AttackableData
{
    public int hp;
    public float attackableRange;
    public float heightOffset;
    public int HealthHeight;
    public int hitYOffset;
    public float scale = 1.0f;
    public string deathAudio = string.Empty;

}
[Serializable]
public class ArmyData
{
    public int id;
    public Vector3 startPos;
    public Vector3[] patrolPath;
    /// <summary>
    /// Defaults to an empty array, and hero to a new instance, rather than null.
    /// </summary>
    public SoldierData[] soldiers = new SoldierData[0];
    public HeroData hero = new HeroData();
    public bool isHavePlaced = false;

    public bool isCommander = false;
    public float cd = 10000;
    public ArmySide mSide;
    /// <summary>
    /// Starts true and is changed only through SetEnable.
    /// </summary>
    private bool enable = true;
    public bool isEnalbe()
    {
        return enable;
    }
    internal void SetEnable(bool p)
    {
        enable = p;
    }
}
public class AttackTargets
{
    public GameObject NearestObject = null;
    /// <summary>
    /// Starts at float.MaxValue so the first smaller distance replaces it; an equal distance keeps
    /// the earlier object.
    /// </summary>
    public float NearestDistance = float.MaxValue;
    public void AddHero(GameObject hero, float distance)
    {
        if (distance < NearestDistance)
        {
            NearestDistance = distance;
            NearestObject = hero;
        }
    }
    public void AddSoldier(GameObject soldier, float distance)
    {
        if (distance < NearestDistance)
        {
            NearestDistance = distance;
            NearestObject = soldier;
        }
    }
    public void AddBuilding(GameObject building, float distance)
    {
        if (distance < NearestDistance)
        {
            NearestDistance = distance;
            NearestObject = building;
        }
    }
    /// <summary>
    /// Restores the initial state; without it, an older, nearer object from a previous scan would
    /// keep winning.
    /// </summary>
    public void ClearTargets()
    {
        NearestObject = null;
        NearestDistance = float.MaxValue;
    }

}

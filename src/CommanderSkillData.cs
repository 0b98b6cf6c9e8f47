/*
 * Holds one commander skill's settings, read from the captainSkills table row given to InitById.
 * Most columns are stored as arrays with one entry per skill level. The accessors then pick the
 * entry at Level - 1, so Level is 1-based. Call InitById before any per-level accessor: if it was
 * skipped, or the table was null, the arrays stay null and those accessors throw.
 * CommanderSkillManager reads this object to size, place and apply the skill.
 */
using System;
using Common.Base;
using UnityEngine;

public class CommanderSkillData : SkillBaseData
{
    public int SkillId;
    public int Level;
    public CommanderAreaType AreaType;
    public SkillTargetSide TargetSide;
    public SkillTargetType TargetType;
    public int Duration;
    public string PreEffect;
    public string ShakeId;

    public int RushTime;
    public float MoveSpeedWhenSkill = 0f;

    public int SkillEffectDuration;

    private int[] mCD;
    private string mIcon;
    private string mName;
    private int[] mRadius;
    private int[][] mImpacts;
    private string[] mEffects;
    private int[] mEffectDelays;
    private string[] mSounds;
    private int[] mSoundDelays;
    private string[] mIcons;
    private int[] mDamages;
    private int[] mDamageDelays;
    private string[] mRemarks;
    private int[] mEffectDurations;
    private DamageType mDamageTypeValue;
    private int[] mStartCDs;
    private string[] mFloorEffects;

    /// <summary>
    /// Stays -1 until InitById or the Id setter assigns the selected slot id.
    /// </summary>
    private int mId = -1;

    private bool mEnable = true;


    /// <summary>
    /// selectedId becomes Id, and dataId is the table row key for every column read below. When the
    /// table is null, no field changes.
    /// </summary>
    public void InitById(int selectedId, int dataId, int level)
    {
        var table = TableDataManager.GetInstance().captainSkills;
        if (table != null)
        {
            mId = selectedId; 
            SkillId = dataId;
            Level = level;
            mName = table.GetString(SkillId, "skillname");
            AreaType = (CommanderAreaType)table.GetInt(SkillId, "skilltype");
            mRadius = table.GetIntArray(SkillId, "releaserange");
            TargetSide = (SkillTargetSide)table.GetInt(SkillId, "selective");
            TargetType = (SkillTargetType)table.GetInt(SkillId, "selectivetype");
            Duration = table.GetInt(SkillId, "duration");
            mCD = table.GetIntArray(SkillId, "cd");
            // Reads the ten columns impact1 to impact10, each an array of impact ids indexed by
            // level. TraceRoad walks them in order and stops at the first column whose array has
            // one element or none.
            mImpacts = new int[10][];
            for (int i = 0; i < 10; i++)
            {
                mImpacts[i] = table.GetIntArray(SkillId, string.Format("impact{0}", i+1));
            }

            mEffects = table.GetStringArray(SkillId, "effects");
            mSounds = table.GetStringArray(SkillId, "sound");
            mIcons = table.GetStringArray(SkillId, "icon");
            mDamageTypeValue = (DamageType)table.GetInt(SkillId, "damagetype"); 
            mDamages = table.GetIntArray(SkillId, "damage"); 
            mDamageDelays = table.GetIntArray(SkillId, "damagedelay"); 
            mSoundDelays = table.GetIntArray(SkillId, "sounddelay");
            PreEffect = table.GetString(SkillId, "haloeffect");
            mEffectDelays = table.GetIntArray(SkillId, "skilleffectdelay");
            ShakeId = table.GetString(SkillId, "shakeid");
            mRemarks = table.GetStringArray(SkillId, "remarks");
            mEffectDurations = table.GetIntArray(SkillId, "groundeffecttime");
            mStartCDs = table.GetIntArray(SkillId, "startcd");
            mFloorEffects = table.GetStringArray(SkillId, "groundeffects");
            RushTime = table.GetInt(SkillId, "rushtime");
        }
    }

    public int GetRadius()
    {
        // Level 1 reads index 0. A Level of 0, or a Level past the array length, throws
        // IndexOutOfRangeException, as do the other Level - 1 accessors.
        return mRadius[Level - 1];
    }

    public int[][] GetImpacts()
    {
        return mImpacts;
    }

    public bool Enable
    {
        get { return mEnable; }
        set { mEnable = value; }
    }

    public int Id
    {
        get { return mId; }
        set { mId = value; }
    }

    public int CD
    {
        get { return mCD[Level-1]; }
        // The setter writes into the mCD array at the current level's slot, so later reads of CD
        // at that level return the new value.
        set { mCD[Level-1] = value; }
    }

    public string Icon
    {
        get { return mIcons[Level-1]; }
        set { mIcon = value; }
    }

    public string Name
    {
        get { return mName; }
        set { mName = value; }
    }

    public string Effect
    {
        get { return mEffects[Level - 1]; }
    }

    public string Sound
    {
        get { return mSounds[Level - 1]; }
    }
    public int SoundDelay
    {
        get { return mSoundDelays[Level - 1]; }
    }

    public int EffectDelay
    {
        get { return mEffectDelays[Level - 1]; }
    }

    public DamageData Damage
    {
        get 
        {
            // Each read builds a fresh DamageData from the current level's base damage, the
            // skill's damage type and the SKILL detail type. Callers do not share one instance.
            DamageData data = new DamageData();
            data.baseDamage = mDamages[Level - 1];
            data.Type = mDamageTypeValue;
            data.DamageDetailType = DamageDetailType.SKILL;
            return data;
        }
    }

    public int StartCD
    {
        get { return mStartCDs[Level-1]; }
    }

    public string FloorEffect
    {
        get { return mFloorEffects[Level-1]; }
    }

    public string SkillDescribe
    {
        get { return mRemarks[Level - 1]; }
    }

    public int SkillLevel
    {
        // Derived from the row id rather than from Level. For example, SkillId 60503 gives 3.
        get { return SkillId%100; }
    }

    public int SkillQuality
    {
        // Returns Level itself, the same value that selects every per-level array entry.
        get { return Level; }
    }
}

/*
 * Computes the damage one combatant takes from another, with this instance as the defender and the
 * argument as the attacker. GetDamage first asks GetDodge, then reads the attacker's critical
 * factor and the defender's block factor. It scales the attack by per-target bonuses and divides
 * it by a guard-based divisor, or falls back to a fixed 15% of the attack when the guard is high.
 * Dodge, critical and block are not random: each keeps a private counter that fires on every n-th
 * eligible call, so results depend on the exact sequence of calls on each instance.
 */
using System;
using System.Collections.Generic;
using System.Security.AccessControl;
using UnityEngine;

[Serializable]
public class DamageData
{
    /// <summary>
    /// Floor share of the attack that still lands once the guard-based divisor would cut a hit
    /// below about 15%.
    /// </summary>
    private const float kMinDamageFactor = 0.15f;
    private const int kRestrictFactor = 100;

    public int baseDamage = 0;									// 攻击力
    public DamageType Type = DamageType.Physical;				// 伤害类型
    public DamageDetailType DamageDetailType = DamageDetailType.NONE;				// 伤害类型

    // 防御部分（目前都是硬编码数值）
    public int guard = 0;										// 物理防御
    public float magicalDamageDec = 0;							// 魔法伤害减免
    public int criticalInterval = 0;							// 暴击几率 1/n 次 0 不生效
    public float criticalFactor = 0;							// 暴击效果（伤害的百分比）
    public int dodgeInterval = 0;								// 闪避几率 1/n 次 0 不生效
    public int blockInterval = 0;								// 格挡几率 1/n 次 0 不生效
    public float blockFactor = 1f;								// 格挡时攻击力的百分比

    // 属性变化部分（目前是任务变化）
    public float physicalDamageFactor = 0;						// 物理攻击力值变化系数
    public int physicalDamageAddition = 0;						// 物理攻击力值变化值
    public float magicalDamageFactor = 0;						// 魔法攻击力值变化
    public int magicalDamageAddition = 0;						// 魔法攻击力值变化
    public float guardFactor = 0;								// 防御力值变化系数
    public int guardAddition = 0;								// 防御力值变化值
    public int magicalDamageDecFactor = 0;						// 魔法伤害减免值变化
    public float MagicalDamageDecPercent = 0;					// 魔法伤害减免值变化

    /// <summary>
    /// Keys are FightObjectType values cast to int. GetDamage looks both dictionaries up on the
    /// attacker with the defender's owner type, adding the increase and subtracting the decrease in
    /// a multiplier that starts at 1.
    /// </summary>
    public Dictionary<int, float> AttackIncreaseParameter = new Dictionary<int, float>();   // 对不同目标附加系数
    public Dictionary<int, float> AttackDecreaseParameter = new Dictionary<int, float>();   // 对不同目标附加系数

    public FightObjectType FightObjectTypeOfOwner = FightObjectType.NONE;

    /// <summary>
    /// These counters live on the instance and persist across hits; the critical counter is
    /// advanced on the attacker, the dodge and block counters on the defender.
    /// </summary>
    private int criticalCounter = 0;								// 暴击计数器
    private int dodgeCounter = 0;									// 闪避计数器
    private int blockCounter = 0;									// 格挡计数器

    public int GetDamage(DamageData from)
    {
        // A dodge returns before the critical and block lookups, so a dodged hit advances neither
        // the attacker's critical counter nor the block counter through GetBlockFactor; GetDodge
        // bumps the block counter itself instead.
        if (GetDodge(from))
        {
            return 0;
        }

        float criticalFactor = from.GetCriticalFactor();			// 取得暴击系数
        // Returns the fraction removed from the hit; with the default blockFactor of 1 a block
        // cancels the hit completely.
        float blockFactor = GetBlockFactor(from);                   // 取得格挡系数
        // The attacker's bonuses are keyed by this defender's own owner type.
        float increaseValue = !from.AttackIncreaseParameter.ContainsKey((int)FightObjectTypeOfOwner) ? 
            0 : from.AttackIncreaseParameter[(int)FightObjectTypeOfOwner];               
        // A missing key counts as 0. The final multiplier is (1 + increase - decrease), so 0.2 and
        // 0.05 give 1.15.
        float decreaseValue = !from.AttackDecreaseParameter.ContainsKey((int)FightObjectTypeOfOwner) ?
            0 : from.AttackDecreaseParameter[(int)FightObjectTypeOfOwner];                      

        if (from.Type == DamageType.Physical)
        {
            // 物理攻击
            int fromDamage = Mathf.RoundToInt(from.baseDamage * (1 + from.physicalDamageFactor) + from.physicalDamageAddition);
            int toGuard = Mathf.RoundToInt(this.guard * (1 + guardFactor) + guardAddition);
            
            // 如果能挡住85%的伤害则采用修正且保底（15%）的伤害计算方式
            float damage;
            // With F as DamageCalculateFactor the ratio equals g*F/(g*F+1), which passes 0.85 once
            // g*F exceeds about 5.67, where 1/(g*F+1) is about 0.15, so the floor meets the
            // divisor formula. Example: F = 0.1 and guard 100 give 10/11, about 0.91, so a 100
            // attack deals 15 before the other multipliers.
            if (toGuard / (toGuard + 1.0f / GlobalConfig.GetInstance().DamageCalculateFactor) > 0.85f)
            {
                damage = fromDamage * kMinDamageFactor * (1.0f + criticalFactor) * (1.0f - blockFactor)
                    * (1.0f + increaseValue - decreaseValue);
            }
            else
            {
                // Example: attack 100, guard 10 and F = 0.1 give 100 / 2 = 50; a 0.5 critical with
                // no block makes it 75.
                damage = fromDamage / (toGuard * GlobalConfig.GetInstance().DamageCalculateFactor + 1.0f)
                    * (1.0f + criticalFactor) * (1.0f - blockFactor) * (1.0f + increaseValue - decreaseValue);
            }

            return Mathf.RoundToInt(damage);
        }
        else if (from.Type == DamageType.Magic)
        {
            // 魔法攻击
            int fromDamage = Mathf.RoundToInt(from.baseDamage * (1 + from.magicalDamageFactor) + from.magicalDamageAddition);
            // Unlike guard, the magic reduction is not rounded, and its flat parts are added
            // before the percentage: 2 plus 3 with a 0.2 percent gives 5 * 1.2 = 6.
            float mdd = magicalDamageDec + magicalDamageDecFactor;              // 魔法减免叠加
            mdd *= 1 + MagicalDamageDecPercent;
            float damage = 0;
            // Same 85% test and 15% floor as the physical branch, with the magic reduction in
            // place of guard.
            if (mdd / (mdd + 1.0f / GlobalConfig.GetInstance().DamageCalculateFactor) > 0.85f)
            {
                damage = fromDamage * kMinDamageFactor * (1.0f + criticalFactor) 
                    * (1.0f - blockFactor) * (1.0f + increaseValue - decreaseValue);
            }
            else
            {
                damage = (fromDamage / (mdd * GlobalConfig.GetInstance().DamageCalculateFactor + 1.0f)) // 魔法防御
                    * (1.0f + criticalFactor) * (1.0f - blockFactor) 
                    * (1.0f + increaseValue - decreaseValue);
            }
            
            return Mathf.RoundToInt(damage);
        }
        // Damage types other than Physical and Magic deal nothing.
        return 0;
    }

    /// <summary>
    /// Fires on every n-th call: with criticalInterval 3, calls one and two return 0, and call
    /// three returns criticalFactor and resets the counter. An interval of 0 or less never fires
    /// and leaves the counter alone.
    /// </summary>
    public float GetCriticalFactor()
    {
        if (criticalInterval > 0)
        {
            criticalCounter++;

            if (criticalCounter >= criticalInterval)
            {
                criticalCounter = 0;
                return criticalFactor;
            }
        }
        return 0;
    }

    /// <summary>
    /// The four excluded detail types can never be dodged and do not advance the counter. With
    /// dodgeInterval 4, every fourth eligible hit is dodged.
    /// </summary>
    public bool GetDodge(DamageData from)
    {
        //如果是无法闪避的类型 返回false;

        if(from.DamageDetailType == DamageDetailType.NONE || from.DamageDetailType == DamageDetailType.SKILL ||
            from.DamageDetailType == DamageDetailType.TOWERPOSITION || from.DamageDetailType == DamageDetailType.PITFALL)
        {
            return false;
        }

        if (dodgeInterval > 0)//是否配置了闪避间隔
        {
            dodgeCounter++;
            if (dodgeCounter >= dodgeInterval)
            {
                dodgeCounter = 0;
                // A dodged hit never reaches GetBlockFactor, so the block counter is advanced here
                // and block cadence still counts every eligible hit. Example: with blockInterval
                // 2, if hit one is dodged, hit two is blocked.
                if (blockInterval > 0)
                {
                    blockCounter++;
                }
                return true;
            }
        }

        return false;
    }

    public float GetBlockFactor(DamageData from)
    {
        //如果是无法被格挡的类型 返回0;
        if (from.DamageDetailType == DamageDetailType.NONE || from.DamageDetailType == DamageDetailType.SKILL ||
            from.DamageDetailType == DamageDetailType.TOWERPOSITION || from.DamageDetailType == DamageDetailType.PITFALL)
        {
            return 0;
        }

        if (blockInterval > 0)//是否配置了格挡间隔
        {
            blockCounter++;

            // The dodge path can leave the counter at the interval, so the next call sees interval
            // + 1; >= still fires on it and resets the counter.
            if (blockCounter >= blockInterval)
            {
                blockCounter = 0;
                return blockFactor;
            }
        }
        return 0;
    }
}

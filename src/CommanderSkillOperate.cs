using Common.Base;
using UnityEngine;

/// <summary>
/// Sits on the commander pawn: Init builds the skill of the commander's hero data (its skill at
/// its current skill level) and makes it the CommanderSkillManager's current skill.
/// </summary>
public class CommanderSkillOperate : MonoBehaviour
{
    private CommanderSkillData mData;

    public void Init()
    {
        CommanderHeroData hero = GetComponent<HeroController>().GetHeroData() as CommanderHeroData;
        mData = new CommanderSkillData();
        if (hero != null)
        {
            mData.InitById(hero.id, hero.SkillID, Mathf.Max(1, hero.curSkill));
        }
        MonoSceneSingleton<CommanderSkillManager>.GetInstance().CurSkillData = mData;
    }

    public CommanderSkillData GetCommanderSkillData()
    {
        return mData;
    }
}

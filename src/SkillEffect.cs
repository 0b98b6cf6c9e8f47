/// <summary>
/// 陷阱造成的控制效果，on the impact numbers (BuffType): a stunned or frozen hero takes no move
/// order.
/// </summary>
public enum SkillEffect
{
    Stun = (int)BuffType.YYSJ,
    Freeze = (int)BuffType.BD,
}

public enum ESkillPowerAddType
{
    /// <summary>
    /// NONE is 0 and so the default. BUILDING_DESTROY is 1.
    /// </summary>
    NONE,
    BUILDING_DESTROY
}

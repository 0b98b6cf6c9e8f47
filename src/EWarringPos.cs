/// <summary>
/// Where a guide arrow stands by its target; the value is the TaskGuideData.PosType that
/// TaskGuideCanvas reads.
/// </summary>
public enum EWarringPos
{
    /// <summary>Above the target, at a local position of the guide canvas.</summary>
    Vec_Up = 1,
}

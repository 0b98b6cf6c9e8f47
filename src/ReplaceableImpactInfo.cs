/// <summary>
/// The live impact of one replaceable type on a unit and when (Time.time) it was applied.
/// </summary>
public class ReplaceableImpactInfo
{
    public float StartTime;
    public ImpactController ImpactControllerData;
}

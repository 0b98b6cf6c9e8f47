/// <summary>
/// 关卡点（bosspoint 表）的常量。
/// </summary>
public class BossPointConstDefine
{
    /// <summary>
    /// The pointtype column of the bosspoint table. A Delegate point stands in for its cloud
    /// before the cloud's first boss and shows no small castle.
    /// </summary>
    public enum BossPointType
    {
        Delegate = 1,
    }
}

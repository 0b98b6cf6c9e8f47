using System;

/// <summary>
/// 远程攻击的子弹信息，read from the model table.
/// </summary>
[Serializable]
public class BulletInfo
{
    public float bulletSpeed;
    public string bulletModel = string.Empty;
    public string hitAudio = string.Empty;
}

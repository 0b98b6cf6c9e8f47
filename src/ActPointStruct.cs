using UnityEngine;
using NetProto;

/// <summary>
/// 活动点：the server's act point and the map marker that shows it (null until shown).
/// </summary>
public class ActPointStruct
{
    public msg_ActPoint Info;
    public GameObject PointGameObject;
}

using Common.Base;
using Common.Tools;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Map marker for a defense point; it only keeps the data passed to Init.
/// </summary>
public class Map_DefensePoint : MonoBehaviour
{
    private msg_DefensePoint mDefensePoint;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 初始化地图上的城堡点信息
    /// </summary>
    /// <param name="defensePoint"></param>
    public void Init(msg_DefensePoint defensePoint)
    {
        mDefensePoint = defensePoint;
    }
}

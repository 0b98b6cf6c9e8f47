using Common;
using UnityEngine;
using Common.Tools;
using UnityEngine.UI;
using Common.ServerConfig;
using CosmosTable;

/// <summary>
/// The order of these members fixes their int values, which TrapEvolutionSuccessPanel casts from
/// the type array; add new entries only at the end.
/// </summary>
public enum BuildAttributeType
{
    Leval, //等级
    AtkType, //攻击类型
    HP, //血量
    Attack,    //攻击力
    AtkSpeed, //攻击速度
    Range,    //范围
    Speed, //速度
    SuppressCamp, //抑制目标
    MoreDesc,  //简介-更多详情
    ResType,  //资源类型
    SubHp,    //损血百分比
    TimeBack, //减速时间
    AtkMode, //攻击方式
    WallSpeed, //城墙移动速度
    CreateableType,  //可生成炮台类型
    AttackDistance, //攻击楼 攻击距离
}

public class TrapAttributeItem : MonoBehaviour
{

    public Text mName;
    public Text mBeforText;
    public Text mAfterText;
    public AtlasImage mProImg;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Shows one attribute row: icon sprite, name, and the before and after values as pre-formatted
    /// text.
    /// </summary>
    public void InitInfo(string name, string befornum, string afternum, string spritename)
    {
        mProImg.spriteName = spritename;
        mName.text = name;
        mBeforText.text = befornum;
        mAfterText.text = afternum;
    }
}

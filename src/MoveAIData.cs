using System;

/// <summary>
/// 移动数据：MoveSpeed in units per thousand seconds as the tables give it, RotateSpeed in
/// degrees per second.
/// </summary>
[Serializable]
public class MoveAIData
{
    public int MoveSpeed;
    public float RotateSpeed;
}

using UnityEngine;
/// <summary>
/// 检查摆放的位置是否合法
/// </summary>
public delegate bool CheckPosFunc(Vector2 vec);

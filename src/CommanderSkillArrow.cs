using UnityEngine;

/// <summary>
/// 指挥官技能箭头：an arrow on the ground from the commander to the aimed point; its length and
/// direction are kept on the transform (the length as the z scale).
/// </summary>
public class CommanderSkillArrow : MonoBehaviour
{
    public void SetArrowLength(float length)
    {
        Vector3 scale = transform.localScale;
        scale.z = length;
        transform.localScale = scale;
    }

    public void SetArrowRotate(Vector3 direction)
    {
        direction.y = 0;
        if (direction != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(direction);
        }
    }
}

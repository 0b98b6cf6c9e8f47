using UnityEngine;

/// <summary>
/// 镜头震动 on the main camera. The art's shake curves are not here, so a shake is only recorded
/// by name and time.
/// </summary>
public class CameraShake : MonoBehaviour
{
    private string mShakeId = string.Empty;
    private float mShakeTime = -1f;

    public void Shake(string shakeId)
    {
        mShakeId = shakeId;
        mShakeTime = Time.time;
    }

}

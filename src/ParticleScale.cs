using UnityEngine;

/// <summary>
/// Scales a particle effect (its transform) to fit a skill's area.
/// </summary>
public class ParticleScale : MonoBehaviour
{
    public void SetScale(float scale)
    {
        transform.localScale = Vector3.one * scale;
    }
}

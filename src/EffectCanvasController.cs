using Common.Base;
using UnityEngine;

/// <summary>
/// 特效画布：UI effects (resource fly-outs and the like) are put on this canvas at a screen
/// position.
/// </summary>
public class EffectCanvasController : MonoSceneSingleton<EffectCanvasController>
{
    public void AddEffect(RectTransform effect, Vector2 position)
    {
        if (effect == null)
        {
            return;
        }
        effect.SetParent(transform, false);
        effect.position = new Vector3(position.x, position.y, 0);
    }
}

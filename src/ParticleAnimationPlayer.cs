using Common.Base;
using UnityEngine;

[ExecuteInEditMode]
public class ParticleAnimationPlayer : MonoBehaviour
{

    // Use this for initialization
    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Both components must be present on this object; the state's int value indexes the animation
    /// name table.
    /// </summary>
    public void PlayOnce(AnimationState state)
    {
        gameObject.GetComponent<Animator>().Play(AnimationController.AnimationNames[(int)state]);
        gameObject.GetComponent<AnimationEffectController>().PlayEffect(state);
    }
}

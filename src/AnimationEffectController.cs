/*
 * Plays particle effects tied to animation states, using Particles and AnimationTypes as parallel
 * arrays where entry i fires when its state begins. Each Anima*Begin handler calls PlayEffect with
 * its own state.
 */
using UnityEngine;

public class AnimationEffectController : MonoBehaviour
{
    /// <summary>
    /// The loops run over Particles' length, so AnimationTypes needs at least as many entries.
    /// </summary>
    public GameObject[] Particles;
    public AnimationState[] AnimationTypes;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    
    private void AnimaAttackBegin()
    {
        PlayEffect(AnimationState.attack);
    }
    private void AnimaIdleBegin()
    {
        PlayEffect(AnimationState.idle);
    }
    private void AnimaWalkBegin()
    {
        PlayEffect(AnimationState.move);
    }
    private void AnimaDeathBegin()
    {
        // Turns every effect off first, so only the death effect is left running.
        StopAllEffect();
        PlayEffect(AnimationState.death);
    }
    private void AnimaHurtBegin()
    {
        PlayEffect(AnimationState.hurt);
    }

    private void AnimaSkillBegin()
    {
        PlayEffect(AnimationState.skill);
    }

    private void AnimaSleepBegin()
    {
        PlayEffect(AnimationState.sleep);
    }

    public void PlayEffect(AnimationState state)
    {
        if (Particles == null || AnimationTypes == null)
        {
            return;
        }
        for (int i = 0; i < Particles.Length; i++)
        {
            if (AnimationTypes[i] == state && Particles[i] != null)
            {
                // Turning the object off and then on again restarts an effect that is already
                // active.
                Particles[i].SetActive(false);
                Particles[i].SetActive(true);
            }
        }
    }

    private void StopAllEffect()
    {
        if (Particles == null || AnimationTypes == null)
        {
            return;
        }
        for (int i = 0; i < Particles.Length; i++)
        {
            if (Particles[i] != null)
            {
                Particles[i].SetActive(false);
            }
        }
    }
}

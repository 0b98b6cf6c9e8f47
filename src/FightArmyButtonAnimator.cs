/*
 * Holds an inspector-assigned button Animator that FightHeroPanel marks as selected.
 */
using UnityEngine;

public class FightArmyButtonAnimator : MonoBehaviour
{
    public Animator mButtonAnimator;

    public Animator GetButtonAnimator()
    {
        return mButtonAnimator;
    }
}

/*
 * Drives a GameObject's Animator from a small state machine: SetState maps each AnimationState to
 * a clip, plays it from the start and records the new state. Messenger messages set death when
 * this object is the one killed, and idle on game over. The end-of-clip handlers move the state on
 * afterwards, such as back to idle or to the state saved before a hurt. Once death is set,
 * SetState ignores every later request, so death is final.
 */
using UnityEngine;
using Common.Base;

public enum AnimationState
{
    /// <summary>
    /// Values count up from zero in declaration order, which PlayAnimationByName relies on to turn
    /// a name's index into a state.
    /// </summary>
    idle = 0,
    move,
    death,
    hurt,
    attack,
    skill,
    show,
    sleep,
}

public class AnimationController : MonoBehaviour
{
    /// <summary>
    /// PlayAnimationByName casts a name's index here to AnimationState, so this order sets each
    /// name's state. Names past the last state play as move.
    /// </summary>
    public static string[] AnimationNames = new string[]
	{
		"idle",
		"walk",
		"death",
        "hurt",
		"attack",
		"skill",
        "show",
        "sleep",
		"run",
	};
    /// <summary>
    /// Starts as idle, the enum's zero value, so a first move request does play walk.
    /// </summary>
    private AnimationState m_state;
    /// <summary>
    /// Only written on entering hurt, so repeated hurts keep the state from before the first one.
    /// </summary>
    private AnimationState m_stateBeforeHurt;
    private Animator mAnimator;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }


    void Awake()
    {
        // Cached for SetState, Pause and Resume; SetAnimationSpeed fetches the Animator again
        // instead.
        mAnimator = gameObject.GetComponent<Animator>();
        // Awake subscribes and OnDestroy removes the same two listeners.
        Messenger.AddListener<GameObject>("PAWN_DEATH_BY_ATTACK", OnDeath);
        Messenger.AddListener("GAMEOVER", OnGameOver);

    }

    void OnDestroy()
    {
        Messenger.RemoveListener<GameObject>("PAWN_DEATH_BY_ATTACK", OnDeath);
        Messenger.RemoveListener("GAMEOVER", OnGameOver);
    }

    void OnGameOver()
    {
        // Returning early keeps an idle clip that is already running from restarting.
        if (m_state == AnimationState.idle)
        {
            return;
        }

        SetState(AnimationState.idle);
    }
    /// <summary>
    /// Sets the state.
    /// </summary>
    /// <param name="state">State.</param>
    public void SetState(AnimationState state)
    {
        // After death no request plays anything, not even idle or death again.
        if (m_state == AnimationState.death)
        {
            return;
        }
        switch (state)
        {
            case AnimationState.idle:
                // Layer -1 plays the first state with this name, and 0.0f starts it from the
                // beginning.
                mAnimator.Play("idle", -1, 0.0f);
                break;
            case AnimationState.move:
                // Move and skill only restart their clip on entering the state, so repeated move
                // calls keep walking smoothly; the other states replay from time 0 on each call.
                if (m_state != AnimationState.move)
                {
                    mAnimator.Play("walk", -1, 0.0f);
                }
                break;
            case AnimationState.death:
                mAnimator.Play("death", -1, 0.0f);
                break;
            case AnimationState.hurt:
                if (m_state != AnimationState.hurt)
                {
                    m_stateBeforeHurt = m_state;
                }
                mAnimator.Play("hurt", -1, 0.0f);
                break;
            case AnimationState.attack:
                mAnimator.Play("attack", -1, 0.0f);
                break;
            case AnimationState.skill:
                if (m_state != AnimationState.skill)
                {
                    mAnimator.Play("skill", -1, 0.0f);
                }
                break;
            case AnimationState.show:
                mAnimator.Play("show", -1, 0.0f);
                break;
            case AnimationState.sleep:
                mAnimator.Play("sleep", -1, 0.0f);
                break;
        }
        // Recorded even when no clip was played, as for a repeated move or skill.
        m_state = state;
    }

   public AnimationState state{
        get
        {
            return m_state;
        }
    }
    /// <summary>
    /// Pause this instance.
    /// </summary>
    public void Pause()
    {
        // Resume later sets speed 1, which also overwrites any speed given to SetAnimationSpeed.
        mAnimator.speed = 0;
    }
    /// <summary>
    /// Resume this instance.
    /// </summary>
    public void Resume()
    {
        mAnimator.speed = 1;
    }

    private void AnimaAttackBegin()
    {

    }
    private void AnimaIdleBegin()
    {
    }
    private void AnimaWalkBegin()
    {

    }
    private void AnimaDeathBegin()
    {

    }
    private void AnimaHurtBegin()
    {
       
    }
    private void AnimaIdleEnd()
    {

    }
    private void AnimaWalkEnd()
    {
    }

    private void AnimaDeathEnd()
    {

    }

    private void AnimaHurtEnd()
    {
        // Since m_state is hurt at this point, a saved move or skill replays its clip instead of
        // being skipped by its guard.
        SetState(m_stateBeforeHurt);
    }
    private void AnimaAttackEnd()
    {
        FightObject fo = this.gameObject.GetComponent<FightObject>();

        if (fo != null )
        {
           // A non-zero target position lock keeps the current state; objects without a
           // FightObject always fall back to idle.
           if( fo.GetArmy().GetTargetPositionLock() != Vector3.zero)
            {
                return;
            }

        }

        SetState(AnimationState.idle);

    }

    private void OnDeath(GameObject obj)
    {
        // The message can name any pawn; only a match with this object triggers death.
        if (obj == this.gameObject)
        {
            SetState(AnimationState.death);
        }
    }

    public void SetAnimationSpeed(float speed)
    {
        this.gameObject.GetComponent<Animator>().speed = speed;
    }

    public void PlayAnimationByName(string name)
    {
        for (int i = 0; i < AnimationNames.Length; i++)
        {
            if (AnimationNames[i] == name)
            {
                // Example: "walk" is index 1 and plays as move; "run" is index 8, past sleep (7),
                // so it also plays as move. Unknown names do nothing.
                SetState(i <= (int)AnimationState.sleep ? (AnimationState)i : AnimationState.move);
                return;
            }
        }
    }

    //=====================技能动作
    private void AnimaSkillBegin()
    {
    }

    private void AnimaSkillEnd()
    {
        CaptainSkillAnimEnd();
    }

    private void AnimaSkill01Hit()
    {
        CommanderSkillManager.GetInstance().StartSkill(this.transform.position);
    }


    private void CaptainSkillAnimEnd()
    {
        // Resets the lock to Vector3.zero, the value AnimaAttackEnd tests for, before idling; a
        // FightObject component is required here.
        gameObject.GetComponent<FightObject>().GetArmy().SetTargetPositionLock(Vector3.zero, ArmyMoveTargetType.NONE);
        SetState(AnimationState.idle);
    }
}

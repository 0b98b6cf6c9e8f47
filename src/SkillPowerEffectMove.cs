/*
 * Moves a UI icon along a curved path from a world position toward a fixed screen target. When it
 * reaches or passes the target, it destroys itself and adds its power value to skill power with
 * the BUILDING_DESTROY reason. The path is simulated in world space each frame, then projected to
 * the screen and scaled into canvas reference units.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using System;

public class SkillPowerEffectMove : MonoBehaviour {

    private int mAttachPowerValue = 0;
    private CanvasScaler mCanvasScaler;

    private Vector3 mCurWorldPos = Vector3.zero;
    private Vector3 mCurWorldForward = Vector3.zero;
    private Vector2 mTargetScreenPos = Vector2.zero;

    private float mExpandFactor = 1;
    private float mMoveSpeedInScreen = 500;
    private GameObject mcube;
    void Start () {

    }

    void Update () {

        // The target is projected again every frame at the near clip plane, so it follows camera
        // motion.
        Vector3 targetWorldPos = Camera.main.ScreenToWorldPoint( new Vector3( mTargetScreenPos.x, mTargetScreenPos.y, Camera.main.nearClipPlane ) );
        Vector3 curScreenPos = Camera.main.WorldToScreenPoint( mCurWorldPos );
        curScreenPos.z = 0;
        
        Vector3 nextPos = mCurWorldPos + CalculateCurWorldForward( targetWorldPos ).normalized * CalculateCurWorldSpeed( targetWorldPos );
        
        // Arrival is when the next step reaches the target's height or passes it, which turns the
        // dot product negative.
        bool isPastTargetPos = ( nextPos.y >= targetWorldPos.y || Vector3.Dot( targetWorldPos - mCurWorldPos, targetWorldPos - nextPos ) < 0 );
        
        if ( isPastTargetPos )
        {
            UnityEngine.Object.Destroy( this.gameObject );
            MonoSceneSingleton<FightSkillPowerManager>.GetInstance().AddCurSkillPower( mAttachPowerValue, ESkillPowerAddType.BUILDING_DESTROY );
            return;
        }

        mCurWorldPos = nextPos;

        Vector3 targetScreenPos = Camera.main.WorldToScreenPoint( mCurWorldPos );

        // Screen coordinates are shifted to a centre origin and multiplied by mExpandFactor to
        // match the canvas's local units.
        targetScreenPos.x = targetScreenPos.x - Screen.width / 2;
        targetScreenPos.y = targetScreenPos.y - Screen.height / 2;
        targetScreenPos.z = 0;
        targetScreenPos = targetScreenPos * mExpandFactor;
        this.gameObject.transform.localPosition = targetScreenPos;
    }

    private float CalculateCurWorldSpeed( Vector3 targetWorldPos )
    {
        // Step length per frame, not scaled by frame time. It rises with height and becomes 1200
        // at or above the target height.
        if( mCurWorldPos.y >= targetWorldPos.y )
        {
            return 1200;
        }

        if( mCurWorldPos.y < 1000 )
        {
            return 100;
        }
        else if( mCurWorldPos.y < 2000 )
        {
            return 350;
        }
        else
        {
            return 600;
        }
    }

    private Vector3 CalculateCurWorldForward( Vector3 targetWorldPos )
    {
        float lerpParam = 0;

        // Blend weight toward the target: 0 below height 800 keeps the current heading, and 1
        // within 1000 of the target height points straight at it. Between those, the weight is
        // height over target height, so y=1500 with a target of 4000 gives 0.375.
        if( mCurWorldPos.y < 800 )
        {
            lerpParam = 0.0f;
        }
        else if( mCurWorldPos.y > targetWorldPos.y - 1000 )
        {
            lerpParam = 1.0f;
        }
        else
        {
            lerpParam = mCurWorldPos.y / targetWorldPos.y;
        }
        
        mCurWorldForward = Vector3.Lerp( mCurWorldForward, targetWorldPos - mCurWorldPos, lerpParam );

        return mCurWorldForward;
    }

    public void Init( int powerValue, CanvasScaler canvasScaler, Vector2 targetViewPos, Vector3 curWorldPos )
    {
        mCurWorldForward = Vector3.up;
        mAttachPowerValue = powerValue;
        mCanvasScaler = canvasScaler;
        mTargetScreenPos = targetViewPos;
        // targetViewPos is treated as fractions of the screen and converted to pixels here.
        mTargetScreenPos.x *= Screen.width;
        mTargetScreenPos.y *= Screen.height;
        mCurWorldPos = curWorldPos;

        float referenceResolutionWidth = mCanvasScaler.referenceResolution.x;
        // A reference width of 1280 on a 1920 pixel screen gives about 0.667.
        mExpandFactor = referenceResolutionWidth / Screen.width;
    }
}

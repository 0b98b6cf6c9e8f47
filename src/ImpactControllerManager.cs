/*
 * Manages the ImpactController components added to its GameObject and decides by impact type
 * whether a new impact stacks, replaces an old one or is refused. Types from MOVESPEED_ADD to
 * NOT_TAUNT keep one tracked controller per type, which a new impact replaces only when the new
 * duration exceeds the old one's remaining time. SHIELD keeps a single controller. Other types
 * stack, except that an initiative impact replaces the earlier initiative impact of the same type.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Base;

public class ImpactControllerManager : MonoBehaviour {

    // Member Variable //
    private ImpactController mShieldImpact = null;
    /// <summary>
    /// Latest initiative impact per type; AddImpact uses it to replace and RemoveImpact to destroy.
    /// </summary>
    private Dictionary<int, ImpactController> mInitiativeImpacts = new Dictionary<int, ImpactController>();
    /// <summary>
    /// For each replaceable type, the active controller and the Time.time it started, used to work
    /// out its remaining duration.
    /// </summary>
    private Dictionary<int, ReplaceableImpactInfo> mReplaceableImpactInfos = new Dictionary<int, ReplaceableImpactInfo>();

    // Unity API //
	void Start () {
    }
	
	void Update () {
	}

    // Custom Method //
    public void AddImpact(ImpactData data, bool isInitiativeImpact = false)
    {
        // Flag and Snare buildings ignore every impact in the replaceable range.
        if( ( data.type >= ImpactType.MOVESPEED_ADD ) && (data.type <= ImpactType.NOT_TAUNT ) )
        {
            Building building = this.gameObject.GetComponent<Building>();
            if( building != null )
            {
                if( building.GetBuildingData().type == MapBuildingType.Flag
                    || building.GetBuildingData().type == MapBuildingType.Snare )
                {
                    return;
                }
            }
        }

        if( ( data.type >= ImpactType.MOVESPEED_ADD ) && ( data.type <= ImpactType.NOT_TAUNT ) )
        {
            if( mReplaceableImpactInfos.ContainsKey( ( int )data.type ) )
            {
                // A destroyed Unity component compares equal to null, so a stale entry is swapped
                // for a new controller.
                if( mReplaceableImpactInfos[ ( int )data.type ].ImpactControllerData == null )
                {
                    mReplaceableImpactInfos.Remove( ( int )data.type );
                    ImpactController impact = this.gameObject.AddComponent<ImpactController>();
                    impact.Init( data, this );

                    ReplaceableImpactInfo info = new ReplaceableImpactInfo();
                    info.StartTime = Time.time;
                    info.ImpactControllerData = impact;
                    mReplaceableImpactInfos.Add( ( int )data.type, info );
                }
                else
                {
                    // Remaining ms equals duration minus elapsed seconds times 1000. An old 5000
                    // ms impact started 2 s ago has 3000 left, so a new 4000 ms impact replaces it
                    // and a 2000 ms one is dropped.
                    if( ( int )mReplaceableImpactInfos[ ( int )data.type ].ImpactControllerData.GetData().GetDuration() - ( Time.time - mReplaceableImpactInfos[ ( int )data.type ].StartTime ) * 1000f < data.GetDuration() )
                    {
                        mReplaceableImpactInfos[ ( int )data.type ].ImpactControllerData.RemoveImpact();
                        ImpactController impact = this.gameObject.AddComponent<ImpactController>();
                        impact.Init( data, this );

                        mReplaceableImpactInfos[ ( int )data.type ].ImpactControllerData = impact;
                        mReplaceableImpactInfos[ ( int )data.type ].StartTime = Time.time;
                    }
                }
            }
            else
            {
                ImpactController impact = this.gameObject.AddComponent<ImpactController>();
                impact.Init( data, this );

                ReplaceableImpactInfo info = new ReplaceableImpactInfo();
                info.StartTime = Time.time;
                info.ImpactControllerData = impact;
                mReplaceableImpactInfos.Add( ( int )data.type, info );
            }
        }
        else if( data.type == ImpactType.SHIELD )
        {
            // Only one shield exists at a time; the previous one is removed first.
            RemoveShieldImpact();

            ImpactController impact = this.gameObject.AddComponent<ImpactController>();
            impact.Init( data, this );

            mShieldImpact = impact;
        }
        else
        {
            // Non-initiative impacts of these types are added untracked and accumulate.
            if( isInitiativeImpact && mInitiativeImpacts.ContainsKey( ( int )data.type ) )
            {
                mInitiativeImpacts[ ( int )data.type ].RemoveImpact();
            }

            ImpactController impact = this.gameObject.AddComponent<ImpactController>();
            impact.Init( data, this );

            if( isInitiativeImpact )
            {
                mInitiativeImpacts[ ( int )data.type ] = impact;
            }
        }
    }

    /// <summary>
    /// Drops the shield reference without removing the controller.
    /// </summary>
    public void ClearShieldImpact()
    {
        mShieldImpact = null;
    }

    public void RemoveShieldImpact()
    {
        if( mShieldImpact != null )
        {
            mShieldImpact.RemoveImpact();
            ClearShieldImpact();
        }
    }

    public void RemoveImpact( ImpactData data )
    {
        // Destroys only tracked initiative impacts; replaceable and shield impacts are left in
        // place.
        if( mInitiativeImpacts.ContainsKey( ( int )data.type ) )
        {
            Destroy( mInitiativeImpacts[ ( int )data.type ] );
            mInitiativeImpacts.Remove( ( int )data.type );
        }
    }
}

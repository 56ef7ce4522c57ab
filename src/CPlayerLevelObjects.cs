/*
 * Holds, for each level, the objects that belong to the player there. ActiveLevelObjects and
 * DisactiveLevelObjects map a LEVELSIGN to a helper for that level and pass it true or false. Any
 * level value not in the switch does nothing. Start caches the rigidbody mass, which the PSC
 * helper restores after switching its objects.
 */
using UnityEngine;

/// <summary>
/// 玩家在各个关卡的对象
/// </summary>
public class CPlayerLevelObjects : MonoBehaviour
{
    //玩家附属的关卡对象列表
    public GameObject[] wtsfNeedActive;
    public GameObject[] wtzcNeedActive;
    public GameObject[] wgspNeedActive;
    public GameObject[] pmzpNeedActive;
    public GameObject[] sxpNeedActive;

	public GameObject[] pscNeedActive;
	public GameObject[] pscNeedDisactive;

	private float mass;

	public void Start()
	{
		// The mass is read once here, so later changes to it in the editor or in code are undone
		// the next time PSC runs.
		mass = rigidbody.mass;
	}

    //激活关卡对象
    public void ActiveLevelObjects( LEVELSIGN ls )
    {
        switch ( ls )
        {
            case LEVELSIGN.WTSF:
                WTSF( true );
                break;
            case LEVELSIGN.WTZC:
                WTZC( true );
                break;
            case LEVELSIGN.WGSP:
                WGSP( true );
                break;
            case LEVELSIGN.PMZP:
                PMZP( true );
                break;
            case LEVELSIGN.PSC:
                PSC( true );
                break;
            case LEVELSIGN.SXP:
                SXP( true );
                break;
        }
    }

    //关闭关卡对象
    public void DisactiveLevelObjects( LEVELSIGN ls )
    {
        switch ( ls )
        {
            case LEVELSIGN.WTSF:
                WTSF( false );
                break;
            case LEVELSIGN.WTZC:
                WTZC( false );
                break;
            case LEVELSIGN.WGSP:
                WGSP( false );
                break;
            case LEVELSIGN.PMZP:
                PMZP( false );
                break;
            case LEVELSIGN.PSC:
                PSC( false );
                break;
            case LEVELSIGN.SXP:
                SXP( false );
                break;
		}
    }

    void PSC( bool statue )
    {
        // The body is kinematic while the objects are switched. It is set dynamic again afterwards
        // whether the level is being activated or deactivated.
        rigidbody.isKinematic = true;

        foreach ( GameObject go in pscNeedActive )
        {
            go.SetActiveRecursively( statue );
        }

		foreach ( GameObject go in pscNeedDisactive )
		{
		    // This group is driven the opposite way to pscNeedActive. Activating PSC turns these
		    // objects off, and deactivating turns them back on.
		    go.SetActiveRecursively( !statue );
		}
		rigidbody.isKinematic = false;

		rigidbody.mass = mass;

		// The centre of mass is set one unit below the local origin, which lowers it. This happens
		// on both activation and deactivation.
		rigidbody.centerOfMass = -Vector3.up;
    }

    void WTSF( bool statue )
    {
        foreach ( GameObject go in wtsfNeedActive )
        {
            // Setting active changes only this object itself, unlike PSC, which uses
            // SetActiveRecursively and so also sets the children.
            go.active = statue;
        }
    }

    void WTZC( bool statue )
    {
        foreach ( GameObject go in wtzcNeedActive )
        {
            go.active = statue;
        }
    }

    void WGSP( bool statue )
    {
        foreach ( GameObject go in wgspNeedActive )
        {
            go.active = statue;
        }
    }

    void PMZP( bool statue )
    {
        foreach ( GameObject go in pmzpNeedActive )
        {
            go.active = statue;
        }
    }

    void SXP( bool statue )
    {
        foreach ( GameObject go in sxpNeedActive )
        {
            go.active = statue;
        }
    }
}

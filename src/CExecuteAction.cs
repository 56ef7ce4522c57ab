/*
 * Drives one arm part's "Default" animation from the root CActionController every frame. The
 * controller supplies the playback speed, and under computer control it also supplies the target
 * time from targetStatue. When a player-driven animation runs past either end, the animation is
 * clamped and frozen there. On the frame of that crossing, the part's sound plays and StartShark
 * is called with sharkDirection turned into world space. After each frame the current time is
 * reported back to the controller.
 */
using UnityEngine;

public class CExecuteAction : MonoBehaviour {

	/// <summary>
	/// Hidden from the Inspector; it selects which speed, target time and statue angle field this
	/// component uses.
	/// </summary>
	[HideInInspector]
	public	PART	part;

	public	Vector3	sharkDirection = Vector3.right;
	private	CActionController	observer;
	private	float	preAnimationTime;
	
	public	void	Awake()
	{
		// The controller is looked up on the hierarchy's root object, so this part must sit under
		// an object that carries CActionController.
		observer	=	transform.root.GetComponent( typeof( CActionController ) ) as CActionController;
	}
	
	public	void	Start()
	{
		Reset();
	}
	
	public	void	Reset()
	{
		if( animation )		animation.Stop();
	}
	
	public	void	Update()
	{
		if( observer.enabled && animation	)
		{
			animation[ "Default" ].speed = observer.GetArmSpeed( part );
			
			if( animation["Default"].normalizedTime > 1f )
			{
				// The sound fires only when the previous frame was still inside the clip. After
				// the clamp below, preAnimationTime is stored as exactly 1, so later frames held
				// at the end fail this test and stay silent.
				if( audio && ! audio.isPlaying && preAnimationTime <1f )
				{
					audio.Play();
					observer.StartShark( transform.TransformDirection( sharkDirection ) );
				}
				animation[ "Default" ].normalizedTime = 1f;
				animation[ "Default" ].speed = 0f;
				animation[ "Default" ].enabled = false;
			}
			else
			{
				switch( part )
				{
				case PART.LOWER:
					// Under computer control the time is copied from the controller's target pose,
					// and the lower-end clamp is not applied.
					if(observer.controller == CONTROLLER.COMPUTER)
					{
						animation[ "Default" ].time = observer.targetStatue.lowerTime;
					}
					else if( animation["Default"].normalizedTime < 0f)
					{
						if( audio && ! audio.isPlaying && preAnimationTime > 0f )
						{
							audio.Play();
							observer.StartShark( transform.TransformDirection( sharkDirection ) );
						}
						animation[ "Default" ].normalizedTime = 0f;
						animation[ "Default" ].speed = 0f;
						animation[ "Default" ].enabled = false;
					}
				break;
				
				case PART.HAND:
					if(observer.controller == CONTROLLER.COMPUTER)
					{
						animation[ "Default" ].time = observer.targetStatue.handTime;
					}
					else if( animation["Default"].normalizedTime < 0f)
					{
						if( audio && ! audio.isPlaying && preAnimationTime > 0f )
						{
							audio.Play();
							observer.StartShark( transform.TransformDirection( sharkDirection ) );
						}
						animation[ "Default" ].normalizedTime = 0f;
						animation[ "Default" ].speed = 0f;
						animation[ "Default" ].enabled = false;
					}
				break;
				
				// The upper arm's lower stop is at time -2 seconds rather than normalized time 0.
				case	PART.UPPER:
					if(observer.controller == CONTROLLER.COMPUTER)
					{
						animation[ "Default" ].time = observer.targetStatue.upperTime;
					}
					else if( animation["Default"].time < -2f)
					{
						if( audio && ! audio.isPlaying && preAnimationTime > -2f)
						{
							audio.Play();
							observer.StartShark( transform.TransformDirection( sharkDirection ) );
						}
						animation[ "Default" ].time = -2f;
						animation[ "Default" ].speed = 0f;
						animation[ "Default" ].enabled = false;
					}
				break;
				}
			}
			
			animation.Play();
			// Reports this frame's time to the controller, which is skipped if the controller is
			// missing or disabled.
			RecordCurrentTime();
			// This value is read on the next frame to detect the frame on which an end is crossed.
			preAnimationTime = animation["Default"].normalizedTime;
		}
	}
	
	public	void	RecordCurrentTime()
	{
		if( observer && observer.enabled )
			observer.RecordAnimationTime( part, animation[ "Default" ].time );
	}
	
	/// <summary>
	/// Copies the part's local z Euler angle into the matching arm-angle field of the controller's
	/// statue.
	/// </summary>
	public	void	CaculateCurrentAngle()
	{
		switch( part )
		{
		case	PART.UPPER:	observer.statue.upperArmAngle = transform.localEulerAngles.z;	break;
		case	PART.LOWER:	observer.statue.lowerArmAngle = transform.localEulerAngles.z;	break;
		case	PART.HAND:	observer.statue.handArmAngle = transform.localEulerAngles.z;	break;
		}
	}
}

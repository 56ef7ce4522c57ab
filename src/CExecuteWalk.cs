/*
 * Drives the machine each physics step from the left and right track torques of the
 * CActionController on the same object. FixedUpdate passes those torques to MoveWithForce, which
 * picks a case from which sides pass the threshold and whether their signs agree. For each case it
 * sets the wheel brakes and the track animation speeds, starts or stops the wheel sounds, and
 * pushes the rigidbody at the two force points. Start finds the controller before any step, and
 * Reset re-applies the full brake.
 */
using UnityEngine;

public class CExecuteWalk : MonoBehaviour {
	public	WheelCollider	flWheel;
	public	WheelCollider	frWheel;
	public	WheelCollider	blWheel;
	public	WheelCollider	brWheel;
	
	public	Animation		leftWheels;
	public	Animation		rightWheels;

	public	float			thershold = 0.01f;
	
	/// <summary>
	/// Scales the opposite side's push in a one-sided turn; for example, a right push of
	/// 10·animFactor gives a left push of -7.5·animFactor, so the body pivots instead of sliding.
	/// </summary>
	public	float			antiForceFactor = -0.75f;	//should minus
	
	/// <summary>
	/// Force scale when both sides push the same way; animRotationFActor scales both kinds of turn.
	/// </summary>
	public	float			animWalkFactor;
	public	float			animRotationFActor;
	private	float			animFactor;
	
	/// <summary>
	/// Track animation speed is side force times this; a force of 20 plays "walk" at speed 2.
	/// </summary>
	public	float			animatinAdjustFactor = 0.1f;
	
	
	/// <summary>
	/// Forces act at these two points; their offset from the centre of mass is what turns the body.
	/// </summary>
	public	Transform		leftFrocePoint;
	public	Transform		rightFrocePoint;
	
	public	AudioSource		leftWheelSE;
	public	AudioSource		rightWheelSE;
	
	private	CActionController observer;
	
	public	Vector3	attachedForce;
	
	public	void	Start()
	{
		observer	=	gameObject.GetComponent( typeof( CActionController ) ) as CActionController;
		// Lowering the centre of mass one unit keeps the body from tipping over when side forces
		// are applied.
		rigidbody.centerOfMass = new Vector3( 0, -1f, 0);
		
		// A brake torque of 100 holds the machine still until torque arrives.
		Brake( 100f );
	}
	
	public	void	Reset()
	{
		Brake( 100f );
	}
	
	public	void	FixedUpdate ()
	{
		// A missing controller, a disabled controller or no rigidbody leaves the machine untouched
		// that step.
		if( observer && observer.enabled && rigidbody )
		{
			MoveWithForce( observer.LeftWheelTorque, observer.RightWheelTorque );
		}
	}
	
	
	/// <summary>
	/// Sets all four wheels; BrakeLeft and BrakeRight touch only their own side's pair.
	/// </summary>
	public	void	Brake( float brakeValue )
	{
		flWheel.brakeTorque	=	brakeValue;
		frWheel.brakeTorque	=	brakeValue;
		blWheel.brakeTorque	=	brakeValue;
		brWheel.brakeTorque	=	brakeValue;
	}
	
	public	void	BrakeLeft( float brakeValue )
	{
		flWheel.brakeTorque	=	brakeValue;
		blWheel.brakeTorque	=	brakeValue;
	}
	
	public	void	BrakeRight( float brakeValue )
	{
		frWheel.brakeTorque	=	brakeValue;
		brWheel.brakeTorque	=	brakeValue;
	}


	private	void	RotateLeftWheels( float angle )
	{
		blWheel.steerAngle = angle;
		flWheel.steerAngle = angle;
	}
	
	private	void	RotateRightWheels( float angle )
	{
		brWheel.steerAngle = angle;
		frWheel.steerAngle = angle;
	}

	/// <summary>
	/// Turns the body kinematically through MoveRotation by speed degrees per second; speeds of
	/// 0.01 or less are ignored.
	/// </summary>
	private	void	RotateWithSpeed( float speed)
	{
		if( Mathf.Abs(speed)> 0.01f)
		{
			Quaternion	deltaRotation = Quaternion.Euler( Vector3.up * speed * Time.deltaTime );
			rigidbody.MoveRotation( rigidbody.rotation * deltaRotation );	
		}
	}
	
	private	void	RotateWithTorque( float rotateTorque )
	{
		if( Mathf.Abs(rotateTorque) > 0.01 )
		{
			rigidbody.AddRelativeTorque( Vector3.up * rotateTorque );
		}
	}
	
	/// <summary>
	/// Pushes along the local right axis, and this version keeps the vertical part.
	/// </summary>
	private	void	MoveWithForce( float force )
	{
		rigidbody.AddRelativeForce( Vector3.right * force );
	}
	
	private	void	MoveWithForce( float leftForce, float rightForce )
	{
		// Force runs along the body's right axis with the vertical part removed, so driving never
		// lifts or presses the body.
		Vector3	localDir = transform.right;
		localDir.y = 0;

		// Both sides below the threshold count as idle: full brake, straight wheels, animations
		// and sounds stopped.
		if( Mathf.Abs(leftForce)<thershold && Mathf.Abs( rightForce )<thershold )
		{
			Brake( 100f );
			// Steering is zeroed so the wheels are straight when driving resumes.
			brWheel.steerAngle	=	frWheel.steerAngle	=	blWheel.steerAngle	=	flWheel.steerAngle	=	0;	
			animFactor = 0f;
			leftWheels[ "walk" ].speed	=	0f;
			if( leftWheelSE.isPlaying )		leftWheelSE.Stop();
			
			rightWheels[ "walk" ].speed	=	0f;
			if( rightWheelSE.isPlaying )	rightWheelSE.Stop();

			leftWheels.Stop();
			rightWheels.Stop();
		}
		else if( Mathf.Abs( leftForce ) < thershold && Mathf.Abs( rightForce ) > thershold )
		{
			// Only the right side drives; the left animation is set to speed 0 but still played,
			// so both tracks stay in the same animation state.
			Brake( 0f );
			leftWheels[ "walk" ].speed	=	0f;
			leftWheels.Play();
			if( leftWheelSE.isPlaying )	leftWheelSE.Stop();

			rightWheels[ "walk" ].speed	=	rightForce * animatinAdjustFactor;
			rightWheels.Play();
			if( !rightWheelSE.isPlaying )	rightWheelSE.Play();

			// The force scales with grounding: full when both right wheels touch, half when one
			// does, nothing when neither does.
			if(frWheel.isGrounded && brWheel.isGrounded)
				animFactor = animRotationFActor;
			else if( !frWheel.isGrounded && ! brWheel.isGrounded)
				animFactor = 0;
			else
				animFactor = 0.5f * animRotationFActor;
				
			// Right pushes forward at its point while the left point is pushed back by
			// antiForceFactor, turning the body about its middle.
			rigidbody.AddForceAtPosition( localDir * rightForce * animFactor, rightFrocePoint.position );
			rigidbody.AddForceAtPosition( antiForceFactor *localDir *rightForce *animFactor, leftFrocePoint.position );
		}
		else if( Mathf.Abs( rightForce ) < thershold && Mathf.Abs( leftForce ) > thershold )
		{
			Brake( 0f );
			rightWheels[ "walk" ].speed	=	0f;
			rightWheels.Play();
			if( rightWheelSE.isPlaying)	rightWheelSE.Stop();

			leftWheels[ "walk" ].speed	=	leftForce * animatinAdjustFactor;
			leftWheels.Play();
			if( !leftWheelSE.isPlaying )	leftWheelSE.Play();
			
			if(flWheel.isGrounded && blWheel.isGrounded)
				animFactor = animRotationFActor;
			else if( !flWheel.isGrounded && !blWheel.isGrounded)
				animFactor = 0;
			else
				animFactor = 0.5f * animRotationFActor;
			
			rigidbody.AddForceAtPosition( localDir * leftForce * animFactor, leftFrocePoint.position );
			rigidbody.AddForceAtPosition( antiForceFactor * localDir * leftForce * animFactor, rightFrocePoint.position );
			
		}
		else if( Mathf.Abs( rightForce ) > thershold && Mathf.Abs( leftForce ) > thershold && leftForce*rightForce < 0)
		{
			// Opposite signs spin the machine in place, under a light brake of 10 instead of 0.
			Brake( 10f );

			leftWheels[ "walk" ].speed	=	leftForce *animatinAdjustFactor;
			leftWheels.Play();
			if( !leftWheelSE.isPlaying )	leftWheelSE.Play();

			rightWheels[ "walk" ].speed	=	rightForce * animatinAdjustFactor;
			rightWheels.Play();
			if( !rightWheelSE.isPlaying )	rightWheelSE.Play();

			if(frWheel.isGrounded && brWheel.isGrounded && flWheel.isGrounded && blWheel.isGrounded)
				animFactor = animRotationFActor;
			else if( !frWheel.isGrounded && !brWheel.isGrounded && !flWheel.isGrounded && !blWheel.isGrounded)
				animFactor = 0;
			else
				animFactor = 0.5f * animRotationFActor;
				
			// Here each side keeps its own sign, so the two pushes already oppose and
			// antiForceFactor is not used.
			rigidbody.AddForceAtPosition( localDir * rightForce * animFactor, rightFrocePoint.position );
			rigidbody.AddForceAtPosition( localDir * leftForce * animFactor, leftFrocePoint.position );
		}
		else if( Mathf.Abs( rightForce ) > thershold && Mathf.Abs( leftForce ) > thershold && leftForce*rightForce > 0)
		{
			// Same signs drive straight or in a curve, with no brake at all.
			Brake( 0f );
			leftWheels[ "walk" ].speed	=	leftForce *animatinAdjustFactor;
			leftWheels.Play();
			if( !leftWheelSE.isPlaying )	leftWheelSE.Play();

			rightWheels[ "walk" ].speed	=	rightForce * animatinAdjustFactor;
			rightWheels.Play();
			if( !rightWheelSE.isPlaying )	rightWheelSE.Play();

			animFactor = animWalkFactor;
			// A side pushes while either of its wheels touches, at full animWalkFactor and without
			// the halving used for turns.
			if( frWheel.isGrounded || brWheel.isGrounded )
				rigidbody.AddForceAtPosition( localDir * rightForce * animFactor, rightFrocePoint.position );
			if( flWheel.isGrounded || blWheel.isGrounded )
				rigidbody.AddForceAtPosition( localDir * leftForce * animFactor, leftFrocePoint.position );
		}
	}
	
	/// <summary>
	/// Alternative drive through wheel motor torque; a single active side drives its wheels one way
	/// and the other side's wheels the opposite way.
	/// </summary>
	private	void	MoveWithWheel( float leftForce, float rightForce )
	{
		float	lForce = Mathf.Abs( leftForce );
		float	rForce = Mathf.Abs( rightForce );

		if( lForce<thershold && rForce < thershold )
		{
			// The idle case only brakes; any motor torque set by an earlier step stays on the
			// wheels.
			Brake( 100f );
			leftWheels[ "walk" ].speed	=	0f;
			rightWheels[ "walk" ].speed	=	0f;
			leftWheels.Stop();
			rightWheels.Stop();
		}
		else if( lForce > thershold && rForce < thershold )
		{
			Brake( 0f );
			blWheel.motorTorque = leftForce;
			flWheel.motorTorque = leftForce;
			brWheel.motorTorque = -leftForce;
			frWheel.motorTorque = -leftForce;
		}
		else if( lForce < thershold && rForce > thershold )
		{
			Brake( 0f );
			blWheel.motorTorque = -rightForce;
			flWheel.motorTorque = -rightForce;
			brWheel.motorTorque = rightForce;
			frWheel.motorTorque = rightForce;
		}
		else if( lForce > thershold && rForce > thershold )
		{
			// Each side's wheels get that side's own torque, so unequal inputs curve the path.
			Brake( 0f );
			blWheel.motorTorque = leftForce;
			flWheel.motorTorque = leftForce;
			brWheel.motorTorque = rightForce;
			frWheel.motorTorque = rightForce;
		}
	}
}

/*
 * Drives a two-wheeled vehicle each frame in Unity by reading the attached Rigidbody's velocity
 * and setting motor, brake and steer values on a front and a back WheelCollider. Input comes from
 * keyboard keys and axes, or on iPhone and Android from fixed touch regions. The string fields
 * StuntString and ZtiltString carry the wheelie and braking states from the input checks into the
 * tilt code later in the same Update. Lean (x Euler) and brake or wheelie pitch (z Euler) are
 * written straight onto the transform, wheel meshes follow the colliders by raycast, and engine
 * audio follows EngineRPM. OnGUI draws the speed label and the touch buttons that those regions
 * line up with.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MotorBike_Engine : MonoBehaviour
{
	/// <summary>
	/// Largest steer magnitude allowed this frame, recomputed from speed in Update; scaled by the
	/// horizontal axis, and the upper bound for touch steering.
	/// </summary>
	private float SteerAngle;
	private string DirectionTilt;
	/// <summary>
	/// Current lean amount; the transform's x Euler angle is set to -1.4 times this, so a lean of
	/// 10 gives -14 degrees.
	/// </summary>
	public float AngleToPosition;
	private float WheelSteerValue;
    /// <summary>
    /// Used only by the engine audio formulas at the end of Update.
    /// </summary>
    private float MaxEngineRPM = 3000.0f;
	/// <summary>
	/// Torque chosen for this frame: 0 over a speed limit, EngineTorque normally, EngineTorque +
	/// 100 when reversing below ReverseLimit.
	/// </summary>
	private float RegisterEngineTorque;
	/// <summary>
	/// Holds the last even EngineRPM sample; comparing EngineRPM against it tells whether rpm moved
	/// away from or toward zero since then.
	/// </summary>
	private float RegisterMaxEngineRPM;
	/// <summary>
	/// Divisor for motor torque, (EngineAcceleration - Speed) / 10 in integer arithmetic; with 160
	/// and Speed 40 it is 12.
	/// </summary>
	private int RegisterEngineAcceleration;
	private float RegisterSteerAngle;
	/// <summary>
	/// "Stationary" while a steer touch is held, "Ended" after release; the "Ended" value lets
	/// touches elsewhere on screen ease the steer back.
	/// </summary>
	private string SteerTouchPhase;
	/// <summary>
	/// Touch steer magnitude: grows by 0.834534 per frame while held and SteerAngle is still
	/// larger, and is reset to 0 when the touch ends.
	/// </summary>
	private float SteerTouchTime;
	/// <summary>
	/// Direction for the touch accelerate button: true drives forward, false applies negative
	/// torque; flipped by the rear button.
	/// </summary>
	private bool Rear = true;
	[System.NonSerialized]
	public static float SpeedFloat;
	/// <summary>
	/// Floor of SpeedFloat, but Update overwrites it when a limit is hit, so later checks in the
	/// same frame and the OnGUI label see the capped value.
	/// </summary>
	public int Speed;
	public int SpeedLimit = 62;
	public int ReverseLimit = 10;
	public float EngineTorque = 310;
	public int EngineAcceleration = 160;
	public float WheelSteerAngle = 27;
	public float CurrentSteerAngle;
	public int EngineRPM;
	public Color RedLightON;
	public Color RedLightOFF;
	public Light FrontLight;
	public GameObject Body;
    public GameObject WheelSteer;
    public GameObject FrontPart;
    public GameObject FrontWheelMesh;
    public GameObject BackWheelMesh;
	public WheelCollider FrontWheel;
	public WheelCollider BackWheel;
	/// <summary>
	/// Target pitch while braking; above a SpeedFloat of 40 it is -(SpeedFloat * 20 * front brake
	/// torque).
	/// </summary>
	private float Ztilt;
	/// <summary>
	/// Pitch actually applied as z Euler angle; Update resets any positive value to 0, so it stays
	/// zero or negative.
	/// </summary>
	private float ZtiltAdd;
	private string ZtiltString;
	/// <summary>
	/// Wheelie z angle; moves one degree per frame toward 30 while rising and toward 0 while coming
	/// down.
	/// </summary>
	private float StuntTiltValue;
	private string StuntString;
	/// <summary>
	/// Counts up 0.5 per frame while braking; the pitch only starts moving once it is above 0,
	/// which from -5 takes 11 frames (-5 + 11 × 0.5 = 0.5).
	/// </summary>
	private float brakeTime = -5f;
	/// <summary>
	/// Accumulated wheel spin in degrees; rpm × 6 is rpm × 360 / 60, degrees per second.
	/// </summary>
	private float rValue;
	public Texture ButtonRearUp;
	public Texture ButtonRearDown;
	public GUIStyle GUIAccelerate;
	public GUIStyle GUIBrake;
	public GUIStyle GUIRear;
	public GUIStyle GUIStuntButton;
	public GUIStyle GUIArrowLeft;
	public GUIStyle GUIArrowRight;
	public GUIStyle GUIStyleSpeed;
	public GameObject StandaloneCamera;
    public GameObject MobileCamera;
	public GameObject MapTerrain;
	/// <summary>
	/// Lean step computed from last frame's speed; positive only when steering right and 10 +
	/// EngineAcceleration / 2 is above SpeedFloat (with 160, below 90).
	/// </summary>
	private float CheckTilt;

	/// <summary>
	/// Runs once before the first Update to set up physics and the initial tilt state.
	/// </summary>
	public virtual void Start ()
	{
		Vector3 objectCenter = rigidbody.centerOfMass;
	    
		// Places the centre of mass 1.5 units below the body's local origin.
		objectCenter.y =  -1.5f;
		rigidbody.centerOfMass = objectCenter;
	    
		FrontWheel.brakeTorque = 0;
		BackWheel.brakeTorque = 0;
	    
	    // "nothing" lets the pitch recovery branch in Update run from the first frame.
	    ZtiltString = "nothing";
	    StuntString = string.Empty;
		
	}

	public virtual void Update ()
	{
		// SpeedFloat is still last frame's value here. With steer 10, deltaTime 0.02, speed 50 and
		// EngineAcceleration 160: 10/10 × 0.02 × (10 + 80 - 50) = 0.8.
		CheckTilt =  ((CurrentSteerAngle / 10) * Time.deltaTime) * (10 + (EngineAcceleration / 2) - SpeedFloat);

		// Uses Speed from the previous frame, because Speed is refreshed below.
		RegisterEngineAcceleration = (EngineAcceleration - Speed) / 10;

		RaycastHit hit = new RaycastHit();
		
		SpeedFloat = rigidbody.velocity.magnitude * 3.2f;

		Speed = Mathf.FloorToInt(SpeedFloat);

		// Drag rises linearly with speed: at 25 m/s it is 0.1.
		rigidbody.drag =  rigidbody.velocity.magnitude / 250;

		// While the wheelie is rising, EngineRPM keeps its last value instead of following the
		// wheel.
		if (StuntString != "GetUp")
            EngineRPM = (int) (FrontWheel.rpm / 2);

		// On even-rpm frames the two values become equal, so every strict
		// EngineRPM/RegisterMaxEngineRPM comparison below is false and those lean branches act
		// only on odd-rpm frames.
		if (EngineRPM % 2 == 0)
            RegisterMaxEngineRPM = EngineRPM;

		// Steering narrows with speed: at 20 m/s, 27 - 14 = 13 degrees; at Speed 70 or more it
		// gets 10 degrees back.
		if (Speed < 70)
            SteerAngle =  WheelSteerAngle + (rigidbody.velocity.magnitude * -0.7f) ;
		else if (Speed >= 70)
            SteerAngle = WheelSteerAngle + 10 + (rigidbody.velocity.magnitude * -0.7f);

		// At or over the limit torque is cut, the back wheel brakes at 35 and Speed is shown as
		// SpeedLimit - 2 (60 by default).
		if (Speed >= SpeedLimit)
		{
		    Speed = SpeedLimit - 2;
            RegisterEngineTorque = 0;
            BackWheel.brakeTorque = 35.0f;
		}
		else if (Speed < SpeedLimit)
		{
            RegisterEngineTorque = EngineTorque;
            BackWheel.brakeTorque = 0;
		}

        if (Input.GetKeyDown("l"))
            FrontLight.enabled = !FrontLight.enabled;

        // Holding Q clears ZtiltString, so neither the braking pitch nor the recovery branch below
        // runs during a wheelie.
        if (Input.GetKey("q"))
            ZtiltString = string.Empty;


        if (Input.GetKey("q") && !Input.GetKey("s"))
            StuntString = "GetUp";

        if (Input.GetKeyUp("q"))
            StuntString = "GetDown";

		// Steps are per frame, not per second. The reset to 29 pulls back any value above 31 that
		// the single-step check would leave.
		if (StuntString == "GetUp" || StuntString == "GetUpStart" )
		{
			if (StuntTiltValue < 30)
				StuntTiltValue += 1;
			if (StuntTiltValue > 30)
				StuntTiltValue -= 1;
			if (StuntTiltValue > 31)
				StuntTiltValue = 29;
		    
			Vector3 stuntAngles = transform.localEulerAngles;
			stuntAngles.z = StuntTiltValue;
			transform.localEulerAngles = stuntAngles;
		}
		else if (StuntString == "GetDown")
		{
			// Steps back toward 0 one degree per frame, then the z angle is written directly.
			if (StuntTiltValue < 0)
				StuntTiltValue += 1;
			if (StuntTiltValue > 0)
				StuntTiltValue -= 1;
			if (StuntTiltValue <= -1)
				StuntTiltValue = 0;
		    
			Vector3 stuntAngles = transform.localEulerAngles;
			stuntAngles.z = StuntTiltValue;
			transform.localEulerAngles = stuntAngles;
		}
		// Material index 8 on Body is the brake light and must exist. sharedMaterials edits the
		// shared material asset, so every renderer using it changes too.
		if (Input.GetKeyDown("s") && !Input.GetKey("q"))
		{
			Body.renderer.sharedMaterials[8].color = RedLightON;
		    
			FrontWheel.brakeTorque = 20;
			ZtiltString = "braking";
		}
		else if (Input.GetKeyUp("s"))
		{
			Body.renderer.sharedMaterials[8].color = RedLightOFF;
		    
			if (!Input.GetKeyDown("w"))
				FrontWheel.brakeTorque = 12;
			else
				FrontWheel.brakeTorque = 2;
			ZtiltString = "nothing";
			StuntString = string.Empty;
			brakeTime = -5;
		}
		
		// Example: SpeedFloat 50 with front brake 20 gives a target of -20000. Below 40, ZtiltAdd
		// drifts back at 0.2 per second and Ztilt follows it. At exactly 40 neither branch runs
		// and Ztilt keeps its old value.
		if (SpeedFloat > 40)
			Ztilt = -(SpeedFloat * 20 * FrontWheel.brakeTorque);
		else if (SpeedFloat < 40)
		{
			if (ZtiltAdd < 0)
				ZtiltAdd += 0.2f * Time.deltaTime;
			Ztilt = ZtiltAdd;
		}

		// Positive front-wheel rpm means rolling forward.
		if (EngineRPM > 0)
		{
		    if (ZtiltString == "braking" && StuntString != "GetUp")
		    {
		        brakeTime += 0.5f;

		        if ( brakeTime > 0 )
		        {
		            // ZtiltAdd moves toward Ztilt at 20 × brakeTime degrees per second; with
		            // brakeTime 1 and deltaTime 0.02 that is 0.4 per frame.
		            if (Ztilt > ZtiltAdd)
		                ZtiltAdd += 10 * Time.deltaTime * brakeTime * 2;
		            if (Ztilt < ZtiltAdd)
		                ZtiltAdd -= 10 * Time.deltaTime * brakeTime * 2;

                    Vector3 tiltAngles = transform.localEulerAngles;
                    tiltAngles.z = ZtiltAdd;
                    transform.localEulerAngles = tiltAngles;

		        }

		    }

		    if (ZtiltString == "nothing" && StuntString != "GetUp" )
		    {
		        // Recovers at 15 degrees per second and snaps to 0 once above -1.
		        if ( ZtiltAdd < 0 )
		            ZtiltAdd += 15 * Time.deltaTime;
		        if (ZtiltAdd > -1)
		            ZtiltAdd = 0;

                Vector3 tiltAngles = transform.localEulerAngles;
                tiltAngles.z = ZtiltAdd;
                transform.localEulerAngles = tiltAngles;

		    }

		}
		else if (EngineRPM < 0 && StuntString != "GetUp")
		{
			if (ZtiltAdd < 0)
				ZtiltAdd += 15 * Time.deltaTime;
			if (ZtiltAdd > -1)
				ZtiltAdd = 0;

			Vector3 tiltAngles = transform.localEulerAngles;
			tiltAngles.z = ZtiltAdd;
			transform.localEulerAngles = tiltAngles;

		}

		if (ZtiltAdd > 0)
			ZtiltAdd = 0;

		// Reversing above ReverseLimit cuts torque, brakes the front at 15 and shows Speed as
		// ReverseLimit - 2 (8 by default). Below it torque is EngineTorque + 100 (410). At exactly
		// the limit the earlier torque stays.
		if (EngineRPM < 0)
		{
			if (Speed > ReverseLimit)
			{
			    RegisterEngineTorque = 0;
				FrontWheel.brakeTorque = 15;
			    Speed = ReverseLimit - 2;
			}
			else if (Speed < ReverseLimit)
                RegisterEngineTorque = EngineTorque + 100;
		}
		else if (EngineRPM > 0)
		{
            // Forward rolling gets full torque and a constant front brake of 5 unless the brake
            // key is down.
            RegisterEngineTorque = EngineTorque;
			if (ZtiltString != "braking")
				FrontWheel.brakeTorque = 5;
		}

        // The float/int division keeps the fraction: 310 / 12 × 1.0 = 25.83. Touch code on mobile
        // overwrites this later in the frame.
        FrontWheel.motorTorque = RegisterEngineTorque / (RegisterEngineAcceleration) * Input.GetAxis("Vertical");


		// Keyboard steering; touch steering further down replaces it on mobile.
		FrontWheel.steerAngle = SteerAngle * Input.GetAxis("Horizontal");

		RegisterSteerAngle = FrontWheel.steerAngle;

		WheelSteerValue = FrontWheel.steerAngle;
		// The handlebar turns by the full steer angle, and FrontPart below turns by half (10 gives
		// 5).
		Vector3 tempAngle = WheelSteer.transform.localEulerAngles;
		tempAngle.z = WheelSteerValue;
		WheelSteer.transform.localEulerAngles = tempAngle;
	
		Vector3 frontPartAngles = FrontPart.transform.localEulerAngles;
		frontPartAngles.z = FrontWheel.steerAngle/2;
		FrontPart.transform.localEulerAngles = frontPartAngles;

        // Desktop lean: the lean grows toward the steer side while rpm moves away from zero and
        // returns toward the steer angle when steering is within ±2.
        if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android)
        {
            if (EngineRPM > 0 && EngineRPM > RegisterMaxEngineRPM || EngineRPM < 0 && EngineRPM < RegisterMaxEngineRPM)
                if (FrontWheel.steerAngle >= -2 || FrontWheel.steerAngle <= 2)
                    if (Speed != 0)
                        if (FrontWheel.steerAngle > 0)
                        {
                            DirectionTilt = "Right";
                            CurrentSteerAngle = FrontWheel.steerAngle;

                            // Lean only grows while within ±24, above SpeedFloat 30 and while
                            // CheckTilt is positive. Steering past the current lean adds the full
                            // step, and below it adds half the step (divided by 20).
                            if (FrontWheel.steerAngle > 0.5f && AngleToPosition < 24 && AngleToPosition > -24)
                                if (FrontWheel.steerAngle > AngleToPosition)
                                {
                                    if (SpeedFloat > 30 && CheckTilt > 0)
                                        AngleToPosition += ((CurrentSteerAngle / 10) * Time.deltaTime) * (10 + (EngineAcceleration / 2) - SpeedFloat);

                                }
                                else if (FrontWheel.steerAngle < AngleToPosition)
                                    if (SpeedFloat > 30 && CheckTilt > 0)
                                        AngleToPosition += ((CurrentSteerAngle / 20) * Time.deltaTime) * (10 + (EngineAcceleration / 2) - SpeedFloat);

                            Vector3 leanAngles = transform.localEulerAngles;
                            leanAngles.x = -(AngleToPosition * 1.4f);
                            transform.localEulerAngles = leanAngles;

                        }
                        else
                        {
                            DirectionTilt = "Left";
                            CurrentSteerAngle = -FrontWheel.steerAngle;

                            // Mirror of the right-hand case: CurrentSteerAngle is the positive
                            // magnitude, so the step is subtracted.
                            if (FrontWheel.steerAngle < -0.5f && AngleToPosition < 24 && AngleToPosition > -24)
                                if (FrontWheel.steerAngle > AngleToPosition)
                                {
                                    if (SpeedFloat > 30 && CheckTilt > 0)
                                        AngleToPosition -= (CurrentSteerAngle / 10) * Time.deltaTime * (10 + (EngineAcceleration / 2) - SpeedFloat);

                                }
                                else if (FrontWheel.steerAngle < AngleToPosition)
                                    if (SpeedFloat > 30 && CheckTilt > 0)
                                        AngleToPosition -= (CurrentSteerAngle / 10) * Time.deltaTime * (10 + (EngineAcceleration / 2) - SpeedFloat);

                            Vector3 leanAngles = transform.localEulerAngles;
                            leanAngles.x = -(AngleToPosition * 1.4f);
                            transform.localEulerAngles = leanAngles;
                        }

            // Below SpeedFloat 80 the return step scales with speed: 0.4678901 × 0.02 × 50 ≈ 0.47
            // per frame. Above 80 it is a fixed 80.46789 per second. At exactly 80 neither branch
            // runs.
            if (((EngineRPM > 0 && EngineRPM < RegisterMaxEngineRPM || EngineRPM < 0 && EngineRPM > RegisterMaxEngineRPM) && FrontWheel.steerAngle >= -2 && FrontWheel.steerAngle <= 2) || ((EngineRPM > 0 && EngineRPM > RegisterMaxEngineRPM || EngineRPM < 0 && EngineRPM < RegisterMaxEngineRPM) && FrontWheel.steerAngle >= -2 && FrontWheel.steerAngle <= 2))
                if (FrontWheel.steerAngle >= -3 && FrontWheel.steerAngle <= 3)
                    if (SpeedFloat < 80)
                    {
                        if (FrontWheel.steerAngle > AngleToPosition)
                            AngleToPosition += (0.4678901f * Time.deltaTime * SpeedFloat);
                        else if (FrontWheel.steerAngle < AngleToPosition)
                            AngleToPosition -= (0.4678901f * Time.deltaTime * SpeedFloat);
                        Vector3 leanAngles = transform.localEulerAngles;
                        leanAngles.x = -(AngleToPosition * 1.4f);
                        transform.localEulerAngles = leanAngles;
                    }
                    else if (SpeedFloat > 80)
                    {
                        if (FrontWheel.steerAngle > AngleToPosition)
                            AngleToPosition += (80.46789f * Time.deltaTime);
                        else if (FrontWheel.steerAngle < AngleToPosition)
                            AngleToPosition -= (80.46789f * Time.deltaTime);
                        Vector3 leanAngles = transform.localEulerAngles;
                        leanAngles.x = -(AngleToPosition * 1.4f);
                        transform.localEulerAngles = leanAngles;
                    }

            // Same return toward the steer angle while rpm is below the last even sample.
            if (EngineRPM < RegisterMaxEngineRPM && FrontWheel.steerAngle >= -2 && FrontWheel.steerAngle <= 2)
                if (SpeedFloat < 80)
                {
                    if (FrontWheel.steerAngle > AngleToPosition)
                        AngleToPosition += (0.4678901f * Time.deltaTime * SpeedFloat);
                    else if (FrontWheel.steerAngle < AngleToPosition)
                        AngleToPosition -= (0.4678901f * Time.deltaTime * SpeedFloat);
                    Vector3 leanAngles = transform.localEulerAngles;
                    leanAngles.x = -(AngleToPosition * 1.4f);
                    transform.localEulerAngles = leanAngles;
                }
                else if (SpeedFloat > 80)
                {
                    if (FrontWheel.steerAngle > AngleToPosition)
                        AngleToPosition += (80.46789f * Time.deltaTime);
                    else if (FrontWheel.steerAngle < AngleToPosition)
                        AngleToPosition -= (80.46789f * Time.deltaTime);
                    Vector3 leanAngles = transform.localEulerAngles;
                    leanAngles.x = -(AngleToPosition * 1.4f);
                    transform.localEulerAngles = leanAngles;
                }


            // The clamp sits just inside ±25 but above 24, so the steer-driven growth above, which
            // needs the lean within ±24, stops there.
            if (AngleToPosition > 25)
                AngleToPosition = 24.99998f;
            else if (AngleToPosition < -25)
                AngleToPosition = -24.999998f;
        }

        // World position of the wheel centre; a downward ray of suspension distance plus radius
        // finds the ground. On a hit the mesh sits one radius above it, and on a miss it hangs at
        // full suspension travel.
        Vector3 wp = FrontWheel.transform.TransformPoint(FrontWheel.center);
	    
		// rValue is advanced after use, so the mesh shows the previous frame's spin.
		FrontWheelMesh.transform.rotation = FrontWheel.transform.rotation * Quaternion.Euler(rValue, FrontWheel.steerAngle, 0);
		rValue += (FrontWheel.rpm * 6 * Time.deltaTime);
	    
		if (Physics.Raycast(wp, -FrontWheel.transform.up, out hit, FrontWheel.suspensionDistance + FrontWheel.radius))
			FrontWheelMesh.transform.position = hit.point + FrontWheel.transform.up * FrontWheel.radius;
		else
			FrontWheelMesh.transform.position = wp - FrontWheel.transform.up * FrontWheel.suspensionDistance;

		Vector3 wp2 = BackWheel.transform.TransformPoint(BackWheel.center);
	    
		// The back mesh reuses rValue, which is built from the front wheel's rpm.
		BackWheelMesh.transform.rotation = BackWheel.transform.rotation * Quaternion.Euler(rValue, BackWheel.steerAngle, 0);
		if (Physics.Raycast(wp2, -BackWheel.transform.up, out hit, BackWheel.suspensionDistance + BackWheel.radius))
			BackWheelMesh.transform.position = hit.point + BackWheel.transform.up * BackWheel.radius;
		else
			BackWheelMesh.transform.position = wp2 - BackWheel.transform.up * BackWheel.suspensionDistance;

        // Each mobile frame turns MapTerrain and the standalone camera off and the mobile camera
        // on.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			MapTerrain.active = false;
			MobileCamera.active = true;
			StandaloneCamera.active = false;

		// Touch y counts from the bottom, and Screen.height - (Screen.height - 150) is just 150,
		// so each region is a band measured from the bottom edge. The bands line up with the OnGUI
		// buttons, whose y counts from the top.
		for (int i = 0; i < Input.touchCount; i++)
		{
		    
			// Accelerate: x within 150 pixels of the right edge, y 50 to 150, and only while the
			// finger is stationary, so a moving finger does not drive.
			if (Input.GetTouch(i).position.x > Screen.width - 150)
			    if (Input.GetTouch(i).position.x < Screen.width)
			        if (Input.GetTouch(i).position.y < Screen.height - (Screen.height - 150))
			            if (Input.GetTouch(i).position.y > Screen.height - (Screen.height - 50))
                            if (Input.GetTouch(i).phase == TouchPhase.Stationary)
                            {
                                if (Rear)
                                    FrontWheel.motorTorque = RegisterEngineTorque / (RegisterEngineAcceleration);
                                else if (!Rear)
                                {
                                    // In reverse the speed cap is 5 and Speed is shown as 9; at
                                    // exactly 5 neither branch runs.
                                    FrontWheel.motorTorque = -RegisterEngineTorque / (RegisterEngineAcceleration);
                                    if (EngineRPM < 0)
                                    {
                                        if (Speed > 5)
                                        {
                                            RegisterEngineTorque = 0;
                                            FrontWheel.brakeTorque = 25;
                                            Speed = 9;
                                        }
                                        else if (Speed < 5)
                                        {
                                            RegisterEngineTorque = EngineTorque;
                                            FrontWheel.brakeTorque = 0;
                                        }
                                    }
                                    else if (EngineRPM > 0)
                                    {
                                        RegisterEngineTorque = EngineTorque;
                                        FrontWheel.brakeTorque = 5;
                                    }
                                }
                            }

			// Brake: same x band, y 150 to 300. Holding lights the brake material and brakes at
			// 22, and lifting turns it off and brakes at 10.
			if (Input.GetTouch(i).position.x > Screen.width - 150)
				if (Input.GetTouch(i).position.x < Screen.width)
					if (Input.GetTouch(i).position.y < Screen.height - (Screen.height - 300))
						if (Input.GetTouch(i).position.y > Screen.height - ( Screen.height - 150))
						{
							if (Input.GetTouch(i).phase == TouchPhase.Stationary)
							{
								Body.renderer.sharedMaterials[8].color = RedLightON;

								FrontWheel.brakeTorque = 22;
							}
							if (Input.GetTouch(i).phase == TouchPhase.Ended)
							{
								Body.renderer.sharedMaterials[8].color = RedLightOFF;
								FrontWheel.brakeTorque = 10;
							}
						}
			// Both branches test the same rectangle (x from mid-screen + 160 to + 260, y 30 to
			// 150) on Began only, so each tap flips Rear once.
			if (Rear)
			{
				if (Input.GetTouch(i).position.x > (Screen.width / 2 ) + 160)
					if (Input.GetTouch(i).position.x < (Screen.width / 2) + 260)
						if (Input.GetTouch(i).position.y < Screen.height - (Screen.height - 150))
							if (Input.GetTouch(i).position.y > Screen.height - ( Screen.height - 30))
								if (Input.GetTouch(i).phase == TouchPhase.Began )
									Rear = false;

			}
			else
			{
                if (Input.GetTouch(i).position.x > (Screen.width / 2) + 160)
					if (Input.GetTouch(i).position.x < (Screen.width / 2) + 260)
						if (Input.GetTouch(i).position.y < Screen.height - (Screen.height - 150))
							if (Input.GetTouch(i).position.y > Screen.height - ( Screen.height - 30))
								if (Input.GetTouch(i).phase == TouchPhase.Began )
									Rear = true;
			}

			// Stunt region: x 20 to 170, y 150 to 300. Holding starts the wheelie, and lifting
			// lowers it.
			if (Input.GetTouch(i).position.x > 0 + 20)
				if ( Input.GetTouch(i).position.x < 0 + 170)
					if (Input.GetTouch(i).position.y < Screen.height - (Screen.height - 300))
						if (Input.GetTouch(i).position.y > Screen.height - (Screen.height - 150))
						{
							if (Input.GetTouch(i).phase == TouchPhase.Stationary)
							{
								StuntString = "GetUp";
								ZtiltString = string.Empty;
							}
							if (Input.GetTouch(i).phase == TouchPhase.Ended)
								StuntString = "GetDown";
						}
			// Steer regions: left x 20 to 170, right x 200 to 320, both y 30 to 150.
			if ((Input.GetTouch(i).position.x > 0 + 20 && Input.GetTouch(i).position.x < 0 + 170 && Input.GetTouch(i).position.y < Screen.height - (Screen.height - 150) && Input.GetTouch(i).position.y > Screen.height - (Screen.height - 30))
				|| (Input.GetTouch(i).position.x > 0 + 200 && Input.GetTouch(i).position.x < 0 + 320 && Input.GetTouch(i).position.y < Screen.height - (Screen.height - 150) && Input.GetTouch(i).position.y > Screen.height - (Screen.height - 30)))
			{
				if (Input.GetTouch(i).position.x > 0 + 20)
					if (Input.GetTouch(i).position.x < 0 + 170)
						if (Input.GetTouch(i).position.y < Screen.height - (Screen.height - 150))
							if (Input.GetTouch(i).position.y > Screen.height - (Screen.height - 30))
							{
								if (Input.GetTouch(i).phase == TouchPhase.Stationary)
								{
									SteerTouchPhase = "Stationary";
									// Per-frame growth: with SteerAngle 13 it takes 16 frames (16
									// × 0.834534 ≈ 13.35) before growth stops.
									if (SteerAngle > SteerTouchTime)
										SteerTouchTime += .834534f;
									FrontWheel.steerAngle =  -SteerTouchTime;
								}
								if (Input.GetTouch(i).phase == TouchPhase.Ended)
								{
									SteerTouchPhase = "Ended";
									SteerTouchTime = 0;
									FrontWheel.steerAngle = 0;
								}
							}
				if (Input.GetTouch(i).position.x > 0 + 200)
					if (Input.GetTouch(i).position.x < 0 + 320)
						if (Input.GetTouch(i).position.y < Screen.height - (Screen.height - 150))
							if (Input.GetTouch(i).position.y > Screen.height - (Screen.height - 30))
							{
							    
								if (Input.GetTouch(i).phase == TouchPhase.Stationary)
								{
									SteerTouchPhase = "Stationary";
									if (SteerAngle > SteerTouchTime)
										SteerTouchTime += .834534f;
									FrontWheel.steerAngle = SteerTouchTime;
								}
								if (Input.GetTouch(i).phase == TouchPhase.Ended)
								{
									SteerTouchPhase = "Ended";
									SteerTouchTime = 0;
									FrontWheel.steerAngle = 0;
								}
							}
			}
			else
			{
				// A touch outside both steer regions after a release moves SteerTouchTime by 4 per
				// frame toward zero.
				if (SteerTouchPhase == "Ended")
		        {
		            if (SteerTouchTime > 0)
		            {
		                SteerTouchTime -= 4;
		                FrontWheel.steerAngle = SteerTouchTime;
		            }
		            if (SteerTouchTime < 0)
		            {
		                SteerTouchTime += 4;
		                FrontWheel.steerAngle = SteerTouchTime;

		            }
		        }
		    }

            // Mobile lean runs inside the touch loop, so it steps once per active touch. The rate
            // uses SpeedLimit: at SpeedFloat 40, 1.56789 × 0.02 × (10 + 62 - 40) ≈ 1.0 per frame.
            if (EngineRPM > 0 && EngineRPM > RegisterMaxEngineRPM || EngineRPM < 0 && EngineRPM < RegisterMaxEngineRPM)
                if (FrontWheel.steerAngle >= -2 || FrontWheel.steerAngle <= 2)
                    if (Speed != 0)
                        if (FrontWheel.steerAngle > 0)
                        {
                            DirectionTilt = "Right";
                            CurrentSteerAngle = FrontWheel.steerAngle;

                            if (FrontWheel.steerAngle > 0.5f && AngleToPosition < 24 && AngleToPosition > -24)
                                if (FrontWheel.steerAngle > AngleToPosition)
                                {
                                    if (SpeedFloat > 30)
                                        AngleToPosition += (1.56789f * Time.deltaTime) * (10 + SpeedLimit - SpeedFloat);
                                    else if (SpeedFloat < 30)
                                        AngleToPosition += (0.5678901f * Time.deltaTime) * (10 + SpeedLimit - SpeedFloat);

                                }
                                else if (FrontWheel.steerAngle < AngleToPosition)
                                    if (SpeedFloat > 30)
                                        AngleToPosition += (1.56789f * Time.deltaTime) * (10 + SpeedLimit - SpeedFloat);
                                    else if (SpeedFloat < 30)
                                        AngleToPosition += (0.5678901f * Time.deltaTime) * (10 + SpeedLimit - SpeedFloat);

                            Vector3 leanAngles = transform.localEulerAngles;
                            leanAngles.x = -(AngleToPosition * 1.4f);
                            transform.localEulerAngles = leanAngles;

                        }
                        else
                        {
                            DirectionTilt = "Left";
                            CurrentSteerAngle = -FrontWheel.steerAngle;

                            if (FrontWheel.steerAngle < -0.5f && AngleToPosition < 24 && AngleToPosition > -24)
                                if (FrontWheel.steerAngle > AngleToPosition)
                                {
                                    if (SpeedFloat > 30)
                                        AngleToPosition -= (1.56789f * Time.deltaTime) * (10 + SpeedLimit - SpeedFloat);
                                    else if (SpeedFloat < 30)
                                        AngleToPosition -= (0.5678901f * Time.deltaTime) * (10 + SpeedLimit - SpeedFloat);

                                }
                                else if (FrontWheel.steerAngle < AngleToPosition)
                                    if (SpeedFloat > 30)
                                        AngleToPosition -= (1.56789f * Time.deltaTime) * (10 + SpeedLimit - SpeedFloat);
                                    else if (SpeedFloat < 30)
                                        AngleToPosition -= (0.5678901f * Time.deltaTime) * (10 + SpeedLimit - SpeedFloat);

                            Vector3 leanAngles = transform.localEulerAngles;
                            leanAngles.x = -(AngleToPosition * 1.4f);
                            transform.localEulerAngles = leanAngles;
                        }

            // Returns the lean toward the near-straight steer angle at 0.7678901 × deltaTime ×
            // SpeedFloat per frame.
            if (EngineRPM > RegisterMaxEngineRPM && FrontWheel.steerAngle >= -2 && FrontWheel.steerAngle <= 2)
                if (FrontWheel.steerAngle >= -2 && FrontWheel.steerAngle <= 2)
                {
                    if (FrontWheel.steerAngle > AngleToPosition)
                        AngleToPosition += (0.7678901f * Time.deltaTime * SpeedFloat);
                    else if (FrontWheel.steerAngle < AngleToPosition)
                        AngleToPosition -= (0.7678901f * Time.deltaTime * SpeedFloat);
                    Vector3 leanAngles = transform.localEulerAngles;
                    leanAngles.x = -(AngleToPosition * 1.4f);
                    transform.localEulerAngles = leanAngles;
                }

            if (EngineRPM < RegisterMaxEngineRPM)
                if (FrontWheel.steerAngle >= -2 && FrontWheel.steerAngle <= 2)
                {
                    if (FrontWheel.steerAngle > AngleToPosition)
                        AngleToPosition += (0.7678901f * Time.deltaTime * SpeedFloat);
                    else if (FrontWheel.steerAngle < AngleToPosition)
                        AngleToPosition -= (0.7678901f * Time.deltaTime * SpeedFloat);
                    Vector3 leanAngles = transform.localEulerAngles;
                    leanAngles.x = -(AngleToPosition * 1.4f);
                    transform.localEulerAngles = leanAngles;
                }

            // Clamps the mobile lean to ±24.8.
            if (AngleToPosition > 25)
                AngleToPosition = 24.8f;
            else if (AngleToPosition < -25)
                AngleToPosition = -24.8f;
		}
		}

		// Volume falls as rpm rises: 1000 gives 2.5, and 6000 gives 0.
		audio.volume =  Mathf.Abs(MaxEngineRPM / EngineRPM) -0.5f;
		// EngineRPM / MaxEngineRPM is float division. At rpm 500: 500.17 / 50 + 2 ≈ 12.0, then the
		// check below subtracts 0.5. At rpm 0 the pitch is exactly 2 and is left as is.
		audio.pitch =  Mathf.Abs(EngineRPM + EngineRPM / MaxEngineRPM) / 50 + 2;

        
		if (audio.pitch > 2)
			audio.pitch= audio.pitch -0.5f;

        // Keys 1 and 2 switch cameras; on mobile the platform block above re-enables the mobile
        // camera on the next frame.
        if (Input.GetKeyDown("1"))
		{
			MobileCamera.active = false;
			StandaloneCamera.active = true;
		}
        if (Input.GetKeyDown("2"))
		{
			MobileCamera.active = true;
			StandaloneCamera.active = false;
		}
	}

	/// <summary>
	/// Draws the HUD. On mobile the buttons are visuals only: their return values are ignored and
	/// Update reads the matching touch regions itself.
	/// </summary>
	public virtual void OnGUI ()
	{
        // Concatenating with an empty string turns the int Speed into label text.
        GUI.Label(new Rect(10, 10, 100, 100), string.Empty + Speed, GUIStyleSpeed);
		// A help line across the bottom 30 pixels of the screen.
		GUI.Label(new Rect(10, Screen.height - 30, Screen.width, 30), "STEER: AWSD, Q - STUNT, L - LIGHT, 1 - CAMERA_STANDALONE, 2-CAMERA_MOBILE, Last Update: 5 May 2013, Created by lorlemex");

        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			GUI.RepeatButton(new Rect(60, Screen.height - 290, 100, 100), string.Empty, GUIStuntButton);
			GUI.RepeatButton(new Rect(60, Screen.height - 140, 100, 100), string.Empty, GUIArrowLeft);
			GUI.RepeatButton(new Rect(190, Screen.height - 140, 100, 100), string.Empty, GUIArrowRight);
			GUI.RepeatButton(new Rect(Screen.width - 150, Screen.height - 140, 100, 100), string.Empty, GUIAccelerate);
			GUI.RepeatButton(new Rect(Screen.width - 150, Screen.height - 290, 100, 100), string.Empty, GUIBrake);

			// The rear button's texture shows the current Rear state.
			if (Rear)
				GUI.Button(new Rect(Screen.width / 2 + 170, Screen.height - 130, 85, 100),ButtonRearUp, GUIRear);
			else if (!Rear)
				GUI.Button(new Rect(Screen.width / 2 + 170, Screen.height - 130, 85, 100), ButtonRearDown, GUIRear);
		}

	}
}

/*
 * Flies the player helicopter from Movement axes and touch drags. Awake deactivates every
 * helicopter except the selected one. Start caches the camera's SmoothFollow and the sibling
 * Movement and Swipe components, and FixedUpdate dereferences them, so it must run first.
 * FixedUpdate turns the axes into the static moveForward flag and vertical drags into SliderInput.
 * It then sets velocity, drag, boundary fence, lift and torque. Update poses the rotor models,
 * derives the tail-rotor yaw velocity from steering, and keeps TouchTracker records in step with
 * the fingers on screen.
 */
using System;

[Serializable]
public class Helicopter_Script : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject main_Rotor_GameObject;
    public UnityEngine.GameObject tail_Rotor_GameObject;
    public float max_Rotor_Force = 22241.107f;
    public float rotor_Velocity;
    private float rotor_Rotation;
    public float max_tail_Rotor_Force = 15000f;
    public float max_Tail_Rotor_Velocity = 2200f;
    private float tail_Rotor_Velocity;
    private float tail_Rotor_Rotation;
    public float forward_Rotor_Torque_Multiplier = 0.5f;
    public float sideways_Rotor_Torque_Multiplier = 0.5f;
    public UnityEngine.Camera mCamera;
    private UnityEngine.Transform mTransform;
    private SmoothFollow cameraScript;
    private object Acceleromter;
    private float AcceleromterStartValue;
    public float SliderInput;
    public UnityEngine.Transform CenterPosition;
    /// <summary>
    /// Boundary radius around CenterPosition, compared squared against sqrMagnitude: 900 gives
    /// 810000, so no square root is needed.
    /// </summary>
    private int range = 900;
    public UnityEngine.Transform BlockingFence;
    /// <summary>
    /// ForwardBlock and BackwardBlock record which direction crossed the boundary; each is cleared
    /// only while travelling in the other direction, or in its own else branch.
    /// </summary>
    private bool ForwardBlock;
    private bool BackwardBlock;
    /// <summary>
    /// trackers holds live TouchTracker objects in order; trackerLookup maps a touch fingerId to
    /// the same objects.
    /// </summary>
    private System.Collections.ArrayList trackers = new System.Collections.ArrayList();
    private System.Collections.Hashtable trackerLookup = new System.Collections.Hashtable();
    public float minSwipeDistY;
    public float minSwipeDistX;
    public UnityEngine.GUIText Swipe;
    private UnityEngine.Vector2 startPos;
    public int TouchIndex;
    private Movement mov;
    private Swipe swip;
    public float HorizontalInput;
    public float VerticalInput;
    [NonSerialized]
    public static float max_Rotor_Velocity = 7200;
    [NonSerialized]
    public static bool main_Rotor_Active = true;
    [NonSerialized]
    public static bool tail_Rotor_Active = true;
    [NonSerialized]
    public static bool moveForward = false;
    [NonSerialized]
    public static bool moveBackward = false;
    private float VerticalTorqueMultiplier;
    private float HorizontalTorqueMultiplier = 0.6f;
    private float Vertical_Input;
    private float Horizontal_Input;
    /// <summary>
    /// Slider-driven altitude changes are applied only while the helicopter's height lies in the
    /// range 20 to 60.
    /// </summary>
    private float MinimumHeight = 20;
    private float MaximumHeight = 60;
    private float MouseInputHorizontal;
    
    public virtual void Awake()
    {
        // Runs before Start, so deactivated helicopters never reach Start, FixedUpdate or Update.
        if (AppLevelData.PlayerHelicopter != this.gameObject.name)
        {
            this.gameObject.SetActive(false);
        }
        mTransform = this.transform;
    }
    
    public virtual void Start()
    {
        HorizontalTorqueMultiplier = 7.5f;
        cameraScript = (SmoothFollow) this.mCamera.GetComponent("SmoothFollow");
        AcceleromterStartValue = UnityEngine.Input.acceleration.y;
        mov = (Movement) GetComponent("Movement");
        swip = (Swipe) GetComponent("Swipe");
    }
    
    public virtual void FixedUpdate()
    {
        HorizontalInput = mov.hor;
        VerticalInput = mov.ver;
        
        // With the stick (any control setting but the arrows, 2) moveForward is reset whenever
        // either axis is zero, so forward motion needs both axes non-zero with positive vertical
        // input; with the arrows the forward button sets it.
        if (HorizontalInput == 0 && UnityEngine.PlayerPrefs.GetInt("ControlSetting") != 2)
        {
            moveForward = false; 
        }
         if (VerticalInput == 0 && UnityEngine.PlayerPrefs.GetInt("ControlSetting") != 2)
        {
           moveForward = false; 
        }

        // A negative vertical axis with a non-zero horizontal axis clears moveForward; nothing in
        // this class sets moveBackward.
        if ( HorizontalInput != 0)
        {
            if (VerticalInput != 0)
            {
                if (VerticalInput < 0)
                {
                    moveForward = false;
                }
                else if (VerticalInput > 0)
                {
                    moveForward = true;
                }
            }
        }
        
        if (UnityEngine.Input.touchCount > 0)
        {
            for ( TouchIndex = 0;   TouchIndex < UnityEngine.Input.touchCount;   TouchIndex++)
            {
                UnityEngine.Touch touch = UnityEngine.Input.touches[TouchIndex];
                UnityEngine.TouchPhase touchPhase =  touch.phase;
                if (touchPhase == UnityEngine.TouchPhase.Moved)
                {
                    // Each moving finger adds twice its vertical delta as a fraction of screen
                    // height: on a 1000 px screen, a 50 px upward drag adds 0.1. The clamp keeps
                    // SliderInput in 0 to 1.
                    SliderInput = (SliderInput +(touch.deltaPosition.y*2)/UnityEngine.Screen.height);
                    SliderInput = UnityEngine.Mathf.Clamp(SliderInput, 0,1);
                }
            }
        }

        UnityEngine.Vector3 rangeVector = this.CenterPosition.position - mTransform.position;
        
        
        this.VerticalTorqueMultiplier = 0;
        
        if (moveForward)
        {
            // Outside the radius, moving forward raises drag to 80 and shows the fence, unless a
            // backward crossing is already flagged.
            if (rangeVector.sqrMagnitude > (range*range) && BackwardBlock == false)
            {
                ForwardBlock = true;
                GetComponent<UnityEngine.Rigidbody>().drag = 80f; 
                BlockingFence.GetComponent<UnityEngine.Renderer>().enabled = true;

            }
            else
            {
                if (rangeVector.sqrMagnitude < range*range)
                {
                    BackwardBlock = false;
                }
                ForwardBlock = false;
                GetComponent<UnityEngine.Rigidbody>().drag = 0f;
                BlockingFence.GetComponent<UnityEngine.Renderer>().enabled = false;

            }

            Vertical_Input = 1;
            // Velocity is overwritten every physics step, 40 units per second along the local
            // forward axis, rather than accumulated by forces.
            GetComponent<UnityEngine.Rigidbody>().velocity = mTransform.TransformDirection(UnityEngine.Vector3.forward*40);

            if (mTransform.position.y >= MinimumHeight)
            {
                if (mTransform.position.y <= MaximumHeight)
                {
                    if (SliderInput < 0 || SliderInput > 0)
                    {
                        VerticalTorqueMultiplier = UnityEngine.Mathf.Sign(SliderInput)*0.5f;
                        // Lerp(a, a + d, t) moves by d*t: with SliderInput 0.5 and deltaTime 0.02,
                        // d is 2.5 and the helicopter rises 0.05 units this step.
                        mTransform.position = UnityEngine.Vector3.Lerp(mTransform.position, mTransform.position + UnityEngine.Vector3.up * (UnityEngine.Mathf.Abs(SliderInput) + 2) * UnityEngine.Mathf.Sign(SliderInput), UnityEngine.Time.deltaTime);

                    }
                }
            }


        }
        else if (moveBackward)
        {
            // A backward crossing only raises drag to 50; the fence renderer is hidden in the else
            // branch but not enabled here.
            if (rangeVector.sqrMagnitude > range*range && ForwardBlock == false)
            {
                BackwardBlock = true;
                GetComponent<UnityEngine.Rigidbody>().drag = 50f;
            }
            else
            {
                if (rangeVector.sqrMagnitude < range*range)
                {
                    ForwardBlock = false; 
                }
                BackwardBlock = false; 
                GetComponent<UnityEngine.Rigidbody>().drag = 0f;
                BlockingFence.GetComponent<UnityEngine.Renderer>().enabled = false;
            }
            
            Vertical_Input = 1;
            // Negative slider value tilts the nose torque opposite to forward flight.
            VerticalTorqueMultiplier = -SliderInput;
            GetComponent<UnityEngine.Rigidbody>().velocity = mTransform.TransformDirection(UnityEngine.Vector3.forward * -20);
            if (mTransform.position.y >= MinimumHeight)
            {
                if (mTransform.position.y <= MaximumHeight)
                {
                    if (SliderInput < 0 || SliderInput > 0)
                    {
                        mTransform.position = UnityEngine.Vector3.Lerp(mTransform.position, mTransform.position +
                            UnityEngine.Vector3.up*(UnityEngine.Mathf.Abs(SliderInput) + 2)*
                            UnityEngine.Mathf.Sign(SliderInput),
                            UnityEngine.Time.deltaTime);

                    }
                }
            }
        }
        else if (!moveBackward && !moveForward)
        {
            VerticalTorqueMultiplier = 0;
        }


        BlockingFence.transform.rotation = mCamera.transform.rotation;
        if (moveForward || moveBackward)
        {
            // While moving, Y is frozen so physics lift cannot change altitude; only the Lerp
            // position writes above do. When idle, all position axes are held.
            GetComponent<UnityEngine.Rigidbody>().constraints = UnityEngine.RigidbodyConstraints.FreezePositionY;
        }
        else
        {
            GetComponent<UnityEngine.Rigidbody>().constraints = UnityEngine.RigidbodyConstraints.FreezePosition;
        }
         
        

        if (Vertical_Input != 0)
        {
            // Vector3.Lerp clamps t to 1, so deltaTime*10000 moves the camera by the whole offset
            // for any frame time of 0.0001 s or more.
            mCamera.transform.position = UnityEngine.Vector3.Lerp(mCamera.transform.position, mCamera.transform.position + UnityEngine.Vector3.up*-UnityEngine.Input.GetAxis("Vertical")*0.6f,
                UnityEngine.Time.deltaTime*10000);
        }


        // Follow height spans 10 to 30 with the slider, e.g. 0.5 gives 20.
        cameraScript.height = 10 + SliderInput * 20;

       
	    UnityEngine.Vector3 torque_vector = new UnityEngine.Vector3();

        // X carries the pitch torque: Vertical_Input 1, multiplier 0.5 and
        // VerticalTorqueMultiplier 0.5 give 0.25. Y stays 1, so the main rotor always adds yaw
        // torque.
        UnityEngine.Vector3 direction = new UnityEngine.Vector3
            (Vertical_Input * this.forward_Rotor_Torque_Multiplier * this.VerticalTorqueMultiplier, 1f, this.MouseInputHorizontal * (this.sideways_Rotor_Torque_Multiplier * 0));

        if (main_Rotor_Active)
        {
            torque_vector += (direction * max_Rotor_Force * rotor_Velocity);
            UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();

            // RaycastHit defaults to distance 0 when nothing is hit. Lift is therefore applied
            // both within 100 units of ground and when the ray finds nothing.
            UnityEngine.Physics.Raycast(mTransform.position - UnityEngine.Vector3.up, -UnityEngine.Vector3.up, out hit);

            if (hit.distance <= 100)
            {
                GetComponent<UnityEngine.Rigidbody>().AddRelativeForce(UnityEngine.Vector3.up* max_Rotor_Force*rotor_Velocity);
            }
            
            // When tilted less than 80 degrees, pitch and roll are eased back to zero while
            // keeping yaw; the rate scales with rotor_Velocity.
            if (UnityEngine.Vector3.Angle(UnityEngine.Vector3.up, this.mTransform.up) < 80)
            {
                this.mTransform.rotation = UnityEngine.Quaternion.Slerp(this.mTransform.rotation,
                    UnityEngine.Quaternion.Euler(0f, this.mTransform.rotation.eulerAngles.y, 0f), UnityEngine.Time.deltaTime * rotor_Velocity*2);
            }
        }

        if (tail_Rotor_Active)
        {
            // Tail torque opposes the main rotor's yaw torque about the local up axis;
            // tail_Rotor_Velocity sets how much, including the steering offset.
            torque_vector -= (UnityEngine.Vector3.up * this.max_tail_Rotor_Force * this.tail_Rotor_Velocity);
        }

        GetComponent<UnityEngine.Rigidbody>().AddRelativeTorque(torque_vector);
       

        // The models also turn by a fixed 20 degrees per physics step, on top of the pose Update
        // sets.
        this.main_Rotor_GameObject.transform.Rotate(new UnityEngine.Vector3(0f, 20f, 0f));
        this.tail_Rotor_GameObject.transform.Rotate(new UnityEngine.Vector3(20f, 0f, 0f));
    }

    public virtual void Update()
    {
        // Steering amount scales with frame time, so yaw input stays roughly frame-rate
        // independent; FixedUpdate uses it in the tail torque and direction vector.
        MouseInputHorizontal = mov.hor*UnityEngine.Time.deltaTime*6; 
        
        //---rotor games objects---

        if (main_Rotor_Active)
        {
            // Rotor models are posed from the body rotation plus an accumulated spin angle, so
            // they follow the fuselage while spinning.
            this.main_Rotor_GameObject.transform.rotation = this.mTransform.rotation * UnityEngine.Quaternion.Euler(0f, this.rotor_Rotation, 0f);
        }
        if (tail_Rotor_Active)
        {
            this.tail_Rotor_GameObject.transform.rotation = this.mTransform.rotation * UnityEngine.Quaternion.Euler(this.tail_Rotor_Rotation, 0f, 0f);
        }
        // Spin advances by max velocity times rotor_Velocity times frame time: 7200 * 0.5 * 0.02
        // gives 72 degrees.
        this.rotor_Rotation += (max_Rotor_Velocity * this.rotor_Velocity) * UnityEngine.Time.deltaTime;
        this.tail_Rotor_Rotation += (this.max_Tail_Rotor_Velocity * this.rotor_Velocity) * UnityEngine.Time.deltaTime;
        
        float hoverRotorVelocity = (GetComponent<UnityEngine.Rigidbody>().mass * UnityEngine.Mathf.Abs(UnityEngine.Physics.gravity.y)) / this.max_Rotor_Force;
        float antiTorqueVelocity = (this.max_Rotor_Force * this.rotor_Velocity) / this.max_tail_Rotor_Force;

        if (UnityEngine.Input.GetAxis("Vertical2") != 0)
        {
            this.rotor_Velocity += UnityEngine.Input.GetAxis("Vertical2")*0.001f;
        }
        else
        {
            this.rotor_Velocity = UnityEngine.Mathf.Lerp(this.rotor_Velocity, hoverRotorVelocity, UnityEngine.Time.deltaTime*UnityEngine.Time.deltaTime*5);
        }
        
        rotor_Velocity = 0.5f;
        // Balancing velocity is main force times rotor_Velocity over tail force, e.g. 22241.107 *
        // 0.5 / 15000 ≈ 0.741, minus steering scaled by 7.5.
        this.tail_Rotor_Velocity = (antiTorqueVelocity - MouseInputHorizontal*this.HorizontalTorqueMultiplier);
        
        if (this.rotor_Velocity > 1)
        {
            rotor_Velocity = 1;
        }
        else if (this.rotor_Velocity < 0)
        {
            rotor_Velocity = 0;
        }


		// Clean runs on every tracker before this frame's touches are applied; any tracker whose
		// isDirty is false afterwards is treated as stale.
		foreach (TouchTracker tracker in this.trackers)
		{
			tracker.Clean();
		}
		foreach (UnityEngine.Touch touch in UnityEngine.Input.touches)
		{
			// Hashtable returns null for an unknown fingerId or one cleared by EndTracking, which
			// starts a new tracker.
			TouchTracker tracker = (TouchTracker) this.trackerLookup[touch.fingerId];
			if (tracker != null)
			{
				tracker.Update(touch);
			}
			else
			{
				tracker = this.BeginTracking(touch);
			}
			if (touch.phase == UnityEngine.TouchPhase.Ended)
			{
				this.EndTracking(tracker);
			}
		}
		// Stale trackers go into a separate list because EndTracking removes from trackers, and
		// changing an ArrayList while enumerating it throws InvalidOperationException.
		System.Collections.ArrayList staleTrackers = new System.Collections.ArrayList();
		foreach (TouchTracker tracker in this.trackers)
		{
			if (!tracker.isDirty)
			{
				staleTrackers.Add(tracker);
			}
		}
		foreach (TouchTracker tracker in staleTrackers)
		{
			this.EndTracking(tracker);
		}



    }

	 /// <summary>
	 /// Registers the tracker in both collections so later frames find it by fingerId. Returns it
	 /// so the caller can end it in the same frame.
	 /// </summary>
	 public virtual TouchTracker BeginTracking( UnityEngine.Touch touch)
	{
		TouchTracker tracker = new TouchTracker(touch, mTransform);
		this.trackers.Add(tracker);
		this.trackerLookup[touch.fingerId] = tracker;
		return tracker;
	}
	
	 /// <summary>
	 /// Calls End, then drops the tracker from the list. It nulls the lookup entry rather than
	 /// removing the key, which the null check in Update treats as absent.
	 /// </summary>
	 public virtual void EndTracking( TouchTracker tracker)
	{
		tracker.End();
		this.trackers.Remove(tracker);
		this.trackerLookup[tracker.fingerId] = null;
	}
}

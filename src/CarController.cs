/*
 * Drives a physics car from keyboard or touch input and keeps its engine, crowd, skid and pedal
 * sounds in step with it. Each Update reads input, with touch handled by GetTouchInputs, then
 * ramps the throttle v and eases the steering h toward htarget, both held in -1..1. FixedUpdate
 * turns v into torque on four wheel rigidbodies and h into a pinned hinge angle, and sets loop
 * volumes and pitches from v and the mean wheel spin. The GUI_ingame component on the main camera
 * is shared: it supplies touch rectangles and the failed and win flags, and receives the steer
 * angle.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarController : MonoBehaviour {

    public Settings settings;
    /// <summary>
    /// Scaled by v in FixedUpdate, so each wheel gets at most this much torque per physics step, in
    /// either direction.
    /// </summary>
    public int torque = 200;
    /// <summary>
    /// Raises the accelerate pitch directly and adds a sixth of a third of its value to the crowd
    /// volume.
    /// </summary>
    public float enginepoweraddon = 0.0f;
    public float accelSens = 0.1f;              // sensitivity of the throttle
    float steerSens = 0.15f;                 // sensitivity of steering
    public float steerResetSens = 0.01f;                 // sensitivity of steering reset

    public Transform centerofmass;
    public GameObject frontWheel;
    public GameObject rearWheel;
    public GameObject frontleftWheel;
    public GameObject rearleftWheel;
    public HingeJoint leftSteer;
    public HingeJoint rightSteer;
    public GameObject chassis;

    public AudioSource idle;
    public AudioSource accelerate;
    public AudioSource crowd;
    public AudioSource skid;
    public AudioSource effects;

    public AudioClip hit1;
    public AudioClip hit2;
    public AudioClip hit3;
    public AudioClip hit4;
    public AudioClip pedalon;
    public AudioClip pedaloff;

    public List<WheelInfo> wheels = new List<WheelInfo>();   // List that contains information about the wheels
    /// <summary>
    /// Applied to all four wheel rigidbodies in Start to cap their spin.
    /// </summary>
    public float maxWheelAngularVelocity = 20.0f;

    /// <summary>
    /// v is throttle and h is smoothed steering, both clamped to -1..1 each frame; vInput and
    /// hInput are only zeroed in Start here.
    /// </summary>
    public float v, h, vInput, hInput;
    /// <summary>
    /// Steering target set by keys, buttons or the touch wheel, clamped to -1..1 before h eases
    /// toward it.
    /// </summary>
    float htarget;
    public float steerwheelSens = 25.0f;                 // sensitivity of steering wheel
    public float steerLimit = 35;
    /// <summary>
    /// rottarget is h scaled to degrees and is handed to the GUI each OnGUI call.
    /// </summary>
    float rot, rottarget;

    GUI_ingame guiingame;

	public GUIText gtext;

	public GUIText carRotation;
	public GUIText wheelinfo;
	public GUIText hinfo;

    public bool touchgas;
    public bool touchbreak;
    public bool touchsteerleft;
    public bool touchsteerright;
    /// <summary>
    /// touchwheel stays true between frames until the finger that grabbed the wheel ends; the pedal
    /// flags make each sound fire once per edge.
    /// </summary>
    bool touchwheel, gaspedalpushplayed, gaspedalreleasedplayed = true, breakpedalpushplayed, breakpedalreleasedplayed = true;
    /// <summary>
    /// While this is true the A and D keys are ignored, but W and S still drive the throttle.
    /// </summary>
    bool Touchcontrol = true;
    /// <summary>
    /// fingerId of the last touch that landed on the wheel; -1 until one does.
    /// </summary>
    int touchID = -1;
    
    void Start()
    {
        // Without an object tagged Settings, settings keeps its inspector value; every sound and
        // touch-steering branch checks it before use.
        if (GameObject.FindGameObjectWithTag("Settings"))
        {
            settings = GameObject.FindGameObjectWithTag("Settings").GetComponent<Settings>();
        }

        guiingame = Camera.main.GetComponent<GUI_ingame>();
        // FixedUpdate reads entries 0 to 3 of this list, so at least four objects tagged Wheel
        // must exist.
        foreach (var wheel in GameObject.FindGameObjectsWithTag("Wheel"))
        {
            wheels.Add(wheel.transform.GetComponent<WheelInfo>());
        }

        // centerOfMass is in this body's local space, so the marker's localPosition matches it
        // only when the marker is a direct child of the car.
        GetComponent<Rigidbody>().centerOfMass = centerofmass.localPosition;

        frontWheel.GetComponent<Rigidbody>().maxAngularVelocity = maxWheelAngularVelocity;
        rearWheel.GetComponent<Rigidbody>().maxAngularVelocity = maxWheelAngularVelocity;
        frontleftWheel.GetComponent<Rigidbody>().maxAngularVelocity = maxWheelAngularVelocity;
        rearleftWheel.GetComponent<Rigidbody>().maxAngularVelocity = maxWheelAngularVelocity;

        // Limits must be on for the narrow ranges set in FixedUpdate to hold the steering angle.
        rightSteer.useLimits = true;
        leftSteer.useLimits = true;
        vInput = hInput = v = h = 0f;
        skid.volume = 0;
        idle.volume = 1;
        crowd.volume = 0;
        accelerate.volume = 0;
    }

    void Update()
    {
        // The restart block below is skipped while failed, so the loops stay silent after a crash.
        if(guiingame.failed)
        {
            skid.Stop();
            idle.Stop();
            crowd.Stop();
            accelerate.Stop();
        }

        // FixedUpdate stops writing crowd and idle volume once won, so these values then hold.
        if(guiingame.win)
        {
            crowd.volume = 0.75f;
            idle.volume = 1.0f;
            skid.Stop();
            accelerate.Stop();
        }

        // Runs before GetTouchInputs, so it reacts to last frame's pedal flags. Each clip plays
        // once per press or release; both released flags start true, so a release click follows
        // only a press.
        if(guiingame.failed == false && settings && settings.soundon == true)
        {
            if (touchgas == true && gaspedalpushplayed == false)
            {
                effects.PlayOneShot(pedalon);
                gaspedalpushplayed = true;
                gaspedalreleasedplayed = false;
            }
            if (touchgas == false && gaspedalreleasedplayed == false)
            {
                effects.PlayOneShot(pedaloff);
                gaspedalreleasedplayed = true;
                gaspedalpushplayed = false;
            }

            if (touchbreak == true && breakpedalpushplayed == false)
            {
                effects.PlayOneShot(pedalon);
                breakpedalpushplayed = true;
                breakpedalreleasedplayed = false;
            }
            if (touchbreak == false && breakpedalreleasedplayed == false)
            {
                effects.PlayOneShot(pedaloff);
                breakpedalreleasedplayed = true;
                breakpedalpushplayed = false;
            }
        }

        if (Touchcontrol == true)
        {
            GetTouchInputs();
        }

        // Restarts the loops every frame while allowed; the failed check keeps them stopped after
        // a crash, and the win check keeps skid and accelerate stopped after a win.
        if (!guiingame.failed && settings && settings.soundon)
        {
            if(skid.isPlaying == false && !guiingame.win)
            {
                skid.Play();
            }
            if (idle.isPlaying == false)
            {
                idle.Play();
            }
            if (crowd.isPlaying == false)
            {
                crowd.Play();
            }
            if (accelerate.isPlaying == false && !guiingame.win)
            {
                accelerate.Play();
            }
        }

        if (settings && settings.soundon == false)
        {
            skid.Stop();
            idle.Stop();
            crowd.Stop();
            accelerate.Stop();
        }

        // Gas beats brake when both are held. Pressing gas while reversing snaps v to 0 first,
        // then adds accelSens per frame: with 0.1, full throttle takes 10 frames. With neither
        // held, v decays 0.1 per frame without crossing 0, e.g. 0.25, 0.15, 0.05, 0.
        if (touchgas == true || Input.GetKey(KeyCode.W))
        {
            if (v < 0) { v = 0; }
            v += accelSens;
        }
        else if (touchbreak == true || Input.GetKey(KeyCode.S))
        {
            // Braking while moving forward snaps v to 0 and then keeps going negative, so the
            // brake also drives in reverse.
            if (v > 0) { v = 0; }
            v -= accelSens;
        }
        else
        {
            if (v > 0)
            {
                v -= 0.1f;
                if (v < 0) { v = 0; }
            }
            if (v < 0)
            {
                v += 0.1f;
                if (v > 0) { v = 0; }
            }
        }

        // Keys ramp htarget by steerSens, 0.15 per frame, so full lock takes about 7 frames;
        // releasing both keys snaps the target to centre.
        if (Touchcontrol == false)
        {
            if (Input.GetKey(KeyCode.A))
            {
                htarget -= steerSens;
            }
            if (Input.GetKey(KeyCode.D))
            {
                htarget += steerSens;
            }
            if (!Input.GetKey(KeyCode.A) && !Input.GetKey(KeyCode.D))
            {
                htarget = 0;
            }
        }
		
		if(Touchcontrol == true && settings)
		{
            // Modes 0 and 1 are the touch wheel, which sets htarget directly in GetTouchInputs and
            // recentres once the wheel is let go. Higher modes use left and right buttons that
            // ramp like keys, with left winning if both are held.
            if (settings.currentcontrol < 2)
            {
                if (touchwheel == false)
                {
                    htarget = 0;
                }
            }
            else
            {
                if (touchsteerleft == true)
                {
                    htarget -= steerSens;
                }
                else if (touchsteerright == true)
                {
                    htarget += steerSens;
                }
                else
                {
                    htarget = 0;
                }
            }
		}

        // h closes a fraction Time.deltaTime*10 of the gap each frame: at 0.02 s per frame that is
        // 20%; if the fraction exceeds 1, Lerp clamps it and h jumps straight to the target.
        htarget = Mathf.Clamp(htarget, -1, 1);
        h = Mathf.Lerp(h, htarget, Time.deltaTime * 10);


        v = Mathf.Clamp(v, -1, 1);
        h = Mathf.Clamp(h, -1, 1);

        // Full lock is ±90 degrees for the GUI steering display.
        rottarget = h * 90;
    }

    void OnCollisionEnter(Collision col)
    {
        if(settings && settings.soundon)
        {
            // sqrMagnitude makes the thresholds squared speeds: 1, 20, 50 and 100 match relative
            // speeds of 1, about 4.5, about 7.1 and 10. The bands don't overlap, so one contact
            // plays at most one clip, and none below speed 1.
            float force = col.relativeVelocity.sqrMagnitude;

            if (force >= 1.0f && force < 20.0f)
            {
                effects.PlayOneShot(hit1);
            }
            if (force >= 20.0f && force < 50.0f)
            {
                effects.PlayOneShot(hit2);
            }
            if (force >= 50.0f && force < 100.0f)
            {
                effects.PlayOneShot(hit3);
            }
            if (force >= 100.0f)
            {
                effects.PlayOneShot(hit4);
            }
        }
    }

    void FixedUpdate()
    {
        // The skid loop is as loud as the worst-skidding of the first four wheels.
        skid.volume = Mathf.Max(wheels[0].skidcalc, wheels[1].skidcalc, wheels[2].skidcalc, wheels[3].skidcalc);
        Vector3 angularVelAxle = (frontWheel.GetComponent<Rigidbody>().angularVelocity + rearWheel.GetComponent<Rigidbody>().angularVelocity + frontleftWheel.GetComponent<Rigidbody>().angularVelocity + rearleftWheel.GetComponent<Rigidbody>().angularVelocity)/ 4.0f;
        // The components of the mean wheel spin are summed into one signed figure, and only its
        // absolute value is used. Example: a mean spin of 15 on one axis gives accelerate pitch
        // 0.75 + 0.5 plus enginepoweraddon, and idle pitch 0.8 + 0.375.
        float angularVelocity = angularVelAxle.x + angularVelAxle.y + angularVelAxle.z;

        // Accelerate and idle volumes are |v| and 1 - |v|, so the two loops crossfade with the
        // throttle while the race is on.
        accelerate.volume = Mathf.Abs(v);
        accelerate.pitch = 0.75f +  Mathf.Abs(angularVelocity / 30) + enginepoweraddon;

        if(guiingame.win == false)
        {
            idle.volume = 1.0f -  Mathf.Abs(v);
            idle.pitch = 0.8f +  Mathf.Abs(angularVelocity / 40);
            // Averages the quaternion x and z components, each within -1..1, not Euler angles, so
            // tilting the car raises the crowd volume.
            float zrotation = (transform.rotation.x + transform.rotation.z) / 2.0f;
            crowd.volume = 0.01f + (Mathf.Abs(zrotation / 3) + (enginepoweraddon / 6/ 3));
        }

        // Throttle becomes torque about each wheel's local z with the sign flipped. After a win or
        // crash, wheel spin is zeroed every step to hold the car.
        if (guiingame.win == false && guiingame.failed == false)
        {
            frontWheel.GetComponent<Rigidbody>().AddRelativeTorque(0, 0, -v * torque);
            rearWheel.GetComponent<Rigidbody>().AddRelativeTorque(0, 0, -v * torque);
            frontleftWheel.GetComponent<Rigidbody>().AddRelativeTorque(0, 0, -v * torque);
            rearleftWheel.GetComponent<Rigidbody>().AddRelativeTorque(0, 0, -v * torque);
        }
        else
        {
            frontWheel.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            rearWheel.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            frontleftWheel.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            rearleftWheel.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        }

        // JointLimits is a struct, so the copies are edited and assigned back. Both start from
        // rightSteer.limits and pin the hinge to a window 0.00011 wide at h*steerLimit: h 0.5 with
        // limit 35 gives 17.5 to 17.50011.
        var leftlimit = rightSteer.limits;
        leftlimit.min = h * steerLimit;
        leftlimit.max = (h * steerLimit) + 0.00011f;
     
        
        var rightlimit = rightSteer.limits;
        rightlimit.min = h * steerLimit;
        rightlimit.max = (h * steerLimit) + 0.00011f;

        
        rightSteer.limits = rightlimit;
        leftSteer.limits = leftlimit;
    }

    void OnGUI()
    {
        // OnGUI can run several times a frame; it only pushes the latest steering angle to the
        // GUI.
        guiingame.steerangle = rottarget;
    }

    /// <summary>
    /// The four flags are cleared each call so they reflect only touches still down; touchwheel is
    /// not cleared here and persists until its finger ends.
    /// </summary>
    void GetTouchInputs()
    {
        touchgas = false;
        touchbreak = false;
        touchsteerleft = false;
        touchsteerright = false;
        Vector2 B = new Vector2(90,0);
        Vector2 P;
        float angle = 0;
        foreach (Touch t in Input.touches)
        {
            Vector2 position = t.position;
            // Touch positions start at the bottom-left; flipping y matches the top-left origin of
            // the GUI rectangles.
            position.y = Screen.height - position.y;

            if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
            {
                if (guiingame.gaspedalRect.Contains(position))
                {
                    touchgas = true;
                }
                if (guiingame.breakpedalRect.Contains(position))
                {
                    touchbreak = true;
                }

                if (settings && settings.currentcontrol == 0 && guiingame.touchwheel.Contains(position))
                {
                    touchwheel = true;
                    touchID = t.fingerId;
                    // The wheel hub sits on the bottom edge at a quarter of the width.
                    // Vector2.Angle is unsigned, 0..180: a finger straight above the hub gives 90
                    // - 90 = 0, so htarget 0; directly right gives -90, so htarget 1; directly
                    // left gives htarget -1.
                    P = new Vector2(position.x - (Screen.width / 4f), position.y - Screen.height);
                    angle = Vector2.Angle(B, P) - 90;
                    htarget = angle / -90;
                }
                if (settings && settings.currentcontrol == 1 && guiingame.touchwheel.Contains(position))
                {
                    touchwheel = true;
                    touchID = t.fingerId;
                    // Same as mode 0, but the hub sits at three quarters of the width.
                    P = new Vector2(position.x - ((Screen.width / 4f) * 3), position.y - Screen.height);
                    angle = Vector2.Angle(B, P) - 90;
                    htarget = angle / -90;
                }
                if(settings && settings.currentcontrol > 1)
                {
                    if (guiingame.steerlefttouchRect.Contains(position))
                    {
                        touchsteerleft = true;
                    }
                    if (guiingame.steerrighttouchRect.Contains(position))
                    {
                        touchsteerright = true;
                    }
                }
            }
        }
        // Only the finger that last grabbed the wheel can release it, by reporting Ended or
        // Canceled.
        if(touchwheel == true) //touchID of the wheel
        {
            foreach (Touch t in Input.touches)
            {
                if(t.fingerId == touchID)
                {
                    if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                    {
                        touchwheel = false;
                    }
                }
            }
        }

    }
}

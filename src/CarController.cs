/*
 * Drives a wheel-collider vehicle from on-screen gas, brake, gear, joystick, horn and view-toggle
 * pads. Start configures physics and audio, places the pads relative to the right screen edge, and
 * reads steer sensitivity and four-wheel drive from PlayerPrefs. Each Update spins the tyre
 * meshes. Then, while play is active, it raycasts into hcamera from the mouse in the editor, or
 * from each touch elsewhere, to set the static apply_gas and apply_brakes flags. It turns those
 * flags into power or brake and writes motor, brake and steer values to the wheel colliders. Pause
 * clamps the brakes and zeroes drive.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{	
		public Transform[] wheels, frdisks, tyre;
		GameObject car;
		/// <summary>
		/// Center_of_Mass is applied in Start and on every active frame; Center_of_Mass_Break
		/// replaces it only on frames where the brakes apply.
		/// </summary>
		public Vector3 Center_of_Mass, Center_of_Mass_Break; 
		public float enginePower, power, brake, steer;
		public float maxSteer = 30f;
		/// <summary>
		/// divider is overwritten in Start as 270 divided by the saved "steer" value. With the
		/// default of 15, that gives 18.
		/// </summary>
		public float divider = 30;
		float yamount = 0.0f;
		string gearstring="Forward";
		public bool isForwardGear,isjoystickup;
		bool isCollisionEnable=true;
		bool EngineStart=false;
		int keypressed;
		public GameObject GasPad, BreakPad,GearPad,joystick,timeTextMesh,excavatorinsand, sandindumper;
		public Sprite gearForward,gearReverse,joyForward,joyReverse;
		public GameObject excavatorbody;
		public Camera hcamera;
		bool front = false;
		bool back = false;
		public bool soundPlay=true;
        bool isPaused = false;
		public bool soundStopFlag=true;
        /// <summary>
        /// apply_brakes and apply_gas are static, so they are shared by all instances and persist
        /// between frames until input or Start clears them.
        /// </summary>
        public static bool apply_brakes = false;
        bool animat;
        CarController carscript;
		string previousCollider=string.Empty;
		public static bool apply_gas = false;

	Vector3 v3StartRot;
	Vector2 v2Axis;
	float fStartAngle;
	bool flag = false;
	Vector2 lastMousePosition;
	public float totalRotation;
    bool reachedMaxRotation;
    bool isMouseUp;
    RuntimePlatform platform;
	RaycastHit hitt;
    public int i;
       RaycastHit hit;
       RaycastHit hit2;
       Ray ray;
       private bool isGameOver = false;
       WheelHit whit;
        public bool isFourWheelDrive = false;
       public bool isGameStart=false;
        public AudioClip sound_carIdle;
        public AudioClip sound_raceUp;
        public AudioClip sound_raceDown;
        public AudioSource carIdle_audio;
        public AudioSource raceUp_audio;
        public AudioClip crashsound;
        float timeToCollide;
        Texture2D handleTexture;
        RaycastHit hitinside;
        bool StartTheCar = true;
        public AudioClip Carignition;
        public GameObject StartTheCarText;
        public GameObject hornButton;
		public AudioClip hornSound;

		public float Brake;

 bool iscollided=false;

		
		public void SoundPlayOneTime()
		{
			
			soundPlay = false;
			soundStopFlag = true;
			
		}
		/// <summary>
		/// SoundStop halts only the idle loop and flips the two sound flags; nothing else in this
		/// class reads those flags.
		/// </summary>
		public void SoundStop()
		{
			carIdle_audio.Stop ();
			soundStopFlag = false;
			soundPlay = true;
		}
		public void isGameStarted(bool started)
		{
			isGameStart = started;
		}

		bool status=false;
		bool isGameFinished=false;
	
	public bool isGameHasMoreTires;
		void Start ()
	{
		sir = false;
		isInsideView = false;
		levels = Application.loadedLevel;
		isGameStart = true;
		yamount = 0.0f;
		rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		timeToCollide=Time.timeSinceLevelLoad;
		isCollisionEnable=true;
		iscollided=false;
		rigidbody.centerOfMass = Center_of_Mass;
       	isForwardGear = true;
  		isjoystickup = true;

		apply_gas = false;
        apply_brakes = false;
        platform = Application.platform;
        carscript=(CarController)transform.GetComponent("CarController");
        flag = false;
        // Each pad keeps its screen depth and height. Its x is set to Screen.width minus the
        // offset from Utilsss.getX, then the point is converted back to world space through
        // hcamera.
        Vector3 temppos1 = hcamera.WorldToScreenPoint(GasPad.transform.position);
        temppos1.x = Screen.width - Utilsss.getX(70);
        GasPad.transform.position = hcamera.ScreenToWorldPoint(temppos1);
        temppos1 = hcamera.WorldToScreenPoint(BreakPad.transform.position);
        temppos1.x = Screen.width - Utilsss.getX(160);
        BreakPad.transform.position = hcamera.ScreenToWorldPoint(temppos1);


        temppos1 = hcamera.WorldToScreenPoint(GearPad.transform.position);
        temppos1.x = Screen.width - Utilsss.getX(100);
        GearPad.transform.position = hcamera.ScreenToWorldPoint(temppos1);
        divider = 270f / PlayerPrefs.GetInt("steer", 15);
        // Four-wheel drive is on only when the stored value is exactly 1; a missing key reads as
        // 0.
        isFourWheelDrive = PlayerPrefs.GetInt("fourwheeldrive") == 1 ? true : false;
        handleTexture = (Texture2D)Resources.Load("handle", typeof(Texture2D));

        // The idle loop is created at runtime and starts after 2 seconds; its pitch doubles as the
        // engine note in Update.
        carIdle_audio = transform.gameObject.AddComponent<AudioSource>();
        carIdle_audio.clip = sound_carIdle;
        carIdle_audio.playOnAwake = false;
        carIdle_audio.rolloffMode = AudioRolloffMode.Linear;
        carIdle_audio.volume = 1;
        carIdle_audio.loop = true;
        carIdle_audio.PlayDelayed(2);
        raceUp_audio = transform.gameObject.AddComponent<AudioSource>();
        raceUp_audio.clip = sound_raceUp;
        raceUp_audio.playOnAwake = false;
        raceUp_audio.pitch = 0;

    }
	int levels;
	bool sir;
	bool isInsideView;
	public GameObject cameraS;
	public GameObject inerCam;
	public Sprite s1;
	public Sprite s2;
	public Transform tyr1;
	public Transform tyr2;
	public static bool touchDown=false;
	public float forceStrength;
	public void Default()
	{
		GearPad.GetComponent<SpriteRenderer>().sprite = gearForward;
	}
        void Update()
        { 
        RotateTyres ();
        // Tyre rotation runs even when paused or over, but for tyres 4 and 5 with
        // isGameHasMoreTires. Input and torque run only while play is active.
        if (!isPaused && !isGameOver && isGameStart && !TimeController.isTimeOver && !TimeController.isGamePaused)
        {
            #region DesktopLogics
            // The mouse ray is replaced by the first touch's ray when any touch exists; the
            // branches below recompute the ray anyway.
            ray = hcamera.ScreenPointToRay(Input.mousePosition);

			if (Input.touchCount > 0) {
				ray = hcamera.ScreenPointToRay(Input.GetTouch(0).position);
		
			}
            // The centre of mass is reset every frame, so the braking shift lasts only for frames
            // where the brakes apply.
            rigidbody.centerOfMass = Center_of_Mass;

                    // the graphics for the gas pad
                    GasPad.transform.localRotation = Quaternion.Euler(0, 0, 0);
                    // the graphics for the brake pad
                    BreakPad.transform.localRotation = Quaternion.Euler(0, 0, 0);
                    // power and brake are rebuilt from the persisting apply flags below, so a held
                    // pad keeps acting without a new press.
                    power = 0;
		            brake = 0;
		            int i = 0;
		            Touch touch;
		            int inputnumbers = Input.touchCount;


			// On Android or iPhone, lifting every finger clears both flags, which stops gas and
			// brake.
			if (inputnumbers == 0)
			{
				if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
				{
					power = 0;
					brake = 0;
					apply_brakes = false;
					apply_gas = false;
				}
			}
			touchDown=false;
			if (platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor)
			{

				ray = hcamera.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray,out hit))
				{
					// Gas is re-asserted on every frame the button is held, while brake, gear and
					// view react only on the press frame; the brake then holds through the static
					// flag.
					if (Input.GetMouseButton(0))
					{
						if (hit.collider.gameObject==hornButton && EngineStart==false)
						{
							audio.PlayOneShot(hornSound);
						}

						if (hit.collider.gameObject == GasPad)
						{
							apply_gas = true;
							apply_brakes = false;
							touchDown=true;
						}


					}
					if (Input.GetMouseButtonDown(0))
					{
						if (hit.collider.gameObject == BreakPad)
						{
							Debug.Log(hit.collider.gameObject.name);
							apply_brakes = true;
							apply_gas = false;
						}


						//check For Inside-Outside View
						if (hit.collider.gameObject==cameraS)
						{

							if(isInsideView==false)
							{


								inerCam.SetActive(true);
								isInsideView=true;

							}
							else if(isInsideView==true)
							{
								inerCam.SetActive(false);
								isInsideView=false;
							}
						}

						if (hit.collider.gameObject == GearPad)
						{

							Debug.Log(hit.collider.gameObject.name);
							if (isForwardGear)
							{
								hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite=gearReverse;
							}
							else
							{
								hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite=gearForward;
							}
							isForwardGear = !isForwardGear;
						}
					}

					// A release clears the flags only when the pointer is still over the gas or
					// brake pad.
					if (Input.GetMouseButtonUp(0))
					{
						if (Physics.Raycast(ray,out hit))
						{
							if (hit.collider.gameObject == GasPad || hit.collider.gameObject == BreakPad)
							{
								power = 0;
								brake = 0;
								apply_brakes = false;
								apply_gas = false;

							}
						}
					}
				}

				// Pitch rises 0.01 per frame while the condition allows, so from 1.0 it tops out
				// near 1.41 after about 41 frames. When released, it falls 0.02 per frame until it
				// is at or just below 1.
				if(touchDown==true)
				{
					if(carIdle_audio.pitch <= 1.4f)
					{	
					carIdle_audio.pitch += 0.01f;
					}
				}
				else if(touchDown==false)
				{
					if(carIdle_audio.pitch > 1f)
					{
					carIdle_audio.pitch-=0.02f;
					}
					else if (carIdle_audio.pitch < 0)
					{
						carIdle_audio.pitch=0f;
					}    

				}





			}
			else
			{
				bool gasTouch = false;
				// The counter is the local i declared above, not the public field i.
				for (; i < inputnumbers && isGameOver == false; i++)
				{
					touch = Input.GetTouch(i);
					ray = hcamera.ScreenPointToRay(touch.position);

					if (Physics.Raycast(ray,out hit))
					{
						// Only the Began phase acts on the pads, so each new finger on a pad
						// counts once.
						if (touch.phase == TouchPhase.Began)
						{
							if (hit.collider.gameObject==hornButton && StartTheCar==true)
							{
								audio.PlayOneShot(hornSound);
							}
							if (hit.collider.gameObject == GasPad)
							{

								apply_gas = true;
								apply_brakes = false;
								touchDown=true;

							
							}
							if (hit.collider.gameObject == BreakPad)
							{
								
								apply_brakes = true;
								apply_gas = false;


							}

							if (hit.collider.gameObject == joystick)
							{

								if (isjoystickup)
								{
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite=joyReverse;
								}
								else
								{
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite=joyForward;
								}
								isjoystickup = !isjoystickup;
							}


							
							if (hit.collider.gameObject == GearPad)
							{
								
								if (isForwardGear)
								{
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite=gearReverse;
								}
								else
								{
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite=gearForward;
								}
								isForwardGear = !isForwardGear;
							}
							if (hit.collider.gameObject==cameraS)
							{
								
								if(isInsideView==false)
								{
									

									inerCam.SetActive(true);
									isInsideView=true;

								}
								else if(isInsideView==true)
								{
									inerCam.SetActive(false);
									isInsideView=false;
								}
							}
						}

						// A touch ending over either pedal clears both flags and zeroes power and
						// brake.
						if (touch.phase == TouchPhase.Ended)
						{
							if (hit.collider.gameObject == GasPad || hit.collider.gameObject == BreakPad)
							{
								power = 0;
								brake = 0;
								apply_brakes = false;
								apply_gas = false;

							}
						}
					}

				}
				// This second pass sets touchDown if any current touch, in any phase, is over
				// GasPad, so a held finger keeps the gas engaged.
				touchDown=false;
				i = 0;
				for (; i < inputnumbers && isGameOver == false; i++)
				{
					touch = Input.GetTouch(i);
					ray = hcamera.ScreenPointToRay(touch.position);
					if (Physics.Raycast(ray, out hit))
					{
						if (hit.collider.gameObject == GasPad)
						{
							touchDown=true;
							break;
						}
					}
				}
				
				// Gas is re-asserted only while pitch is at most 1.4; above that, apply_gas keeps
				// whatever value it had. The else branch clears gas only while pitch is at least
				// 1.
				if (carIdle_audio.isPlaying && touchDown==true ) {
					
					if(carIdle_audio.pitch <= 1.4f)
					{	
						carIdle_audio.pitch += 0.01f;

						apply_gas = true;
						apply_brakes = false;
					}
					
				}
				else if (carIdle_audio.isPlaying && touchDown==false && carIdle_audio.pitch >= 1)
				{
					
					carIdle_audio.pitch-=0.02f;
					power=0;
					brake=0;
					
					apply_gas = false;
					
				}
				
			}

			// Gas wins over brakes. Power is 0.6 forward or -0.6 in reverse, scaled by
			// enginePower; with enginePower 500, that gives 300 or -300 torque.
			if (apply_gas == true)
			{
				GasPad.transform.localRotation = Quaternion.Euler(30, 0, 0);
				if (isForwardGear == true)
				{
					power = 0.6f;
				}
				else
				{
					power = -0.6f;
				}
			}
			else if (apply_brakes == true)
			{
				BreakPad.transform.localRotation = Quaternion.Euler(30, 0, 0);
				rigidbody.centerOfMass = Center_of_Mass_Break;
				// Brake torque is half the body mass, so a mass of 1200 gives 600.
				brake = rigidbody.mass*0.5f;
			}
			power = power * enginePower*1;
			
			// Colliders 0 and 1 are the steered front wheels; steer itself is not changed anywhere
			// in this class.
			GetCollider(0).steerAngle = steer;
			GetCollider(1).steerAngle = steer;
			
			// Any positive brake zeroes all four motors. Otherwise, rear colliders 2 and 3 drive,
			// and with four-wheel drive, the front ones drive too.
			if (brake > 0)
			{
				GetCollider(0).brakeTorque = brake;
				GetCollider(1).brakeTorque = brake;
				GetCollider(2).brakeTorque = brake;
				GetCollider(3).brakeTorque = brake;
				GetCollider(0).motorTorque = 0;
				GetCollider(1).motorTorque = 0;
				GetCollider(2).motorTorque = 0;
				GetCollider(3).motorTorque = 0;
			}
			else
			{
				GetCollider(0).brakeTorque = 0;
				GetCollider(1).brakeTorque = 0;
				GetCollider(2).brakeTorque = 0;
				GetCollider(3).brakeTorque = 0;
				GetCollider(2).motorTorque = power;
				GetCollider(3).motorTorque = power;
				if (isFourWheelDrive)
				{
					GetCollider(0).motorTorque = power;
					GetCollider(1).motorTorque = power;
				}
			}
				
				
				// When the "steering" setting is 0, the front disks follow the collider angle.
				// Otherwise they follow device tilt, so an acceleration.x of 0.5 turns them 10
				// degrees.
				if (PlayerPrefs.GetInt("steering") == 0)
				{
					frdisks[0].localRotation = Quaternion.Euler(0,GetCollider(0).steerAngle, 0);
					frdisks[1].localRotation = Quaternion.Euler(0,GetCollider(1).steerAngle, 0);
				}
				else
				{
					frdisks[0].localRotation = Quaternion.Euler(0,Input.acceleration.x * 20, 0);
					frdisks[1].localRotation = Quaternion.Euler(0,Input.acceleration.x * 20, 0);
				}
				
				#endregion
			
			
			
			if (isGameHasMoreTires == true)
			{
				// rpm times 6 is degrees per second (rpm × 360 / 60); 100 rpm at 60 frames per
				// second turns the tyre 10 degrees per frame.
				tyre[4].Rotate(GetCollider(4).rpm * 6 * Time.deltaTime, 0, 0);
				tyre[5].Rotate(GetCollider(5).rpm * 6 * Time.deltaTime, 0, 0);
			}
			
				// Collision handling comes back half a second after timeToCollide, which Start
				// sets to the level load time.
				if (Time.timeSinceLevelLoad - timeToCollide > 0.5f && isCollisionEnable == false)
				{
					isCollisionEnable = true;
				}
        }
    }
	public void stopAllSounds()
	{
		carIdle_audio.Stop ();
	}

	void RotateTyres()
	{
		foreach (Transform item in tyre)
		{
			// Every tyre spins at wheel 0's rpm, but for 4 and 5 with isGameHasMoreTires, which Update
			// spins at their own wheels' rpm.
			if (isGameHasMoreTires && (item == tyre[4] || item == tyre[5])) continue;
			item.Rotate(GetCollider(0).rpm * 6 * Time.deltaTime, 0, 0);
		}
	}
		/// <summary>
		/// GetComponent runs on every call; the index follows the wheels array order used above.
		/// </summary>
		WheelCollider GetCollider(int n)
		{
				return wheels[n].gameObject.GetComponent<WheelCollider>();
		}

	

		public void ApplyBreaks()
		{
				print(transform.name+" breaks");
		}
		/// <summary>
		/// Pause stops Update's input handling and brakes all four wheels at 0.9 × mass, but zeroes
		/// motor torque on the rear pair only. Calling Pause(false) also applies these brakes until
		/// the next active frame rewrites them.
		/// </summary>
		public void Pause(bool paused)
		{
				isGameFinished = paused;
				isPaused = paused;
                power = 0;
                brake = 0;
                apply_brakes = false;
                apply_gas = false;
				GetCollider(0).brakeTorque = rigidbody.mass*0.9f;
				GetCollider(1).brakeTorque = rigidbody.mass*0.9f;
				GetCollider(2).brakeTorque = rigidbody.mass*0.9f;
				GetCollider(3).brakeTorque = rigidbody.mass*0.9f;
				GetCollider(2).motorTorque = 0;
				GetCollider(3).motorTorque = 0;
		}

		void SetGameOverWithCrash(bool gameOver)
		{
				// When true, this stops Update's control block and both touch loops.
				isGameOver = gameOver;
		}
		void OnCollisionEnter(Collision collision)
		{
		
		}
		void OnCollisionStay(Collision collision)
		{

	}
	
	/// <summary>
	/// isTouchDown, isTouchMoved and isTouchEnded look only at the first touch and return false
	/// when there are no touches.
	/// </summary>
	private bool isTouchDown()
	{
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				return true;
			}
		}
		return false;
	}
	
	private bool isTouchMoved()
	{
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				return true;
			}
		}
		return false;
	}
	
	
	private bool isTouchEnded()
	{
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				return true;
			}
		}
		return false;
	}
}

/*
 * Drives one level of the car scene. Start wires the on-screen gas, brake, view and pause controls
 * to the Car found by name, and sets up the follow camera, the music, the shared timer and the
 * medal thresholds. Each frame, Update counts gameTime down while the game is not stopped, turns
 * the steering pan or the PC axis into front-wheel steer angles, and drives the brake and turn
 * lights. The gas and brake handlers only set values; Update applies brake torque and fades the
 * engine sound while the front-right wheel has no motor torque.
 */
using UnityEngine;

public class GameMain : MonoBehaviour {
	public float time = 180;
	public int winGold = 135;
	public int winGilver = 90;
	public int winCopper = 35;
	public Car carTarget;
	public tk2dTextMesh Timetext;
	
	public tk2dButton gasButton;
	public tk2dButton breakeButton;
	public tk2dUIToggleButton TierodButton;
	
	public tk2dUIItem changeViewButton;
	
	public tk2dUIToggleButton stopButton;
	
	public tk2dUIManager uiManager;
	
	public GameObject winMenu;
	
	public StopMenu stopMenu;
	
	public Camera fistCamera;
	public CameraFollow godCamera;
	
	public AudioSource bgmSound;
	
	public PanCtrl pan;
	
	public GameObject loadingPlayerPrefs;

	bool isMotoSoundPlaying = false;
	
	// Use this for initialization
	void Start () {
		GameData.ShowBannerAd();
		GameData.FreshLanguage();
		carTarget = GameObject.Find("Car").GetComponent<Car>();
		// Sets the rigidbody's centre of mass to local y = -1 and keeps its x and z.
		carTarget.rigidbody.centerOfMass = new Vector3(carTarget.rigidbody.centerOfMass.x,-1,carTarget.rigidbody.centerOfMass.z);
		gasButton.ButtonUpEvent += OnGasUp;
		gasButton.ButtonDownEvent += OnGasDown;
		breakeButton.ButtonUpEvent += OnBrakeUp;
		breakeButton.ButtonDownEvent += OnBrakeDown;
		changeViewButton.OnClick += ChangeView;
		stopButton.OnToggle += StopGame;
		// Controls rest at 60% opacity and become fully opaque while pressed.
		gasButton.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
		breakeButton.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
		TierodButton.offStateGO.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
		TierodButton.onStateGO.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
		godCamera.target = carTarget.gameObject;
		godCamera.godPoint = carTarget.godPoint;
		godCamera.changeValue = 5;
		godCamera.isGod = true;
		godCamera.SetIn();
		fistCamera = carTarget.fistCamera;
		godCamera.enabled = true;
		fistCamera.enabled =false;
		if(GameData.isOnBgm)
		{
			bgmSound.volume = GameData.bgmValue;
			bgmSound.loop = true;
			bgmSound.Play();
		}
		// Copied into the shared timer, which GameOverMenu watches for reaching 0.
		GameData.gameTime = time;
		if(carTarget.rightLight != null)
		{
			carTarget.rightLight.enabled = false;
			carTarget.leftLight.enabled = false;
		}
		GameData.winGold = winGold;
		GameData.winGilver = winGilver;
		GameData.winCopper = winCopper;
		
		GameData.Reset();
		GameData.loadingPlayerPrefs = loadingPlayerPrefs;
		carTarget.motoSound.mute = GameData.isOnSound == false;
		
	}
	
	/// <summary>
	/// The pause menu opens when the toggle reads off and closes when it reads on.
	/// </summary>
	void StopGame(tk2dUIToggleButton obj)
	{
		if(stopButton.IsOn == false)
		{
			stopMenu.Show();
		}
		else
		{
			stopMenu.Hide();
		}
		
	}
	
	/// <summary>
	/// Switches between the follow and in-car cameras, flipping both the component's enabled flag
	/// and its GameObject's active flag.
	/// </summary>
	void ChangeView()
	{
		if(godCamera.enabled == true)
		{
			godCamera.enabled = false;
			fistCamera.enabled = true;
			fistCamera.gameObject.active =true;
			godCamera.gameObject.active =false;
		}
		else
		{
			godCamera.enabled = true;
			fistCamera.enabled = false;
			fistCamera.gameObject.active =false;
			godCamera.gameObject.active =true;
		}
	}
	
	/// <summary>
	/// Direction comes from the toggle, where off means reverse: maxMoto 200 gives -200 on both
	/// front wheels. The engine sound restarts only after Update has faded it out and cleared
	/// isMotoSoundPlaying.
	/// </summary>
	void OnGasDown(tk2dButton source)
	{
		gasButton.GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
		int direction = 1;
		if(TierodButton.IsOn == false)
		{
			direction = -1;
		}
			carTarget.wfr.motorTorque = direction * carTarget.maxMoto;
			carTarget.wfl.motorTorque = direction * carTarget.maxMoto;
		if(isMotoSoundPlaying == false)
		{
			carTarget.motoSound.Play();
			isMotoSoundPlaying = true;
		}
	}
	void OnGasUp(tk2dButton source)
	{
		gasButton.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
		carTarget.wfr.motorTorque = 0;
		carTarget.wfl.motorTorque = 0;
	}
	
	/// <summary>
	/// A held brake sets 100, which Update applies as wheel brake torque and uses to light both
	/// brake lights. Releasing it restores the car's carBreakToque.
	/// </summary>
	void OnBrakeDown(tk2dButton source)
	{
		carTarget.nowCarBreakToque = 100;
		breakeButton.GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
	}
	void OnBrakeUp(tk2dButton source)
	{
		carTarget.nowCarBreakToque = carTarget.carBreakToque;
		breakeButton.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
	}
	
	// Update is called once per frame
	void Update () {
		if(GameData.isGameOver)
		{
			bgmSound.Stop();
		}
		if(GameData.isWin)
		{
			bgmSound.Stop();
		}
		if(GameData.isStop == false)
		{
			// The time text truncates the value: 12.7 s shows Time:12s, and -0.4 s shows Time:0s.
			GameData.gameTime -= Time.deltaTime;
			Timetext.text = "Time:" +((int)GameData.gameTime).ToString() + "s";	
			Timetext.Commit();
		}
		
		// The pan angle is used as a fraction of a full turn: angle 90 with maxSteer 30 gives -7.5
		// degrees. On PC the keyboard axis then overwrites it.
		carTarget.wfl.steerAngle = -(pan.angle/360) * carTarget.maxSteer;
		carTarget.wfr.steerAngle = -(pan.angle/360) * carTarget.maxSteer;
		
		if(GameData.isPC)
		{
			carTarget.wfl.steerAngle = Input.GetAxis("Horizontal") * carTarget.maxSteer;
			carTarget.wfr.steerAngle = Input.GetAxis("Horizontal") * carTarget.maxSteer;
		}
		//check if use break and turn left or right
		if(carTarget.leftLight != null )
		{
			if(carTarget.nowCarBreakToque == 100)
			{
				carTarget.leftLight.enabled = true;	
				carTarget.rightLight.enabled = true;	
			}
			else {
				carTarget.leftLight.enabled = false;
				carTarget.rightLight.enabled = false;
			}
			
			// Turn signals override the brake lights only while driving forward and steering past
			// 5 degrees either way.
			if(carTarget.wfl.motorTorque > 0)
			{
				if(carTarget.wfl.steerAngle > 5)
				{
					carTarget.rightLight.enabled = true;	
					carTarget.leftLight.enabled = false;
				}
				if(carTarget.wfl.steerAngle < -5)
				{
					carTarget.rightLight.enabled = false;
					carTarget.leftLight.enabled = true;
				}
			}
		}
		//check if need slow down
		if(carTarget.wfr.motorTorque == 0)
		{
			carTarget.wfl.brakeTorque = carTarget.nowCarBreakToque;
		    carTarget.wfr.brakeTorque = carTarget.nowCarBreakToque;
		    carTarget.wbl.brakeTorque = carTarget.nowCarBreakToque;
			carTarget.wbr.brakeTorque = carTarget.nowCarBreakToque;
			Debug.Log(carTarget.nowCarBreakToque);
			if(carTarget.motoSound.pitch > 0.5f)
			carTarget.motoSound.pitch -= 0.01f;
			if(carTarget.motoSound.volume > 0.01f)
			{
				carTarget.motoSound.volume -= 0.01f;
			}
			else
			{
				carTarget.motoSound.volume =0;
				isMotoSoundPlaying = false;
				carTarget.motoSound.Stop();
			}
		}
		else
		{
			// While accelerating, the brakes are cleared, and pitch and volume climb 0.01 per
			// frame toward 0.95 and soundValue.
			carTarget.wfl.brakeTorque = 0;
			carTarget.wfr.brakeTorque = 0;
		    carTarget.wbl.brakeTorque = 0;
		    carTarget.wbr.brakeTorque = 0;
			if(carTarget.motoSound.pitch < 0.95f)
			carTarget.motoSound.pitch += 0.01f;
			if(carTarget.motoSound.volume < GameData.soundValue)
			{
				carTarget.motoSound.volume += 0.01f;
			}
		}
	}
	
	void OnGUI()
	{
	}
}

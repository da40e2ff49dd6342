/*
 * Plays a one-time control tutorial in which widgets appear one at a time; each button hides its
 * own widget and reveals the next. A "Display" flag in PlayerPrefs makes the object destroy itself
 * on later runs. After the camera-view step, Update waits for the car's z to reach -10 before
 * showing the parking-space widget, whose button ends the tutorial.
 */
using UnityEngine;

public class DisplayWidgetsControl : MonoBehaviour {
	public GameObject[] widgets;
	public tk2dUIItem[] buttons;
	
	private bool isDisplayParkingSpace = false;
	public Car carTarget;

	void OnEnable()
	{
		buttons[0].OnClick += OnClickWheel;
		buttons[1].OnClick += OnClickAccelerograph;
		buttons[2].OnClick += OnClickBrake;
		buttons[3].OnClick += OnClickShiftKnob;
		buttons[4].OnClick += OnClickCameraView;
		buttons[5].OnClick += OnClickParkingSpace;
	}
	
	void OnDisable()
	{
		buttons[0].OnClick -= OnClickWheel;
		buttons[1].OnClick -= OnClickAccelerograph;
		buttons[2].OnClick -= OnClickBrake;
		buttons[3].OnClick -= OnClickShiftKnob;
		buttons[4].OnClick -= OnClickCameraView;
		buttons[5].OnClick -= OnClickParkingSpace;
	}
	
	// Use this for initialization
	void Start () {
		carTarget = GameObject.Find("Car").GetComponent<Car>();
		if(PlayerPrefs.GetInt("Display", -1) == 1)
		{
			Destroy(this.gameObject);
		}
		else
		{
			PlayerPrefs.SetInt("Display",1);
		}
		// Only widgets[0] starts visible. Destroy takes effect at the end of the frame, so this
		// loop still runs on a repeat visit.
		for(int i = 1 ; i < widgets.Length; i ++)
			widgets[i].transform.localScale = new Vector3(0,0,0);
	}
	
	// Update is called once per frame
	void Update () {
		if(isDisplayParkingSpace == true)
		{

			// Checked every frame once isDisplayParkingSpace is set, and applied again on each
			// frame the car is at z -10 or beyond.
			if(carTarget.transform.position.z >= -10)
			{
				widgets[5].transform.localScale = new Vector3(1,1,1);
				widgets[5].SetActiveRecursively(true);
			}		
		}
	}
	
	void OnGUI()
	{
		
	}
	
	void OnClickWheel()
	{
		widgets[0].transform.localScale = new Vector3(0,0,0);
		widgets[1].transform.localScale = new Vector3(1,1,1);
	}
	
	void OnClickAccelerograph()
	{
		widgets[1].transform.localScale = new Vector3(0,0,0);
		widgets[2].transform.localScale = new Vector3(1,1,1);
	}
	
	void OnClickBrake()
	{
		widgets[2].transform.localScale = new Vector3(0,0,0);
		widgets[3].transform.localScale = new Vector3(1,1,1);
	}
	
	void OnClickShiftKnob()
	{
		widgets[3].transform.localScale = new Vector3(0,0,0);
		widgets[4].transform.localScale = new Vector3(1,1,1);
	}
	
	void OnClickCameraView()
	{
		widgets[4].transform.localScale = new Vector3(0,0,0);
		isDisplayParkingSpace = true;
	}
	
	void OnClickParkingSpace()
	{
		
		Destroy(this.gameObject);
	}
}

using UnityEngine;

/// <summary>
/// The god camera: while isGod it eases toward godPoint, changeValue of the way per second.
/// </summary>
public class CameraFollow : MonoBehaviour {
	public GameObject target;
	public Transform godPoint;
	public float changeValue;
	public bool isGod;
	
	public void SetIn()
	{
		transform.position = godPoint.position;
	}
	
	// Update is called once per frame
	void Update () {
		if(isGod)
		{
			transform.position = Vector3.Lerp(transform.position,godPoint.position,changeValue * Time.deltaTime);
		}
	}
}

using UnityEngine;

/// <summary>
/// The player's car. Its values come from the scene; the wheels do the driving in the engine.
/// </summary>
public class Car : MonoBehaviour {
	public Transform godPoint;
	public Camera fistCamera;
	public Light leftLight;
	public Light rightLight;
	public AudioSource motoSound;
	public WheelCollider wfl;
	public WheelCollider wfr;
	public WheelCollider wbl;
	public WheelCollider wbr;
	public float maxMoto;
	public float maxSteer;
	public float carBreakToque;
	public float nowCarBreakToque;
}

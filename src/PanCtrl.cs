using UnityEngine;

/// <summary>
/// The on-screen steering wheel. While the pointer is held, angle follows the horizontal drag from
/// the press point, one degree a pixel and positive turned left, within -360..360. On release it
/// returns to 0.
/// </summary>
public class PanCtrl : MonoBehaviour {
	public float angle = 0;
	float pressX;
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			pressX = Input.mousePosition.x;
		}
		if(Input.GetMouseButton(0))
		{
			angle = Mathf.Clamp(pressX - Input.mousePosition.x,-360,360);
		}
		else
		{
			angle = 0;
		}
	}
}

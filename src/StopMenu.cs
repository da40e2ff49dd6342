using UnityEngine;

/// <summary>
/// The pause menu. Hidden by zero x/y scale until Show; isStop halts the countdown while it is up.
/// </summary>
public class StopMenu : MonoBehaviour {

	void Start () {
		transform.localScale = new Vector3(0,0,1);
	}
	
	public void Show()
	{
		transform.localScale = new Vector3(0,0,1);
		GameData.isStop = true;
		iTween.ScaleTo(gameObject,iTween.Hash("name", "stopmenu", "time", 0.5f,"x",1,"y",1, "EaseType",
			"easeOutBack"));
	}
	
	public void Hide()
	{
		iTween.StopByName("stopmenu");
		transform.localScale = new Vector3(0,0,1);
		GameData.isStop = false;
	}
}

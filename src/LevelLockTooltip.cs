using UnityEngine;

/// <summary>
/// The tooltip on a locked level.
/// </summary>
public class LevelLockTooltip : MonoBehaviour {
	
	public void Hide()
	{
		transform.localScale = new Vector3(0,0,1);
	}
}

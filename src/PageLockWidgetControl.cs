using UnityEngine;

/// <summary>
/// The lock overlay of a level page.
/// </summary>
public class PageLockWidgetControl : MonoBehaviour {
	
	public void UnLockPage()
	{
		transform.localScale = new Vector3(0,0,0);
	}
}

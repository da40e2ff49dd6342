// Stand-in for 2D Toolkit (tk2d): the sprites, text meshes and buttons the game's scripts use, written
// from their calls. Nothing is drawn; a tap is a call to Click, Press or Release.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
	public int spriteId;
	// The sprite collection's names, set by the scene; a sprite's id is its index here.
	public string[] collection = new string[0];

	public int GetSpriteIdByName(string name)
	{
		return Array.IndexOf(collection, name);
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";

	public void Commit()
	{
	}
}

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnClick;

	public virtual void Click()
	{
		if (OnClick != null)
			OnClick();
	}
}

public class tk2dUIToggleButton : tk2dUIItem
{
	public bool IsOn;
	public GameObject onStateGO;
	public GameObject offStateGO;
	public event Action<tk2dUIToggleButton> OnToggle;

	public override void Click()
	{
		IsOn = !IsOn;
		if (onStateGO != null)
			onStateGO.active = IsOn;
		if (offStateGO != null)
			offStateGO.active = !IsOn;
		base.Click();
		if (OnToggle != null)
			OnToggle(this);
	}
}

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);
	public event ButtonHandlerDelegate ButtonDownEvent;
	public event ButtonHandlerDelegate ButtonUpEvent;

	public void Press()
	{
		if (ButtonDownEvent != null)
			ButtonDownEvent(this);
	}

	public void Release()
	{
		if (ButtonUpEvent != null)
			ButtonUpEvent(this);
	}
}

public class tk2dUIManager : MonoBehaviour
{
}

public class tk2dUIAudioManager
{
	public static tk2dUIAudioManager Instance = new tk2dUIAudioManager();
	public bool isSoundOn = true;

	public void SetSound(bool isOn)
	{
		isSoundOn = isOn;
	}
}

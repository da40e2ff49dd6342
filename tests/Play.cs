/*
 * Resets saved prefs, game flags, recorded ad calls and input, registers the host, then loads a
 * scene and steps the engine frame by frame. Mouse and touch helpers set input before advancing
 * one frame, so that frame reads the new input.
 */
using UnityEngine;

// Loads a scene through the host from a clean state and drives it as the host's commands do.
static class Play
{
	public static void Load(string scene)
	{
		PlayerPrefs.DeleteAll();
		GameData.isPC = true;
		GameData.chooseLevelPage = 0;
		AdunionIns.Instance.calls.Clear();
		Input.axes.Clear();
		Input.mouseButton = false;
		Application.isPlaying = true;
		Host.Register();
		Open(scene);
	}

	public static void Open(string scene)
	{
		Application.LoadLevel(scene);
		// A zero-length frame runs the scene's startup without advancing time.
		Engine.Frame(0);
	}

	public static void Frames(int n)
	{
		// Each frame is 0.02 s, so Frames(50) covers one second.
		for (int i = 0; i < n; i++)
			Engine.Frame(0.02f);
	}

	public static T Get<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static Vector3 Scale(string name)
	{
		return GameObject.Find(name).transform.localScale;
	}

	public static void Mouse(bool held, float x)
	{
		// Only x varies; y stays fixed at 200.
		Input.mousePosition = new Vector3(x, 200, 0);
		Input.mouseButton = held;
		Frames(1);
	}

	public static void Touch(TouchPhase phase, float x)
	{
		Input.touches.Add(new Touch { phase = phase, position = new Vector2(x, 200) });
		Frames(1);
	}
}

// Stand-in for iTween: each tween is a behaviour added to its target that moves the position or scale
// linearly each frame, then sends "oncomplete" to the target and removes itself. Easing is ignored.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string tweenName;
	string oncomplete;
	bool isScale;
	bool hasTarget = true;
	Vector3 from;
	Vector3 to;
	float time;
	float elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { Launch(target, false, position, time); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, false, args); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, true, scale, time); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, true, args); }

	public static void MoveFrom(GameObject target, Vector3 position, float time)
	{
		Vector3 back = target.transform.position;
		target.transform.position = position;
		MoveTo(target, back, time);
	}

	public static void MoveAdd(GameObject target, Vector3 amount, float time)
	{
		MoveTo(target, target.transform.position + amount, time);
	}

	public static void StopByName(string name)
	{
		foreach (GameObject go in Engine.objects)
			foreach (iTween tween in go.GetComponents<iTween>())
				if (tween.tweenName == name)
					Destroy(tween);
	}

	/// <summary>
	/// Keys other than x, y, z, time, name and oncomplete, such as delay or looptype, are ignored
	/// here, whereas iTween honours them.
	/// </summary>
	static void Launch(GameObject target, bool isScale, Hashtable args)
	{
		Vector3 now = isScale ? target.transform.localScale : target.transform.position;
		Vector3 to = new Vector3(Number(args, "x", now.x), Number(args, "y", now.y), Number(args, "z", now.z));
		iTween tween = Launch(target, isScale, to, Number(args, "time", 1));
		tween.tweenName = args["name"] as string;
		tween.oncomplete = args["oncomplete"] as string;
		tween.hasTarget = args.ContainsKey("x") || args.ContainsKey("y") || args.ContainsKey("z");
	}

	static float Number(Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	// A new tween of the same kind ends the one running on the target.
	static iTween Launch(GameObject target, bool isScale, Vector3 to, float time)
	{
		foreach (iTween old in target.GetComponents<iTween>().Where(t => t.isScale == isScale))
			Destroy(old);
		iTween tween = target.AddComponent<iTween>();
		tween.isScale = isScale;
		tween.from = isScale ? target.transform.localScale : target.transform.position;
		tween.to = to;
		tween.time = time;
		return tween;
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		float t = time > 0 ? elapsed / time : 1;
		if (hasTarget)
		{
			Vector3 value = Vector3.Lerp(from, to, t);
			if (isScale)
				transform.localScale = value;
			else
				transform.position = value;
		}
		if (t >= 1)
		{
			Destroy(this);
			if (oncomplete != null)
				gameObject.SendMessage(oncomplete);
		}
	}
}

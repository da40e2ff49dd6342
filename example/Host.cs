// The start: does the Unity host's part. It builds the game's two scenes in code, as no scene file is
// written, loads one, reads player input as text commands from standard input and runs frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Maps each scene name to the builder that Application.LoadLevel runs after destroying every
	/// object. Main calls this before its first load, because a name not in the map loads an empty
	/// scene.
	/// </summary>
	public static void Register()
	{
		Engine.scenes["Level"] = BuildLevel;
		Engine.scenes["ChooseLevel"] = BuildChooseLevel;
	}

	/// <summary>
	/// Each call makes a new GameObject, which its constructor adds to the engine's object list,
	/// and puts one component of type T on it.
	/// </summary>
	static T Add<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>
	/// Also puts a tk2dSprite on the component's object. The Level tests read that sprite's colour
	/// on the Gas and Brake objects.
	/// </summary>
	static T WithSprite<T>(string name) where T : Component, new()
	{
		T c = Add<T>(name);
		c.gameObject.AddComponent<tk2dSprite>();
		return c;
	}

	/// <summary>
	/// The toggle starts on, so its on-state object stays active and its off-state object is
	/// hidden. Either may be null, and Click then skips it.
	/// </summary>
	static tk2dUIToggleButton Toggle(string name, GameObject on, GameObject off)
	{
		tk2dUIToggleButton toggle = Add<tk2dUIToggleButton>(name);
		toggle.IsOn = true;
		toggle.onStateGO = on;
		toggle.offStateGO = off;
		if (off != null)
			off.active = false;
		return toggle;
	}

	static void BuildLevel()
	{
		// Each builder adds one GameData object, which Main's scene check finds by name.
		Add<GameData>("GameData");
		Car car = Add<Car>("Car");
		// The car starts at z -30. The tutorial test moves it to z -10 to bring up the last
		// tutorial widget.
		car.transform.position = new Vector3(0, 0, -30);
		car.gameObject.AddComponent<Rigidbody>();
		car.motoSound = car.gameObject.AddComponent<AudioSource>();
		car.maxMoto = 300;
		car.maxSteer = 30;
		car.carBreakToque = 10;
		car.nowCarBreakToque = 10;
		// The tests expect the god camera to sit at this point right after the scene loads.
		car.godPoint = new GameObject("GodPoint").transform;
		car.godPoint.position = new Vector3(0, 20, -45);
		car.wfl = Add<WheelCollider>("WheelFL");
		car.wfr = Add<WheelCollider>("WheelFR");
		car.wbl = Add<WheelCollider>("WheelBL");
		car.wbr = Add<WheelCollider>("WheelBR");
		car.leftLight = Add<Light>("LightL");
		car.rightLight = Add<Light>("LightR");
		car.fistCamera = Add<Camera>("FirstCamera");
		CameraFollow godCamera = Add<CameraFollow>("GodCamera");
		godCamera.gameObject.AddComponent<Camera>();

		// One click on Tierod turns it off, and the Level tests then expect the gas to drive the
		// wheels in reverse.
		tk2dUIToggleButton tierod = Toggle("Tierod", Add<tk2dSprite>("TierodOn").gameObject, Add<tk2dSprite>("TierodOff").gameObject);

		tk2dUIItem view = Add<tk2dUIItem>("View");
		// Stop has no state objects, so each click only flips its IsOn flag.
		tk2dUIToggleButton stop = Toggle("Stop", null, null);
		PanCtrl pan = Add<PanCtrl>("Wheel");
		tk2dTextMesh timeText = Add<tk2dTextMesh>("Timetext");
		StopMenu stopMenu = Add<StopMenu>("StopMenu");

		GameOverMenu gameOver = Add<GameOverMenu>("GameOverMenu");
		gameOver.gameOverSound = gameOver.gameObject.AddComponent<AudioSource>();
		gameOver.textSprit = gameOver.gameObject.AddComponent<tk2dSprite>();
		gameOver.resetButton = Add<tk2dUIItem>("Reset");
		gameOver.backButton = Add<tk2dUIItem>("Back");
		gameOver.moreButton = Add<tk2dUIItem>("More");
		gameOver.radioButton = Add<tk2dUIItem>("Rate");

		DisplayWidgetsControl tutorial = Add<DisplayWidgetsControl>("Tutorial");
		// Six widgets and six buttons, paired by index, one pair for each tutorial step.
		tutorial.widgets = new GameObject[6];
		tutorial.buttons = new tk2dUIItem[6];
		for (int i = 0; i < 6; i++)
		{
			tutorial.widgets[i] = new GameObject("Widget" + i);
			tutorial.buttons[i] = Add<tk2dUIItem>("Button" + i);
		}

		// The hit command sends OnCollisionEnter to this object, with the car as the other object.
		DongtaiBody cone = Add<DongtaiBody>("Cone");
		cone.hitSound = cone.gameObject.AddComponent<AudioSource>();

		// Last, so that the wheel and the buttons have updated before GameMain reads them.
		GameMain main = Add<GameMain>("GameMain");
		main.bgmSound = Add<AudioSource>("Bgm");
		main.uiManager = main.gameObject.AddComponent<tk2dUIManager>();
		main.Timetext = timeText;
		main.gasButton = WithSprite<tk2dButton>("Gas");
		main.breakeButton = WithSprite<tk2dButton>("Brake");
		main.TierodButton = tierod;
		main.changeViewButton = view;
		main.stopButton = stop;
		main.stopMenu = stopMenu;
		main.godCamera = godCamera;
		main.pan = pan;
	}

	static void BuildChooseLevel()
	{
		Add<GameData>("GameData");
		// The stub's Camera.main gives the first enabled camera on an active object, and in this
		// scene that is this one.
		Add<Camera>("Main Camera").gameObject.AddComponent<AudioSource>();
		ChooseLevelControl choose = Add<ChooseLevelControl>("ChooseLevel");
		// Pages, dots and locks are parallel arrays of five, with one entry for each page.
		choose.pages = new GameObject[5];
		choose.dots = new tk2dSprite[5];
		choose.pageLock = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			choose.pages[i] = new GameObject("Page" + i);
			// Every page is built at x 4. The tests expect the first at -4 and the second at 0
			// once the second page is turned to.
			choose.pages[i].transform.position = new Vector3(4, 0, 0);
			choose.dots[i] = Add<tk2dSprite>("Dot" + i);
			// A dot's spriteId is its index in this array, so 0 is DarkDot and 1 is LightDot.
			choose.dots[i].collection = new string[] { "DarkDot", "LightDot" };
			choose.pageLock[i] = Add<PageLockWidgetControl>("Lock" + i).gameObject;
		}
		choose.gradeTextMesh = Add<tk2dTextMesh>("Grade");
		choose.b_Goback = Add<tk2dUIItem>("Back");
		choose.prePage = Add<tk2dUIItem>("PrePage");
		Add<LevelLockTooltip>("LevelLockTooltip");
		// Kept inactive so that GameObject.Find skips it. The stub's Instantiate does not copy
		// active, so each copy, named PageLockTooltip(Clone), starts active.
		choose.pageLockTooltipPrefs = new GameObject("PageLockTooltip");
		choose.pageLockTooltipPrefs.active = false;
	}

	public static void Main(string[] args)
	{
		// The invariant culture makes float.Parse take a dot as the decimal point and makes
		// numbers print with dots, whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Register();
		// Each scene has its own GameData object, so a new one tells that another scene was loaded.
		GameObject seen = null;
		// The start scene runs as a typed load command: the first argument, or Level when there is
		// none.
		string line = "load " + (args.Length > 0 ? args[0] : "Level");
		// The loop ends at the end of input, where ReadLine gives null, or after Application.Quit
		// clears isPlaying.
		while (line != null && Application.isPlaying)
		{
			// Runs of spaces count as one, and a blank line gives no words, so Run is skipped for
			// it.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try
			{
				if (words.Length > 0)
					Run(words);
			}
			catch (Exception e)
			{
				// A bad number, an unknown command, a missing word or a missing object ends only
				// that command. The message goes to standard error and the loop reads on.
				Console.Error.WriteLine(e.Message);
			}
			GameObject now = GameObject.Find("GameData");
			// A click or a message can load a scene too. Either way the new scene is reported, and
			// one zero-length frame runs its OnEnable and Start without moving time on.
			if (now != seen || line.StartsWith("load "))
			{
				seen = now;
				Console.WriteLine("scene " + Application.loadedLevelName);
				Engine.Frame(0);
			}
			line = Console.ReadLine();
		}
	}

	static void Run(string[] w)
	{
		switch (w[0])
		{
			case "load": Application.LoadLevel(w[1]); break;
			case "frames":
				// The form is frames N [dt], with dt defaulting to 0.02, so frames 50 advances
				// about one second of game time.
				float dt = w.Length > 2 ? float.Parse(w[2]) : 0.02f;
				// An N of zero or less runs no frame.
				for (int i = int.Parse(w[1]); i > 0; i--)
					Engine.Frame(dt);
				break;
			// Object names may hold spaces, so press, release and click take every word after the
			// command as the name.
			case "press": Find(w, 0).GetComponent<tk2dButton>().Press(); break;
			case "release": Find(w, 0).GetComponent<tk2dButton>().Release(); break;
			case "click": Find(w, 0).GetComponent<tk2dUIItem>().Click(); break;
			// An axis keeps its value until set again, unlike touches, which Frame clears.
			case "key": Input.axes[w[1]] = float.Parse(w[2]); break;
			case "mouse":
				Input.mousePosition = new Vector3(float.Parse(w[2]), float.Parse(w[3]), 0);
				// down holds the button, move keeps whatever it was, and up or any other word
				// releases it. For example, mouse down 700 0 then mouse move 610 0 is a 90-pixel
				// drag held across two frames. Because Frame stores the last state,
				// GetMouseButtonDown is true only in the first of them.
				Input.mouseButton = w[1] == "down" || (w[1] == "move" && Input.mouseButton);
				Engine.Frame(0.02f);
				break;
			case "touch":
				// The phase name is matched without regard to case. The touch lasts only this one
				// frame, because Frame clears the list.
				Input.touches.Add(new Touch { phase = Enum.Parse<TouchPhase>(w[1], true), position = new Vector2(float.Parse(w[2]), float.Parse(w[3])) });
				Engine.Frame(0.02f);
				break;
			// Every component of the named object gets OnCollisionEnter, with the car as the
			// object hit.
			case "hit": Find(w, 0).SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Car"))); break;
			// The form is pos NAME X Y Z: the last three words are the coordinates and the rest is
			// the name, as in pos Car 0 0 -10.
			case "pos": Find(w, 3).transform.position = new Vector3(float.Parse(w[^3]), float.Parse(w[^2]), float.Parse(w[^1])); break;
			case "pref": PlayerPrefs.SetInt(w[1], int.Parse(w[2])); break;
			// The form is send NAME MESSAGE: the last word is the message, which is sent with no
			// argument.
			case "send": Find(w, 1).SendMessage(w[^1]); break;
			case "show": Show(string.Join(" ", w[1..])); break;
			default: throw new Exception("unknown command " + w[0]);
		}
	}

	// The object named by the words after the command, less the last `tail` words.
	static GameObject Find(string[] w, int tail)
	{
		// The range runs from the second word to tail words before the end. With tail 0 it takes
		// every word after the command.
		string name = string.Join(" ", w[1..^tail]);
		return GameObject.Find(name) ?? throw new Exception("no " + name);
	}

	static void Show(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
		{
			Console.WriteLine("no " + name);
			return;
		}
		Console.WriteLine(name + " position " + go.transform.position + " scale " + go.transform.localScale + " active " + go.active);
		foreach (Component c in go.GetComponents<Component>())
		{
			List<string> values = new List<string>();
			// Lists public instance fields and properties declared below Component, so gameObject,
			// transform, name, rigidbody and audio are left out while Behaviour's enabled stays.
			// Methods and events give no text and are dropped.
			foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
			{
				if (m.DeclaringType == typeof(Component) || m.DeclaringType == typeof(UnityEngine.Object))
					continue;
				// Each property's getter is run to get its value.
				string text = m is FieldInfo f ? Text(f.GetValue(c)) : m is PropertyInfo p ? Text(p.GetValue(c)) : null;
				if (text != null)
					values.Add(m.Name + " " + text);
			}
			Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", values));
		}
	}

	// A plain value as text, a reference by its name; null for what is neither.
	static string Text(object v)
	{
		if (v is UnityEngine.Object o)
			return o.name;
		// The stub's Color has no ToString, so its four channels are spelt out. Vector3 prints
		// through its own ToString, while a struct without one, such as Vector2, prints its type
		// name.
		if (v is Color k)
			return "(" + k.r + ", " + k.g + ", " + k.b + ", " + k.a + ")";
		// Other references, such as arrays, lists and delegates, give null and are left out of the
		// listing.
		return v == null ? "null" : v is string || v is ValueType ? v.ToString() : null;
	}
}

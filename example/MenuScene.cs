// The start. Unity would load the menu scene and run it; this builds that scene from the scripts of
// src/, registers it for Application.LoadLevel, runs the player loop and takes typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class MenuScene
{
	/// <summary>
	/// After start and after each state-changing command, such as key, click or a method call, 10
	/// frames run. Show, quit, an empty line or a failed command advance none.
	/// </summary>
	public const int framesPerCommand = 10;

	// The order in which the scene wakes. The sound controller comes last: the settings' toggles
	// set the volumes when they wake, and its volume handlers need its Start.
	static Type[] controllers = {
		typeof(ApplicationController), typeof(OnlineSettings), typeof(SettingsController), typeof(MenuController),
		typeof(SharedMenusController), typeof(DailyBonusController), typeof(StarterPackController), typeof(ShareController),
		typeof(PopupController), typeof(LoadingController), typeof(GarageController), typeof(GarageCameraController),
		typeof(ModeSelectController), typeof(LevelMenuController), typeof(MiniGameController), typeof(PassCodeController),
		typeof(StoreController), typeof(HighlightController), typeof(MenuSoundController) };

	/// <summary>
	/// Set by build before any fill call, because fill reuses these controllers so that a field of
	/// a controller type gets the scene's one instance.
	/// </summary>
	static Dictionary<Type, Component> scene;

	public static void Main()
	{
		start();
		string line;
		while (!PlayerLoop.quit && (line = Console.ReadLine()) != null)
			Console.Write(run(line));
	}

	public static void start()
	{
		// Resetting the flag and the list lets start run again, with build as the only entry, at
		// index 0, which LoadLevel(0) picks.
		PlayerLoop.quit = false;
		PlayerLoop.scenes.Clear();
		PlayerLoop.scenes.Add(build);
		Application.LoadLevel(0);
		frames(framesPerCommand);
	}

	static GameObject child(GameObject parent, string name)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static void build()
	{
		var root = new GameObject("Menu");
		// The root stays inactive while components are added and wired, so nothing wakes before
		// its references are filled. Unity runs Awake only once an object is active.
		root.SetActive(false);
		scene = controllers.ToDictionary(type => type, type => child(root, type.Name).AddComponent(type));
		foreach (var c in scene.Values) fill(c, c.gameObject);

		var settings = (SettingsController)scene[typeof(SettingsController)];
		foreach (var toggle in new[] { settings.sfxToggle, settings.musicToggle })
		{
			toggle.isNewStyle = true;
			toggle.onTransform.gameObject.SetActive(false);
		}
		// fill gave each eventListener a new empty event, so the handlers can only be added after
		// fill.
		settings.sfxToggle.eventListener.AddListener(settings.sfxChanged);
		settings.musicToggle.eventListener.AddListener(settings.musicChanged);
		settings.controlList.eventListener.AddListener(settings.controlChanged);
		settings.cameraList.eventListener.AddListener(settings.cameraChanged);
		settings.accelerationList.eventListener.AddListener(settings.accelerationChanged);
		settings.qualityList.eventListener.AddListener(settings.qualityChanged);
		settings.languageList.eventListener.AddListener(settings.languageChanged);

		var daily = (DailyBonusController)scene[typeof(DailyBonusController)];
		daily.dailyBonuses = new List<DailyBonus>();
		// DailyBonus is not a component, so fill gets a plain object with a new child of the daily
		// container as its owner, named day1 to day4.
		for (int day = 1; day <= 4; day++)
		{
			var slot = new DailyBonus();
			fill(slot, child(daily.container, "day" + day));
			daily.dailyBonuses.Add(slot);
		}

		var sound = (MenuSoundController)scene[typeof(MenuSoundController)];
		// Builds one pool per AudioType value, each holding a single clip named after its type.
		sound.pool = Enum.GetValues<AudioType>().Select(type => new AudioPool { type = type, clips = new[] { new AudioClip(type.ToString()) } }).ToArray();
		sound.musicSounds = new[] { new AudioClip("menu music") };

		var shared = (SharedMenusController)scene[typeof(SharedMenusController)];
		shared.miniGameBG.SetActive(false);
		shared.centerBG.SetActive(false);
		shared.storeCloseIcon.SetActive(false);

		((ApplicationController)scene[typeof(ApplicationController)]).cars = new[] { car("COUPE", 0, 0), car("ROADSTER", 20000, 1), car("PICKUP", 45000, 0) };
		((LevelMenuController)scene[typeof(LevelMenuController)]).levels = new[] { new LevelData { id = "city" }, new LevelData { id = "desert" }, new LevelData { id = "snow" } };

		root.SetActive(true);
		// The option lists are read after activation, once SettingsController has woken. Each
		// select box cycles through its dictionary's keys in that order.
		settings.controlList.options = settings.stringToControlModes.Keys.ToArray();
		settings.cameraList.options = settings.stringToCameraModes.Keys.ToArray();
		settings.accelerationList.options = settings.stringToAccelerationModes.Keys.ToArray();
		settings.qualityList.options = settings.stringToQuality.Keys.ToArray();
		settings.languageList.options = settings.stringToLanguageCodes.Keys.ToArray();
	}

	/// <summary>
	/// maxSpeed rises by 1 per 1000 of price, using integer division: COUPE at 0 gives 160,
	/// ROADSTER at 20000 gives 180, and PICKUP at 45000 gives 205.
	/// </summary>
	static CarData car(string model, int price, int engineSoundID)
	{
		return new CarData {
			model = model, price = price, maxSpeed = 160 + price / 1000, braking = 50, handling = 50, acceleration = 40,
			maxSpeedMaxUpgrades = 5, brakingMaxUpgrades = 5, handlingMaxUpgrades = 5, accelerationMaxUpgrades = 5,
			engineSoundID = engineSoundID, enginePitchModifier = 1,
			availableColors = new[] { new CarColor { index = 0 }, new CarColor { index = 1 }, new CarColor { index = 2 } },
			availableDecals = new[] { new CarDecal { index = 0, folder = "stripes" }, new CarDecal { index = 1, folder = "flames" } },
			availableTires = new[] { new CarTire { index = 0, folder = "sport" }, new CarTire { index = 1, folder = "offroad" } } };
	}

	/// <summary>
	/// Fills the scene references of a script: a child object named after each field, with the
	/// component that the field needs, or the scene's controller of that type. The other children
	/// go into the script's container, which is hidden but for the main screen and the coins bar.
	/// </summary>
	static void fill(object target, GameObject owner)
	{
		var fields = target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
		var container = fields.FirstOrDefault(f => f.Name == "container" || f.Name == "containerGO");
		if (container != null)
		{
			owner = child(owner, container.Name);
			container.SetValue(target, owner);
			// Every other container starts hidden.
			owner.SetActive(target is MenuController || target is SharedMenusController);
		}
		// Only null fields are filled, so the container just assigned and any value set by an
		// initializer are kept. Fields of unmatched types stay null.
		foreach (var field in fields.Where(f => f.GetValue(target) == null))
		{
			var type = field.FieldType;
			object value = null;
			// A GameObject gets a new child named after the field and a GameObject[] gets an empty
			// array. A type whose direct base is in UnityEngine.Events, such as SelectBoxEvent,
			// gets a new empty event.
			if (type == typeof(GameObject)) value = child(owner, field.Name);
			else if (type == typeof(GameObject[])) value = new GameObject[0];
			else if (type.BaseType?.Namespace == "UnityEngine.Events") value = Activator.CreateInstance(type);
			else if (typeof(Component).IsAssignableFrom(type))
			{
				// A scene controller of the field's type or a subclass is reused rather than
				// duplicated.
				value = scene.Values.FirstOrDefault(type.IsInstanceOfType);
				if (value == null)
				{
					// Otherwise a new child gets the component, which is filled in turn, so a
					// SelectBox field ends up with its own label and eventListener.
					var component = child(owner, field.Name).AddComponent(type);
					fill(component, component.gameObject);
					value = component;
				}
			}
			if (value != null) field.SetValue(target, value);
		}
	}

	static void frames(float count)
	{
		// A fractional count rounds up: 2.5 runs frames 0, 1 and 2. The loop stops early once quit
		// is set.
		for (int i = 0; i < count && !PlayerLoop.quit; i++) PlayerLoop.frame();
	}

	/// <summary>
	/// Runs one command, then some frames. Returns what `show` prints, or what went wrong.
	/// </summary>
	public static string run(string line)
	{
		// Splits only at the first space, so "A.b x y" gives the command "A.b" and the argument
		// text "x y".
		var words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		try
		{
			switch (words[0])
			{
				case "": return "";
				case "show": return show();
				case "quit": PlayerLoop.quit = true; return "";
				// The name must match a KeyCode member exactly, since this Enum.Parse is case
				// sensitive.
				case "key": PlayerLoop.press(Enum.Parse<KeyCode>(arg)); break;
				// Reads seconds with a dot as the decimal separator and divides by frameTime to
				// get a frame count, which frames rounds up.
				case "wait": frames(float.Parse(arg, CultureInfo.InvariantCulture) / PlayerLoop.frameTime); break;
				case "click": click(arg); break;
				default: call(words[0], arg.Split(' ', StringSplitOptions.RemoveEmptyEntries)); break;
			}
		}
		catch (Exception e)
		{
			// Reflection wraps a failure inside the invoked method, so the inner message is shown.
			// No frames run after any failure.
			return (e is TargetInvocationException ? e.InnerException : e).Message + "\n";
		}
		frames(framesPerCommand);
		return "";
	}

	static void click(string name)
	{
		// Uses the first component on the named object that handles pointer clicks. A missing
		// object or handler throws, and run reports it.
		var target = GameObject.Find(name)?.GetComponent<IPointerClickHandler>() ?? throw new ArgumentException("nothing to click named " + name);
		target.OnPointerClick(new PointerEventData());
	}

	static void call(string name, string[] args)
	{
		// The type is the text before the first dot and the method the text after the last one. A
		// name without a dot uses the same word for both.
		var parts = name.Split('.');
		var type = typeof(MenuController).Assembly.GetType(parts[0]) ?? throw new ArgumentException("unknown command " + name);
		// The first public method with that name and argument count is used, so overloads that
		// differ only in parameter types cannot be chosen.
		var method = type.GetMethods().FirstOrDefault(m => m.Name == parts.Last() && m.GetParameters().Length == args.Length) ?? throw new ArgumentException("no method " + name + " with " + args.Length + " arguments");
		// Static methods get no target. Otherwise the target is the first active object of the
		// type.
		var target = method.IsStatic ? null : UnityEngine.Object.FindObjectOfType(type) ?? throw new ArgumentException("no active " + parts[0]);
		// Enum arguments are parsed by member name and others converted with the invariant
		// culture. For example, "GarageCameraController.setCameraType GARAGE" passes
		// CameraType.GARAGE. Conversion runs at ToArray, before the method is invoked.
		var values = method.GetParameters().Select((p, i) => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i]) : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture));
		method.Invoke(target, values.ToArray());
	}

	/// <summary>
	/// Each active object's path, with its text and the clip that it plays.
	/// </summary>
	static string show()
	{
		var text = new StringBuilder();
		foreach (var root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null && t.gameObject.transform == t))
			show(root, root.name, text);
		return text.ToString();
	}

	static void show(Transform t, string path, StringBuilder text)
	{
		text.Append(path);
		var label = t.GetComponent<Text>();
		if (label != null) text.Append(" \"" + label.text + "\"");
		var audio = t.GetComponent<AudioSource>();
		if (audio != null && audio.isPlaying) text.Append(" plays " + audio.clip?.name);
		text.AppendLine();
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).gameObject.activeSelf) show(t.GetChild(i), path + "/" + t.GetChild(i).name, text);
	}
}

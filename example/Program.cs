// The start: does the engine's part for the scripts in src/. It lays out each scene's objects in
// code, runs frames of 0.1 s, and turns typed lines into clicks, contacts and waiting.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Starts the scene named by the first argument, or loader, then hands each console line to run
	/// until a script sets Engine.quit or input ends.
	/// </summary>
	public static void Main(string[] args)
	{
		start(args.Length > 0 ? args[0] : "loader");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) run(line);
	}

	/// <summary>
	/// Clears the engine and hands it layout, so every later scene load builds its objects here.
	/// The ads object is made after open, so it joins the opened scene's object list. The closing
	/// frame runs Start on everything.
	/// </summary>
	public static void start(string scene)
	{
		Engine.reset();
		Engine.layout = layout;
		Engine.open(scene);
		new GameObject("ads") { tag = "add" }.AddComponent<AdManager>();
		frame();
	}

	// One frame, and one more after each scene load.
	static void frame()
	{
		// step returns true after a scene load, so the loop gives the new scene its own frame
		// before returning.
		while (Engine.step(0.1f)) { }
	}

	public static void run(string line)
	{
		// Empty words are dropped, so doubled spaces still give clean words, and a blank line
		// returns here.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		try
		{
			switch (w[0])
			{
				case "show": show(); return;
				case "wait":
					// Seconds become frames of 0.1 s, rounded: wait 2.5 gives 25 frames, wait 0.04
					// gives none.
					for (int i = (int)Math.Round(float.Parse(w[1]) * 10); i > 0; i--) frame();
					return;
				// The scene name is taken from the raw line after the word load, so names with
				// spaces, such as auto scene, stay whole.
				case "load": SceneManager.LoadScene(line.Substring(5).Trim()); break;
				case "set": PlayerPrefs.SetFloat(w[1], float.Parse(w[2])); break;
				case "touch":
					GameObject a = find(w[1]), b = find(w[2]);
					if (a != null && b != null) Engine.touch(a, b);
					break;
				// Any other first word names an object: the second word is the method and the rest
				// are ints, so "levels load6 3" calls load6(3) on levels.
				default: click(find(w[0]), w[1], w.Skip(2).Select(n => (object)int.Parse(n)).ToArray()); break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
		{
			Console.WriteLine("commands: <object> <method> [number], touch <object> <object>, wait <seconds>, load <scene>, set <key> <number>, show");
			return;
		}
		// One frame after each acting command lets Start, Update, coroutines and any requested
		// scene load happen before the next line.
		frame();
	}

	// A button click: the named object's public method.
	static void click(GameObject g, string method, object[] args)
	{
		if (g == null) return;
		// GetMethod with no flags finds only public methods, so a private method is refused here
		// even though Engine.send would reach it.
		if (g.behaviours.Any(b => b.GetType().GetMethod(method) != null)) Engine.send(g, method, args);
		else Console.WriteLine($"{g.name} has no method {method}");
	}

	public static GameObject find(string name)
	{
		// If several objects share the name, the first one wins; a miss is printed and gives null,
		// which click and the touch command ignore.
		var g = Engine.objects.FirstOrDefault(o => o.name == name);
		if (g == null) Console.WriteLine($"no object {name} in {Engine.scene}");
		return g;
	}

	static void show()
	{
		Console.WriteLine("scene " + Engine.scene);
		// Only active objects are listed, with the text of a Text behaviour when one is attached.
		foreach (var g in Engine.objects.Where(g => g.activeSelf))
		{
			var t = g.GetComponent<Text>();
			Console.WriteLine($"  {g.name} at {g.transform.position} facing {g.transform.forward}" + (t != null ? $" \"{t.text}\"" : ""));
		}
		Console.WriteLine("saved " + string.Join(", ", PlayerPrefs.saved.Select(p => p.Key + " " + p.Value)));
	}

	static GameObject obj(string name, bool active = true, string tag = "Untagged", float x = 0, float z = 0)
	{
		// The GameObject constructor adds the object to Engine.objects, and y is set to 0, so
		// objects sit at (x, 0, z).
		var g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, 0, z);
		g.SetActive(active);
		return g;
	}

	// A template outside the scene, as a prefab is.
	static GameObject prefab(string name, string tag)
	{
		var g = obj(name, tag: tag);
		// Out of Engine.objects, it gets no Start or Update and find can't see it, but Instantiate
		// can still copy it with its behaviours.
		Engine.objects.Remove(g);
		return g;
	}

	static void layout(string scene)
	{
		switch (scene)
		{
			case "loader":
				obj("loader").AddComponent<faltu>();
				break;
			case "auto scene":
				var levels = obj("levels").AddComponent<auto_menu>();
				// Five lock objects, lock0 to lock4.
				levels.images = Enumerable.Range(0, 5).Select(i => obj("lock" + i)).ToArray();
				levels.auto = obj("loading", false);
				break;
			case "auto_game":
				var st = obj("stops", tag: "stops").AddComponent<stops>();
				// Five stops tagged stop, at z = 20, 40, 60, 80 and 100.
				st.stop = Enumerable.Range(0, 5).Select(i => obj("stop" + i, tag: "stop", z: 20 * i + 20)).ToArray();
				st.text = obj("message", false);
				st.t = st.text.AddComponent<Text>();
				obj("player", tag: "player").AddComponent<per_stop>();
				obj("arrow", x: 30).AddComponent<arrow>();
				var traffic = obj("traffic").AddComponent<TRAFFIC>();
				traffic.vehicles = new[] { "car", "bus", "truck", "van" }.Select(n => prefab(n, "traffic")).ToArray();
				foreach (var v in traffic.vehicles) v.AddComponent<move>();
				// Spawn point i is at x = -10i, z = 15i and is turned 40i degrees about y, so
				// spawn2 is at (-20, 0, 30) and faces 80 degrees.
				traffic.objects = Enumerable.Range(0, 9).Select(i => obj("spawn" + i, x: -10 * i, z: 15 * i)).ToArray();
				for (int i = 0; i < 9; i++) traffic.objects[i].transform.rotation = Quaternion.Euler(0, 40 * i, 0);
				obj("building", tag: "building", x: -100);
				break;
			case "main_menu":
				var ms = obj("menu").AddComponent<menu_script>();
				// Each public GameObject field of menu_script gets a new object named after the
				// field, so commands and tests reach it by that name, such as slider1.
				foreach (var f in typeof(menu_script).GetFields().Where(f => f.FieldType == typeof(GameObject))) f.SetValue(ms, obj(f.Name));
				// car0 to car3, with only car3 active.
				ms.car = Enumerable.Range(0, 4).Select(i => obj("car" + i, i == 3)).ToArray();
				foreach (var c in ms.car) c.AddComponent<rotate>();
				ms.slider = ms.slider1.AddComponent<Slider>();
				ms.slider.value = 0.5f;
				break;
			case "car_menu":
				var m = obj("menu").AddComponent<menu>();
				m.locked = obj("locked");
				m.Play = obj("Play");
				var showroom = obj("showroom").AddComponent<change_car>();
				showroom.m = m;
				showroom.right = obj("right");
				showroom.left = obj("left");
				// marker1 to marker4, each tagged with its number.
				for (int i = 1; i <= 4; i++) obj("marker" + i, tag: i.ToString());
				break;
			case "xuv_menu":
				obj("xuv").AddComponent<xuv_menu>().text = obj("loading", false);
				break;
			default:
				// open has already removed every object not kept, so only DontDestroyOnLoad
				// objects remain.
				Console.WriteLine($"scene {scene} is outside this code: it loads empty");
				break;
		}
	}
}

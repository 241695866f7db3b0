// The console example: it plays Unity's part for the game's scripts. It builds each scene as the
// Unity editor's scenes would hold it, reads one command a line, runs the frames that the command
// needs and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Console.Write(Example.Begin("Principal"));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length > 0)
			{
				Console.Write(Example.Do(line));
			}
		}
		// Unity writes the preferences to disk when the game quits.
		PlayerPrefs.Save();
	}
}

public static class Example
{
	/// <summary>
	/// A new run of the game that starts at the named scene; returns the screen.
	/// </summary>
	public static string Begin(string scene)
	{
		StandIn.Reset();
		StandIn.BuildScene = Build;
		SceneManager.LoadScene(scene);
		return Run(null, 1);
	}

	/// <summary>
	/// Carries out one command; returns what was said while it ran, then the screen.
	/// </summary>
	public static string Do(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string argument = words.Length > 1 ? words[1] : null;
		switch (words[0])
		{
			case "escape":
				return Run(() => StandIn.ReleaseKey(KeyCode.Escape), 1);
			case "wait":
				return Run(null, (int)Math.Round(double.Parse(argument, CultureInfo.InvariantCulture) / StandIn.FrameTime));
			case "enter":
				return Run(() => Enter(argument), 1);
			case "hit":
				return Run(() => Hit(argument, words.Length > 2 ? words[2] : "Muro"), 1);
			case "offline":
				return Run(() => Application.internetReachability = NetworkReachability.NotReachable, 1);
			case "online":
				return Run(() => Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork, 1);
			default:
				return Run(() => Tap(words[0], argument), 1);
		}
	}

	/// <summary>
	/// Runs the action, then the frames, and one more after each scene load so that its scripts
	/// start.
	/// </summary>
	private static string Run(Action action, int frames)
	{
		TextWriter screen = Console.Out;
		StringWriter said = new StringWriter();
		Console.SetOut(said);
		try
		{
			if (action != null)
			{
				action();
			}
			for (int i = 0; i < frames; i++)
			{
				if (StandIn.Frame())
				{
					StandIn.Frame();
				}
			}
		}
		finally
		{
			Console.SetOut(screen);
		}
		return said + Screen();
	}

	private static void Tap(string method, string number)
	{
		foreach (GameObject shown in Shown())
		{
			foreach (MonoBehaviour script in shown.GetComponents<MonoBehaviour>())
			{
				if (Buttons(script).Contains(method))
				{
					shown.SendMessage(method, number == null ? null : (object)int.Parse(number));
					return;
				}
			}
		}
		Console.WriteLine("No button for " + method + " here.");
	}

	/// <summary>
	/// The public methods of a script that a button can call: no argument, or one number.
	/// </summary>
	private static List<string> Buttons(MonoBehaviour script)
	{
		List<string> buttons = new List<string>();
		foreach (MethodInfo method in script.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			ParameterInfo[] parameters = method.GetParameters();
			if (method.ReturnType == typeof(void) && (parameters.Length == 0 || (parameters.Length == 1 && parameters[0].ParameterType == typeof(int))))
			{
				buttons.Add(method.Name);
			}
		}
		return buttons;
	}

	/// <summary>
	/// The player's kart drives into the trigger: physics tells the kart's scripts and the
	/// trigger's.
	/// </summary>
	private static void Enter(string name)
	{
		GameObject trigger = ShownTrigger(name);
		GameObject body = ShownTrigger("ColliderBody");
		if (trigger != null && body != null)
		{
			body.transform.parent.gameObject.SendMessage("OnTriggerEnter", trigger.GetComponent<Collider>());
			trigger.SendMessage("OnTriggerEnter", body.GetComponent<Collider>());
		}
	}

	/// <summary>
	/// The named collider, by default the circuit's wall, stays in the part's trigger.
	/// </summary>
	private static void Hit(string name, string thing)
	{
		GameObject part = ShownTrigger(name);
		GameObject wall = ShownTrigger(thing);
		if (part != null && wall != null)
		{
			part.SendMessage("OnTriggerStay", wall.GetComponent<Collider>());
		}
	}

	private static GameObject ShownTrigger(string name)
	{
		foreach (GameObject shown in Shown())
		{
			if (shown.name == name && shown.GetComponent<Collider>() != null)
			{
				return shown;
			}
		}
		Console.WriteLine("No " + name + " shows here.");
		return null;
	}

	private static List<GameObject> Shown()
	{
		return new List<GameObject>(StandIn.Objects).FindAll(shown => shown.activeInHierarchy);
	}

	/// <summary>
	/// The scene's name, then each shown object by its path with what it shows, then the buttons.
	/// </summary>
	private static string Screen()
	{
		StringBuilder screen = new StringBuilder("== " + SceneManager.GetActiveScene().name + " ==\n");
		if (Time.timeScale == 0)
		{
			screen.Append("(time stopped)\n");
		}
		if (AudioListener.pause)
		{
			screen.Append("(audio paused)\n");
		}
		List<string> buttons = new List<string>();
		foreach (GameObject root in StandIn.Objects)
		{
			if (root.transform.parent == null)
			{
				Show(screen, root.transform, buttons);
			}
		}
		return screen.Append("buttons: " + string.Join(" ", buttons) + "\n\n").ToString();
	}

	private static void Show(StringBuilder screen, Transform place, List<string> buttons)
	{
		if (!place.gameObject.activeSelf)
		{
			return;
		}
		screen.Append(Path(place));
		foreach (Component component in place.gameObject.GetComponents<Component>())
		{
			screen.Append(Describe(component));
			if (component is MonoBehaviour)
			{
				buttons.AddRange(Buttons((MonoBehaviour)component));
			}
		}
		if (place.localPosition.x != 0 || place.localPosition.y != 0 || place.localPosition.z != 0)
		{
			screen.Append(" position " + place.localPosition);
		}
		if (Math.Abs(place.localRotation.w) < 0.99999f)
		{
			screen.Append(" rotation " + place.localRotation.eulerAngles);
		}
		if (place.localScale.x != 1 || place.localScale.y != 1 || place.localScale.z != 1)
		{
			screen.Append(" scale " + place.localScale);
		}
		screen.Append('\n');
		for (int i = 0; i < place.childCount; i++)
		{
			Show(screen, place.GetChild(i), buttons);
		}
	}

	private static string Path(Transform place)
	{
		return place.parent == null ? place.name : Path(place.parent) + "/" + place.name;
	}

	private static string Describe(Component component)
	{
		if (component is Text)
		{
			return " \"" + ((Text)component).text + "\"";
		}
		if (component is Image)
		{
			Sprite sprite = ((Image)component).sprite;
			return " [" + (sprite == null ? "no sprite" : sprite.name) + "]";
		}
		if (component is AudioSource)
		{
			return ((AudioSource)component).isPlaying ? " (sound playing)" : "";
		}
		string materials = "";
		foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.FieldType == typeof(Material))
			{
				materials += " " + field.Name + " " + ((Material)field.GetValue(component)).color;
			}
		}
		return materials;
	}

	/// <summary>
	/// Builds the named scene, as the scenes of the Unity project hold it.
	/// </summary>
	private static void Build(string scene)
	{
		switch (scene)
		{
			case "Principal":
				Canvas<PrinController>();
				break;
			case "Menu":
				Canvas<MainMenuController>();
				break;
			case "Controls":
				Canvas<ControlsController>();
				break;
			case "Settings":
				Canvas<SettingsController>();
				break;
			case "SelectionMode":
				Canvas<SelectionModeController>();
				break;
			case "TukSelection":
				TukController garage = Canvas<TukController>();
				// The popup holds the three windows.
				foreach (GameObject window in new[] { garage.ventana1, garage.ventana2, garage.ventanaVideo })
				{
					window.transform.parent = garage.unlockEmer.transform;
				}
				garage.loading.SetActive(false);
				break;
			case "Game":
				BuildGame();
				break;
		}
	}

	private static T Canvas<T>() where T : MonoBehaviour
	{
		GameObject canvas = new GameObject("Canvas");
		T script = canvas.AddComponent<T>();
		Fill(script, canvas);
		return script;
	}

	/// <summary>
	/// Fills each empty public field as the Unity inspector would: with an object under the parent,
	/// or a material or blank sprite, named after the field.
	/// </summary>
	private static void Fill(MonoBehaviour script, GameObject parent)
	{
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = field.FieldType;
			if (field.GetValue(script) != null)
			{
				continue;
			}
			if (type == typeof(Sprite))
			{
				field.SetValue(script, new Sprite { name = field.Name });
			}
			else if (type == typeof(Material))
			{
				field.SetValue(script, new Material { name = field.Name });
			}
			else if (type == typeof(GameObject))
			{
				field.SetValue(script, Child(field.Name, parent));
			}
			else if (typeof(Component).IsAssignableFrom(type))
			{
				field.SetValue(script, Child(field.Name, parent).AddComponent(type));
			}
		}
	}

	private static GameObject Child(string name, GameObject parent)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// The HUD, three circuits, the player's kart and the AI car.
	/// </summary>
	private static void BuildGame()
	{
		GameObject hud = new GameObject("HUD");
		UIController ui = hud.AddComponent<UIController>();
		ui.circuitos = new GameObject[3];
		for (int i = 0; i < ui.circuitos.Length; i++)
		{
			ui.circuitos[i] = Circuit("Circuito" + (i + 1));
		}
		ui.Kart = Kart(ui);
		Fill(ui, hud);
		foreach (Text result in new[] { ui.positionSuccessText, ui.timeGameSuccess, ui.damageGameSuccess, ui.moneySuccess })
		{
			result.transform.parent = ui.succesMenu.transform;
		}
		ui.PauseMenu.SetActive(false);
		ui.GameOverMenu.SetActive(false);
		ui.succesMenu.SetActive(false);

		GameObject target = new GameObject("target");
		target.transform.localPosition = new Vector3(6, 0, 40);
		GameObject aiCar = new GameObject("CocheIA");
		aiCar.transform.localPosition = new Vector3(0, 0.5f, 0);
		posicionarCocheIA follower = aiCar.AddComponent<posicionarCocheIA>();
		follower.target = target;
		follower.rigid = aiCar.AddComponent<Rigidbody>();
		Fill(aiCar.AddComponent<giroAutomatico>(), aiCar);
		Part(aiCar, "Carroceria", "Capo");
	}

	/// <summary>
	/// Checkpoints under one group, as the kart's script looks them up, and a wall.
	/// </summary>
	private static GameObject Circuit(string name)
	{
		GameObject circuit = new GameObject(name);
		GameObject group = Child("Checkpoints", circuit);
		foreach (string checkpoint in new[] { "Primero", "Segundo", "Tercero", "Cuarto", "Meta", "Trofeo", "ActivarFinIA", "FinIA" })
		{
			GameObject trigger = Child(checkpoint, group);
			trigger.AddComponent<Collider>();
			trigger.SetActive(checkpoint == "Primero" || checkpoint == "Trofeo" || checkpoint == "ActivarFinIA");
		}
		group.transform.FindChild("Meta").gameObject.AddComponent<Meta>();
		Child("Muro", circuit).AddComponent<Collider>();
		return circuit;
	}

	private static GameObject Kart(UIController ui)
	{
		GameObject kart = new GameObject("Kart");
		Child("ColliderBody", kart).AddComponent<Collider>();
		ParkController park = kart.AddComponent<ParkController>();
		park.uiController = ui;
		park.colores = new[] { new Color(1, 0, 0), new Color(0, 0, 1), new Color(0, 1, 0), new Color(1, 1, 0), new Color(0, 0, 0) };
		Fill(park, kart);
		Fill(kart.AddComponent<rotacion_reloj>(), kart);
		Part(kart, "Delante", "Parachoques");
		Part(kart, "Detras", "Aleron");
		return kart;
	}

	/// <summary>
	/// A breakable part two levels below the vehicle, its broken model hidden beside it.
	/// </summary>
	private static void Part(GameObject vehicle, string group, string name)
	{
		GameObject holder = Child(group, vehicle);
		GameObject part = Child(name, holder);
		part.AddComponent<Collider>();
		chocarCoche script = part.AddComponent<chocarCoche>();
		Fill(script, holder);
		script.piezaRota.SetActive(false);
	}
}

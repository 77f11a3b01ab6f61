// The example host: plays the engine's part. It builds the scenes, runs frames and turns typed commands
// into what a player's taps and the engine's events do.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using EnhancedUI.EnhancedScroller;
using VoxelBusters.NativePlugins.MediaLibrary;

public class Host
{
	/// <summary>
	/// One simulated frame, a thirtieth of a second. frames() passes it to every tick, and the wait
	/// command divides seconds by it: wait 0.5 gives Math.Round(0.5 / (1/30)) = 15 frames.
	/// </summary>
	public const float FrameTime = 1f / 30f;

	public Host(string saveFolder)
	{
		// The reset calls come before the save folder is set and the scenes are registered, so
		// whatever they reset is done before scene 0 is built.
		Engine.reset();
		PermissionsManager.reset();
		ChartboostSDK.Chartboost.reset();
		MediaLibrary.photo = null;
		Directory.CreateDirectory(saveFolder);
		// Set to the full path of the folder just created, so a relative argument such as "save"
		// is resolved against the working directory once, here.
		Application.persistentDataPath = Path.GetFullPath(saveFolder);
		Scenes.register();
		// Scene 0 gets ten frames before StartGame is looked up. find() sees only active objects
		// and returns null when there is none, and the next call would then throw.
		Engine.loadScene(0);
		frames(10);
		find<StartGame>().loadLandingScreen();
		frames(1);
	}

	/// <summary>
	/// Ticks up to count times and stops early once Engine.quit is set, then clears input. Because
	/// run() sets input and then calls frames(1), a key or touch lasts exactly one tick.
	/// </summary>
	public void frames(int count)
	{
		for (int i = 0; i < count && !Engine.quit; i++) Engine.tick(FrameTime);
		Engine.setInput(new KeyCode[0], new Touch[0]);
	}

	public static T find<T>() where T : Component
	{
		// The first T in the depth-first order of all(), or null when no active object carries
		// one.
		return all().Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
	}

	public static IEnumerable<GameObject> all()
	{
		// Walks each root's whole tree, parent before children, and keeps only objects active in
		// the hierarchy. An inactive parent therefore hides its whole subtree, even though tree()
		// still visits it.
		return Engine.roots.SelectMany(r => tree(r.transform)).Select(t => t.gameObject).Where(go => go.activeInHierarchy);
	}

	static IEnumerable<Transform> tree(Transform t)
	{
		yield return t;
		foreach (Transform child in t)
			foreach (Transform d in tree(child)) yield return d;
	}

	public static string path(GameObject go)
	{
		// Names are joined from the root down with "/", e.g. "Canvas/YesButton/Text". Names need
		// not be unique, so several objects can share one path.
		return go.transform.parent == null ? go.name : path(go.transform.parent.gameObject) + "/" + go.name;
	}

	public static GameObject at(string path)
	{
		// Takes the first active object with that path in all() order. The ArgumentException
		// reaches Main's catch and is printed as an error line.
		GameObject go = all().FirstOrDefault(g => Host.path(g) == path);
		if (go == null) throw new ArgumentException("no active object at " + path);
		return go;
	}

	/// <summary>Runs one command, then a frame.</summary>
	public void run(string line)
	{
		// words gives the command and its fixed arguments. rest keeps everything after the command
		// word, so paths containing spaces survive. Commands that need a trailing value cut rest
		// at its last space.
		string[] words = line.Trim().Split(' ');
		string rest = line.Trim().Substring(words[0].Length).Trim();
		var keys = new List<KeyCode>();
		var touches = new List<Touch>();
		switch (words[0])
		{
			case "send":
				// Words after the method name are joined back with spaces into one argument. With
				// only a type and a method, the argument is null.
				send(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
				break;
			case "tap":
				// The tapped object becomes the selected one before its click runs. It stays
				// selected even when the button is not interactable, and either way the command
				// ends with one frame.
				EventSystem.current.currentSelectedGameObject = at(rest);
				if (at(rest).GetComponent<Button>().interactable) at(rest).GetComponent<Button>().onClick.Invoke();
				else Console.WriteLine("not interactable: " + rest);
				break;
			case "pointer":
				{
					int cut = rest.LastIndexOf(' ');
					// The last word names the phase, with its first letter raised. For example
					// "pointer Canvas/Doll 1 down" gives "Down", so every component on that object
					// that implements IPointerDownHandler gets OnPointerDown with a fresh
					// PointerEventData.
					string phase = char.ToUpper(rest[cut + 1]) + rest.Substring(cut + 2);
					foreach (Component c in at(rest.Substring(0, cut)).GetComponents<Component>())
						if (c.GetType().GetInterface("IPointer" + phase + "Handler") != null)
							c.GetType().GetMethod("OnPointer" + phase).Invoke(c, new object[] { new PointerEventData() });
					break;
				}
			case "hold":
				EventSystem.current.currentSelectedGameObject = at(rest);
				at(rest).GetComponent<LongPressEventTrigger>().onLongPress.Invoke();
				break;
			case "set":
				{
					int cut = rest.LastIndexOf(' ');
					GameObject go = at(rest.Substring(0, cut));
					string value = rest.Substring(cut + 1);
					// The value is the text after the last space, so it cannot hold a space. A
					// Slider takes precedence over an InputField, and the word made of two double
					// quotes stands for empty text.
					if (go.GetComponent<Slider>() != null) go.GetComponent<Slider>().value = float.Parse(value, CultureInfo.InvariantCulture);
					else go.GetComponent<InputField>().text = value == "\"\"" ? "" : value;
					break;
				}
			case "scroll":
				{
					int cut = rest.LastIndexOf(' ');
					at(rest.Substring(0, cut)).GetComponent<EnhancedScroller>().ScrollPosition = float.Parse(rest.Substring(cut + 1), CultureInfo.InvariantCulture);
					break;
				}
			case "key":
				// Every key command presses Escape, whatever words follow it.
				keys.Add(KeyCode.Escape);
				break;
			case "touch":
				touches.AddRange(touchesFrom(words.Skip(1).ToArray()));
				break;
			case "trigger":
				{
					int cut = rest.LastIndexOf(' ');
					// Unless rest ends in "enter", the exit message is sent.
					at(rest.Substring(0, cut)).SendMessage(rest.EndsWith("enter") ? "OnTriggerEnter2D" : "OnTriggerExit2D", new Collider2D());
					break;
				}
			case "answer":
				// The dialog is tried first, and gets true only for "yes". The permission prompt
				// is tried only when that returns false, and gets true only for "grant", so one
				// command answers at most one of them.
				if (!AndroidDialog.answer(words[1] == "yes") && !PermissionsManager.answer(words[1] == "grant"))
					Console.WriteLine("nothing to answer");
				break;
			case "photo":
				// "photo none" clears the photo; otherwise the next two words are the texture's
				// width and height.
				MediaLibrary.photo = words[1] == "none" ? null : new Texture2D(int.Parse(words[1]), int.Parse(words[2]));
				break;
			case "adclick":
				ChartboostSDK.Chartboost.click();
				break;
			case "wait":
				// Returns before the shared ending, as show and quit also do, so no input is set
				// and no extra frame runs beyond the computed count.
				frames((int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime));
				return;
			case "show":
				Console.Write(show());
				return;
			case "quit":
				Engine.quit = true;
				return;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				return;
		}
		// Input from key and touch applies to this one frame only; frames() clears it afterwards.
		Engine.setInput(keys, touches);
		frames(1);
	}

	/// <summary>
	/// The touches of the previous touch command, matched to the new ones by index to compute
	/// movement.
	/// </summary>
	Touch[] _lastTouches = new Touch[0];

	/// <summary>touch PHASE X Y [PHASE X Y]: one finger, or two; each moved by its distance from its last touch.</summary>
	IEnumerable<Touch> touchesFrom(string[] words)
	{
		var touches = new List<Touch>();
		// Reads groups of three words. An incomplete last group is ignored, so "touch began 10 20
		// moved" yields one finger.
		for (int i = 0; i + 2 < words.Length; i += 3)
		{
			Touch touch = new Touch { phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), words[i], true) };
			touch.position = new Vector2(float.Parse(words[i + 1], CultureInfo.InvariantCulture), float.Parse(words[i + 2], CultureInfo.InvariantCulture));
			// A finger that is not beginning moves by its position minus the same-index finger of
			// the last command. For example, last (100,100) and now "moved 130 90" gives
			// deltaPosition (30,-10). A Began finger, or one with no earlier counterpart, keeps a
			// zero delta.
			if (touch.phase != TouchPhase.Began && touches.Count < _lastTouches.Length) touch.deltaPosition = touch.position - _lastTouches[touches.Count].position;
			touches.Add(touch);
		}
		// Replaces the stored touches even when this command parsed none.
		return _lastTouches = touches.ToArray();
	}

	/// <summary>What a scene button's or an animation event's call does.</summary>
	public static void send(string type, string method, string arg)
	{
		// Compares the type's short name against the components of active objects in all() order
		// and takes the first match.
		Component target = all().SelectMany(go => go.GetComponents<Component>()).FirstOrDefault(c => c.GetType().Name == type);
		if (target == null) throw new ArgumentException("no active " + type);
		// The key is built as in Scenes.button, where a null arg adds nothing after the space. So
		// "send Menu onButtonPressed 15" selects the Menu's badge start button; with no registered
		// button, the selection becomes null.
		Scenes.pressedButtons.TryGetValue(type + "." + method + " " + arg, out GameObject pressed);
		EventSystem.current.currentSelectedGameObject = pressed;
		MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		// Every parameter receives the same argument converted to its type, e.g. "15" becomes int
		// 15. Without an argument, each parameter gets null.
		object[] args = m.GetParameters().Select(p => arg == null ? null : Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
		// Exceptions thrown inside the method arrive wrapped in TargetInvocationException, which
		// Main unwraps for its message.
		m.Invoke(target, args);
	}

	public static string show()
	{
		// The first line names the current scene. Each active object then follows in all() order,
		// with its notable state after a colon, joined by "; ".
		var lines = new List<string> { "scene " + Engine.currentScene };
		foreach (GameObject go in all())
		{
			var parts = new List<string>();
			foreach (Component c in go.GetComponents<Component>())
			{
				if (c is Text t && t.text != "") parts.Add("\"" + t.text + "\"");
				// A colour is listed only when it differs from opaque white.
				if (c is Text tc && !tc.color.Equals(new Color(1, 1, 1, 1))) parts.Add("colour " + tc.color);
				if (c is TMPro.TextMeshProUGUI tmp && tmp.text != "") parts.Add("\"" + tmp.text + "\"");
				if (c is Image i && i.sprite != null) parts.Add("sprite " + i.sprite.name + (i.enabled ? "" : " (hidden)"));
				if (c is Button b && !b.interactable) parts.Add("not interactable");
				// Triggers come first, then bools as name=value.
				if (c is Animator a && a.triggers.Count + a.bools.Count > 0) parts.Add("animator " + string.Join(", ", a.triggers.Concat(a.bools.Select(p => p.Key + "=" + p.Value))));
				if (c is AudioSource s && s.isPlaying) parts.Add("playing at volume " + s.volume.ToString(CultureInfo.InvariantCulture));
				if (c is Slider sl) parts.Add("value " + sl.value.ToString(CultureInfo.InvariantCulture));
				if (c is InputField f) parts.Add("input \"" + f.text + "\"");
				// At most two decimals, so 0.5 prints as "0.5" and 1 as "1".
				if (c is CanvasGroup g) parts.Add("alpha " + g.alpha.ToString("0.##", CultureInfo.InvariantCulture));
				// CurrentScreen is shown one-based, so the first page prints as "page 1".
				if (c is HorizontalScrollSnap snap) parts.Add("page " + (snap.CurrentScreen() + 1));
				if (c is EnhancedScroller sc) parts.Add("position " + sc.ScrollPosition.ToString(CultureInfo.InvariantCulture));
			}
			lines.Add(path(go) + (parts.Count > 0 ? ": " + string.Join("; ", parts) : ""));
		}
		return string.Join(Environment.NewLine, lines) + Environment.NewLine;
	}

	public static void Main(string[] args)
	{
		// The save folder is the first argument, or "save" when none is given.
		Host host = new Host(args.Length > 0 ? args[0] : "save");
		string line;
		// Stops at end of input or once a command has set Engine.quit. Blank lines are skipped
		// without running a frame.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "") continue;
			try { host.run(line); }
			catch (Exception e) { Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message); }
		}
	}
}

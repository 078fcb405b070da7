// The host's part of the game: starts GameInterface on a scene and runs the player's commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerHost
{
	/// <summary>
	/// Every Host.Frame call steps by this length; wait turns its seconds into a count of these
	/// steps.
	/// </summary>
	const float FRAME = 0.02f;

	public PlayerHost(string scene)
	{
		new GameObject("GameInterface").AddComponent<GameInterface>();
		Application.LoadLevel(scene);
		Host.Frame(FRAME);
	}

	public string Run(string line)
	{
		// Splits into at most three parts and keeps the rest whole: "send Canvas/Btn Buy 5" gives
		// send, Canvas/Btn and "Buy 5".
		string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return "";
		try
		{
			return Command(words[0], words.Skip(1).ToArray());
		}
		catch (Exception e)
		{
			// Reflection calls, such as the ones open makes, wrap the real error in
			// TargetInvocationException, so the inner exception is reported instead.
			if (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			return "error: " + e.GetType().Name + ": " + e.Message;
		}
	}

	string Command(string name, string[] args)
	{
		switch (name)
		{
			case "wait":
				// Rounds the seconds to a count of FRAME steps: "wait 1" gives 1 / 0.02 = 50, and
				// rounding stops a quotient such as 49.999 from dropping to 49.
				for (int i = (int)Math.Round(float.Parse(args[0], CultureInfo.InvariantCulture) / FRAME); i > 0; i--)
					Host.Frame(FRAME);
				return "";
			case "screen":
				return Screen();
			case "tree":
				StringBuilder tree = new StringBuilder();
				Print(Object(args[0]).transform, 0, false, tree);
				return tree.ToString();
			case "click":
			case "down":
			case "up":
				Pointer(name, Object(args[0]));
				break;
			case "key":
				Host.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), args[0]));
				break;
			case "axis":
				// Axis names may hold spaces, so the arguments are joined again and cut at the
				// last space: "axis Mouse X 0.5" sets "Mouse X" to 0.5.
				string axis = string.Join(" ", args);
				int cut = axis.LastIndexOf(' ');
				Host.SetAxis(axis.Substring(0, cut), float.Parse(axis.Substring(cut + 1), CultureInfo.InvariantCulture));
				return "";
			case "type":
				Object(args[0]).GetComponent<InputField>().text = args.Length > 1 ? args[1] : "";
				break;
			case "open":
				Open(args[0]);
				break;
			case "send":
				// An argument that parses as an int is sent as an int, and otherwise as a string:
				// "Buy 5" sends 5, and "Say hi there" sends "hi there".
				string[] call = args[1].Split(' ', 2);
				int number;
				if (call.Length < 2)
					Object(args[0]).SendMessage(call[0]);
				else if (int.TryParse(call[1], out number))
					Object(args[0]).SendMessage(call[0], number);
				else
					Object(args[0]).SendMessage(call[0], call[1]);
				break;
			case "quit":
				return "";
			default:
				throw new ArgumentException("unknown command " + name);
		}
		// Commands that reach the break get one more Host.Frame before the answer; the others
		// return without it.
		Host.Frame(FRAME);
		return "";
	}

	static GameObject Object(string path)
	{
		GameObject go = Host.Find(path);
		if (go == null)
			throw new ArgumentException("no object " + path);
		return go;
	}

	/// <summary>
	/// Calls the handlers on the object's own components directly, with an event whose press and
	/// enter targets are the object, so no raycast or parent handler takes part.
	/// </summary>
	static void Pointer(string kind, GameObject go)
	{
		if (!go.activeInHierarchy)
			throw new ArgumentException(go.name + " is not active");
		PointerEventData data = new PointerEventData(EventSystem.current) { pointerPress = go, pointerEnter = go };
		if (kind == "up")
			Host.MouseButtonUp(0);
		foreach (Component c in go.GetComponents<Component>())
		{
			if (kind == "click" && c is IPointerClickHandler)
				((IPointerClickHandler)c).OnPointerClick(data);
			else if (kind == "down" && c is IPointerDownHandler)
				((IPointerDownHandler)c).OnPointerDown(data);
			else if (kind == "up" && c is IPointerUpHandler)
				((IPointerUpHandler)c).OnPointerUp(data);
		}
	}

	// UIManager.Instance.CreateAndGetUIPage<Panel>(null, …), then Show.
	static void Open(string panel)
	{
		// Assembly.GetType needs the full type name, namespace included.
		Type type = typeof(GameInterface).Assembly.GetType(panel);
		if (type == null)
			throw new ArgumentException("no panel " + panel);
		// Uses the first method with that name and passes null for every parameter, which
		// reflection turns into the default for value types.
		MethodInfo create = typeof(UIManager).GetMethods().First(m => m.Name == "CreateAndGetUIPage").MakeGenericMethod(type);
		object page = create.Invoke(UIManager.Instance, new object[create.GetParameters().Length]);
		if (page == null)
			throw new ArgumentException("no view for " + panel);
		type.GetMethod("Show", Type.EmptyTypes).Invoke(page, null);
	}

	static string Screen()
	{
		StringBuilder sb = new StringBuilder("scene " + Application.loadedLevelName + "\n");
		// Only roots named Canvas are printed, and only their active objects.
		foreach (GameObject root in Host.Roots.ToArray())
		{
			if (root.name == "Canvas")
				Print(root.transform, 0, true, sb);
		}
		// Audio is collected from every root, inactive children included, with one line for each
		// source that is playing.
		foreach (GameObject root in Host.Roots.ToArray())
			foreach (AudioSource audio in root.GetComponentsInChildren<AudioSource>(true))
				if (audio.isPlaying)
					sb.Append("audio " + audio.name + (audio.clip != null ? " " + audio.clip.name : "") + "\n");
		return sb.ToString();
	}

	// One line an object: its name, texts, input, image sprite and fill; inactive ones are skipped (activeOnly) or marked.
	static void Print(Transform tf, int depth, bool activeOnly, StringBuilder sb)
	{
		GameObject go = tf.gameObject;
		if (activeOnly && !go.activeSelf)
			return;
		sb.Append(new string(' ', depth * 2)).Append(go.name);
		if (!go.activeSelf)
			sb.Append(" (off)");
		foreach (Text text in go.GetComponents<Text>())
			sb.Append(" \"" + text.text + "\"");
		foreach (InputField input in go.GetComponents<InputField>())
			sb.Append(" input \"" + input.text + "\"");
		foreach (Image image in go.GetComponents<Image>())
		{
			Sprite sprite = image.overrideSprite;
			// Fill is shown only below 1, with up to two decimals: 0.456 prints "fill 0.46".
			sb.Append(" [" + (sprite != null ? sprite.name : "") + (image.fillAmount < 1 ? " fill " + image.fillAmount.ToString("0.##") : "") + "]");
		}
		sb.Append("\n");
		for (int i = 0; i < tf.childCount; i++)
			Print(tf.GetChild(i), depth + 1, activeOnly, sb);
	}
}

// Stands in for the device and its player: loads a scene, then plays typed commands from stdin.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// `Player SCENE` loads the scene, then reads one command a line (EOF = quit):
/// click PATH | toggle PATH on|off | type PATH TEXT | key NAME | tap PATH | drag X1 Y1 X2 Y2 |
/// hold PATH SECONDS | wait SECONDS | show | scene | quit. The game's log is printed as it goes; Application.Quit ends it.
/// </summary>
public static class Program
{
	const int FRAMES_AFTER_COMMAND = 3;
	const int DRAG_STEPS = 10;

	public static int Main(string[] _args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		Host.LoadScene(_args.Length > 0 ? _args[0] : "intro");
		RunFrames(FRAMES_AFTER_COMMAND);

		string line;
		while (null != (line = Console.ReadLine()))
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;

			Console.WriteLine("> " + line);
			if (line == "quit")
				break;

			Run(line);
			RunFrames(FRAMES_AFTER_COMMAND);
			// Application.Quit ends the game.
			if (Host.quitRequested)
				break;
		}
		return 0;
	}

	static void RunFrames(int _count)
	{
		for (int i = 0; i < _count; i++)
			Host.Frame();
	}

	static void Run(string _line)
	{
		string[] words = _line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (words[0])
			{
			case "click": Click(words[1]); break;
			case "toggle": SetToggle(words[1], words[2] == "on"); break;
			case "type": TypeText(words[1], _line.Substring(_line.IndexOf(' ')).TrimStart().Substring(words[1].Length).Trim()); break;
			case "key": Input.PressKey(Enum.Parse<KeyCode>(words[1], true)); break;
			case "tap": Tap(words[1]); break;
			case "drag": Drag(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4])); break;
			case "hold": Hold(words[1], Number(words[2])); break;
			case "wait": Host.Wait(Number(words[1])); break;
			case "show": Show(); break;
			case "scene": Console.WriteLine("scene: " + Host.activeScene); break;
			default: Console.WriteLine("unknown command: " + words[0]); break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			Console.WriteLine("bad command: " + _line);
		}
	}

	/// <summary>
	/// Runs the scripts' listeners; an exception is logged as the engine does, and play goes on.
	/// </summary>
	static void Script(Action _call)
	{
		try
		{
			_call();
		}
		catch (Exception e)
		{
			Debug.LogException(e);
		}
	}

	static float Number(string _word)
	{
		return float.Parse(_word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The live object at PATH, or null after printing "no object: PATH".
	/// </summary>
	static GameObject Find(string _path)
	{
		GameObject go = Host.Find(_path);
		if (null == go)
			Console.WriteLine("no object: " + _path);
		return go;
	}

	static T FindPart<T>(string _path) where T : Component
	{
		GameObject go = Find(_path);
		if (null == go)
			return null;

		T part = go.GetComponent<T>();
		if (null == part)
			Console.WriteLine("no " + typeof(T).Name + ": " + _path);
		else if (!go.activeInHierarchy)
			Console.WriteLine("not active: " + _path);
		else
			return part;
		return null;
	}

	static void Click(string _path)
	{
		Button button = FindPart<Button>(_path);
		if (null == button)
			return;
		if (!button.interactable)
		{
			Console.WriteLine("disabled: " + _path);
			return;
		}
		Script(button.onClick.Invoke);
	}

	static void SetToggle(string _path, bool _isOn)
	{
		Toggle toggle = FindPart<Toggle>(_path);
		if (null != toggle && toggle.interactable)
			Script(() => toggle.isOn = _isOn);
	}

	static void TypeText(string _path, string _text)
	{
		InputField field = FindPart<InputField>(_path);
		if (null != field && field.interactable)
			Script(() => { field.text = _text; field.onEndEdit.Invoke(_text); });
	}

	/// <summary>
	/// Presses and releases the mouse over the object's screen point (3D picking).
	/// </summary>
	static void Tap(string _path)
	{
		GameObject go = Find(_path);
		if (null == go || null == Camera.main)
			return;

		Vector3 pos = Camera.main.WorldToScreenPoint(go.transform.position);
		Input.SetMouse(pos, true);
		Host.Frame();
		Input.SetMouse(pos, false);
	}

	/// <summary>
	/// Presses at (X1, Y1), moves to (X2, Y2) over a few frames and releases there.
	/// </summary>
	static void Drag(float _x1, float _y1, float _x2, float _y2)
	{
		for (int i = 0; i <= DRAG_STEPS; i++)
		{
			float t = (float)i / DRAG_STEPS;
			Input.SetMouse(new Vector3(_x1 + (_x2 - _x1) * t, _y1 + (_y2 - _y1) * t, 0), true);
			Host.Frame();
		}
		Input.SetMouse(new Vector3(_x2, _y2, 0), false);
	}

	/// <summary>
	/// Presses a hold button (UIButton), runs SECONDS of frames and releases it.
	/// </summary>
	static void Hold(string _path, float _seconds)
	{
		UIButton button = FindPart<UIButton>(_path);
		if (null == button)
			return;
		button.OnPointerDown();
		Host.Wait(_seconds);
		button.OnPointerUp();
	}

	/// <summary>
	/// Every active object by path: "text" for a Text, [on]/[off] for a Toggle, [disabled] for a
	/// Selectable that is not interactable.
	/// </summary>
	static void Show()
	{
		foreach (GameObject root in Host.Roots())
			ShowTree(root);
	}

	static void ShowTree(GameObject _go)
	{
		if (!_go.activeSelf)
			return;

		StringBuilder line = new StringBuilder(Host.PathOf(_go));
		Text text = _go.GetComponent<Text>();
		if (null != text)
			line.Append(" \"").Append((text.text ?? "").Replace("\n", "\\n")).Append('"');
		Toggle toggle = _go.GetComponent<Toggle>();
		if (null != toggle)
			line.Append(toggle.isOn ? " [on]" : " [off]");
		Selectable selectable = _go.GetComponent<Selectable>();
		if (null != selectable && !selectable.interactable)
			line.Append(" [disabled]");
		Console.WriteLine(line.ToString());

		for (int i = 0; i < _go.transform.childCount; i++)
			ShowTree(_go.transform.GetChild(i).gameObject);
	}
}

// The start of the game, doing Unity's part: it loads the scenes of Scenes.cs on the engine stand-in, starting at
// build index 0, and runs frames while it reads the player's commands, one a line.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program
{
	const string Help = "commands: click <button text or texture>, mouse <object>, send <object> <message> [value], key <Escape|P>, "
		+ "wait <seconds>, set <object> <component> <field> <value>, destroy <object>, pause, resume, load <scene>, list";

	/// <summary>The argument names the PlayerPrefs file, playerprefs.txt by default.</summary>
	public static void Main(string[] args)
	{
		Engine.Echo = true;
		Start(args.Length > 0 ? args[0] : "playerprefs.txt");
		Console.WriteLine(Help);
		Console.WriteLine(Do("wait 0"));
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			Console.WriteLine(Do(line));
		// Unity writes PlayerPrefs when the application quits.
		PlayerPrefs.Save();
	}

	public static void Start(string prefsFile)
	{
		Engine.Start(prefsFile, Scenes.Names, Scenes.Builders);
	}

	/// <summary>Carries out one command, runs frames until its effect is drawn, and returns the scene's name and
	/// what the last OnGUI pass drew, or a short message when the command can't be carried out.</summary>
	public static string Do(string line)
	{
		string[] words = line.Trim().Split(new char[] { ' ' }, 2);
		string rest = words.Length > 1 ? words[1] : "";
		string[] args = rest.Split(' ');
		GameObject target = GameObject.Find(args[0]);
		if (!target && Array.IndexOf(new string[] { "mouse", "send", "set", "destroy" }, words[0]) >= 0)
			return "no active object named " + args[0];
		KeyCode key;
		float seconds;
		switch (words[0])
		{
		case "click":
			if (!Engine.Click(rest)) return "no button " + rest + " was drawn";
			break;
		case "mouse":
			target.SendMessage("OnMouseDown", null);
			break;
		case "send":
			if (args.Length < 2) return "send <object> <message> [value]";
			int number;
			target.SendMessage(args[1], args.Length < 3 ? null : int.TryParse(args[2], out number) ? (object)number : args[2]);
			break;
		case "key":
			if (!Enum.TryParse(rest, out key)) return "no key " + rest;
			Engine.Press(key);
			break;
		case "wait":
			if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return "wait <seconds>";
			Engine.Wait(seconds);
			break;
		case "set":
			string error = Set(target, args);
			if (error != null) return error;
			break;
		case "destroy":
			UnityEngine.Object.DestroyImmediate(target);
			break;
		case "pause":
		case "resume":
			Engine.Pause(words[0] == "pause");
			break;
		case "load":
			Application.LoadLevel(rest);
			break;
		case "list":
			return string.Join("\n", Engine.Objects());
		default:
			return "unknown command " + words[0] + "; " + Help;
		}
		// Frames until two have passed without a scene load: a new screen draws all of itself on its second pass.
		for (int quiet = 0, i = 0; quiet < 2 && i < 20; i++)
			quiet = Engine.Frame() ? 0 : quiet + 1;
		return "scene: " + Application.loadedLevelName + (Engine.QuitRequested ? " (quit)" : "") + "\n  " + string.Join("\n  ", Engine.Drawn);
	}

	/// <summary>Sets a public field as the inspector does: set object component field value.</summary>
	static string Set(GameObject target, string[] args)
	{
		if (args.Length < 4) return "set <object> <component> <field> <value>";
		Component component = target.GetComponent(args[1]);
		FieldInfo field = component == null ? null : component.GetType().GetField(args[2]);
		if (field == null) return "no field " + args[2] + " on a " + args[1] + " of " + args[0];
		string value = string.Join(" ", args, 3, args.Length - 3);
		try
		{
			field.SetValue(component, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
			return null;
		}
		catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
		{
			return "not a " + field.FieldType.Name + ": " + value;
		}
	}
}

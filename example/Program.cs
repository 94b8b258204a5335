// The start: registers the scenes, loads "Main", then runs frames and turns the player's typed
// commands into touches, one command a line, until the input ends. What the stand-ins log is
// printed as it happens.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Application.LoadLevel("Main");
		Player.Wait(0.5f);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length > 0)
				Player.Run(line.Trim());
		}
	}
}

// The player's hand on the device: touches, tilt, the back key and the passing of time.
public static class Player
{
	public const float frameTime = 1f / 60f;

	public static void Run(string command)
	{
		Console.WriteLine("> " + command);
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words[0])
		{
		case "tap":
			Tap(command.Substring(4).Trim());
			break;
		case "drag":
			Drag(Number(words[1]), Number(words[2]));
			break;
		case "tilt":
			Host.SetAcceleration(new Vector3(Number(words[1]), Number(words[2]), 0f));
			Frames(1);
			break;
		case "key":
			Host.PressKey(KeyCode.Escape);
			Frames(1);
			break;
		case "wait":
			Wait(Number(words[1]));
			break;
		case "yes":
		case "no":
			if (!AVMsgBox.Answer(words[0] == "yes" ? AVMsgBoxResponse.YES : AVMsgBoxResponse.NO))
				Console.WriteLine("No message box is open");
			Frames(1);
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine("Commands: tap NAME, drag DX DY, tilt X Y, key escape, wait SECONDS, yes, no, show");
			break;
		}
	}

	private static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Host.Step(frameTime);
	}

	public static void Wait(float seconds)
	{
		Frames((int)Math.Round(seconds / frameTime));
	}

	// A touch down and up on the named visible object, at the centre of its collider.
	public static bool Tap(string name)
	{
		GameObject target = GameObject.Find(name);
		if (target == null)
		{
			Console.WriteLine("Nothing visible is named " + name);
			return false;
		}
		Vector3 point = target.transform.position;
		BoxCollider box = target.GetComponent<BoxCollider>();
		if (box != null)
			point = point + Vector3.Scale(target.transform.lossyScale, box.center);
		Vector2 screenPoint = Camera.main.WorldToScreenPoint(point);
		Host.SetTouches(new Touch(TouchPhase.Began, screenPoint, new Vector2(0f, 0f)));
		Frames(1);
		Host.SetTouches(new Touch(TouchPhase.Ended, screenPoint, new Vector2(0f, 0f)));
		Frames(2);
		return true;
	}

	// A touch from the screen's centre dragged dx, dy pixels over ten frames, then lifted.
	public static void Drag(float dx, float dy)
	{
		Vector2 point = new Vector2(Screen.width / 2f, Screen.height / 2f);
		Host.SetTouches(new Touch(TouchPhase.Began, point, new Vector2(0f, 0f)));
		Frames(1);
		for (int i = 0; i < 10; i++)
		{
			point = new Vector2(point.x + dx / 10f, point.y + dy / 10f);
			Host.SetTouches(new Touch(TouchPhase.Moved, point, new Vector2(dx / 10f, dy / 10f)));
			Frames(1);
		}
		Host.SetTouches(new Touch(TouchPhase.Ended, point, new Vector2(0f, 0f)));
		Frames(2);
	}

	// The visible screens and buttons, every visible text, the reticule and the sounds playing.
	public static void Show()
	{
		string visible = "";
		foreach (GameObject screen in Scenes.screens)
		{
			if (screen.activeInHierarchy)
				visible += " " + screen.name;
		}
		Console.WriteLine("Screens:" + visible);
		string buttons = "";
		foreach (ButtonHandler button in UnityEngine.Object.FindObjectsOfType<ButtonHandler>())
			buttons += " " + button.name;
		Console.WriteLine("Buttons:" + buttons);
		foreach (tk2dTextMesh text in UnityEngine.Object.FindObjectsOfType<tk2dTextMesh>())
		{
			if (text.text.Length > 0)
				Console.WriteLine("  " + text.name + ": " + text.text);
		}
		GameObject reticule = GameObject.Find("Reticule");
		if (reticule != null)
			Console.WriteLine("Reticule at " + reticule.transform.position);
		string sounds = "";
		foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
		{
			if (source.isPlaying)
				sounds += " " + source.clip.name;
		}
		Console.WriteLine("Playing:" + sounds);
	}
}

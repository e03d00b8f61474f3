// Runs the game loop and turns typed commands into input; prints what is on the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>
/// Carries the output writer and how many played sounds have already been reported; Program creates
/// one per session, calls Start once, then feeds each console line to Execute.
/// </summary>
public class Driver
{
	private readonly TextWriter m_Out;
	/// <summary>
	/// Count of Engine.PlayedSounds entries already printed by show, so each show lists only sounds
	/// played since the previous one. For example, with 5 played and 3 shown it prints the last 2,
	/// then stores 5.
	/// </summary>
	private int m_SoundsShown;

	public Driver(TextWriter output)
	{
		m_Out = output;
	}

	// Registers the scenes, loads scene 0 and runs its first frame.
	public void Start()
	{
		Scenes.Register();
		Engine.LoadFirstScene();
		// One frame runs before any command is read, so a show straight after Start sees the first
		// scene after a frame.
		Engine.Frame();
	}

	// Runs one command line; false when the player quits.
	public bool Execute(string line)
	{
		// Only spaces separate words and empty entries are dropped, so "tap  PlayButton" with two
		// spaces still gives two words.
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return true;
		// A missing word (for example "drag 1 2") raises IndexOutOfRangeException and an
		// unparsable number raises FormatException. Both are reported as a bad command and the
		// loop goes on; other exceptions pass through.
		try
		{
			switch (words[0])
			{
				case "tap":
					// The optional third word picks among same-named buttons: "tap RestartButton
					// 2" takes the second match, and no third word means 1.
					Button button = Find<Button>(words[1], words.Length > 2 ? int.Parse(words[2]) : 1);
					// Find has already reported a missing button, so this message only appears
					// when a button was found but Engine.Click returned false.
					if (button != null && !Engine.Click(button))
						m_Out.WriteLine(words[1] + " is not interactable");
					// The frame runs even when nothing was found, so every tap advances the game
					// by one frame.
					Engine.Frame();
					break;
				case "drag":
					Drag(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4]));
					break;
				case "slide":
					Slider slider = Find<Slider>(words[1], 1);
					if (slider != null)
						slider.value = Number(words[2]);
					Engine.Frame();
					break;
				case "type":
					InputField field = Find<InputField>(words[1], 1);
					if (field != null)
						field.text = string.Join(" ", words.Skip(2));
					Engine.Frame();
					break;
				case "wait":
					Engine.Run(Number(words[1]));
					break;
				case "show":
					Show();
					break;
				case "quit":
					// The only path that returns false, which ends Program's read loop.
					return false;
				default:
					m_Out.WriteLine("commands: tap NAME [N], drag X0 Y0 X1 Y1, slide NAME VALUE, type NAME TEXT, wait SECONDS, show, quit");
					break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
		{
			m_Out.WriteLine("bad command: " + line.Trim());
		}
		return true;
	}

	// Press at the first point, move to the second over a third of a second, release there.
	private void Drag(float x0, float y0, float x1, float y1)
	{
		const int steps = 20;
		// With 20 steps, i runs from 0 to 20, giving 21 pressed frames at t = 0, 0.05 … 1, so the
		// first frame is exactly at the start point and the last exactly at the end point.
		for (int i = 0; i <= steps; i++)
		{
			Engine.SetMouse(true, Vector2.Lerp(new Vector2(x0, y0), new Vector2(x1, y1), i / (float)steps));
			Engine.Frame();
		}
		// The release is a separate frame at the end point after the 21 pressed frames.
		Engine.SetMouse(false, new Vector2(x1, y1));
		Engine.Frame();
	}

	// The n-th active object of that name carrying a T, in creation order.
	private T Find<T>(string name, int n) where T : Component
	{
		// Matches exact names on active objects only. Skip(n - 1) selects the n-th match; an n of
		// 0 or less skips nothing, and fewer than n matches gives null.
		T found = UnityEngine.Object.FindObjectsOfType<T>().Where(c => c.gameObject.name == name && c.gameObject.activeInHierarchy).Skip(n - 1).FirstOrDefault();
		if (found == null)
			m_Out.WriteLine("no active " + typeof(T).Name + " named " + name);
		return found;
	}

	private void Show()
	{
		m_Out.WriteLine("== " + Application.loadedLevelName + " ==");
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
		{
			// Disabled, inactive and empty labels are left out. Newlines become " / " so each
			// label prints on one line.
			if (text.enabled && text.gameObject.activeInHierarchy && !string.IsNullOrEmpty(text.text))
				m_Out.WriteLine("  " + text.gameObject.name + ": " + text.text.Replace("\n", " / "));
		}
		List<string> buttons = UnityEngine.Object.FindObjectsOfType<Button>()
			.Where(b => b.gameObject.activeInHierarchy && b.enabled)
			.Select(b => b.interactable ? b.gameObject.name : "(" + b.gameObject.name + ")").ToList();
		m_Out.WriteLine("buttons: " + string.Join(", ", buttons));
		m_Out.WriteLine("sounds: " + string.Join(", ", Engine.PlayedSounds.Skip(m_SoundsShown).Select(s => s.Clip)));
		m_SoundsShown = Engine.PlayedSounds.Count;
		// The George line needs both the GameManager instance and its player state, so scenes
		// without them print only labels, buttons and sounds.
		if (GameManager.Instance != null && GameManager.Instance._playerState != null)
		{
			PlayerStateData george = GameManager.Instance._playerState;
			Vector3 at = george.transform.position;
			// Coordinates print with two decimals in invariant culture, and height is floored, so
			// 12.7 prints as 12'.
			m_Out.WriteLine("george: " + george.currentState + " at (" + at.x.ToString("0.00", CultureInfo.InvariantCulture) + ", "
				+ at.y.ToString("0.00", CultureInfo.InvariantCulture) + "), height " + Mathf.FloorToInt(GameManager.Instance.heightAttained) + "'");
			if (TerrainGeneration.Instance != null)
				m_Out.WriteLine("branches above: " + string.Join(" ", TerrainGeneration.Instance.instantiatedPlatforms
					.Select(p => p.GetComponent<Platform>().latchPoint.transform.position).Where(p => p.y > at.y + 0.5f).Take(3)
					.Select(p => "(" + p.x.ToString("0.00", CultureInfo.InvariantCulture) + ", " + p.y.ToString("0.00", CultureInfo.InvariantCulture) + ")")));
		}
	}

	private static float Number(string word)
	{
		// Invariant culture means "0.5" parses the same on every machine, while "0,5" throws
		// FormatException and is reported as a bad command.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
}

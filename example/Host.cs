using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's part of the Unity player: starts the run, presses and waits at 30 frames a second
/// of game time, and tells what the screen shows.
/// </summary>
public static class Host {
	public const float FrameTime = 1 / 30f;
	static bool android;

	public static void Start(bool onAndroid) {
		android = onAndroid;
		Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		Scenes.Register(android);
		Player.Start(0);
		Frames(1);
	}

	static int Count(float seconds) {
		return (int)Math.Round(seconds / FrameTime);
	}

	public static void Frames(int count) {
		for (int i = 0; i < count && !Player.quit; i++) {
			Player.Frame(FrameTime);
		}
	}

	static void Press(params Vector2[] screen) {
		if (android) {
			Input.SetTouches(screen);
		} else {
			Input.SetMouse(true, screen[0]);
		}
	}

	static void Release() {
		Input.SetMouse(false, Input.mousePosition);
	}

	/// <summary>
	/// TARGET pressed for one frame, then released for one frame.
	/// </summary>
	public static void Tap(string target) {
		Hold(target, 0);
	}

	/// <summary>
	/// TARGET pressed for that long (one frame at least), then released for one frame.
	/// </summary>
	public static void Hold(string target, float seconds) {
		Vector2 screen = Scenes.camera2d.WorldToScreenPoint(Target(target));
		for (int i = 0; i < Math.Max(1, Count(seconds)) && !Player.quit; i++) {
			Press(screen);
			Frames(1);
		}
		Wait(FrameTime);
	}

	public static void Wait(float seconds) {
		Release();
		Frames(Count(seconds));
	}

	/// <summary>
	/// Two touches either side of the screen's centre moving apart or together, 10 pixels a frame.
	/// </summary>
	public static void Pinch(bool apart, float seconds) {
		int frames = Count(seconds);
		for (int i = 0; i < frames && !Player.quit; i++) {
			float half = apart ? 50 + 5 * i : Math.Max(10, 50 + 5 * (frames - i));
			Press(new Vector2(UnityEngine.Screen.width / 2 - half, UnityEngine.Screen.height / 2),
			      new Vector2(UnityEngine.Screen.width / 2 + half, UnityEngine.Screen.height / 2));
			Frames(1);
		}
		Wait(FrameTime);
	}

	/// <summary>
	/// "X,Y" in the 2D camera's world units, or the centre of the visible button of that name.
	/// </summary>
	public static Vector3 Target(string target) {
		string[] xy = target.Split(',');
		float x, y;
		if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
		    && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
			return new Vector3(x, y, 0);
		}
		foreach (QuadButton button in Buttons()) {
			if (button.gameObject.name == target) {
				return Centre(button);
			}
		}
		throw new ArgumentException("nothing visible is called " + target);
	}

	static Vector3 Centre(QuadButton button) {
		if (button.bounds.w > 0) {
			return new Vector3((button.bounds.x0 + button.bounds.x1) / 2, (button.bounds.y0 + button.bounds.y1) / 2, 0);
		}
		return button.transform.position;
	}

	/// <summary>
	/// The visible buttons; a picture inside a button is part of it.
	/// </summary>
	static List<QuadButton> Buttons() {
		List<QuadButton> buttons = new List<QuadButton>();
		foreach (GameObject go in Player.Objects) {
			QuadButton button = go.GetComponent<QuadButton>();
			Transform parent = go.transform.parent;
			if (button != null && go.activeInHierarchy && (parent == null || parent.GetComponent<QuadButton>() == null)) {
				buttons.Add(button);
			}
		}
		return buttons;
	}

	/// <summary>
	/// The level, each visible button (name, centre, texture, label), each other visible text and,
	/// in a round, the main camera's position.
	/// </summary>
	public static string Describe() {
		StringBuilder screen = new StringBuilder("level " + Player.loadedLevel + "\n");
		HashSet<TextMesh> labels = new HashSet<TextMesh>();
		foreach (QuadButton button in Buttons()) {
			labels.Add(button.text);
			Renderer renderer = button.renderer;
			Texture texture = renderer == null ? null : renderer.material.mainTexture;
			Vector3 centre = Centre(button);
			screen.Append(string.Format(CultureInfo.InvariantCulture, "  button {0} at ({1:F2}, {2:F2})", button.gameObject.name, centre.x, centre.y) + " shows '" + (texture == null ? "" : texture.name) + "'");
			screen.Append(button.text == null || !button.text.gameObject.activeInHierarchy || button.text.text == "" ? "\n" : " \"" + button.text.text.Replace("\n", " ") + "\"\n");
		}
		foreach (GameObject go in Player.Objects) {
			TextMesh text = go.GetComponent<TextMesh>();
			if (text != null && go.activeInHierarchy && text.text != "" && !labels.Contains(text)) {
				screen.Append("  text " + go.transform.parent.gameObject.name + "/" + go.name + ": " + text.text.Replace("\n", " | ") + "\n");
			}
		}
		if (Player.loadedLevel == 1) {
			screen.Append("  camera at " + Camera.main.transform.position + "\n");
		}
		return screen.ToString();
	}

	/// <summary>
	/// Runs one typed command; false once the game has quit.
	/// </summary>
	public static bool Run(string line) {
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return true;
		}
		try {
			string last = words[words.Length - 1];
			switch (words[0]) {
				case "tap":
					Tap(string.Join(" ", words, 1, words.Length - 1));
					break;
				case "hold":
					Hold(string.Join(" ", words, 1, words.Length - 2), float.Parse(last, CultureInfo.InvariantCulture));
					break;
				case "wait":
					Wait(float.Parse(last, CultureInfo.InvariantCulture));
					break;
				case "pinch":
					Pinch(words[1] == "out", float.Parse(last, CultureInfo.InvariantCulture));
					break;
				case "quit":
					Application.Quit();
					break;
				default:
					Console.WriteLine("commands: tap TARGET | hold TARGET SECONDS | wait SECONDS | pinch in|out SECONDS | quit");
					return true;
			}
		} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
			Console.WriteLine(e.Message);
		}
		if (!Player.quit) {
			Console.Write(Describe());
		}
		return !Player.quit;
	}
}

using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene at a time, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a run through the example's host and its scenes, with a fresh save unless kept.
/// </summary>
static class Play {
	public static void Start(bool android = false, bool keepSave = false) {
		if (!keepSave) {
			File.Delete("PlayerPrefs.txt");
		}
		arkeeper.valdebex.unityInAppPurchase.MainInAppPurchase.bought = false;
		Host.Start(android);
	}

	/// <summary>
	/// The main menu after the splash, which lays out the screens from the given save.
	/// </summary>
	public static StartMenu Menu(bool android = false, Action save = null) {
		Start(android);
		if (save != null) {
			save();
		}
		Host.Wait(3.5f);
		return Get<StartMenu>();
	}

	public static MarketMenu Market(Action save = null, bool android = false) {
		Menu(android, save);
		Host.Tap("btnStart");
		Host.Tap("0,0");
		return Get<MarketMenu>();
	}

	public static GuiManager Round(Action save = null, bool android = false) {
		Market(save, android);
		Host.Tap("btnStart");
		Assert.Equal(1, Player.loadedLevel);
		return Get<GuiManager>();
	}

	public static T Get<T>() where T : Component {
		return (T)Get(typeof(T));
	}

	public static Component Get(Type type) {
		foreach (GameObject go in Player.Objects) {
			if (go.GetComponent(type) != null) {
				return go.GetComponent(type);
			}
		}
		return null;
	}

	public static string Output(Action action) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}
}

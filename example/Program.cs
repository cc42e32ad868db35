using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Does what Unity and the phone would: builds the game's scene, runs its frames at 30 a second, and reads the
/// player's input from standard input, one a line: "tap NAME" taps the button of that name on the screen, "back"
/// presses the back key, "wait SECONDS" lets the time pass. After each line it prints what the screen shows.
/// </summary>
public static class Program
{
	private const float FRAME_TIME = 1f / 30f;

	public static void Main()
	{
		GameScene scene = GameScene.Build();
		UnityPlayer.RunFrame(FRAME_TIME);
		Print(scene);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2);
			Console.WriteLine("> " + line.Trim());
			if (words[0] == "tap" && words.Length == 2)
			{
				Tap(scene, words[1]);
				UnityPlayer.RunFrame(FRAME_TIME);
			}
			else if (words[0] == "back")
			{
				UnityPlayer.RunFrame(FRAME_TIME, KeyCode.Escape);
			}
			else if (words[0] == "wait" && words.Length == 2)
			{
				for (float waited = 0f; waited < float.Parse(words[1], CultureInfo.InvariantCulture); waited += FRAME_TIME)
				{
					UnityPlayer.RunFrame(FRAME_TIME);
				}
			}
			else
			{
				Console.WriteLine("Type tap NAME, back, or wait SECONDS.");
				continue;
			}
			Print(scene);
		}
		// Unity writes the PlayerPrefs when the player quits.
		PlayerPrefs.Save();
	}

	private static void Tap(GameScene scene, string name)
	{
		foreach (tk2dUIItem button in OnScreen<tk2dUIItem>(scene))
		{
			if (string.Equals(button.gameObject.name, name, StringComparison.OrdinalIgnoreCase))
			{
				button.SimulateClick();
				return;
			}
		}
		Console.WriteLine("No button \"" + name + "\" on the screen.");
	}

	private static void Print(GameScene scene)
	{
		IMenu top = scene.Menus.TopMenu;
		Console.WriteLine("Screen: " + top.gameObject.name + (top == scene.Menus.ShopMenu ? " (tab " + scene.Menus.ShopTab + ", from " + scene.Menus.ShopOpenedFrom + ")" : ""));
		List<string> buttons = new List<string>();
		foreach (tk2dUIItem button in OnScreen<tk2dUIItem>(scene))
		{
			buttons.Add(button.gameObject.name);
		}
		Console.WriteLine("  Buttons: " + string.Join(", ", buttons));
		List<string> texts = new List<string>();
		foreach (tk2dTextMesh text in OnScreen<tk2dTextMesh>(scene))
		{
			texts.Add(text.gameObject.name + ": " + text.text);
		}
		Console.WriteLine("  Texts: " + string.Join(" | ", texts));
		foreach (tk2dClippedSprite bar in OnScreen<tk2dClippedSprite>(scene))
		{
			Console.WriteLine("  " + bar.gameObject.name + ": " + (bar.ClipRect.width * 100f).ToString("0") + "%");
		}
		if (scene.Missions.XPBarFill.gameObject.activeInHierarchy)
		{
			Console.WriteLine("  XP bar scale: " + scene.Missions.XPBarFill.scale);
		}
		Transform logo = scene.MainMenu.wobbleTween.transform;
		if (logo.gameObject.activeInHierarchy && logo.localScale.x != 1f)
		{
			Console.WriteLine("  Logo scale: " + logo.localScale);
		}
		TweenAlpha tapToPlay = scene.MainMenu.TapToPlayObject.GetComponent<TweenAlpha>();
		if (tapToPlay != null && tapToPlay.gameObject.activeInHierarchy && tapToPlay.value != 1f)
		{
			Console.WriteLine("  Tap to Play alpha: " + tapToPlay.value.ToString("0.##", CultureInfo.InvariantCulture));
		}
		List<string> rider = new List<string>();
		for (int i = 0; i < scene.Runner.transform.childCount; i++)
		{
			rider.Add(scene.Runner.transform.GetChild(i).gameObject.name);
		}
		Console.WriteLine("  Rider: " + string.Join(" on ", rider) + "; camera at " + scene.Camera.transform.position);
	}

	/// <summary>
	/// The scene's components of type T whose objects are active and inside the screen.
	/// </summary>
	private static List<T> OnScreen<T>(GameScene scene) where T : Component
	{
		List<T> found = new List<T>();
		List<Transform> open = new List<Transform>();
		foreach (GameObject root in scene.Roots)
		{
			open.Add(root.transform);
		}
		for (int i = 0; i < open.Count; i++)
		{
			GameObject go = open[i].gameObject;
			Vector3 position = open[i].position;
			if (go.activeInHierarchy && Math.Abs(position.x) <= UnityEngine.Screen.width / 2 && Math.Abs(position.y) <= UnityEngine.Screen.height / 2 && go.GetComponent<T>() != null)
			{
				found.Add(go.GetComponent<T>());
			}
			for (int child = 0; child < open[i].childCount; child++)
			{
				open.Insert(i + 1 + child, open[i].GetChild(child));
			}
		}
		return found;
	}
}

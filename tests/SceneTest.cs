using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new start of the game: the example's scene at time zero, a save file of its own, and what the
/// game reports gathered in Log.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected readonly GameScene Scene;
	protected readonly StringWriter Log = new StringWriter();
	private readonly TextWriter m_Console = Console.Out;
	private readonly string m_Prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

	protected SceneTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", m_Prefs);
		UnityPlayer.Clear();
		Mission.Load();
		GameData.CoinsToSpend = 0;
		GameData.GemsToSpend = 0;
		GameData.GameState = GameState.Menu;
		MenuMain.ShownMenuBefore = false;
		AudioManager.MusicMuted = false;
		Console.SetOut(Log);
		Scene = GameScene.Build();
	}

	public void Dispose()
	{
		Console.SetOut(m_Console);
		File.Delete(m_Prefs);
	}

	protected static void Wait(float seconds)
	{
		for (float waited = 0f; waited < seconds; waited += 1f / 30f)
		{
			UnityPlayer.RunFrame(1f / 30f);
		}
	}

	/// <summary>
	/// The first frame, then the main menu's loading bar runs out and its buttons slide in.
	/// </summary>
	protected static void StartGame()
	{
		UnityPlayer.RunFrame(1f / 30f);
		Wait(6.5f);
	}

	/// <summary>
	/// A tap on the button, then a frame.
	/// </summary>
	protected static void Tap(tk2dUIItem button)
	{
		button.SimulateClick();
		UnityPlayer.RunFrame(1f / 30f);
	}

	/// <summary>
	/// The reported lines that start with prefix, from the given line on, with the prefix taken off.
	/// </summary>
	protected List<string> Reported(string prefix, int from = 0)
	{
		List<string> found = new List<string>();
		string[] lines = Log.ToString().Split(Environment.NewLine);
		for (int i = from; i < lines.Length; i++)
		{
			if (lines[i].StartsWith(prefix))
			{
				found.Add(lines[i].Substring(prefix.Length));
			}
		}
		return found;
	}
}

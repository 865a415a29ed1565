using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game's statics and the engine's scene are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Launches the example's scene on saved data of the test's own, with what the game and the
/// stand-ins print caught.
/// </summary>
public abstract class Launch : IDisposable
{
	protected readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
	protected readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	protected Game game;

	// The game's statics as this process began, before any scene ran.
	static readonly Dictionary<FieldInfo, object> startValues = typeof(GUIManager).Assembly.GetTypes()
		.SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(field => !field.IsLiteral && !field.IsInitOnly)
		.ToDictionary(field => field, field => field.GetValue(null));

	protected Launch()
	{
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
	}

	/// <summary>
	/// A launch: the game's statics go back to their start values, as in a new process, and the
	/// scene runs its first frame.
	/// </summary>
	protected Game Start(bool touch = false, float aspect = 9f / 16f)
	{
		foreach (KeyValuePair<FieldInfo, object> start in startValues)
		{
			start.Key.SetValue(null, start.Value);
		}
		UM_InAppPurchaseManager.Client = new UM_InAppPurchaseManager();
		PlayerPrefs.path = prefs;
		game = new Game(touch, aspect);
		game.Frame();
		return game;
	}

	/// <summary>A launch past the touch lock of its first 2 s.</summary>
	protected Game Ready(bool touch = false)
	{
		Start(touch);
		game.Wait(2.1f);
		return game;
	}

	/// <summary>A round started from the main menu by a player who has played before.</summary>
	protected Game Round()
	{
		Ready();
		SaveManager.gamesPlayed = 1;
		game.Click("MainPlayButton");
		game.Wait(1.5f);
		return game;
	}

	protected string Saved()
	{
		return File.ReadAllText(prefs);
	}

	protected bool Shows(string name)
	{
		return game.OnScreen(name) != null;
	}

	protected string SpriteOf(string name)
	{
		return game.OnScreen(name).GetComponent<SpriteRenderer>().sprite.name;
	}

	protected int Count(string name)
	{
		return Engine.objects.Count(go => go.name == name);
	}

	protected int Said(string text)
	{
		string all = output.ToString();
		int n = 0;
		for (int at = all.IndexOf(text); at >= 0; at = all.IndexOf(text, at + 1))
		{
			n++;
		}
		return n;
	}

	protected void Forget()
	{
		output.GetStringBuilder().Clear();
	}
}

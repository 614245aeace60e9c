using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game's singletons, PlayerPrefs and the engine stand-in are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the player's scene and runs its commands, capturing what it prints.</summary>
public static class Player
{
	static StringWriter m_output = new StringWriter();

	/// <summary>A start of the player; fresh clears PlayerPrefs first, as a new install.</summary>
	public static string Start(bool fresh = true)
	{
		EngineHost.Reset();
		PlayerPrefs.path = null;
		if (fresh)
		{
			PlayerPrefs.DeleteAll();
		}
		m_output = new StringWriter();
		Console.SetOut(m_output);
		Scene.Start();
		return Take();
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	public static string Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			Program.Run(line);
		}
		return Take();
	}

	public static string Take()
	{
		string text = m_output.ToString();
		m_output.GetStringBuilder().Clear();
		return text;
	}
}

using System;
using System.IO;
using System.Linq;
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

	/// <summary>From the title: the stage select, stage N's button (page 1), then the opening fade.</summary>
	public static string Play(int stage)
	{
		return Run("click UITitle OnClickBtStart", "click UIStage/BtStage" + stage + " OnClickBt", "wait 2");
	}

	/// <summary>
	/// Holds just before the block reaches the character and lets go once the block has crossed the
	/// path and is heading away, then lets the stage run to its finish line.
	/// </summary>
	public static string HoldThrough()
	{
		Block1 block = UnityEngine.Object.FindObjectsOfType<Block1>().Single();
		Transform character = UnityEngine.Object.FindObjectsOfType<Character>().Single().transform;
		while (block.transform.position.y - character.position.y > 0.6f)
		{
			EngineHost.Frame();
		}
		Program.Run("press");
		float x = block.transform.position.x;
		while (!(Math.Abs(x) > 1f && Math.Abs(x) < 1.5f && x * block.m_speedX > 0))
		{
			EngineHost.Frame();
			x = block.transform.position.x;
		}
		return Run("release", "wait 2.5");
	}

	public static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault();
	}

	public static string Take()
	{
		string text = m_output.ToString();
		m_output.GetStringBuilder().Clear();
		return text;
	}
}

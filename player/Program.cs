using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// The player: does the engine's part for the game and takes typed commands, one a line.
/// </summary>
public static class Program
{
	/// <summary>The setting that names the PlayerPrefs file; playerprefs.txt when it is not set.</summary>
	public const string PrefsSetting = "PLAYER_PREFS";

	static readonly Vector3 m_kPlayArea = new Vector3(Screen.width / 2, Screen.height / 3);

	public static void Main()
	{
		PlayerPrefs.path = Environment.GetEnvironmentVariable(PrefsSetting) ?? "playerprefs.txt";
		Scene.Start();
		string line;
		while (!Application.isQuitting && (line = Console.ReadLine()) != null)
		{
			if (!Run(line))
			{
				break;
			}
		}
	}

	/// <summary>Runs one command; false when the player is to stop.</summary>
	public static bool Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return true;
		}
		Console.WriteLine("> " + line);
		switch (words[0])
		{
			case "wait":
				EngineHost.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "click":
				click(words[1], words[2]);
				break;
			case "press":
			case "release":
				Input.SetMouseButton(words[0] == "press", m_kPlayArea);
				EngineHost.Frame();
				break;
			case "back":
				// SystemManager takes one back press each 0.2 s of real time.
				Thread.Sleep(250);
				Input.PressKey(KeyCode.Escape);
				EngineHost.Frame();
				break;
			case "background":
			case "foreground":
				EngineHost.SendToAll("OnApplicationPause", words[0] == "background");
				break;
			case "closead":
				if (!AdState.CloseInterstitial())
				{
					Console.WriteLine("no interstitial is open");
				}
				break;
			case "show":
				show();
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("commands: wait S, click PATH HANDLER, press, release, back, background, foreground, closead, show, quit");
				break;
		}
		return !Application.isQuitting;
	}

	/// <summary>Calls a public handler on the object at PATH under UI Root, as its button would.</summary>
	static void click(string path, string handler)
	{
		Transform target = GameObject.Find("UI Root").transform.Find(path);
		if (target == null || !target.gameObject.activeInHierarchy)
		{
			Console.WriteLine(path + " is not on screen");
			return;
		}
		foreach (MonoBehaviour item in target.gameObject.GetComponents<MonoBehaviour>())
		{
			MethodInfo method = item.GetType().GetMethod(handler, Type.EmptyTypes);
			if (method != null)
			{
				method.Invoke(item, null);
				return;
			}
		}
		Console.WriteLine(path + " has no " + handler);
	}

	static void show()
	{
		Transform root = GameObject.Find("UI Root").transform;
		foreach (MonoBehaviour screen in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.transform.parent == root && (b is UIBase || b is UIFade)))
		{
			string[] texts = UnityEngine.Object.FindObjectsOfType<UILabel>().Where(label => isUnder(label.transform, screen.transform)).Select(label => label.text).ToArray();
			Console.WriteLine("screen " + screen.name + ": " + string.Join(" | ", texts));
		}
		TweenAlpha msg = root.Find("Msg").GetComponent<TweenAlpha>();
		if (msg.value > 0)
		{
			Console.WriteLine("msg: " + root.Find("Msg/Label").GetComponent<UILabel>().text);
		}
		Stage stage = UnityEngine.Object.FindObjectsOfType<Stage>().FirstOrDefault();
		Block1 block = UnityEngine.Object.FindObjectsOfType<Block1>().FirstOrDefault();
		Console.WriteLine(string.Format("state {0}, stage {1}, scroll {2}, block x {3}, attempts {4}, cleared {5}",
			GameManager.Instance.GetState(), GameManager.Instance.GetCurrentStage(),
			stage == null ? "-" : stage.transform.position.y.ToString("0.00"),
			block == null ? "-" : block.transform.position.x.ToString("0.00"),
			UserManager.Instance.TotalAttemtps, UserManager.Instance.LastClearStage()));
		Console.WriteLine("ads showing: " + (AdState.Showing.Count == 0 ? "none" : string.Join(", ", AdState.Showing)));
	}

	static bool isUnder(Transform item, Transform ancestor)
	{
		for (; item != null; item = item.parent)
		{
			if (item == ancestor)
			{
				return true;
			}
		}
		return false;
	}
}

using System;
using UnityEngine;

/// <summary>
/// Puts up what the game's scene holds and registers the resources the code loads, in place of the
/// engine's scene and asset files. The art is blank.
/// </summary>
public static class Scene
{
	/// <summary>Puts up the scene, wakes GameMain and runs the first frame, where Initializer starts.</summary>
	public static void Start()
	{
		registerResources();

		GameObject mainCamera = add(null, "Main Camera", typeof(Camera), typeof(Animator));
		mainCamera.tag = "MainCamera";
		mainCamera.transform.position = new Vector3(0, 0, -10);

		Transform root = add(null, "UI Root").transform;
		Camera uiCamera = add(root, "Camera", typeof(Camera), typeof(UICamera)).GetComponent<Camera>();
		add(root, "UITitle", typeof(UITitle));
		GameObject stage = add(root, "UIStage", typeof(UIStage));
		for (int i = 1; i <= LogicConstants.kNumStageInPage; i++)
		{
			add(add(stage.transform, "BtStage" + i, typeof(UIBtStage)).transform, "LbStage", typeof(UILabel));
		}
		Transform fade = add(root, "UIFade", typeof(UIFade)).transform;
		add(add(fade, "Fade", typeof(UI2DSprite)).transform, "LbMessage", typeof(UILabel));
		Transform game = add(root, "UIGame", typeof(UIGame)).transform;
		add(game, "LbTotalAttempts", typeof(UILabel));
		add(game, "Stage", typeof(UILabel));
		add(game, "BtPause", typeof(UI2DSprite), typeof(UIButton), typeof(TweenColor));
		add(game, "TopBg", typeof(UI2DSprite));
		add(add(root, "UICleared", typeof(UIClear)).transform, "LbStage", typeof(UILabel));
		add(add(root, "UIFailed", typeof(UIFail)).transform, "LbStage", typeof(UILabel));
		add(root, "UIPause", typeof(UIPause));
		add(root, "UIExit", typeof(UIExit));
		add(root, "UIRate", typeof(UIRate));
		Transform service = add(root, "UIGameService", typeof(UIGameService)).transform;
		add(service, "LbTitle", typeof(UILabel));
		add(add(service, "BtLeaderboards").transform, "Icon", typeof(UI2DSprite));
		add(add(service, "BtAchievements").transform, "Icon", typeof(UI2DSprite));
		add(add(root, "Msg", typeof(TweenAlpha)).transform, "Label", typeof(UILabel));

		Transform fx = add(add(null, "Sound Root").transform, "Fx").transform;
		for (int i = 1; i <= 5; i++)
		{
			add(fx, "Fx" + i, typeof(AudioSource));
		}
		add(null, "BtTouch", typeof(PelbeLor.TouchAllObject));

		GameObject main = new GameObject("GameMain");
		main.SetActive(false);
		main.AddComponent<GameMain>().m_uiCamera = uiCamera;
		main.SetActive(true);
		add(null, "Initializer", typeof(PelbeLor.Initializer));

		EngineHost.Frame();
	}

	static void registerResources()
	{
		Sprite blank = Sprite.Create(new Texture2D(100, 100));
		foreach (string icon in new[] { "google_leaderboard", "google_acheivement", "gamecenter_leaderboard", "gamecenter_acheievement" })
		{
			Resources.Register(icon, Sprite.Create(new Texture2D(64, 64)));
		}

		GameObject goal = prefab("GoalLine");
		goal.AddComponent<SpriteRenderer>().sprite = blank;
		Resources.Register("Stage/GoalLine", goal);

		GameObject shadow = prefab("Shadow");
		shadow.AddComponent<SpriteRenderer>().sprite = blank;
		shadow.AddComponent<Shadow>();
		Resources.Register("Character/Shadow", shadow);

		GameObject die = prefab("CharacterDie");
		die.AddComponent<Animator>();
		die.AddComponent<AnimationFunction>();
		Resources.Register("Anime/CharacterDie", die);

		GameObject layout = stageLayout(blank);
		for (int i = 1; i <= LogicConstants.kMaxStage; i++)
		{
			Resources.Register("Stage/Stage" + i, layout);
		}
	}

	/// <summary>
	/// The one placeholder layout: the character below, and a "Stage" that scrolls down toward it
	/// with a sliding Block1 across the path, a turning box beside it and the finish line beyond.
	/// </summary>
	static GameObject stageLayout(Sprite blank)
	{
		GameObject layout = prefab("Stage");
		GameObject character = add(layout.transform, "Character", typeof(Character), typeof(Animator), typeof(SpriteRenderer));
		character.transform.localPosition = new Vector3(0, -3);
		CircleCollider2D body = character.AddComponent<CircleCollider2D>();
		body.radius = 0.23f;
		body.isTrigger = true;

		Transform stage = add(layout.transform, "Stage", typeof(Stage)).transform;
		GameObject block = add(stage, "Block1", typeof(Block1), typeof(BoxCollider2D));
		block.tag = "Block";
		block.AddComponent<SpriteRenderer>().sprite = blank;
		block.transform.localPosition = new Vector3(0, BlockY);
		block.transform.localScale = new Vector3(1.5f, 0.5f, 1);

		GameObject box = add(stage, "box", typeof(Rotation), typeof(BoxCollider2D));
		box.tag = "Block";
		box.AddComponent<SpriteRenderer>().sprite = blank;
		box.transform.localPosition = new Vector3(2, BlockY + 3);
		box.transform.localScale = new Vector3(0.5f, 0.5f, 1);

		GameObject finish = add(stage, "FinishLine", typeof(BoxCollider2D));
		finish.tag = "FinishLine";
		finish.GetComponent<BoxCollider2D>().isTrigger = true;
		finish.transform.localPosition = new Vector3(0, BlockY + 6);
		finish.GetComponent<BoxCollider2D>().size = new Vector2(6, 0.2f);
		add(finish.transform, "New Text", typeof(TextMesh));
		add(stage, "LbTutorial", typeof(TextMesh)).GetComponent<TextMesh>().text = "Hold to stop";
		return layout;
	}

	/// <summary>Stage-local height of Block1; the finish line lies 6 beyond it.</summary>
	public const float BlockY = 5.5f;

	static GameObject prefab(string name)
	{
		GameObject item = new GameObject(name);
		item.SetActive(false);
		return item;
	}

	static GameObject add(Transform parent, string name, params Type[] components)
	{
		GameObject item = new GameObject(name);
		item.transform.parent = parent;
		bool screen = parent != null && parent.name == "UI Root" && name.StartsWith("UI") && name != "UITitle";
		if (screen)
		{
			item.SetActive(false);
		}
		foreach (Type type in components)
		{
			typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(item, null);
		}
		return item;
	}
}

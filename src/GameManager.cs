/*
 * Runs the game's state machine and stage flow. A stage prefab is loaded by number, coloured with
 * one of four palette settings, and shown through a fade whose midpoint builds the stage (ready or
 * restart) and whose end starts play. Touch input sets the stop flag that halts scrolling, and
 * Character reports Failed or Clear back here. Clear records progress through UserManager and
 * enters the result state after 1.5 s unless the game is waiting, while Stop returns to the stage
 * select panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PelbeLor;

/// <summary>
/// Background and bar colour pair for one stage palette.
/// </summary>
[System.Serializable]
public class StageSetting
{
	public Color bgColor;
	public Color barColor;

	public StageSetting(Color bg, Color bar)
	{
		bgColor = bg;
		barColor = bar;
	}
}

public class GameManager : PelbeLor.Library.Unity.TMonoSingleton<GameManager>
{
	public enum State
	{
		kInvalid,
		kIntro,
		kGame,
		kResult,
		kWait,
		kPause,
		kDie,
	}

	public const string m_kRatePrefsKey = "m_kRatePrefsKey";

	State m_state;
	/// <summary>
	/// play sets this to m_kDefaultSpeed; Stage moves down by it once per frame through GetSpeed.
	/// </summary>
	float m_speed = 0.01f;
	const float m_kDefaultSpeed = 0.05f;
	bool m_isStop;

	GameObject m_stageObject;
	const string m_kStagePrefabPath = "Stage/Stage";

	Character m_character;
	const string m_kCharacterPrefabPath = "Character/Character";

	int m_currentStage;

	public bool isAdWait;
	bool isClear;
	int GameCount;

	Color m_defaultBGColor;

	int stageColorNum;

	GameObject dieEffect;

	/// <summary>
	/// randomStage draws indices 0 to 3, so this array needs at least four entries.
	/// </summary>
	public StageSetting[] settings = {
		//default
		new StageSetting(new Color32(255, 247, 220, 255), new Color32(238, 187, 64, 255)),
		//green
		new StageSetting(new Color32(224, 240, 209, 255), new Color32(130, 182, 93, 255)),
		//blue
		new StageSetting(new Color32(217, 253, 255, 255), new Color32(67, 189, 200, 255)),
		//purple
		new StageSetting(new Color32(240, 226, 255, 255), new Color32(212, 132, 215, 255)),
	};

	void Update()
	{
	}

	public override void Initialize()
	{
		m_state = State.kInvalid;
		GameCount = 0;

		TouchUtility.SetCallback("BtTouch", new TouchCallbackFunction(OnTouch), 0);

		Camera.main.backgroundColor = settings[0].bgColor;
	}

	public State GetState()
	{
		return m_state;
	}

	public void ChangeState(State state)
	{
		Debug.LogError( state );

		m_state = state;
	}

	public void DeleteStage()
	{
		Destroy(m_stageObject);
	}



	/// <summary>
	/// Returns 0 unless the state is kGame and the stop flag is clear, so holding a touch freezes
	/// the stage.
	/// </summary>
	public float GetSpeed()
	{
		if( m_state != State.kGame )
		{
			return 0.0f;
		}

		if( m_isStop == true )
		{
			return 0.0f;
		}

		return m_speed;
	}

	public int GetCurrentStage()
	{
		return m_currentStage;
	}

	public bool IsStop()
	{
		return m_isStop;
	}

	/// <summary>
	/// A touch that begins sets the stop flag and a touch that ends clears it; touches outside
	/// kGame are ignored, so a flag set earlier stays until play or Resume clears it.
	/// </summary>
	public void OnTouch(TouchPhase phase, Vector3 pos)
	{
		if( m_state != State.kGame )
		{
			return;
		}

		if( phase == TouchPhase.Began )
		{
			m_isStop = true;
		}
		else if( phase == TouchPhase.Ended )
		{
			m_isStop = false;
		}
	}

	void ready()
	{
		m_stageObject = Instantiate(Resources.Load<GameObject>(m_kStagePrefabPath + m_currentStage));
		Camera.main.backgroundColor = settings[stageColorNum].bgColor;
		m_stageObject.transform.Find("Stage").GetComponent<Stage>().SetStage(settings[stageColorNum].barColor);
		
		UIManager.Instance.UIGame.Open();
		UIManager.Instance.UIGame.SetColor( settings[stageColorNum].barColor, settings[stageColorNum].bgColor );

	}

	void play()
	{
		UIManager.Instance.DefaultCameraAction();

		
		// If the pause panel was opened during the fade, play enters kPause instead, leaving the
		// stop flag untouched.
		if (!UIManager.Instance.UIPause.IsActive())
		{
			ChangeState(State.kGame);
			m_isStop = false;
		}
		else
		{
			ChangeState(State.kPause);
		}

		m_speed = m_kDefaultSpeed;
		isClear = false;

		TouchManager.Instance.isTouchEnabled = true;

	}

	public void StartNextStage()
	{
		// Beyond kMaxStage the stage select panel opens instead of a new stage.
		if(m_currentStage + 1 > LogicConstants.kMaxStage)
		{
			UIManager.Instance.UIStage.Open();
		}
		else
		{
			playStage(m_currentStage + 1);
		}
	}

	public void StartStage(int stage)
	{

		// A call made after the panel has closed returns here, so each open panel starts at most
		// one stage.
		if(UIManager.Instance.UIStage.IsActive() == false)
		{

			return;
		}
		UIManager.Instance.UIStage.Close();

		// Attempts are counted only for stages beyond the last cleared one.
		if(stage > UserManager.Instance.LastClearStage())
		{
			UserManager.Instance.IncreaseAttempts();
		}
		playStage(stage);
	}

	void randomStage()
	{

		// Redraws until the index differs from the current palette, so two stages in a row never
		// share colours.
		int rNum;
		do {

			rNum = Random.Range(0, 4);
		} while(rNum == stageColorNum);

		stageColorNum = rNum;
	}

	void playStage(int stage)
	{
		if(!IsGameEnable(stage))
		{
			UIManager.Instance.Message("The stage needs to be opened.");
			Stop();
			// Page that holds the next uncleared stage, rounded up: with 30 cleared, (31 + 24) /
			// 25 = 2; with all 100 cleared, (101 + 24) / 25 = 5, and since 5 * 25 > 100 it steps
			// back to 4.
			int page = (UserManager.Instance.LastClearStage() + 1 + LogicConstants.kNumStageInPage - 1) / LogicConstants.kNumStageInPage;
			if(page * LogicConstants.kNumStageInPage > LogicConstants.kMaxStage)
			{
				page--;
			}
			UIManager.Instance.UIStage.SetPage(page);
			return;
		}

		randomStage();
		// Until a stage is cleared, the first palette is used.
		if (UserManager.Instance.LastClearStage () == 0)
		{
			stageColorNum = 0;
		}

		// Fades in over 0.25 s, calls ready to build the stage, holds 1 s on the level text, fades
		// out over 0.25 s, then calls play.
		UIManager.Instance.UIFade.DoFadeInOut(settings[stageColorNum].bgColor, settings[stageColorNum].barColor, 0.25f, ready, 0.25f, play, 1.0f, "Level " + stage);

		// The fade's callbacks run in later frames, so ready already sees this new stage number.
		m_currentStage = stage;
	
	}

	public void Restart()
	{

		randomStage();


		if (UserManager.Instance.LastClearStage () == 0)
		{
			stageColorNum = 0;
		}

		// Same fade with no hold and no text; restart rebuilds the current stage at the midpoint.
		UIManager.Instance.UIFade.DoFadeInOut(settings[stageColorNum].bgColor, settings[stageColorNum].barColor, 0.25f, restart, 0.25f,play, 0.0f);
	}

	void restart()
	{
		
		if(m_currentStage > UserManager.Instance.LastClearStage())
		{
			UserManager.Instance.IncreaseAttempts();
		}
		ready();
	}

	public void Failed()
	{

		SoundManager.Instance.PlayFx(SoundFxType.kFx4);
		ChangeState (State.kDie);


		// Kept in dieEffect so that Stop, through DeleteDieEffect, can destroy it.
		dieEffect = Instantiate (Resources.Load<GameObject> ("Anime/CharacterDie"), this.transform.position, new Quaternion ());
		UIManager.Instance.UIFail.Open(m_currentStage);
	}


	public IEnumerator OpenClear ()
	{
		yield return new WaitForSeconds (1.5f);

		// If a wait state is set during the 1.5 s delay, the result state is not entered.
		if(GetState() != State.kWait)
		{
			ChangeState(State.kResult);
		}
	}

	public void Clear()
	{
		// A second FinishLine trigger returns here; play resets the flag for the next run.
		if( isClear == true)
		{
			return;
		}
		isClear = true;
		StartCoroutine(OpenClear ());

		GameCount++;

		SoundManager.Instance.PlayFx(SoundFxType.kFx2);
		UIManager.Instance.UIGame.Close();

		if(m_currentStage == UserManager.Instance.LastClearStage())
		{
			UserManager.Instance.IncreaseAttempts();
		}
		
		UserManager.Instance.ClearStage(m_currentStage);

		UIManager.Instance.UIClear.Open(m_currentStage);



	}

	public void Stop()
	{
		DeleteStage();
		DeleteDieEffect();
		UIManager.Instance.UIGame.Close();
		UIManager.Instance.UIStage.Open();
		Camera.main.backgroundColor = settings[0].bgColor;
	}

	public void Pause()
	{
		ChangeState(State.kPause);
		UIManager.Instance.UIPause.Open();
	}

	public void Resume()
	{
		m_isStop = false;
		ChangeState(State.kGame);
	}
	
	public void DeleteDieEffect()
	{
		if (null != dieEffect) {
			Destroy (dieEffect);
			dieEffect = null;
		}
	}

	public bool IsGameEnable(int stageNum)
	{
		// Stages 26–50, 51–75 and 76 upward each need their own PlayerPrefs unlock key; stages 25
		// and below return true.
		if(stageNum > 25 && stageNum < 51)
		{
			if(PlayerPrefs.HasKey("stageLock2") == false)
			{
				return false;
			}
		}
		else if(stageNum > 50 && stageNum < 76)
		{
			if(PlayerPrefs.HasKey("stageLock3") == false)
			{
				return false;
			}
		}
		else if(stageNum > 75)
		{
			if(PlayerPrefs.HasKey("stageLock4") == false)
			{
				return false;
			}
		}

		return true;
	}
}

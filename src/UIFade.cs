/*
 * Runs a full-screen colour fade as a small state machine. DoFadeInOut sets colours, text,
 * durations and callbacks, then enters kFadeIn. Update raises alpha to 1 over the in time, calls
 * the in callback, waits the hold time, lowers alpha over the out time, calls the out callback and
 * deactivates the object. Callers do hidden work, such as building a stage, in the in callback
 * while the screen is covered.
 */
using UnityEngine;
using PelbeLor;

public class UIFade : MonoBehaviour
{
	public enum State
	{
		kInvalid,
		kIdle,
		kFadeIn,
		kFadeOut,
		kHold,
	}

	UI2DSprite m_fade;

	bool m_isInitialized;

	float m_inTime;
	VoidCallback m_inCallback;
	float m_outTime;
	VoidCallback m_outCallback;

	float m_updateTime;

	State m_state;


	UILabel m_lbMessage;
	float m_holdTime;

	public void Initialize()
	{
		m_state = State.kIdle;
		m_fade = transform.Find("Fade").GetComponent<UI2DSprite>();
		m_lbMessage = transform.Find ("Fade/LbMessage").GetComponent<UILabel> ();
		m_isInitialized = true;
	}

	/// <summary>
	/// Calling this mid-fade replaces both callbacks and restarts from alpha 0, so the earlier
	/// call's callbacks never run.
	/// </summary>
	public void DoFadeInOut(Color fadeColor, Color textColor, float inTime, VoidCallback inCallback, float outTime, VoidCallback outCallback, float holdTime = 0.0f, string message = "")
	{
		if (m_isInitialized == false) 
		{
			Initialize ();
		}


		m_inTime = inTime;
		m_inCallback = inCallback;
		m_outTime = outTime;
		m_outCallback = outCallback;

		m_holdTime = holdTime;
		m_lbMessage.text = message;
		m_lbMessage.color = textColor;

		m_fade.color = fadeColor;
	

		changeState(State.kFadeIn);
	}

	void changeState(State state)
	{
		switch (state)
		{
		case State.kFadeIn:
			gameObject.SetActive (true);
			m_fade.alpha = 0.0f;
			m_updateTime = 0.0f;
			break;
		case State.kHold:
			m_updateTime = 0.0f;
			break;
		case State.kFadeOut:
			m_fade.alpha = 1.0f;
			m_updateTime = 0.0f;
			break;
		case State.kIdle:
			gameObject.SetActive(false);
			break;
		}

		m_state = state;
	}
		
	void Update()
	{
		switch( m_state )
		{
		case State.kFadeIn:
			m_updateTime += Time.deltaTime;
			// Linear ramp: with an in time of 0.25 s and 0.1 s elapsed, alpha is 1 - 0.15 / 0.25 =
			// 0.4.
			m_fade.alpha = 1 - ((m_inTime - m_updateTime) / m_inTime);
			if( m_updateTime > m_inTime)
			{
				if(m_inCallback != null)
				{
					m_inCallback();
				}
				// The callback runs before the hold, while the screen is fully covered.
				changeState(State.kHold);
			}
			break;
		case State.kHold:
			m_updateTime += Time.deltaTime;
			if( m_updateTime > m_holdTime )
			{
				changeState(State.kFadeOut);
			}
			break;
		case State.kFadeOut:
			m_updateTime += Time.deltaTime;
			// Mirror of the fade-in ramp: alpha falls from 1 to 0 over the out time.
			m_fade.alpha = (m_outTime - m_updateTime) / m_outTime;
			if( m_updateTime > m_outTime)
			{
				if(m_outCallback != null)
				{
					m_outCallback();
				}
				changeState(State.kIdle);
			}
			break;
		}
	}
}

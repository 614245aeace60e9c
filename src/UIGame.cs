/*
 * In-game HUD that shows the stage number, plus the total attempts while the current stage is
 * beyond the last cleared one. GameManager opens it and sets its colours in ready, and closes it
 * on clear or stop.
 */
using UnityEngine;
using PelbeLor;

public class UIGame : UIBase
{

	UILabel m_lbTotalAttempts;
	UILabel m_lbStage;
	UI2DSprite m_spritePause;
	UI2DSprite m_topBg;

	public override void Initialize()
	{
		m_lbTotalAttempts = transform.Find("LbTotalAttempts").GetComponent<UILabel>();
		m_lbStage = transform.Find("Stage").GetComponent<UILabel>();
		m_spritePause = transform.Find ("BtPause").GetComponent<UI2DSprite>();
		m_topBg = transform.Find ("TopBg").GetComponent<UI2DSprite> ();

		m_isInitialized = true;
	}

	public void Open()
	{
		checkInitialize();
		UpdateStatus();
		gameObject.SetActive(true);
	}

	public override void Close()
	{
		gameObject.SetActive(false);
	}

	public void UpdateStatus()
	{
		m_lbTotalAttempts.text = "Total Attempts : " + UserManager.Instance.TotalAttemtps.ToString();
		// Attempts are shown only on stages not yet cleared.
		m_lbTotalAttempts.gameObject.SetActive(GameManager.Instance.GetCurrentStage() > UserManager.Instance.LastClearStage());
		m_lbStage.text = string.Format("STAGE {0}", GameManager.Instance.GetCurrentStage());
	}

	public void SetColor(Color color, Color bgColor)
	{
		m_lbStage.color = color;
		m_topBg.color = bgColor;
		m_lbTotalAttempts.color = color;
		m_spritePause.color = color;
		// The button's default colour and its tween endpoints are also set, so the pause button
		// does not change back to another colour.
		m_spritePause.GetComponent<UIButton> ().defaultColor = color;

		if (null != m_spritePause.GetComponent<TweenColor> ()) {
			m_spritePause.GetComponent<TweenColor> ().from = color;
			m_spritePause.GetComponent<TweenColor> ().to = color;
		}
	
	}

	public void OnClickBtPause()
	{

		// Pause requests are ignored while isAdWait is set.
		if(!GameManager.Instance.isAdWait)
		{
			GameManager.Instance.Pause();
		}
	}

	/// <summary>
	/// The back button pauses the game rather than closing the HUD.
	/// </summary>
	public override bool OnBackPressed()
	{
		if( IsActive() )
		{
			OnClickBtPause();
			return true;
		}

		return false;
	}
}

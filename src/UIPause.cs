using UnityEngine;
using PelbeLor;

public class UIPause : UIBase
{
	public override void Initialize()
	{
		m_isInitialized = true;
	}

	public void Open()
	{
		checkInitialize();
		gameObject.SetActive(true);
		DRABEROAdManager.Instance.ShowAdMobBanner();
	}

	/// <summary>
	/// The screen is turned off before the banner hide, since an open pause screen keeps the banner.
	/// </summary>
	public override void Close()
	{
		gameObject.SetActive(false);
		DRABEROAdManager.Instance.HideAdMobBanner();
		GameManager.Instance.Resume();
	}

	/// <summary>
	/// Depth 2 puts this panel above the game bar, so back resumes instead of pausing again.
	/// </summary>
	public override int GetDepth()
	{
		return 2;
	}

	public void OnClickBtResume()
	{
		Close();
	}

	/// <summary>
	/// Only shows or hides the screen; play is not resumed.
	/// </summary>
	public void ObjectSet(bool active)
	{
		gameObject.SetActive(active);
	}
}

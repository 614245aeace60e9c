/*
 * Quit confirmation panel that shows two banners while open and hides them on close; its buttons
 * quit the application or close the panel.
 */
using UnityEngine;
using PelbeLor;

public class UIExit : UIBase
{
	public override void Initialize()
	{
		m_isInitialized = true;
	}

	public void Open()
	{
		checkInitialize();

		gameObject.SetActive(true);
		DRABEROAdManager.Instance.ShowAdMobMiddleBanner();
		DRABEROAdManager.Instance.ShowAdMobBanner();
	}

	public override void Close()
	{
		gameObject.SetActive(false);
		DRABEROAdManager.Instance.HideAdMobMiddleBanner();
		DRABEROAdManager.Instance.HideAdMobBanner();
	}

	public override int GetDepth ()
	{
		return 2;
	}

	public void OnClickBtExit()
	{
		Application.Quit();
	}

	public void OnClickBtResume()
	{
		Close();
	}

	/// <summary>
	/// Changes visibility without showing or hiding the banners, unlike Open and Close.
	/// </summary>
	public void ObjectSet(bool active)
	{
		gameObject.SetActive(active);
	}
}

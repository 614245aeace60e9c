using UnityEngine;

public class UITitle : UIBase
{
	public override void Initialize()
	{
		m_isInitialized = true;
	}

	public void Open()
	{
		checkInitialize();
		gameObject.SetActive(true);
	}

	public override void Close()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// The title never takes the back button, so UIManager opens the exit dialog.
	/// </summary>
	public override bool OnBackPressed()
	{
		return false;
	}

	public void OnClickBtStart()
	{
		Close();
		UIManager.Instance.UIStage.Open();
	}

	public void OnClickBtGameService()
	{
		UIManager.Instance.UIGameService.Open();
	}
}

/*
 * Fills its button array on first use, then SetPage renumbers every button for the chosen page;
 * the previous and next buttons move one page within range, and back closes the screen and returns
 * to the title.
 */
using UnityEngine;

/// <summary>
/// Stage select: one page of stage buttons, BtStage1 to BtStage25.
/// </summary>
public class UIStage : UIBase
{
	UIBtStage[] m_btStages;
	int m_page;

	public override void Initialize()
	{
		m_btStages = new UIBtStage[LogicConstants.kNumStageInPage];
		for (int i = 0; i < m_btStages.Length; i++)
		{
			// The children must be named BtStage1, BtStage2 and so on; a missing one makes Find
			// return null and the GetComponent call throw.
			m_btStages[i] = transform.Find("BtStage" + (i + 1)).GetComponent<UIBtStage>();
		}
		m_isInitialized = true;
		SetPage(1);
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
	/// Page 1 holds stages 1 to 25, page 2 stages 26 to 50, and so on.
	/// </summary>
	public void SetPage(int page)
	{
		checkInitialize();
		m_page = page;
		for (int i = 0; i < m_btStages.Length; i++)
		{
			m_btStages[i].SetStage((page - 1) * LogicConstants.kNumStageInPage + i + 1);
		}
	}

	public void OnClickBtPrev()
	{
		if (m_page > 1)
		{
			SetPage(m_page - 1);
		}
	}

	public void OnClickBtNext()
	{
		// Integer division gives the last page; with GameManager's 100 stages and 25 per page,
		// page 4 is the limit.
		if (m_page < LogicConstants.kMaxStage / LogicConstants.kNumStageInPage)
		{
			SetPage(m_page + 1);
		}
	}

	public void OnClickBtBack()
	{
		Close();
		UIManager.Instance.UITitle.Open();
	}

	public override bool OnBackPressed()
	{
		if (IsActive())
		{
			OnClickBtBack();
			return true;
		}

		return false;
	}
}

/*
 * A stage-select button that shows its stage number on the child label LbStage and, when clicked,
 * starts that stage, but only while the stage-select screen is active.
 */
using UnityEngine;

public class UIBtStage : MonoBehaviour
{
    private int m_stage;
    public int Stage
    {
        get
        {
            return m_stage;
        }
    }

    public void SetStage(int stage)
    {
        m_stage = stage;
        transform.Find("LbStage").GetComponent<UILabel>().text = stage.ToString();
    }

    public void OnClickBt()
    {
        if (!UIManager.Instance.UIStage.IsActive())
        {
            return;
        }

        SoundManager.Instance.PlayFx(SoundFxType.kFx3);
        GameManager.Instance.StartStage(m_stage);
    }
}

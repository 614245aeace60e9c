/// <summary>
/// Shows and hides a rating prompt by toggling its GameObject; accepting stores a flag in
/// PlayerPrefs and opens a store page before closing.
/// </summary>
public class UIRate : UIBase
{
    public override void Close()
    {
        gameObject.SetActive(false);
    }

    public override void Initialize()
    {

    }

    public void Open()
    {
        checkInitialize();
        gameObject.SetActive(true);
    }

    public void OnClickYes()
    {
        // Writes 1 under GameManager's rate key so other code can see the prompt was accepted.
        UnityEngine.PlayerPrefs.SetInt(GameManager.m_kRatePrefsKey, 1);
        UnityEngine.Application.OpenURL("http://store.example/rate");
        Close();
    }

    public void OnClickNo()
    {
        Close();
    }
}

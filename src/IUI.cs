/// <summary>
/// A screen that UIManager asks, from the top depth down, to take the back button.
/// </summary>
public interface IUI
{
	int GetDepth();
	bool IsActive();
	bool OnBackPressed();
}

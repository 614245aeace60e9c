namespace PelbeLor
{
	/// <summary>
	/// Created at start with the other managers. There is no store here, so nothing is ever bought:
	/// ads stay on and the paid stages stay locked.
	/// </summary>
	public class PurchaseManager : PelbeLor.Library.Unity.TMonoSingleton<PurchaseManager>
	{
	}
}

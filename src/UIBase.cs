/*
 * Base for panels that initialize lazily on first open and close on the back button only while
 * shown.
 */
using UnityEngine;
using PelbeLor;
using PelbeLor.Library.Unity;

public abstract class UIBase : MonoBehaviour, IUI
{
	protected bool m_isInitialized;

	public abstract void Initialize();
	public abstract void Close();

	/// <summary>
	/// Initialize implementations must set m_isInitialized, or Initialize runs again on every call.
	/// </summary>
	protected void checkInitialize()
	{
		if( m_isInitialized == false )
		{
			Initialize();
		}
	}

	public virtual int GetDepth()
	{
		return 1;
	}

	public virtual bool IsActive()
	{
		return gameObject.activeSelf;
	}

	public virtual bool OnBackPressed()
	{
		if( IsActive() )
		{
			Close();
			return true;
		}

		return false;
	}
}

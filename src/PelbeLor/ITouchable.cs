using UnityEngine;

namespace PelbeLor
{
	/// <summary>
	/// An object that TouchManager hands touches to, highest priority first.
	/// </summary>
	public interface ITouchable
	{
		bool NotifyTouch(TouchPhase phase, Vector3 pos);
		bool IsForce();
		int GetPriority();
		void SetPriority(int priority);
		void SetCallbackFunction(TouchCallbackFunction callback);
	}
}

using UnityEngine;

namespace PelbeLor.Library.Unity
{
	/// <summary>
	/// One instance per type, made on first use on a GameObject of its own; Initialize runs once
	/// when it is made. A destroyed instance counts as missing and is made again.
	/// </summary>
	public class TMonoSingleton<T> : MonoBehaviour where T : TMonoSingleton<T>
	{
		private static T m_instance;

		public static T Instance
		{
			get
			{
				if (m_instance == null)
				{
					GameObject obj = new GameObject(typeof(T).Name);
					m_instance = obj.AddComponent<T>();
					DontDestroyOnLoad(obj);
					m_instance.Initialize();
				}
				return m_instance;
			}
		}

		/// <summary>
		/// Makes the instance now, unless it exists already.
		/// </summary>
		public static T Create()
		{
			return Instance;
		}

		public virtual void Initialize()
		{
		}
	}
}

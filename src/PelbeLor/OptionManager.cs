using UnityEngine;

namespace PelbeLor
{
	/// <summary>
	/// Sound and vibration options, each kept under its own PlayerPrefs key and on while the key is
	/// absent.
	/// </summary>
	public class OptionManager : PelbeLor.Library.Unity.TMonoSingleton<OptionManager>
	{
		const string m_kSoundEnableKey = "SoundEnable";
		const string m_kVibeEnableKey = "VibeEnable";

		public bool SoundEnable
		{
			get
			{
				return PlayerPrefs.GetInt(m_kSoundEnableKey, 1) == 1;
			}
		}

		public bool VibeEnable
		{
			get
			{
				return PlayerPrefs.GetInt(m_kVibeEnableKey, 1) == 1;
			}
		}
	}
}

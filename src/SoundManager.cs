/*
 * Looks up five effect AudioSources under the Sound Root object's Fx children once, at
 * initialization, and plays one by enum value on request.
 */
using UnityEngine;
using System.Collections.Generic;
using PelbeLor;

public enum SoundFxType
{
	kFx1,
	kFx2,
	kFx3,
	kFx4,
	kFx5,
}

public class SoundManager : PelbeLor.Library.Unity.TMonoSingleton<SoundManager>
{
	Dictionary<SoundFxType, AudioSource> m_fxMap;

	public override void Initialize()
	{
		Transform root = GameObject.Find("Sound Root").transform;

		m_fxMap = new Dictionary<SoundFxType, AudioSource>();
		// Dictionary.Add throws on a repeated key, so each enum value maps to exactly one source.
		m_fxMap.Add(SoundFxType.kFx1, root.Find("Fx/Fx1").GetComponent<AudioSource>());
		m_fxMap.Add(SoundFxType.kFx2, root.Find("Fx/Fx2").GetComponent<AudioSource>());
		m_fxMap.Add(SoundFxType.kFx3, root.Find("Fx/Fx3").GetComponent<AudioSource>());
		m_fxMap.Add(SoundFxType.kFx4, root.Find("Fx/Fx4").GetComponent<AudioSource>());
		m_fxMap.Add(SoundFxType.kFx5, root.Find("Fx/Fx5").GetComponent<AudioSource>());
	}

	public void PlayFx(SoundFxType fxType)
	{
		// A type with no registered source is ignored instead of throwing.
		if( false == m_fxMap.ContainsKey(fxType) )
		{
			return;
		}

		m_fxMap[fxType].Play();
	}
}

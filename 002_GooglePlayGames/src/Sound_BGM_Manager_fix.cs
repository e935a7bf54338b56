using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Plays the background music, looping, one AudioSource per channel. Each track's clip is
/// Resources/Sound/BGM/&lt;SOUNDBGMINDEX name&gt;; an event stage brings its own clip.
/// </summary>
public class Sound_BGM_Manager_fix : MonoBehaviour {
	#region Singleton:Sound_BGM_Manager_fix
	private static Sound_BGM_Manager_fix s_Instance=null;
	public static Sound_BGM_Manager_fix instance{get{
			if(Sound_BGM_Manager_fix.s_Instance==null){
				Sound_BGM_Manager_fix.s_Instance=FindObjectOfType(typeof(Sound_BGM_Manager_fix)) as Sound_BGM_Manager_fix;
				if (Sound_BGM_Manager_fix.s_Instance==null)
				{
					GameObject obj = new GameObject("Sound_BGM_Manager_fix");
					Sound_BGM_Manager_fix.s_Instance=obj.AddComponent(typeof(Sound_BGM_Manager_fix)) as Sound_BGM_Manager_fix;
				}
			}
			return Sound_BGM_Manager_fix.s_Instance;
		}}
	void OnApplicationQuit(){
		Sound_BGM_Manager_fix.s_Instance=null;
	}
	#endregion

	public enum SOUNDBGMINDEX
	{
		BGM_TITLE,
		BGM_INFANTASY,
		BGM_BATTLE,
		BGM_BATTLE_02,
		BGM_BATTLE_03,
		BGM_ICESTAGE,
		BGM_INFINITYTOWER,
	}

	public enum SOUNDBGMICHANNELNDEX
	{
		MAIN_SOUND_CHANNEL,
	}

	AudioSource[] m_Channels;
	/// <summary>
	/// Delay before the next track starts; used once.
	/// </summary>
	float m_fStartDelay;
	/// <summary>
	/// Counts start and stop requests, so a delayed start that a later request replaced does not play.
	/// </summary>
	int m_iPlayRequest;

	void Awake(){
		DontDestroyOnLoad(this);

		m_Channels = new AudioSource[Enum.GetValues(typeof(SOUNDBGMICHANNELNDEX)).Length];
		for (int i = 0; i < m_Channels.Length; i++)
		{
			m_Channels[i] = gameObject.AddComponent<AudioSource>();
			m_Channels[i].loop = true;
		}
	}

	public void SoundDelay(float fDelay)
	{
		m_fStartDelay = fDelay;
	}

	public void SetBGMandPlay(SOUNDBGMINDEX eIndex, SOUNDBGMICHANNELNDEX eChannel)
	{
		PlayBGM(Resources.Load("Sound/BGM/" + eIndex.ToString(), typeof(AudioClip)) as AudioClip, eChannel);
	}

	/// <summary>
	/// Plays the clip the event stage's background set on BattleManager.
	/// </summary>
	public void EventStageBGMPlay()
	{
		PlayBGM(BattleManager.instance.GetEventStageAudioClip(), SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
	}

	public void StopBGMSound(SOUNDBGMICHANNELNDEX eChannel)
	{
		m_iPlayRequest++;
		m_Channels[(int)eChannel].Stop();
	}

	void PlayBGM(AudioClip clip, SOUNDBGMICHANNELNDEX eChannel)
	{
		AudioSource source = m_Channels[(int)eChannel];
		m_iPlayRequest++;
		source.Stop();
		source.clip = clip;

		if (m_fStartDelay > 0.0f)
		{
			StartCoroutine(PlayAfterDelay(source, m_fStartDelay, m_iPlayRequest));
			m_fStartDelay = 0.0f;
		}
		else
		{
			source.Play();
		}
	}

	IEnumerator PlayAfterDelay(AudioSource source, float fDelay, int iPlayRequest)
	{
		yield return new WaitForSeconds(fDelay);
		if (iPlayRequest == m_iPlayRequest)
			source.Play();
	}
}

using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Plays the effect sounds, one AudioSource per channel. Each effect's clip is
/// Resources/Sound/Effect/&lt;SOUNDEFFECTINDEX name&gt;.
/// </summary>
public class Sound_Effect_Manager_fix : MonoBehaviour {
	#region Singleton:Sound_Effect_Manager_fix
	private static Sound_Effect_Manager_fix s_Instance=null;
	public static Sound_Effect_Manager_fix instance{get{
			if(Sound_Effect_Manager_fix.s_Instance==null){
				Sound_Effect_Manager_fix.s_Instance=FindObjectOfType(typeof(Sound_Effect_Manager_fix)) as Sound_Effect_Manager_fix;
				if (Sound_Effect_Manager_fix.s_Instance==null)
				{
					GameObject obj = new GameObject("Sound_Effect_Manager_fix");
					Sound_Effect_Manager_fix.s_Instance=obj.AddComponent(typeof(Sound_Effect_Manager_fix)) as Sound_Effect_Manager_fix;
				}
			}
			return Sound_Effect_Manager_fix.s_Instance;
		}}
	void OnApplicationQuit(){
		Sound_Effect_Manager_fix.s_Instance=null;
	}
	#endregion

	public enum SOUNDEFFECTINDEX
	{
		MENU_OBJECT,
		MENU_LISTCLICK,
		MENU_CATEGORYCLICK,
		MENU_BUTTONOK,
		MENU_BUTTONCANCEL,
		MENU_WARNING,
		MENU_GEM,
		MENU_COIN,

		POPUP_NORAMLOPEN,
		POPUP_LEVELUPOPEN,
		POPUP_QUESTOPEN,
		POPUP_QUESTCOMPLETE,
		POPUP_QUESTCOMPLETEMARK,
		POPUP_FRIENDRANKFIRST,
		POPUP_OPENMAGICBOXFIRST,
		POPUP_OPENMAGICBOXSECOND,

		PLAY_WAVE_START,
		PLAY_WAVE_MOVE,
		PLAY_WAVE_END,
		PLAY_HEROENCHANCE01,
		PLAY_HEROENCHANCE02,
		PLAY_CARDLEVELUP,
		PLAY_ENCHANT_LEVELUP,
		PLAY_JEWEL_EQUIP,

		BATTLE_START,
		BATTLE_NEXT,
		BATTLE_FINALBATTLE,
		BATTLE_MAGIC_READY,
		BATTLE_REVIVAL,
		BATTLE_WIN,
		BATTLE_LOSE,

		GACHA_MAGINCIRCLE,
		GHACHA_START,
		GHACHA_CONTINUE,
		GHACHA_END,

		JEWEL_ENCHANT_01,
		JEWEL_ENCHANT_02,
		JEWEL_ENCHANT_COMPLETE,
		UPGRADE_SUCCESS,
		UPGRADE_FAIL,
	}

	public enum SOUNDEFFECTCHANNEL
	{
		MAINCHANNEL,
	}

	// Delays (seconds) the gacha and quest screens pass to SoundDelay
	public float m_fGaChaCircleDelay		= 0.5f;
	public float m_fGachaEndDelay			= 2.0f;
	public float m_fGaChaTenSoundeDelay		= 0.2f;
	public float m_fGaChaTenSoundDiff		= 2.0f;
	public float m_fQuestCompleteMarkDelay	= 0.5f;

	AudioSource[] m_Channels;

	void Awake(){
		DontDestroyOnLoad(this);

		m_Channels = new AudioSource[Enum.GetValues(typeof(SOUNDEFFECTCHANNEL)).Length];
		for (int i = 0; i < m_Channels.Length; i++)
		{
			m_Channels[i] = gameObject.AddComponent<AudioSource>();
		}
	}

	AudioClip GetClip(SOUNDEFFECTINDEX eIndex)
	{
		return Resources.Load("Sound/Effect/" + eIndex.ToString(), typeof(AudioClip)) as AudioClip;
	}

	/// <summary>
	/// With bStop the channel's current sound is cut and this one starts; without, this one plays
	/// over it.
	/// </summary>
	public void SetEffectandPlay(SOUNDEFFECTINDEX eIndex, SOUNDEFFECTCHANNEL eChannel, bool bStop = true)
	{
		AudioSource source = m_Channels[(int)eChannel];
		if (bStop)
		{
			source.Stop();
			source.clip = GetClip(eIndex);
			source.Play();
		}
		else
		{
			source.PlayOneShot(GetClip(eIndex));
		}
	}

	/// <summary>
	/// Lets the effect go on if the channel is already playing it (several boxes opening at once
	/// make one sound); otherwise starts it.
	/// </summary>
	public void ContiueEffectPlay(SOUNDEFFECTINDEX eIndex, SOUNDEFFECTCHANNEL eChannel)
	{
		AudioSource source = m_Channels[(int)eChannel];
		AudioClip clip = GetClip(eIndex);
		if (source.isPlaying && source.clip == clip)
			return;

		source.clip = clip;
		source.Play();
	}

	/// <summary>
	/// Plays the effect after fDelay seconds of game time.
	/// </summary>
	public void SoundDelay(float fDelay, SOUNDEFFECTINDEX eIndex, SOUNDEFFECTCHANNEL eChannel)
	{
		StartCoroutine(PlayAfterDelay(fDelay, eIndex, eChannel));
	}

	IEnumerator PlayAfterDelay(float fDelay, SOUNDEFFECTINDEX eIndex, SOUNDEFFECTCHANNEL eChannel)
	{
		yield return new WaitForSeconds(fDelay);
		SetEffectandPlay(eIndex, eChannel);
	}
}

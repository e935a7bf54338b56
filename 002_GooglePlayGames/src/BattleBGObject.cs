using UnityEngine;

/// <summary>
/// A battle background: its scroll-out animation between waves, its effects, and the music an
/// event stage plays on it.
/// </summary>
public class BattleBGObject : MonoBehaviour
{
	public AudioClip	m_EventBGM;
	public Animation	m_aniBattleBG;
	public GameObject	m_objBattleBGEffect;

	public void PlayAni_ca_Battle_next_fighting()
	{
		m_aniBattleBG.Play("ca_Battle_next_fighting");
	}

	public void HideBattleBGEffect()
	{
		m_objBattleBGEffect.SetActive(false);
	}
}

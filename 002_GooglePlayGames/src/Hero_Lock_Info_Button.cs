/*
 * Lock toggle for a hero card. SetHeroInfo must run first to supply the unit, the card and the
 * starting lock state. Each click then flips the state, redraws the card and records the change
 * with ArmyManager.
 */
using UnityEngine;

public class Hero_Lock_Info_Button : MonoBehaviour {

	private ArmyManager.UnitDto m_UnitInfo;
    private Hero_Card m_HeroCard;
    private bool m_bLock;
	private bool m_bEquip;

	public void SetHeroInfo(ArmyManager.UnitDto _Unit, Hero_Card _HeroCard, bool _bEquip)
	{
		m_UnitInfo = _Unit;
		m_HeroCard = _HeroCard;
		m_bEquip = _bEquip;
		m_bLock = _Unit.bLock;
	}

	void OnClick() { 
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT,
			Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        // The local copy is flipped, so consecutive clicks alternate between locked and unlocked,
        // starting from the value read in SetHeroInfo.
        m_bLock = !m_bLock;
        m_HeroCard.SetLockInfo( m_bLock, m_bEquip);

        ArmyManager.instance.AddHeroLockInfo(m_UnitInfo.iUnitId, m_bLock);
	}
}

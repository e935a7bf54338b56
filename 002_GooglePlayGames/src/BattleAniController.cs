/*
 * Holds coin, mana and gem amounts on a GameObject through plain setters and getters, with no
 * other logic.
 */
using UnityEngine;

public class BattleAniController : MonoBehaviour {

	private int m_Coin;
	private int m_Mana;
	private int m_Gem;

	public void SetCoin( int Coin )		{ m_Coin = Coin;	}
	public int GetCoin()				{ return m_Coin;	}


	public void SetMana( int Mana )		{ m_Mana = Mana;	}
	public int GetMana()				{ return m_Mana;	}

	public void SetGem( int Gem )		{ m_Gem = Gem;		}
	public int GetGem()					{ return m_Gem;		}
}

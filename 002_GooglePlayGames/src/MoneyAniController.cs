/*
 * Holds money, experience, unit and mana amounts on a GameObject through plain setters and
 * getters, with no other logic.
 */
using UnityEngine;

public class MoneyAniController : MonoBehaviour {

	private int m_Money;
	private int m_Exp;
	private int m_Mana;
	private int m_Unit;
	
	public void SetMoney( int Money )		{ m_Money = Money;	}
	public int GetMoney()					{ return m_Money;	}

	public void SetExp( int Exp )			{ m_Exp = Exp; 		}
	public int GetExp()						{ return m_Exp;		}

	public void SetUnit( int Unit )			{ m_Unit = Unit;	}
	public int GetUnit()					{ return m_Unit;	}

	
	public void SetMana( int Mana )			{ m_Mana = Mana;	}
	public int GetMana()					{ return m_Mana;	}
}

using UnityEngine;

/// <summary>
/// Holds an experience amount for an animation, plus a flag telling whether that animation is still
/// playing.
/// </summary>
public class ExpAniController : MonoBehaviour {

	private int m_Exp;
	public bool m_bFlag = true;			// 해당 벨류 값이 true면 아직 플레이 중인 ani 임   client 전용 
	
	public void SetExp( int Exp )		{ m_Exp = Exp;	}

	/// <summary>
	/// Once cleared, the flag is never set back to true by this class.
	/// </summary>
	public void SetHideFlag() { m_bFlag = false; }

	public bool GetFlag() { return m_bFlag; }

	public int GetExp()					{ return m_Exp;	}
}

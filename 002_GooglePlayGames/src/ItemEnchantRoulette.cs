/*
 * Shows the result of an enchant roulette by turning on one of three assigned objects (success,
 * fail or skull) and turning off the other two.
 */
using UnityEngine;

public class ItemEnchantRoulette : MonoBehaviour 
{
	public	GameObject	m_ObjSuccess				= null;
	public	GameObject	m_ObjFail					= null;
	public	GameObject	m_ObjSkull					= null;		// 해골성공
	
	public enum ROULETTETYPE
	{
		NONE			= -1,
		SUCCESS			= 0,
		FAIL,
		SKULL,
	}
	
	public void SetItemEnchantRoulette(ROULETTETYPE _Type)
	{
		// NONE and any other value match no case, so all three objects keep their current active
		// state.
		switch( _Type )
		{
		case ROULETTETYPE.SUCCESS:
			m_ObjSuccess.SetActive(true);
			m_ObjFail.SetActive(false);
			m_ObjSkull.SetActive(false);
			break;
		case ROULETTETYPE.FAIL:
			m_ObjSuccess.SetActive(false);
			m_ObjFail.SetActive(true);
			m_ObjSkull.SetActive(false);
			break;
		case ROULETTETYPE.SKULL:
			m_ObjSuccess.SetActive(false);
			m_ObjFail.SetActive(false);
			m_ObjSkull.SetActive(true);
			break;
		}
	}
}

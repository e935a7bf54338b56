/*
 * Each A1 call plays the next effect object's "A1" animation and destroys that object three
 * seconds later. Calls past the end of the array do nothing.
 */
using UnityEngine;

public class effect : MonoBehaviour {
	public GameObject[] m_Effect;
	int m_iEffectCount;	
	// Use this for initialization
	void Awake () {
		m_iEffectCount = 0;
	}


	void PlayEffect()
	{
		if(m_iEffectCount < m_Effect.Length && m_Effect[m_iEffectCount])
		{
			m_Effect[m_iEffectCount].animation.Play("A1");
			Destroy(m_Effect[m_iEffectCount],3);
			m_iEffectCount++;
		}
	}

	void A1()
	{
		PlayEffect();
	}
}

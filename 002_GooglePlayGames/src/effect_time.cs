/*
 * Unity component that only holds one public float, m_fTimeDeal, which can be set in the
 * Inspector.
 */
using UnityEngine;

public class effect_time : MonoBehaviour {
		public float m_fTimeDeal;
}

/*
 * Shows enchant slot effects by count. Awake lists the four slot objects in order, and
 * SetSlotEffect turns on the first Count and turns off the rest. Count must be between 0 and 4
 * because both loops index the list directly; with Count 2, slots 0 and 1 show and slots 2 and 3
 * hide.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemEnchanceEffectMain : MonoBehaviour
{
    public GameObject m_EffectCenter;

    public GameObject m_EffectSlot0;
    public GameObject m_EffectSlot1;
    public GameObject m_EffectSlot2;
    public GameObject m_EffectSlot3;

    private List<GameObject> m_ArrSlot = new List<GameObject>();

    void Awake()
    {
        m_ArrSlot.Add(m_EffectSlot0);
        m_ArrSlot.Add(m_EffectSlot1);
        m_ArrSlot.Add(m_EffectSlot2);
        m_ArrSlot.Add(m_EffectSlot3);
    }

    public void SetSlotEffect(int Count)
    {
        for (int i = 0; i < Count; i++)
        {
            m_ArrSlot[i].SetActive(true);
        }

        for (int i = Count; i < m_ArrSlot.Count; i++)
        {
            m_ArrSlot[i].SetActive(false);
        }
    }
}

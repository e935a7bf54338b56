/*
 * Spawns floating damage, heal and HP numbers from the number_Damage prefab and removes each one
 * about 2.5 seconds later. A lazily created singleton holds two parallel lists: the spawned
 * objects and their elapsed times, which share an index. Both Battle_Number_Setting overloads add
 * one entry to each list. Update advances the timers every frame and destroys the objects whose
 * time has run out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleNumberManager : MonoBehaviour {
    /// <summary>
    /// Never changed in the code shown, so every new timer starts at 0 seconds.
    /// </summary>
    float m_Drop_Time = 0;
    /// <summary>
    /// Index i here matches index i in m_Battle_Number_Time, so both lists must be added to and
    /// removed from together.
    /// </summary>
    ArrayList m_Battle_Number_Frame = new ArrayList();
    ArrayList m_Battle_Number_Time = new ArrayList();
    /// <summary>
    /// Cached by the instance getter and cleared on quit.
    /// </summary>
    static BattleNumberManager s_Instance = null;

    /// <summary>
    /// On first use it looks for an existing manager in the scene and creates a new GameObject with
    /// this component only if none is found, so callers never receive null.
    /// </summary>
    public static BattleNumberManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(BattleNumberManager)) as BattleNumberManager;
                if (s_Instance == null)
                {
                    GameObject empty = new GameObject("BattleNumberManager");
                    s_Instance = empty.AddComponent(typeof(BattleNumberManager)) as BattleNumberManager;
                }
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Clearing the cache makes any later access search or create the manager again instead of
    /// keeping a reference to a destroyed object.
    /// </summary>
    void OnApplicationQuit() {
        s_Instance = null;
    }

    GameObject m_objBattleNumber;      // 컨트롤 되는 전쟁 숫자 보드판
    GameObject Number_Frame;

    /// <summary>
    /// Each timer grows by the frame time; once it passes 2.5 seconds, that timer and its number
    /// object are removed.
    /// </summary>
    void Update() {
        for (int i = 0; i < m_Battle_Number_Time.Count; ++i)
        {
            m_Battle_Number_Time[i] = (float)m_Battle_Number_Time[i] + Time.deltaTime;
            if ((float)m_Battle_Number_Time[i] > 2.5f)
            {
                m_Battle_Number_Time[i] = 0f;
                m_Battle_Number_Time.Remove((float)m_Battle_Number_Time[i]);
                Destroy(((GameObject)m_Battle_Number_Frame[i]).gameObject);
                m_Battle_Number_Frame.Remove((GameObject)m_Battle_Number_Frame[i]);
            }
        }
    }

    /// <summary>
    /// Picks a style from the attack compatibility, for example 37 with NORMAL_UP shows "-37" in
    /// the NORMAL_UP style. A zero shows the DEFENCE style with no text in all three cases.
    /// </summary>
    public void Battle_Number_Setting(Vector3 TouchPos, int Number, BattleManager.ATTACK_INCOMPATIBLE iIncompatibleType = BattleManager.ATTACK_INCOMPATIBLE.NORMAL)
    {
        transform.rotation = Quaternion.Euler(330.0f, 45.0f, 180.0f);

        m_Battle_Number_Time.Add(m_Drop_Time);
        // Fixes the depth at -0.5 whatever z the caller passes in.
        TouchPos.z = -0.5f;

        GameObject m_Battle_Number_Object = Resources.Load("Prefab/UI/number_Damage") as GameObject;
        m_objBattleNumber = Instantiate(m_Battle_Number_Object, TouchPos, Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;

        switch (iIncompatibleType)
        {
            case BattleManager.ATTACK_INCOMPATIBLE.NORMAL:
                if (Number == 0)
                    m_objBattleNumber.GetComponent<BattleNumberDamage>().SetBattleNumberDamage(BattleNumberDamage.BATTLE_NUMBER_TYPE.DEFENCE, string.Empty);
                else
                    m_objBattleNumber.GetComponent<BattleNumberDamage>().SetBattleNumberDamage(BattleNumberDamage.BATTLE_NUMBER_TYPE.NORMAL, "-" + Number.ToString());
                break;
            case BattleManager.ATTACK_INCOMPATIBLE.NORMAL_UP:
                if (Number == 0)
                    m_objBattleNumber.GetComponent<BattleNumberDamage>().SetBattleNumberDamage(BattleNumberDamage.BATTLE_NUMBER_TYPE.DEFENCE, string.Empty);
                else
                    m_objBattleNumber.GetComponent<BattleNumberDamage>().SetBattleNumberDamage(BattleNumberDamage.BATTLE_NUMBER_TYPE.NORMAL_UP, "-" + Number.ToString());
                break;
            case BattleManager.ATTACK_INCOMPATIBLE.NORMAL_DOWN:
                if (Number == 0)
                    m_objBattleNumber.GetComponent<BattleNumberDamage>().SetBattleNumberDamage(BattleNumberDamage.BATTLE_NUMBER_TYPE.DEFENCE, string.Empty);
                else
                    m_objBattleNumber.GetComponent<BattleNumberDamage>().SetBattleNumberDamage(BattleNumberDamage.BATTLE_NUMBER_TYPE.NORMAL_DOWN, "-" + Number.ToString());
                break;
        }
            
        // Every spawned number is shrunk to a fifth of the prefab scale, whatever its type.
        m_objBattleNumber.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);

        m_Battle_Number_Frame.Add(m_objBattleNumber);
    }

    /// <summary>
    /// Same spawn and lifetime handling as the overload above, but the caller picks the display
    /// type directly.
    /// </summary>
    public void Battle_Number_Setting(Vector3 TouchPos, int Number, BattleNumberDamage.BATTLE_NUMBER_TYPE _Type)
    {
        transform.rotation = Quaternion.Euler(330.0f, 45.0f, 180.0f);

        m_Battle_Number_Time.Add(m_Drop_Time);
        TouchPos.z = -0.5f;

        GameObject m_Battle_Number_Object = Resources.Load("Prefab/UI/number_Damage") as GameObject;
        m_objBattleNumber = Instantiate(m_Battle_Number_Object, TouchPos, Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;

        switch (_Type)
        {
            case BattleNumberDamage.BATTLE_NUMBER_TYPE.HEAL:
                {
                    // Heal numbers are raised 0.1 on the y axis and shown with a plus sign, so 25
                    // shows as "+25".
                    Vector3 v = m_objBattleNumber.transform.localPosition;
                    v.y += 0.1f;
                    m_objBattleNumber.transform.localPosition = v;
                    
                    m_objBattleNumber.GetComponent<BattleNumberDamage>().SetBattleNumberDamage(_Type, "+" + Number.ToString());
                }
                break;
                
            case BattleNumberDamage.BATTLE_NUMBER_TYPE.CRITICAL:
                // A zero critical hit falls back to the DEFENCE style with no text, like the zero
                // case in the other overload.
                if (Number == 0)
                    m_objBattleNumber.GetComponent<BattleNumberDamage>().SetBattleNumberDamage(BattleNumberDamage.BATTLE_NUMBER_TYPE.DEFENCE, string.Empty);
                else
                    m_objBattleNumber.GetComponent<BattleNumberDamage>().SetBattleNumberDamage(_Type, "-" + Number.ToString());
                break;
                
            case BattleNumberDamage.BATTLE_NUMBER_TYPE.ADD_HP:
                {
                    // Raised 0.1 on the y axis like heals, with the unit added, so 50 shows as
                    // "+50HP".
                    Vector3 v = m_objBattleNumber.transform.localPosition;
                    v.y += 0.1f;
                    m_objBattleNumber.transform.localPosition = v;

                    m_objBattleNumber.GetComponent<BattleNumberDamage>().SetBattleNumberDamage(_Type, "+" + Number.ToString() + "HP");
                }
                break;
        }

        m_objBattleNumber.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);

        m_Battle_Number_Frame.Add(m_objBattleNumber);
    }
}

/*
 * Displays one floating battle number. Awake hides every label and the defense effect.
 * SetBattleNumberDamage then turns on the one label that matches the given type and writes the
 * text into that label's UILabel component.
 */
using UnityEngine;

public class BattleNumberDamage : MonoBehaviour 
{
    public enum BATTLE_NUMBER_TYPE
    {
        CRITICAL,
        HEAL,
        NORMAL,
        NORMAL_DOWN,
        NORMAL_UP,
        ADD_HP,
        DEFENCE
    }

    public GameObject m_LabelCritical;      //크리티컬 대미지
    public GameObject m_LabelHeal;          //힐량
    public GameObject m_LabelNormal;        //일반 대미지
    public GameObject m_LabelNormalUp;      //일반 대미지(크리)
    public GameObject m_LabelNormalDown;    //일반 대미지(방어)
    public GameObject m_ObjDefense;         //방어 이펙트

    /// <summary>
    /// Everything starts hidden so that only what SetBattleNumberDamage switches on is visible;
    /// Unity runs Awake when the object is instantiated.
    /// </summary>
    void Awake()
    {
        m_LabelCritical.SetActive(false);
        m_LabelHeal.SetActive(false);
        m_LabelNormal.SetActive(false);
        m_LabelNormalUp.SetActive(false);
        m_LabelNormalDown.SetActive(false);
        m_ObjDefense.SetActive(false);
    }

    /// <summary>
    /// A call only activates objects and never hides any, so a second call on the same object
    /// leaves the first label showing too. NORMAL_DOWN also shows the defense effect, ADD_HP reuses
    /// the heal label, and DEFENCE shows only the effect and ignores the text.
    /// </summary>
    public void SetBattleNumberDamage(BATTLE_NUMBER_TYPE _Type, string _Text)
    {
        switch (_Type)
        {
            case BATTLE_NUMBER_TYPE.CRITICAL:       //크리티컬 대미지
                m_LabelCritical.SetActive(true);
                m_LabelCritical.GetComponent<UILabel>().text = _Text;
                break;
            case BATTLE_NUMBER_TYPE.HEAL:           //힐량
                m_LabelHeal.SetActive(true);
                m_LabelHeal.GetComponent<UILabel>().text = _Text;
                break;
            case BATTLE_NUMBER_TYPE.NORMAL:         //일반 대미지
                m_LabelNormal.SetActive(true);
                m_LabelNormal.GetComponent<UILabel>().text = _Text;
                break;
            case BATTLE_NUMBER_TYPE.NORMAL_DOWN:    //일반 대미지(방어)
                m_ObjDefense.SetActive(true);
                m_LabelNormalDown.SetActive(true);
                m_LabelNormalDown.GetComponent<UILabel>().text = _Text;
                break;
            case BATTLE_NUMBER_TYPE.NORMAL_UP:      //일반 대미지(크리티컬)
                m_LabelNormalUp.SetActive(true);
                m_LabelNormalUp.GetComponent<UILabel>().text = _Text;
                break;
            case BATTLE_NUMBER_TYPE.ADD_HP:         //체력 추가
                m_LabelHeal.SetActive(true);
                m_LabelHeal.GetComponent<UILabel>().text = _Text;
                break;
            case BATTLE_NUMBER_TYPE.DEFENCE:        //방어
                m_ObjDefense.SetActive(true);
                break;
        }
    }
}

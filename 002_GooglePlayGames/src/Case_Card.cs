/*
 * Sets up one card frame by destroying the child objects that do not belong to its card type, then
 * turns equip markers on and off for that type. Card_Case_Setting runs once per card. It keeps,
 * for example, the item marker for ITEM_CARD, the three grade lines for HERO_CARD, and the unit
 * line and unit price tag for UNIT_CARD. EquipFlag only toggles objects kept by Card_Case_Setting,
 * so it has to be called with the same card type, and for heroes the same HeroGrade, that the card
 * was set up with.
 */
using UnityEngine;

public class Case_Card : MonoBehaviour {

    //도구
    public GameObject m_Equip_Item;//도구면 [0]

    //장착 [고양이,용,늑대,게]
    public GameObject m_Equip_Line_0;
    public GameObject m_Equip_Line_1;
    public GameObject m_Equip_Line_2;
    public GameObject m_Equip_Line_3;

    //유닛
    public GameObject m_Equip_Line_Unit;

    //케이스
    public GameObject m_Case_Line_0;
    public GameObject m_Case_Line_1;
    public GameObject m_Case_Line_2;
    public GameObject m_Case_Line_3;//케이스

    public GameObject m_Case_Line_Unit;//유닛

    //가격표
    public GameObject m_Case_Back;
    public GameObject m_Case_Back_Unit;

    /// <summary>
    /// Destroy only takes effect at the end of the frame. The fields still hold references
    /// afterwards, but Unity treats those destroyed objects as null. Calling this a second time
    /// with another type cannot bring back parts that were already removed.
    /// </summary>
    public void Card_Case_Setting(Total_Scroll_Manager.CARD_CARD_TYPE Case, int HeroGrade = 0)
    {

        // NONE keeps only m_Case_Line_0 and m_Case_Back. It is the plain frame with the regular
        // price tag and no equip marker.
        if (Case == Total_Scroll_Manager.CARD_CARD_TYPE.NONE)
        {
            Destroy(m_Equip_Item);
            Destroy(m_Equip_Line_0);
            Destroy(m_Equip_Line_1);
            Destroy(m_Equip_Line_2);
            Destroy(m_Equip_Line_3);
            Destroy(m_Equip_Line_Unit);
            Destroy(m_Case_Line_1);
            Destroy(m_Case_Line_2);
            Destroy(m_Case_Line_3);
            Destroy(m_Case_Line_Unit);
            Destroy(m_Case_Back_Unit);
        }

        /* 도구 일때 */
        if (Case == Total_Scroll_Manager.CARD_CARD_TYPE.ITEM_CARD)
        {
            Destroy(m_Equip_Line_0);
            Destroy(m_Equip_Line_1);
            Destroy(m_Equip_Line_2);
            Destroy(m_Equip_Line_3);
            Destroy(m_Equip_Line_Unit);
            Destroy(m_Case_Line_1);
            Destroy(m_Case_Line_2);
            Destroy(m_Case_Line_3);
            Destroy(m_Case_Line_Unit);
            Destroy(m_Case_Back_Unit);

        }

        /* 영웅 일때 */
        if (Case == Total_Scroll_Manager.CARD_CARD_TYPE.HERO_CARD)
        {
            Destroy(m_Equip_Item);
            Destroy(m_Equip_Line_0);
            Destroy(m_Equip_Line_Unit);
            Destroy(m_Case_Line_0);
            Destroy(m_Case_Line_Unit);
            Destroy(m_Case_Back_Unit);

            if (HeroGrade == 1)//고양이 일 경우
            {
                Destroy(m_Case_Line_2);
                Destroy(m_Case_Line_3);
            }
            else if (HeroGrade == 2)//용 일 경우
            {
                Destroy(m_Case_Line_1);
                Destroy(m_Case_Line_3);
            }
            else if (HeroGrade == 3)//늑대 일 경우
            {
                Destroy(m_Case_Line_1);
                Destroy(m_Case_Line_2);
            }
        }


        // Unit cards destroy m_Case_Back but keep m_Case_Back_Unit, so they show the unit price
        // tag instead of the regular one.
        if (Case == Total_Scroll_Manager.CARD_CARD_TYPE.UNIT_CARD)
        {
            Destroy(m_Equip_Item);
            Destroy(m_Equip_Line_0);
            Destroy(m_Equip_Line_1);
            Destroy(m_Equip_Line_2);
            Destroy(m_Equip_Line_3);
            Destroy(m_Case_Line_0);
            Destroy(m_Case_Line_1);
            Destroy(m_Case_Line_2);
            Destroy(m_Case_Line_3);
            Destroy(m_Case_Back);
        }
    }

    public void EquipFlag(Total_Scroll_Manager.CARD_CARD_TYPE Case, bool flag, int HeroGrade = 0)
    {
        if (Case == Total_Scroll_Manager.CARD_CARD_TYPE.ITEM_CARD)
        {
            if (flag)
            {
                m_Equip_Item.gameObject.SetActive(true);
            }
            else
            {
                m_Equip_Item.gameObject.SetActive(false);
            }
        }

        if (Case == Total_Scroll_Manager.CARD_CARD_TYPE.HERO_CARD)
        {
            if (flag)
            {
                // Exactly one of the three hero lines stays visible. If HeroGrade is outside 1 to
                // 3, flag true leaves all three lines as they were.
                if (HeroGrade == 1)//고양이 일 경우
                {
                    m_Equip_Line_1.gameObject.SetActive(true);
                    m_Equip_Line_2.gameObject.SetActive(false);
                    m_Equip_Line_3.gameObject.SetActive(false);
                }
                else if (HeroGrade == 2)//용 일 경우
                {
                    m_Equip_Line_1.gameObject.SetActive(false);
                    m_Equip_Line_2.gameObject.SetActive(true);
                    m_Equip_Line_3.gameObject.SetActive(false);
                }
                else if (HeroGrade == 3)//늑대 일 경우
                {
                    m_Equip_Line_1.gameObject.SetActive(false);
                    m_Equip_Line_2.gameObject.SetActive(false);
                    m_Equip_Line_3.gameObject.SetActive(true); 
                }
            }
            else
            {
                // Hiding ignores HeroGrade and clears all three lines.
                m_Equip_Line_1.gameObject.SetActive(false);
                m_Equip_Line_2.gameObject.SetActive(false);
                m_Equip_Line_3.gameObject.SetActive(false);
            }
        }

        if (Case == Total_Scroll_Manager.CARD_CARD_TYPE.UNIT_CARD)
        {
            if (flag)
            {
                m_Equip_Line_Unit.gameObject.SetActive(true);
            }
            else
            {
                m_Equip_Line_Unit.gameObject.SetActive(false);
            }
        }
    }
}

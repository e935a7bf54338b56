/*
 * Fills one friend-invite reward card from a reward DTO. SetTotalInvite stores how many invites
 * the player has made, and SetFriendRewardInfo stores the DTO and rebuilds the whole card at once.
 * The rebuild first clears item images from an earlier call and shows the check mark when the
 * stored total has reached the card's required invite count. It then hides every reward-type block
 * and turns back on only the block whose code matches reward.iRewardType, filling its amount
 * label. A unit reward also picks a frame by colour, one attribute icon by species type, and grade
 * stars by current and maximum grade. The total is read only during the rebuild, so SetTotalInvite
 * has to run before SetFriendRewardInfo.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 친구초대 보상 카드 UI
/// </summary>
public class Friend_Invite_Reward_Card : MonoBehaviour
{
    /// <summary>
    /// Shown when m_Invite_Total_Count is at least m_InviteRewardDto.iInviteCount. With the total
    /// left at its default of 0, that happens only for a required count of 0 or less.
    /// </summary>
    public GameObject m_Reward_Check;                           // 보상을 받았는지
    /// <summary>
    /// Its label is rewritten on every rebuild with the localized invite-count text built from
    /// iInviteCount, and its font is reapplied right after.
    /// </summary>
    public GameObject m_Reward_Text;                            // 이것을 초대하면 수령 가능합니다 텍스트
    /// <summary>
    /// Shown only for reward type 11, with m_Reward_FP_Text then showing reward.iFriendshipPoint.
    /// </summary>
    public GameObject m_Reward_FP;                              // 보상타입 우정포인트 일시 오브젝트
    public GameObject m_Reward_FP_Text;                         // 우정포인트 보상수량
    /// <summary>
    /// Shown only for reward type 10, with reward.iCoupon written into m_Reward_Coupon_Text.
    /// </summary>
    public GameObject m_Reward_Coupon;                          // 쿠폰 오브젝트
    public GameObject m_Reward_Coupon_Text;                     // 쿠폰 보상수량
    /// <summary>
    /// Shown only for reward type 2, with reward.iGem written into m_Reward_Gem_Text.
    /// </summary>
    public GameObject m_Reward_Gem;                             // 보상타입 젬 일시 오브젝트
    public GameObject m_Reward_Gem_Text;                        // 젬 보상수량
    /// <summary>
    /// Shown only for reward type 3, with reward.iMana written into m_Reward_Mana_Text.
    /// </summary>
    public GameObject m_Reward_Mana;                            // 보상타입 마나 일시 오브젝트
    public GameObject m_Reward_Mana_Text;                       // 마나 보상수량
    /// <summary>
    /// Shown only for reward type 1, with reward.iCoin written into m_Reward_Coin_Text.
    /// </summary>
    public GameObject m_Reward_Coin;                            // 보상타입 코인 일시 오브젝트    
    public GameObject m_Reward_Coin_Text;                       // 코인 보상수량
    /// <summary>
    /// Shown only for reward type 4, with reward.iExp written into m_Reward_Exp_Text.
    /// </summary>
    public GameObject m_Reward_Exp;                             // 보상타입 경험치 일시 오브젝트
    public GameObject m_Reward_Exp_Text;                        // 경험치 보상수량
    /// <summary>
    /// Shown only for reward type 20. The item images are created under m_Reward_ItemCase by
    /// ItemManager.SetItemCaseImage from reward.item.
    /// </summary>
    public GameObject m_Reward_Item;                            // 보상타입 아이템 일시 오브젝트
    public GameObject m_Reward_ItemCase;                        // 보상타입 아이템 일시 아이템이미지가 들어갈 트랜스폼
    /// <summary>
    /// Shown only for reward type 21, the one type that also sets a frame, face, attribute icon and
    /// star rows.
    /// </summary>
    public GameObject m_Reward_Unit;                            // 보상타입 유닛 일시 오브젝트
    /// <summary>
    /// The unit table's iFrameColor values 1 to 5 each switch on the matching one of these five
    /// frames; any other value switches none on.
    /// </summary>
    public GameObject m_Reward_Unit_Case1;                      // 유닛프레임 백색
    public GameObject m_Reward_Unit_Case2;                      // 유닛프레임 흑색
    public GameObject m_Reward_Unit_Case3;                      // 유닛프레임 황색
    public GameObject m_Reward_Unit_Case4;                      // 유닛프레임 청색
    public GameObject m_Reward_Unit_Case5;                      // 유닛프레임 금색
    /// <summary>
    /// Its children named grade_star_1 to grade_star_10 are switched on up to the unit table's
    /// iHeroGrade.
    /// </summary>
    public GameObject m_Reward_Unit_Grade_Star;                 // 유닛등급
    /// <summary>
    /// Its children named grade_star_1 to grade_star_10 are switched on up to the unit table's
    /// iHeroGradeMax.
    /// </summary>
    public GameObject m_Reward_Unit_Grade_Star_Blank;           // 유닛최대 등급
    /// <summary>
    /// This label receives reward.unit.iUnitNumber with a literal "&amp;" appended.
    /// </summary>
    public GameObject m_Reward_Unit_Level;                      // 유닛레벨
    /// <summary>
    /// Parent of the icons named icon_attribute0 to icon_attribute4, of which the species type
    /// selects one to show.
    /// </summary>
    public GameObject m_Reward_Unit_Attribute;                  // 유닛속성
    /// <summary>
    /// Filled by ArmyManager.HeroFace_Setting from the unit table looked up by
    /// reward.unit.iStaticUnitId.
    /// </summary>
    public GameObject m_Reward_Unit_Img;                        // 보상타입 유닛 일시 유닛얼굴
    /// <summary>
    /// Starts as an empty DTO and is replaced by the caller's object in SetFriendRewardInfo. The
    /// rebuild reads reward and iInviteCount from it.
    /// </summary>
    public FriendManager.InviteRewardDto m_InviteRewardDto = new FriendManager.InviteRewardDto();   // 카드에 대한 보상 정보
    /// <summary>
    /// Keeps the images returned by SetItemCaseImage, so the next rebuild can hand them to
    /// ClearItemCaseImage before drawing new ones. It gains entries only for item rewards.
    /// </summary>
    private List<GameObject> m_ItemCaseImage = new List<GameObject>();                              // 아이템보상 일시 아이템 이미지
    /// <summary>
    /// Written only by SetTotalInvite and read only during the rebuild. For example, a total of 3
    /// against a card needing 5 leaves the check hidden, while 5 or more shows it.
    /// </summary>
    private int m_Invite_Total_Count;                                                         // 초대했던 총 숫자

    // 카드의 보상정보 입력
    public void SetFriendRewardInfo(FriendManager.InviteRewardDto Reward_Info)
    {
        // Keeps the caller's DTO object itself, then redraws every part of the card from it.
        this.m_InviteRewardDto = Reward_Info;

        // UI 정보 세팅
        Friend_Reward_Setting();
    }

    // 보상정보에 따른 UI 정보 세팅
    private void Friend_Reward_Setting()
    {
        // 초기화
        // 아이템이미지 파괴
        ItemManager.instance.ClearItemCaseImage(m_ItemCaseImage);      

        // 보상받은 상태이면
        if (m_Invite_Total_Count >= m_InviteRewardDto.iInviteCount)
        {
            // 초대 보상 체크 이미지 보이게 하기
            m_Reward_Check.gameObject.SetActive(true);
        }
        // 보상받지 않은 상태이면
        else
        {
            // 초대 보상 체크 이미지 숨기기
            m_Reward_Check.gameObject.SetActive(false);
        }

        // 보상타입 우정포인트 숨기기
        m_Reward_FP.gameObject.SetActive(false);

        // 보상타입 쿠폰 숨기기
        m_Reward_Coupon.gameObject.SetActive(false);

        // 보상타입 젬 숨기기
        m_Reward_Gem.gameObject.SetActive(false);

        // 보상타입 마나 숨기기
        m_Reward_Mana.gameObject.SetActive(false);

        // 보상타입 코인 숨기기
        m_Reward_Coin.gameObject.SetActive(false);

        // 보상타입 경험치 숨기기
        m_Reward_Exp.gameObject.SetActive(false);

        // 보상타입 아이템 숨기기
        m_Reward_Item.gameObject.SetActive(false);

        // 보상타입 유닛 숨기기
        m_Reward_Unit.gameObject.SetActive(false);

        // 보상타입이 우정포인트 일시
        if (m_InviteRewardDto.reward.iRewardType == 11)
        {
            // 우정포인트 오브젝트 보이게 하기
            m_Reward_FP.gameObject.SetActive(true);

            // 보상타입 수량
            m_Reward_FP_Text.GetComponent<UILabel>().text = m_InviteRewardDto.reward.iFriendshipPoint.ToString();
        }

        // 보상타입이 쿠폰 일시
        if (m_InviteRewardDto.reward.iRewardType == 10)
        {
            // 쿠폰 오브젝트 보이게 하기
            m_Reward_Coupon.gameObject.SetActive(true);

            // 보상타입 수량
            m_Reward_Coupon_Text.GetComponent<UILabel>().text = m_InviteRewardDto.reward.iCoupon.ToString();
        }

        // 보상타입이 젬 일시
        if (m_InviteRewardDto.reward.iRewardType == 2)
        {
            // 젬 오브젝트 보이게 하기
            m_Reward_Gem.gameObject.SetActive(true);

            // 보상타입 수량
            m_Reward_Gem_Text.GetComponent<UILabel>().text = m_InviteRewardDto.reward.iGem.ToString();
        }

        // 보상타입이 마나 일시
        if (m_InviteRewardDto.reward.iRewardType == 3)
        {
            // 마나 오브젝트 보이게 하기
            m_Reward_Mana.gameObject.SetActive(true);

            // 보상타입 수량
            m_Reward_Mana_Text.GetComponent<UILabel>().text = m_InviteRewardDto.reward.iMana.ToString();
        }

        // 보상타입이 코인 일시
        if (m_InviteRewardDto.reward.iRewardType == 1)
        {
            // 코인 오브젝트 보이게 하기
            m_Reward_Coin.gameObject.SetActive(true);

            // 보상타입 수량
            m_Reward_Coin_Text.GetComponent<UILabel>().text = m_InviteRewardDto.reward.iCoin.ToString();
        }

        // 보상타입이 경험치 일시
        if (m_InviteRewardDto.reward.iRewardType == 4)
        {
            // 경험치 오브젝트 보이게 하기
            m_Reward_Exp.gameObject.SetActive(true);

            // 보상타입 수량
            m_Reward_Exp_Text.GetComponent<UILabel>().text = m_InviteRewardDto.reward.iExp.ToString();            
        }

        // 보상타입이 아이템 일시
        if (m_InviteRewardDto.reward.iRewardType == 20)
        {
            // 아이템 오브젝트 보이게 하기
            m_Reward_Item.gameObject.SetActive(true);

            // 보상타입이 아이템일시 아이템이미지
            m_ItemCaseImage.AddRange(ItemManager.instance.SetItemCaseImage(m_Reward_ItemCase.gameObject, m_InviteRewardDto.reward.item, -10, false, 0));
        }

        // 보상타입이 유닛 일시
        if (m_InviteRewardDto.reward.iRewardType == 21)
        {
            // 유닛 오브젝트 보이게 하기
            m_Reward_Unit.gameObject.SetActive(true);

            // 유닛 프레임 숨기기
            m_Reward_Unit_Case1.gameObject.SetActive(false);
            m_Reward_Unit_Case2.gameObject.SetActive(false);
            m_Reward_Unit_Case3.gameObject.SetActive(false);

            // 보상받게 되는 유닛의 테이블 가져오기
            UnitTable m_Reward_Unit_Table = TableManager.instance.GetUnitTableOnStaticId(m_InviteRewardDto.reward.unit.iStaticUnitId, null);

            // 유닛 보상 숫자
            m_Reward_Unit_Level.GetComponent<UILabel>().text = m_InviteRewardDto.reward.unit.iUnitNumber.ToString() + "&";

            // 유닛얼굴
            ArmyManager.instance.HeroFace_Setting(m_Reward_Unit_Table, m_Reward_Unit_Img, false);

            // 유닛 프레임 세팅                    
            if (m_Reward_Unit_Table.iFrameColor == 1)
            {
                // iFrameColor 1 turns on the first frame. The chain below maps 2 to 5 the same
                // way, each to its own frame object.
                m_Reward_Unit_Case1.gameObject.SetActive(true);
            }
            else if (m_Reward_Unit_Table.iFrameColor == 2)
            {
                m_Reward_Unit_Case2.gameObject.SetActive(true);
            }
            else if (m_Reward_Unit_Table.iFrameColor == 3)
            {
                m_Reward_Unit_Case3.gameObject.SetActive(true);
            }
            else if (m_Reward_Unit_Table.iFrameColor == 4)
            {
                m_Reward_Unit_Case4.gameObject.SetActive(true);
            }
            else if (m_Reward_Unit_Table.iFrameColor == 5)
            {
                m_Reward_Unit_Case5.gameObject.SetActive(true);
            }

            // 유닛 속성에 맞는 이미지 보이기
            Transform[] m_Attribute_Image = m_Reward_Unit_Attribute.GetComponentsInChildren<Transform>(true);

            // Passing true to GetComponentsInChildren includes inactive children and
            // m_Reward_Unit_Attribute itself, so icons hidden by an earlier rebuild are still
            // found. Each transform is matched by exact name, and any that match no icon name are
            // left as they are.
            foreach (Transform t_Img in m_Attribute_Image)
            {
                // 속성이 지정되지 않았을때
                if (m_Reward_Unit_Table.iSpeciesType == 1)
                {
                    // Species type 1 shows icon_attribute0 and hides the other four. Types 2 to 5
                    // below follow the same pattern, with type n showing icon_attribute(n-1). A
                    // species type outside 1 to 5 changes none of the icons.
                    if (t_Img.name == "icon_attribute0")
                    {
                        t_Img.gameObject.SetActive(true);
                    }
                    if (t_Img.name == "icon_attribute1")
                    {
                        t_Img.gameObject.SetActive(false);
                    }
                    if (t_Img.name == "icon_attribute2")
                    {
                        t_Img.gameObject.SetActive(false);
                    }
                    if (t_Img.name == "icon_attribute3")
                    {
                        t_Img.gameObject.SetActive(false);
                    }
                    if (t_Img.name == "icon_attribute4")
                    {
                        t_Img.gameObject.SetActive(false);
                    }
                }
                else if (m_Reward_Unit_Table.iSpeciesType == 2)
                {
                    if (t_Img.name == "icon_attribute0")
                    {
                        t_Img.gameObject.SetActive(false);
                    }
                    if (t_Img.name == "icon_attribute1")
                    {
                        t_Img.gameObject.SetActive(true);
                    }
                    if (t_Img.name == "icon_attribute2")
                    {
                        t_Img.gameObject.SetActive(false);
                    }
                    if (t_Img.name == "icon_attribute3")
                    {
                        t_Img.gameObject.SetActive(false);
                    }
                    if (t_Img.name == "icon_attribute4")
                    {
                        t_Img.gameObject.SetActive(false);
                    }
                }
                else if (m_Reward_Unit_Table.iSpeciesType == 3)
                {
                    if (t_Img.name == "icon_attribute0")
                    {
                        t_Img.gameObject.SetActive(false);
                    }
                    if (t_Img.name == "icon_attribute1")
                    {
                        t_Img.gameObject.SetActive(false);
                    }
                    if (t_Img.name == "icon_attribute2")
                    {
                        t_Img.gameObject.SetActive(true);
                    }
                    if (t_Img.name == "icon_attribute3")
                    {
                        t_Img.gameObject.SetActive(false);
                    }
                    if (t_Img.name == "icon_attribute4")
                    {
                        t_Img.gameObject.SetActive(false);
                    }
                }
                else if (m_Reward_Unit_Table.iSpeciesType == 4)
                {
                    if (t_Img.name == "icon_attribute0")
                    {
                        t_Img.gameObject.SetActive(false);
                    }
                    if (t_Img.name == "icon_attribute1")
                    {
                        t_Img.gameObject.SetActive(false);
                    }
                    if (t_Img.name == "icon_attribute2")
                    {
                        t_Img.gameObject.SetActive(false);
                    }
                    if (t_Img.name == "icon_attribute3")
                    {
                        t_Img.gameObject.SetActive(true);
                    }
                    if (t_Img.name == "icon_attribute4")
                    {
                        t_Img.gameObject.SetActive(false);
                    }
                }
                else if (m_Reward_Unit_Table.iSpeciesType == 5)
                {
                    if (t_Img.name == "icon_attribute0")
                    {
                        t_Img.gameObject.SetActive(false);
                    }
                    if (t_Img.name == "icon_attribute1")
                    {
                        t_Img.gameObject.SetActive(false);
                    }
                    if (t_Img.name == "icon_attribute2")
                    {
                        t_Img.gameObject.SetActive(false);
                    }
                    if (t_Img.name == "icon_attribute3")
                    {
                        t_Img.gameObject.SetActive(false);
                    }
                    if (t_Img.name == "icon_attribute4")
                    {
                        t_Img.gameObject.SetActive(true);
                    }
                }
            }

            // 유닛 등급에 맞는 이미지 보이기
            // 유닛 각성된 등급
            Transform[] m_Unit_Awake_Star = m_Reward_Unit_Grade_Star.GetComponentsInChildren<Transform>(true);

            // Each child is compared with every name from grade_star_1 to grade_star_10, and a
            // match numbered n is shown when iHeroGrade is at least n. With iHeroGrade 3,
            // grade_star_1 to grade_star_3 are shown and grade_star_4 to grade_star_10 are hidden.
            foreach (Transform t_Star in m_Unit_Awake_Star)
            {
                // Only these ten star names are tested, so a child numbered above 10 or named
                // otherwise keeps its current state.
                for (int i = 0; i < 10; i++)
                {
                    if (t_Star.name == "grade_star_" + (i + 1).ToString())
                    {
                        if (m_Reward_Unit_Table.iHeroGrade >= (i + 1))
                        {
                            t_Star.gameObject.SetActive(true);
                        }
                        else
                        {
                            t_Star.gameObject.SetActive(false);
                        }
                    }
                }
            }

            // 유닛 최대 각성 가능한 등급
            Transform[] m_Unit_Awake_Star_Blank = m_Reward_Unit_Grade_Star_Blank.GetComponentsInChildren<Transform>(true);
            // The same rule runs against iHeroGradeMax for the blank row. With a maximum of 5,
            // blank stars 1 to 5 show and 6 to 10 hide, so the blank row spans the highest grade
            // while the filled row spans the current one.
            foreach (Transform t_Star_Blank in m_Unit_Awake_Star_Blank)
            {
                for (int j = 0; j < 10; j++)
                {
                    if (t_Star_Blank.name == "grade_star_" + (j + 1).ToString())
                    {
                        if (m_Reward_Unit_Table.iHeroGradeMax >= (j + 1))
                        {
                            t_Star_Blank.gameObject.SetActive(true);
                        }
                        else
                        {
                            t_Star_Blank.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
        // 보상정보에 대한 텍스트
        m_Reward_Text.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_FRIEND_INVITE_TOTAL_COUNT_TEXT, m_InviteRewardDto.iInviteCount);

        // 텍스트 폰트 설정
        LocalizeManager.instance.SetLaocalizeFont(m_Reward_Text.gameObject);
    }

    // 총 초대한 인원수 입력
    public void SetTotalInvite(int InviteCount)
    {
        // Only stores the count. The check mark is not refreshed until SetFriendRewardInfo runs
        // again.
        m_Invite_Total_Count = InviteCount;
    }
}

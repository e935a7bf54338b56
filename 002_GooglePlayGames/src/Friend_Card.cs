/*
 * Fills one row of the friend list from a FriendManager.FriendDto and keeps its cooldown timers up
 * to date. SetFriendInfo stores the dto and builds the row. A row for the player's own entry shows
 * the gift-to-all button, blocked when no friend can currently receive a gift. A row for another
 * friend gets battle and gift buttons, with a countdown whenever the matching expiry time is still
 * ahead of UserManager's command time. Update then rechecks those countdowns about once a second
 * until both buttons report they can send again.
 */
using UnityEngine;

public class Friend_Card : MonoBehaviour {

    //상대방 국기
    public GameObject m_Friend_Flag;

    //레벨
    public GameObject m_Friend_Level;

    //얼굴 대표 그림
    public GameObject m_Friend_Img;

    //이름
    public GameObject m_Friend_Name;

    //접속 시간
    public GameObject m_Friend_Time;

    //현재 최고 트로피
    public GameObject m_Friend_Trophy;

    //프로필 버튼
    public GameObject m_Friend_Info;

    //랭킹
    public GameObject m_Friend_Rank1;//순위 1등
    public GameObject m_Friend_Rank2;//순위 2등
    public GameObject m_Friend_Rank3;//순위 3등

    public GameObject m_Friend_Battle;//배틀버튼
    public GameObject m_Friend_Battle_Frame;//배틀 프레임
    public GameObject m_Friend_Battle_Time_Frame;//배틀 시간
    public GameObject m_Friend_Battle_Time_Text;//배틀 시간 텍스트

    //선물
    public GameObject m_Friend_Present_Frame;//선물 프레임
    public GameObject m_Friend_Present_On; // 선물 온상태
    public GameObject m_Friend_Present_Off; // 선물 오프상태
    public GameObject m_Friend_Present_All_Send; // 전체 선물 버튼
    public GameObject m_Friend_Present_All_Send_Block; // 전체 선물 비활성화 버튼
    public GameObject m_Friend_Present; // 선물 버튼
    public GameObject m_Friend_Present_Time_Frame;//선물 시간
    public GameObject m_Friend_Present_Time_Text;//선물 시간

    public GameObject m_Friend_Back; // 친구
    public GameObject m_Friend_Back_My; // 나

    /// <summary>
    /// Friend_Card_Setting reads every displayed value from this dto, so it must be assigned before
    /// that method runs.
    /// </summary>
    public FriendManager.FriendDto m_Friend_List;
    /// <summary>
    /// Adds up frame time so the countdown labels are refreshed about once per second, not every
    /// frame.
    /// </summary>
    float deltaTime = 0.0f;       

	/// <summary>
	/// Expiry times saved for Update's countdowns. They stay 0 when the cooldown had already run
	/// out during setup.
	/// </summary>
	long m_fBattleRefreshTimer = 0;
	long m_fPresentRefreshTimer = 0;

	/// <summary>
	/// Stores the dto first because Friend_Card_Setting reads everything from m_Friend_List.
	/// </summary>
	public void SetFriendInfo(FriendManager.FriendDto Friend_Info)
    {
        m_Friend_List = Friend_Info;
        Friend_Card_Setting();
    }

    void Friend_Card_Setting()
    {
        // 국기
        m_Friend_Flag.gameObject.SetActive(true);

        // 대표 그림
        ImageStreamManager.instance.SetFriendImage(m_Friend_Img, m_Friend_List.hub_uid, m_Friend_List.iInflowType);// 내부 친구는 자신의 uid값을, 외부 친구는 social uid값을 셋팅한다.

        // 국기
        ImageStreamManager.instance.SetFlagImage(m_Friend_Flag, m_Friend_List.szCountry);

        // 상대방 정보
        m_Friend_Info.GetComponent<Friend_Info_Controller>().SetFriendUserID(m_Friend_List.iUserId);

        m_Friend_Info.GetComponent<Friend_Info_Controller>().SetViewMode(true);

        // 닉네임
        m_Friend_Name.GetComponent<UILabel>().text = m_Friend_List.szNickname;
        LocalizeManager.instance.SetLaocalizeFont(m_Friend_Name.gameObject);

        // 레벨
        m_Friend_Level.GetComponent<UILabel>().text = "@" + m_Friend_List.iUserLevel.ToString(); 
        
        // 트로피
        m_Friend_Trophy.GetComponent<UILabel>().text = m_Friend_List.iTrophy.ToString();

        // 몇시간 전
        long first = UserManager.instance.GetCommandTime();  // 오늘 시간 받아옴
        long second = m_Friend_List.iLastLoginDateTime;  // 비교할 날짜 받아옴

        long diff = first - second;  // 날짜간 차이     
        m_Friend_Time.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.GetTime_BeforeString_Setting((int)diff);
        LocalizeManager.instance.SetLaocalizeFont(m_Friend_Time.gameObject);



        // 예전 랭킹 옅음 아이콘.
        m_Friend_Rank1.gameObject.SetActive(false);
        m_Friend_Rank2.gameObject.SetActive(false);
        m_Friend_Rank3.gameObject.SetActive(false);
        

        // The player's own row has no battle or single-gift button. It only shows the gift-to-all
        // button.
        if (m_Friend_List.bOwner)
        {
            m_Friend_Back.gameObject.SetActive(false);
            m_Friend_Back_My.gameObject.SetActive(true);

            // 배틀 회색
            m_Friend_Battle_Frame.gameObject.SetActive(false);

            // 선물 온 오프는 유저의 GiftStatus 셋팅에 따른다.
            m_Friend_Present_Time_Frame.gameObject.SetActive(false);
            m_Friend_Present.gameObject.SetActive(false);
            m_Friend_Info.gameObject.SetActive(false);

            m_Friend_Present_Frame.gameObject.SetActive(true);
            m_Friend_Present_All_Send.gameObject.SetActive(true);

            // 아직 선물을 안받은 친구가 한명도 없으면
            int iBlock = 0;
            System.Collections.Generic.List<FriendManager.FriendDto> m_Friend_Parser_List = FriendManager.instance.GetFriendList();
            for (int i = 0; i < m_Friend_Parser_List.Count; i++)
            {
                // 선물 대상인지 받은시간과 현재시간 비교
                long diff_time;
                diff_time = m_Friend_Parser_List[i].iGiftOffExpireDate - UserManager.instance.GetCommandTime();
                if (diff_time <= 0)
                {
                    // 아직 선물을 안받은 친구가 있으면 > 0 갯수 추가
                    if (!m_Friend_Parser_List[i].bOwner)
                    {
                        iBlock++;
                    }
                }
            }
            
            if (iBlock == 0)
            {
                m_Friend_Present_All_Send_Block.gameObject.SetActive(true);
            }
            else
            {
                m_Friend_Present_All_Send_Block.gameObject.SetActive(false);
            }
        }
        else
        {
            // 선물 온 오프는 유저의 GiftStatus 셋팅에 따른다.
            m_Friend_Present_All_Send.gameObject.SetActive(false);
            m_Friend_Present_Frame.gameObject.SetActive(true);

            m_Friend_Back.gameObject.SetActive(true);
            m_Friend_Back_My.gameObject.SetActive(false);

            // 버튼 프레임 초기화
            m_Friend_Present_On.gameObject.SetActive(false);
            m_Friend_Present_Off.gameObject.SetActive(false);
            m_Friend_Battle_Frame.gameObject.SetActive(true);

            // 보이기, 정보
            m_Friend_Present.gameObject.SetActive(true);
            m_Friend_Info.gameObject.SetActive(true);


            // 예전 자신의 배틀 프리듐에 넣을 수 있는지 상태.
            long diff_time_b;
            // A result of zero or less means a battle can be sent now. Otherwise the expiry is
            // stored for Update. For example, expiry 7200 and now 3600 leave 3600, which is shown
            // through GetTime_HourMin_Setting while the battle button's flag is false.
            diff_time_b = m_Friend_List.iBattleOffExpireDate - UserManager.instance.GetCommandTime();

            if (diff_time_b <= 0)
            {
                m_Friend_Battle_Time_Frame.gameObject.SetActive(false);
                m_Friend_Battle.GetComponent<Friend_Battle_Button>().Friend_Send_Battle_Flag(true);
            }
            else
            {
                m_fBattleRefreshTimer = m_Friend_List.iBattleOffExpireDate;
                m_Friend_Battle_Time_Frame.gameObject.SetActive(true);
                m_Friend_Battle_Time_Text.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.GetTime_HourMin_Setting((int)diff_time_b);
                m_Friend_Battle.GetComponent<Friend_Battle_Button>().Friend_Send_Battle_Flag(false);
            }
            // Both buttons are given the dto after their send flags have been set.
            m_Friend_Battle.GetComponent<Friend_Battle_Button>().FriendInfoSetting(m_Friend_List);
            m_Friend_Present.GetComponent<Friend_Present_Button>().SetFriendInfo(m_Friend_List);

            // 예전 선물을 받은뒤 24 시간이 지났는지 체크
            long diff_time_p;
            // Gift cooldown works like the battle one. A positive remainder stores
            // iGiftOffExpireDate in m_fPresentRefreshTimer, so Update can count it down.
            diff_time_p = m_Friend_List.iGiftOffExpireDate - UserManager.instance.GetCommandTime();

            if (diff_time_p <= 0)
            {
                m_Friend_Present_Time_Frame.gameObject.SetActive(false);
                m_Friend_Present.GetComponent<Friend_Present_Button>().Set_Present_Send_Flag(true);
            }
            else
            {
                m_fPresentRefreshTimer = m_Friend_List.iGiftOffExpireDate;

                m_Friend_Present_Time_Frame.gameObject.SetActive(true);
                m_Friend_Present.GetComponent<Friend_Present_Button>().Set_Present_Send_Flag(false);
                m_Friend_Present_Time_Text.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.GetTime_HourMin_Setting((int)diff_time_p);
            }            
        }
    }

    /// <summary>
    /// Exactly one of the on and off gift indicators is shown. For other friends,
    /// Friend_Card_Setting hides both, so neither appears until this is called.
    /// </summary>
    public void SetOwnerSetting(bool flag)
    {
        if (flag)
        {
            m_Friend_Present_On.gameObject.SetActive(true);
            m_Friend_Present_Off.gameObject.SetActive(false);
        }
        else
        {
            m_Friend_Present_On.gameObject.SetActive(false);
            m_Friend_Present_Off.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Only does work while at least one button reports it cannot send. Once both flags are true,
    /// each frame only checks the two flags.
    /// </summary>
    void Update()
    {

        // 현재가 선물 보낼수 없는 시간일때
        if (!m_Friend_Present.GetComponent<Friend_Present_Button>().Get_Present_Send_Flag() || !m_Friend_Battle.GetComponent<Friend_Battle_Button>().Get_Send_Battle_Flag())
        {
            // deltaTime 를 돌려준다.
            deltaTime += Time.deltaTime;

            // 만약 갱신 타이머가 1보다 크면.
            if (deltaTime >= 1.0f)
            {
                // Resetting to zero drops the leftover fraction, so each refresh comes slightly
                // more than a second after the one before.
                deltaTime = 0.0f;

                if (!m_Friend_Present.GetComponent<Friend_Present_Button>().Get_Present_Send_Flag())
                {
                    long iPresentRefreshTime;
                    // Uses the expiry stored during setup, not the dto, and measures it against
                    // the current command time on every tick.
                    iPresentRefreshTime = m_fPresentRefreshTimer - UserManager.instance.GetCommandTime();
                    // 선물 시간 텍스트
                    if (iPresentRefreshTime > 0)
                    {
                        m_Friend_Present_Time_Text.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.GetTime_HourMin_Setting((int)iPresentRefreshTime);
                    }
                    else
                    {
                        // When the remainder reaches zero, the frame is hidden and the flag is set
                        // true. That also stops this branch on later ticks.
                        m_Friend_Present_Time_Frame.gameObject.SetActive(false);
                        m_Friend_Present.GetComponent<Friend_Present_Button>().Set_Present_Send_Flag(true);
                    }
                }

                if (!m_Friend_Battle.GetComponent<Friend_Battle_Button>().Get_Send_Battle_Flag())
                {
                    long iBattleRefreshTime;
                    iBattleRefreshTime = m_fBattleRefreshTimer - UserManager.instance.GetCommandTime();
                    // 배틀 타이머 갱신

                    if (iBattleRefreshTime > 0)
                    {
                        m_Friend_Battle_Time_Text.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.GetTime_HourMin_Setting((int)iBattleRefreshTime);
                    }
                    else
                    {
                        // Same ending as the gift timer: hide the battle countdown and re-enable
                        // sending a battle.
                        m_Friend_Battle_Time_Frame.gameObject.SetActive(false);
                        m_Friend_Battle.GetComponent<Friend_Battle_Button>().Friend_Send_Battle_Flag(true);
                    }
                }
            }
        }
    }
}

/*
 * Shows one page of up to three invitable friends in a row of three slots. SetFriendInviteInfo
 * hides every slot, keeps the list, and passes the entries from Pos onward to
 * Friend_Invite_Card_Setting with slot numbers 0, 1, 2. Each slot gets a badge and an avatar for
 * the friend type, the friend's game ID, and a check box when FriendManager's add-check list holds
 * that social UID. The invite button is hidden once FriendManager's invite list shows the friend
 * was already invited. Slots that get no entry stay hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class Friend_Invite_Card : MonoBehaviour {
    
        /* 친구 초대 옵션 */
    // 친구 카드 셋팅
    // 친구 초대, 앱스토어에 있는 게임찾기, SMS보내기, 페이스북 연동, 친구 카드 3
    public GameObject m_Friend_Slot1;
    public GameObject m_Friend_Slot2;
    public GameObject m_Friend_Slot3;
    public GameObject m_Friend_Slot_SMS;
    public GameObject m_Friend_Slot_Facebook;

    // SMS보내기
    public GameObject m_Slot1_SMS;
    public GameObject m_Slot1_Facebook;
    public GameObject m_Slot1_More;
    public GameObject m_Slot1_Friend;
    public GameObject m_Slot1_Friend_Img;
    public GameObject m_Slot1_Friend_Name;
    public GameObject m_Slot1_Friend_Galrarex;
    public GameObject m_Slot1_Friend_Facebook;
    public GameObject m_Slot1_Friend_Add;//초대한 친구
    public GameObject m_Slot1_Friend_Check;//초대 버튼
    public GameObject m_Slot1_Friend_Check_Box;//체크박스

    // 페이스북 연동
    public GameObject m_Slot2_SMS;
    public GameObject m_Slot2_Facebook;
    public GameObject m_Slot2_More;
    public GameObject m_Slot2_Friend;
    public GameObject m_Slot2_Friend_Img;
    public GameObject m_Slot2_Friend_Name;
    public GameObject m_Slot2_Friend_Galrarex;
    public GameObject m_Slot2_Friend_Facebook;
    public GameObject m_Slot2_Friend_Add;//초대한 친구
    public GameObject m_Slot2_Friend_Check;//초대 버튼
    public GameObject m_Slot2_Friend_Check_Box;//체크박스

    // 친구 초대
    public GameObject m_Slot3_SMS;
    public GameObject m_Slot3_Facebook;
    public GameObject m_Slot3_More;
    public GameObject m_Slot3_Friend;
    public GameObject m_Slot3_Friend_Img;
    public GameObject m_Slot3_Friend_Name;
    public GameObject m_Slot3_Friend_Galrarex;
    public GameObject m_Slot3_Friend_Facebook;
    public GameObject m_Slot3_Friend_Add;//초대한 친구
    public GameObject m_Slot3_Friend_Check;//초대 버튼
    public GameObject m_Slot3_Friend_Check_Box;//체크박스
    private int My_Level = 0;
    private int My_Coin = 0;
    private int My_Gem = 0;

    /// <summary>
    /// Holds the same list object passed to SetFriendInviteInfo, indexed by absolute position in
    /// the full list.
    /// </summary>
    private List<DRATADEXHub2Manager.FriendDataInfo> m_FriendInfo = new List<DRATADEXHub2Manager.FriendDataInfo>();

    /// <summary>
    /// Pos is the index of the first friend on this page. All slots are hidden first, so leftovers
    /// from an earlier page do not stay visible.
    /// </summary>
    public void SetFriendInviteInfo(List<DRATADEXHub2Manager.FriendDataInfo> FriendInfo, int Pos)
    {
        m_Friend_Slot1.gameObject.SetActive(false);
        m_Friend_Slot2.gameObject.SetActive(false);
        m_Friend_Slot3.gameObject.SetActive(false);
        m_Friend_Slot_SMS.gameObject.SetActive(false);
        m_Friend_Slot_Facebook.gameObject.SetActive(false);

        m_FriendInfo = FriendInfo;

        // Count is capped at the list length. For example, 7 friends with Pos 6 fill only slot 0.
        // With Pos 7 or more the loop does not run and the row stays empty.
        int Count = Pos + 3;
        if (FriendInfo.Count < Count)
        {
            Count = FriendInfo.Count;
        }

        // setslot is the visible slot (0 to 2), while i is the position in the full list.
        int setslot = 0;
        for (int i = Pos; i < Count; i++)
        {
            Friend_Invite_Card_Setting(m_FriendInfo[i], setslot, i);
            setslot += 1;
        }
    }

    /// <summary>
    /// Slot chooses which of the three object groups is filled. Any other value changes nothing.
    /// </summary>
    void Friend_Invite_Card_Setting(DRATADEXHub2Manager.FriendDataInfo FriendInfo, int Slot, int RealSlot)
    {
        // 체크한 완료한 친구의 목록
        bool bComplete = false;

        List<FriendManager.InviteFriendDto> CompleteFriendList = FriendManager.instance.GetFriendInviteList();
        // Compares social UIDs against the invite list. The loop keeps going after a match, which
        // only sets bComplete to true again.
        for (int i = 0; i < CompleteFriendList.Count; i++)
        {
            if (CompleteFriendList[i].szInviteFriendUid == FriendInfo.strSocialUID)
            {
                bComplete = true;
            }
        }

        if (Slot == 0)
        {
            m_Friend_Slot1.gameObject.SetActive(true);
            m_Friend_Slot1.GetComponent<Friend_Add_Check_Button>().SetFriendInfo(FriendInfo);

            m_Slot1_SMS.gameObject.SetActive(false);
            m_Slot1_Facebook.gameObject.SetActive(false);
            m_Slot1_More.gameObject.SetActive(false);
            m_Slot1_Friend.gameObject.SetActive(true);
            // C2SHUB friends show the first badge and load the avatar from a numeric UID. FACKBOOK
            // friends show the Facebook badge and pass the UID as a string.
            if (FriendInfo.eFriendType == DRATADEXHub2Manager.FriendType.C2SHUB)
            {
                m_Slot1_Friend_Galrarex.gameObject.SetActive(true);
                m_Slot1_Friend_Facebook.gameObject.SetActive(false);
                // Convert.ToInt64 throws FormatException when strSocialUID is not numeric, and
                // OverflowException when it does not fit in a long.
                long Friend_uid = System.Convert.ToInt64(FriendInfo.strSocialUID);
                StartCoroutine(ImageStreamManager.instance.SetFriendImageSocialSchedule(m_Slot1_Friend_Img, Friend_uid, FriendInfo.strFacePic));
            }
            else if (FriendInfo.eFriendType == DRATADEXHub2Manager.FriendType.FACKBOOK)
            {
                // Friend types other than the two handled here leave both badges and the avatar as
                // they were.
                m_Slot1_Friend_Galrarex.gameObject.SetActive(false);
                m_Slot1_Friend_Facebook.gameObject.SetActive(true);
                StartCoroutine(ImageStreamManager.instance.SetFBFriendImageSocialSchedule(m_Slot1_Friend_Img, FriendInfo.strSocialUID, FriendInfo.strFacePic));
            }

            m_Slot1_Friend_Name.GetComponent<UILabel>().text = FriendInfo.strGameID;

            // The check box shows whether this friend is already in FriendManager's add-check
            // list.
            if (GetChechFlag(FriendInfo))
                m_Slot1_Friend_Check_Box.gameObject.SetActive(true);
            else
                m_Slot1_Friend_Check_Box.gameObject.SetActive(false);

            // The invite button is hidden once this friend appears in the invite list.
            if (bComplete)
            {
                m_Slot1_Friend_Check.gameObject.SetActive(false);
            }
            else
            {
                m_Slot1_Friend_Check.gameObject.SetActive(true);
            }
        }
        else if (Slot == 1)
        {
            // Same steps as slot 0, using the second group of slot objects.
            m_Friend_Slot2.gameObject.SetActive(true);
            m_Friend_Slot2.GetComponent<Friend_Add_Check_Button>().SetFriendInfo(FriendInfo);

            m_Slot2_SMS.gameObject.SetActive(false);
            m_Slot2_Facebook.gameObject.SetActive(false);
            m_Slot2_More.gameObject.SetActive(false);
            m_Slot2_Friend.gameObject.SetActive(true);
            if (FriendInfo.eFriendType == DRATADEXHub2Manager.FriendType.C2SHUB)
            {
                m_Slot2_Friend_Galrarex.gameObject.SetActive(true);
                m_Slot2_Friend_Facebook.gameObject.SetActive(false);
                long Friend_uid = System.Convert.ToInt64(FriendInfo.strSocialUID);
                StartCoroutine(ImageStreamManager.instance.SetFriendImageSocialSchedule(m_Slot2_Friend_Img, Friend_uid, FriendInfo.strFacePic));
            }
            else if (FriendInfo.eFriendType == DRATADEXHub2Manager.FriendType.FACKBOOK)
            {
                m_Slot2_Friend_Galrarex.gameObject.SetActive(false);
                m_Slot2_Friend_Facebook.gameObject.SetActive(true);
                StartCoroutine(ImageStreamManager.instance.SetFBFriendImageSocialSchedule(m_Slot2_Friend_Img, FriendInfo.strSocialUID, FriendInfo.strFacePic));
            }

            m_Slot2_Friend_Name.GetComponent<UILabel>().text = FriendInfo.strGameID;

            if (GetChechFlag(FriendInfo))
                m_Slot2_Friend_Check_Box.gameObject.SetActive(true);
            else
                m_Slot2_Friend_Check_Box.gameObject.SetActive(false);


            if (bComplete)
            {
                m_Slot2_Friend_Check.gameObject.SetActive(false);
            }
            else
            {
                m_Slot2_Friend_Check.gameObject.SetActive(true);
            }

        }
        else if (Slot == 2)
        {
            // Same steps as slot 0, using the third group of slot objects.
            m_Friend_Slot3.gameObject.SetActive(true);
            m_Friend_Slot3.GetComponent<Friend_Add_Check_Button>().SetFriendInfo(FriendInfo);

            m_Slot3_SMS.gameObject.SetActive(false);
            m_Slot3_Facebook.gameObject.SetActive(false);
            m_Slot3_More.gameObject.SetActive(false);
            m_Slot3_Friend.gameObject.SetActive(true);
            if (FriendInfo.eFriendType == DRATADEXHub2Manager.FriendType.C2SHUB)
            {
                m_Slot3_Friend_Galrarex.gameObject.SetActive(true);
                m_Slot3_Friend_Facebook.gameObject.SetActive(false);
                long Friend_uid = System.Convert.ToInt64(FriendInfo.strSocialUID);
                StartCoroutine(ImageStreamManager.instance.SetFriendImageSocialSchedule(m_Slot3_Friend_Img, Friend_uid, FriendInfo.strFacePic));
            }
            else if (FriendInfo.eFriendType == DRATADEXHub2Manager.FriendType.FACKBOOK)
            {
                m_Slot3_Friend_Galrarex.gameObject.SetActive(false);
                m_Slot3_Friend_Facebook.gameObject.SetActive(true);
                StartCoroutine(ImageStreamManager.instance.SetFBFriendImageSocialSchedule(m_Slot3_Friend_Img, FriendInfo.strSocialUID, FriendInfo.strFacePic));
            }

            m_Slot3_Friend_Name.GetComponent<UILabel>().text = FriendInfo.strGameID;

            if (GetChechFlag(FriendInfo))
                m_Slot3_Friend_Check_Box.gameObject.SetActive(true);
            else
                m_Slot3_Friend_Check_Box.gameObject.SetActive(false);

            if (bComplete)
            {
                m_Slot3_Friend_Check.gameObject.SetActive(false);
            }
            else
            {
                m_Slot3_Friend_Check.gameObject.SetActive(true);
            }

        }
    }
    /// <summary>
    /// Linear search of FriendManager's add-check list by social UID. It returns on the first match
    /// and returns false for an empty list.
    /// </summary>
    public bool GetChechFlag(DRATADEXHub2Manager.FriendDataInfo FriendInfo)
    {


        List<DRATADEXHub2Manager.FriendDataInfo> CheckedFriendList = FriendManager.instance.GetAddCheckFriendList();
        for (int i = 0; i < CheckedFriendList.Count; i++)
        {
            if (CheckedFriendList[i].strSocialUID == FriendInfo.strSocialUID)
            {
                return true;
            }
        }

        return false;
    }
}

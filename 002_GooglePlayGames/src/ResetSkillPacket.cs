/*
 * Requests a skill reset from the server and rebuilds the skill tree from the reply.
 * ResetSkillPacketSendMessage sends only the command time and clears the success flag.
 * ReceiveMessage stores the returned skill inventory and user data, then closes and recreates the
 * skill frame on the current tab. It also refreshes the mage tower's new-skill marker from its
 * recomputed skill points. The instance getter finds or creates one persistent component, and
 * GetReceiveSuccessFlag reports whether the last reply succeeded.
 */
using UnityEngine;
using JsonFx.Json;


public class ResetSkillPacket : MonoBehaviour
{
    // 인스턴스1.Packet(Json)  통신 수신확인
    private bool m_bReceiveSuccessFlag = false;

    //-------------------------------------------------------------------
    // 수신 Packet 
    //--------------------------------------------------------------------
    private class ReceivePacket
    {
        public int iErrorCode = 0;
        public string szErrorMsg = string.Empty;
        /// <summary>
        /// Full skill inventory after the reset. It replaces the locally held inventory before any
        /// UI is rebuilt.
        /// </summary>
        public SkillTreeUserManager.SkillInventoryDto skillInventory = new SkillTreeUserManager.SkillInventoryDto();
        public UserManager.UserDto user = new UserManager.UserDto();
    }
    //-------------------------------------------------------------------
    // 송신 Packet 
    //--------------------------------------------------------------------
    private class SendPacket
    {
        /// <summary>
        /// The only request field; the reset carries no skill id.
        /// </summary>
        public long iCommandTime = 0;
    }
    
    //-------------------------------------------------------------------
    // 인스턴스 정의문(A~C)
    //-------------------------------------------------------------------
    private static ResetSkillPacket s_Instance = null;
    public static ResetSkillPacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                // Prefers a component already in the scene and creates a new GameObject only when
                // none exists.
                s_Instance = FindObjectOfType(typeof(ResetSkillPacket)) as ResetSkillPacket;
                if (s_Instance == null)
                {
                    var obj = new GameObject("ResetSkillPacket");
                    s_Instance = obj.AddComponent(typeof(ResetSkillPacket)) as ResetSkillPacket;
                }
            }
            
            return s_Instance;
        }
    }

    void OnApplicationQuit()
    {
        s_Instance = null;
    }

   void Awake()
    {
        // Keeps the object alive across scene loads so a reply can still be handled after a scene
        // change.
        DontDestroyOnLoad(this);
        m_bReceiveSuccessFlag = false;
    }

    //--------------------------------------------------------------------
    // 목적 : 스킬을 리셋하는 패킷을 보냄
    //--------------------------------------------------------------------
    public void ResetSkillPacketSendMessage()
    {
        SendPacket _SendPacket = new SendPacket();

        _SendPacket.iCommandTime = UserManager.instance.GetCommandTime();

        // JSON string when post mode is off, packet object when it is on, both sent as
        // RESET_SKILL_POINT.
        if (SettingManager.instance.GetPostUse() == false)
        {
            string szData = JsonWriter.Serialize(_SendPacket);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.RESET_SKILL_POINT, szData);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.RESET_SKILL_POINT, _SendPacket);
        }        
        // Cleared after sending, so polling returns false until the reset reply succeeds.
        m_bReceiveSuccessFlag = false;
    }

    //--------------------------------------------------------------------
    // 수신된 JSON 문자열을 받는 함수
    //--------------------------------------------------------------------
    public void ReceiveMessage(string strMessage)
    {
        ReceivePacket pReceivedPacket = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);

        if (pReceivedPacket.iErrorCode == 0)
        {
            m_bReceiveSuccessFlag = true;

            // Data is stored before the UI calls below, so the rebuilt skill frame reads the reset
            // inventory and the new user values.
            SkillTreeUserManager.instance.SetSkillInfoReceiveOnServer(pReceivedPacket.skillInventory);

            UserManager.instance.UserInfoValue = pReceivedPacket.user;

            // Order matters: the old frame is closed, the equip list saved, then the skill system
            // recreated for the tab that was selected, so the player stays on the same tab.
            SkillTreeManager.instance.Close_Skill_Frame();
            SkillTreeManager.instance.Setting_Save_EquipList();
            SkillTreeManager.instance.Create_Skill_System(SkillTreeManager.instance.GetSelectTabType());

            GameObject _MageTower = NormalGameManager.instance.GetMageTower();
            // The mage tower recounts skill points after the new user data is in place. For
            // example, 3 points sets the ready flag and 0 clears it.
            int SkillPoint = _MageTower.GetComponent<MageTowerObject>().SkillPointCheck();

            if (SkillPoint > 0)
                _MageTower.GetComponent<MageTowerObject>().SetReadyNewSkillFlag(true);
            else
                _MageTower.GetComponent<MageTowerObject>().SetReadyNewSkillFlag(false);
        }
        else
        {
            m_bReceiveSuccessFlag = false;
            // A failed reset leaves inventory, user data and UI unchanged; only the error code is
            // shown.
            SysComManager.instance.ViewErrorCheck(pReceivedPacket.iErrorCode);
        }
    }

    //--------------------------------------------------------------------
    // 목적 : 통신 수신 확인
    //--------------------------------------------------------------------
    public bool GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }
}

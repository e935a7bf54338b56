/*
 * Sends a skill-investment request to the server and applies the reply.
 * InvestSkillPacketSendMessage builds the request, remembers the chosen skill id and clears the
 * success flag. ReceiveMessage parses the JSON reply, replaces the user data and starts the
 * skill-up effect for the remembered skill, or shows the error code. The instance getter finds or
 * creates one component, which is kept across scene loads. GetReceiveSuccessFlag stays false until
 * a reply with error code 0 arrives.
 */
using UnityEngine;
using JsonFx.Json;


public class InvestSkillPacket : MonoBehaviour
{
    // 인스턴스1.Packet(Json)  통신 수신확인
    private bool m_bReceiveSuccessFlag = false;

    /// <summary>
    /// Skill id of the last request. The reply carries no skill id, so ReceiveMessage uses this
    /// field for the table lookup and the effect. A second send before the first reply overwrites
    /// it.
    /// </summary>
    private int m_Select_Skill_Number;
    private int m_iPayType;

    //-------------------------------------------------------------------
    // 수신 Packet 
    //--------------------------------------------------------------------
    private class ReceivePacket
    {
        public int iErrorCode = 0;
        public string szErrorMsg = string.Empty;
        public UserManager.UserDto user = new UserManager.UserDto();
        /// <summary>
        /// Passed unchanged as the second argument of SkillTreeManager.Skill_Up_Effect.
        /// </summary>
        public int iAddSkillEffect = 0;
    }
    //-------------------------------------------------------------------
    // 송신 Packet 
    //--------------------------------------------------------------------
    private class SendPacket
    {
        public long iCommandTime = 0;
        public int iStaticSkillId = 0;
        public int iPayType = 0;
    }
    
    //-------------------------------------------------------------------
    // 인스턴스 정의문(A~C)
    //-------------------------------------------------------------------
    private static InvestSkillPacket s_Instance = null;
    public static InvestSkillPacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                // Reuses a component already in the scene and only creates a new GameObject named
                // after the class when none is found.
                s_Instance = FindObjectOfType(typeof(InvestSkillPacket)) as InvestSkillPacket;
                if (s_Instance == null)
                {
                    var obj = new GameObject("InvestSkillPacket");
                    s_Instance = obj.AddComponent(typeof(InvestSkillPacket)) as InvestSkillPacket;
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
        // Keeps the object alive across scene loads, so the cached instance and the pending skill
        // id survive until the reply.
        DontDestroyOnLoad(this);
        m_bReceiveSuccessFlag = false;
    }

    //--------------------------------------------------------------------
    // 목적 : 스킬 투자
    //--------------------------------------------------------------------
    public void InvestSkillPacketSendMessage(int iSelectedSkillId, int iPayType)
    {
        SendPacket _SendPacket = new SendPacket();

        _SendPacket.iCommandTime = UserManager.instance.GetCommandTime();
        _SendPacket.iStaticSkillId = iSelectedSkillId;
        _SendPacket.iPayType = iPayType;     
        
        m_Select_Skill_Number = iSelectedSkillId;
        m_iPayType = iPayType;

        // When post mode is off, the packet is serialized to a JSON string here. When it is on,
        // the packet object itself goes to NetProcManager. Both use INVEST_ADD_SKILL_EFFECT.
        if (SettingManager.instance.GetPostUse() == false)
        {
            string szData = JsonWriter.Serialize(_SendPacket);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.INVEST_ADD_SKILL_EFFECT, szData);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.INVEST_ADD_SKILL_EFFECT, _SendPacket);
        }
        
        // Cleared after the request is handed over, so a poll sees false until a successful reply
        // arrives.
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

            // Replaces the whole user record with the server's copy instead of adjusting fields
            // locally.
            UserManager.instance.UserInfoValue = pReceivedPacket.user;

            UserSkillTable _UserSkillTable = TableManager.instance.GetUserSkillTableOnStaticId(m_Select_Skill_Number);//스킬 테이블
            string szSendMessage = _UserSkillTable.iSkillType.ToString() + "_" + _UserSkillTable.szFilename;
            
            // The coroutine is started on this persistent component, so it runs for as long as
            // this component stays active.
            StartCoroutine(SkillTreeManager.instance.Skill_Up_Effect(m_Select_Skill_Number, pReceivedPacket.iAddSkillEffect));
        }
        else
        {
            m_bReceiveSuccessFlag = false;
            // On any nonzero code the user data is left as it was, and the code goes to
            // SysComManager for display.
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

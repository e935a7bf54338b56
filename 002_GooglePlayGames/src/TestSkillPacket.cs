/*
 * Sends a changed skill list to the server as a TS_MOD_SKILL message and handles its JSON reply. A
 * singleton component, found or created on first access and kept across scene loads, builds a
 * SendPacket stamped with the user's command time. ReceiveMessage reads the reply and passes any
 * nonzero error code to the error display.
 */
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

/**
*@class 	TestSkillPacket
*@brief		서버와의 통신을 한다.
*@date		2014/09/23
*/
public class TestSkillPacket : MonoBehaviour
{
	private class SendPacket{	//보낼 데이터
		public long iCommandTime;
		public List<SkillTreeUserManager.SkillDto> skill_list = new List<SkillTreeUserManager.SkillDto>();
	}
	private class ReceivePacket{	//받을 데이터
		public int iErrorCode;
		public string szErrorMsg = string.Empty;
	}

    #region SINGLETON_DESIGN_PATTERN
    /// <summary>
    /// Set back to null on application quit, so a later access does not return the destroyed
    /// component.
    /// </summary>
    private static TestSkillPacket s_Instance = null;

    public static TestSkillPacket instance
    {
        get
        {
            if ( s_Instance == null )
            {
				// An instance already in the scene is reused before a new GameObject is created.
				s_Instance = FindObjectOfType( typeof(TestSkillPacket) ) as TestSkillPacket;
                
                if ( s_Instance == null )
                {
					GameObject go = new GameObject( "TestSkillPacket" );
					s_Instance = go.AddComponent( typeof( TestSkillPacket ) ) as TestSkillPacket;
                }
            }
            return s_Instance;
        }
    }
	
    void OnApplicationQuit (){s_Instance = null;}

    void Awake()
    {
        DontDestroyOnLoad (this);
    }
    #endregion

    /**
	 * @brief	서버로 스킬변경 데이터를 보냄
	 * @param 	_skill_list	변경된 스킬데이터
	 */
    public void TestSkillPacketSendMessage(List<SkillTreeUserManager.SkillDto> _skill_list)
    {
		SendPacket	sSendPacket = new SendPacket();

		sSendPacket.iCommandTime	= UserManager.instance.GetCommandTime();
		sSendPacket.skill_list		= _skill_list;

		// When post use is off the packet is sent as a JSON string, otherwise the object itself is
		// queued.
		if( !SettingManager.instance.GetPostUse() )
		{
			string szJsonWriter	= JsonWriter.Serialize(sSendPacket);
			NetProcManager.instance.addInterruptPacket( NetProcManager.NetMessageType.TS_MOD_SKILL, szJsonWriter );
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket( NetProcManager.NetMessageType.TS_MOD_SKILL, sSendPacket );
		}
    }

	/**
	 * @brief	서버로부터 받은 데이터를 추출하고 해석함
	 * @param strMessage	서버로부터 받은 Json형태의 string
	 */
    public void ReceiveMessage(string strMessage)
    {
        ReceivePacket	sReceivePacket = JsonReader.Deserialize<ReceivePacket>( strMessage );

		// An error code of zero means success, and nothing more is done.
		if ( sReceivePacket.iErrorCode == 0 )
		{

		}
		else{		// 에러
			SysComManager.instance.ViewErrorCheck( sReceivePacket.iErrorCode );
		}
    }

}

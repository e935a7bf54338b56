using UnityEngine;
using JsonFx.Json;


/**
*@class 	TestTowerPacket
*@brief		서버와의 통신을 한다.
*@date		2014/09/23
*/
public class TestTowerPacket : MonoBehaviour
{
	private class SendPacket{	//보낼 데이터
		public long iCommandTime;
		public int	iStaticTowerId;
		public int	iStaticStageTowerId;
	}
	private class ReceivePacket{	//받을 데이터
		public int		iErrorCode;
		public string	szErrorMsg = string.Empty;
	}

	/// <summary>
	/// This is true only after a reply with error code 0 and is cleared on every send.
	/// </summary>
	bool	m_bReceiveSuccessFlag;


    #region SINGLETON_DESIGN_PATTERN
    private static TestTowerPacket s_Instance = null;

    public static TestTowerPacket instance
    {
        get
        {
            if ( s_Instance == null )
            {
				// A component already in the scene is reused before a new GameObject is created.
				s_Instance = FindObjectOfType( typeof(TestTowerPacket) ) as TestTowerPacket;
                
                if ( s_Instance == null )
                {
					GameObject go = new GameObject( "TestTowerPacket" );
					s_Instance = go.AddComponent( typeof( TestTowerPacket ) ) as TestTowerPacket;
                }
            }
            return s_Instance;
        }
    }
	
    void OnApplicationQuit (){s_Instance = null;}

    void Awake()
    {
        // The instance is kept across scene loads so replies reach the same object.
        DontDestroyOnLoad (this);

		m_bReceiveSuccessFlag = false;
    }
    #endregion


	/**
	 * @brief	서버로 보스 스테이지의 타워변경 데이터를 보냄
	 * @param 	iStaticStageTowerId	보스 스테이지의 타워 고유번호
	 */
	public void TestTowerPacketSendMessage( int iStaticStageTowerId )
	{
		SendPacket	sSendPacket = new SendPacket();

		sSendPacket.iCommandTime		= UserManager.instance.GetCommandTime();
		// Every request sends this same tower id.
		sSendPacket.iStaticTowerId		= 4;
		sSendPacket.iStaticStageTowerId	= iStaticStageTowerId;

		if( !SettingManager.instance.GetPostUse() )
		{
			string szJsonWriter				= JsonWriter.Serialize(sSendPacket);
			NetProcManager.instance.addInterruptPacket( NetProcManager.NetMessageType.TS_MOD_TOWER, szJsonWriter );
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket( NetProcManager.NetMessageType.TS_MOD_TOWER, sSendPacket );
		}
		// This clears the flag after queuing so an earlier success is not reported for this
		// request.
		m_bReceiveSuccessFlag = false;
	}


	/**
	 * @brief	서버로부터 받은 데이터를 추출하고 해석함
	 * @param strMessage	서버로부터 받은 Json형태의 string
	 */
	public void ReceiveMessage( string strMessage )
	{
		ReceivePacket	sReceivePacket	= JsonReader.Deserialize<ReceivePacket>( strMessage );

		// Error code 0 means the server accepted the change.
		if ( sReceivePacket.iErrorCode == 0 )
		{
			m_bReceiveSuccessFlag = true;
		}
		else{		// 에러
			SysComManager.instance.ViewErrorCheck( sReceivePacket.iErrorCode );

			m_bReceiveSuccessFlag = false;
		}
	}


	/**
	 * @brief	패킷의 수신 성공여부를 가져옴
	 * @return	bool	패킷수신의 정상적인 수신여부
	 */
	public bool		GetReceiveSuccessFlag()
	{
		return	m_bReceiveSuccessFlag;
	}
}

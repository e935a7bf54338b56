using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Entering the summon (gacha) screen: the server answers the user record (coupons and friendship
/// points pay for summons) and the notice shown on the screen.
/// </summary>
public class ComeInGachaPacket : MonoBehaviour {
	#region Singleton:ComeInGachaPacket
	private static ComeInGachaPacket s_Instance=null;
	public static ComeInGachaPacket instance{get{
			if(ComeInGachaPacket.s_Instance==null){
				ComeInGachaPacket.s_Instance=FindObjectOfType(typeof(ComeInGachaPacket)) as ComeInGachaPacket;
				if (ComeInGachaPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("ComeInGachaPacket");
					ComeInGachaPacket.s_Instance=obj.AddComponent(typeof(ComeInGachaPacket)) as ComeInGachaPacket;
				}
			}
			return ComeInGachaPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		ComeInGachaPacket.s_Instance=null;
	}
	#endregion

	/// <summary>
	/// What the reply goes on to: GACHABUTTON opens the summon screen.
	/// </summary>
	public enum GACHPROCESS
	{
		GACHABUTTON = 0,
	}

	private GACHPROCESS m_eProcess = GACHPROCESS.GACHABUTTON;

	void Awake(){
		DontDestroyOnLoad(this);
	}

	private sealed class SendPacket
	{
		public long iCommandTime = 0;
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public UserManager.UserDto user = new UserManager.UserDto();
		public NoticePacket.NoticeDto notice = null;
	}

	public void ComeInGachaPacketSendMessage(GACHPROCESS eProcess)
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		m_eProcess = eProcess;

		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.COME_IN_GACHA, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.COME_IN_GACHA, sendData);
		}
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(receivePacket.iErrorCode == 0)
		{
			UserManager.instance.UserInfoValue = receivePacket.user;

			// The reverse of GaCha_Back_Button: the town bars make way for the summon screen.
			if(m_eProcess == GACHPROCESS.GACHABUTTON)
			{
				Game_Ui_Controller.instance.MainBar_Down_Button();
				Game_Ui_Controller.instance.TopBar_Up_Button();
				Game_Ui_Controller.instance.LMainBar_Hide();
				GaChaManager.instance.Set_Open_GaCha_Frame(GaChaManager.GACHA_TYPE.GACHA_FP_SUMMONS, receivePacket.notice);
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_GAMBLE);
			}
		}
		else
		{
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}
}

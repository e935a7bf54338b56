using UnityEngine;

/// <summary>
/// Collects the friendship points and trophies that friends' battles earned while the player was
/// away, and shows what came in.
/// </summary>
public class TakePointPacket : MonoBehaviour {
	#region Singleton:TakePointPacket
	private static TakePointPacket s_Instance=null;
	public static TakePointPacket instance{get{
			if(TakePointPacket.s_Instance==null){
				TakePointPacket.s_Instance=FindObjectOfType(typeof(TakePointPacket)) as TakePointPacket;
				if (TakePointPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("TakePointPacket");
					TakePointPacket.s_Instance=obj.AddComponent(typeof(TakePointPacket)) as TakePointPacket;
				}
			}
			return TakePointPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		TakePointPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	class SendPacket
	{
		public long iCommandTime;
	}

	public void TakePointPacketSendMessage()
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.TAKE_BATTLE_SOCIAL_POINT, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.TAKE_BATTLE_SOCIAL_POINT, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public UserManager.UserDto user = new UserManager.UserDto();
		public FriendManager.BattleSocialPointDto battleSocialPoint = new FriendManager.BattleSocialPointDto();
	}

	/// <summary>
	/// The summary popup is shown only when something was earned; its buttons bring the town bars
	/// back. The town load hid the bars for this summary, so with nothing earned they come back at
	/// once, but for a player before the first node, whose intro story brings them back at its end.
	/// </summary>
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			// Only what the points changed: the rest of the record may be older than the client's
			// (a level-up sent meanwhile).
			UserManager.instance.UserInfoValue.iFriendshipPoint = Msgpkt.user.iFriendshipPoint;
			UserManager.instance.UserInfoValue.iTrophy = Msgpkt.user.iTrophy;
			if(Msgpkt.battleSocialPoint.iFriendshipPoint > 0 || Msgpkt.battleSocialPoint.iTrophy > 0)
			{
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
				Popup_UI_Controller.instance.Set_Popup_First(Popup_UI_Controller.Popup_Mode_Style.FIRST_FRIENDPOINT_INFO, Msgpkt.battleSocialPoint);
			}
			else if(UserManager.instance.GetNowNodeIdx() != 0)
			{
				Game_Ui_Controller.instance.TopBar_Down_Button();
				Game_Ui_Controller.instance.MainBar_Up_Button();
				Game_Ui_Controller.instance.LMainBar_View();
				Game_Ui_Controller.instance.SetPostBarView(true);
				Game_Ui_Controller.instance.SetBarView(true);
			}
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}

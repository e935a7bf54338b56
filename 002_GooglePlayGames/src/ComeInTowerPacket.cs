/*
 * Requests entry into a tower from the server, applies the returned tower stage data, and then
 * either rebuilds the tower lobby screen or sets up the hero setting screen for the next floor. A
 * caller first runs ComeInTowerPacketSendMessage, which queues the request and clears the success
 * flag. ReceiveMessage takes the reply text and sets that flag true only when the error code is 0,
 * and GetReceiveSuccessFlag lets callers poll the result. Which screen is built depends on
 * GameLoopManager's next-tower flag, and ReceiveMessage clears that flag once the next floor is
 * prepared.
 */
using UnityEngine;
using JsonFx.Json;
using System.Collections.Generic;

public class ComeInTowerPacket : MonoBehaviour {
	#region Instance
	// 객체를 담을 변수를 하나 만든다.
	private static ComeInTowerPacket s_Instance = null;
	// 외부에서 접근 가능하도록
	public static ComeInTowerPacket instance {
		// Looks for an existing component in the scene on first access, or creates a GameObject
		// named ComeInTowerPacket with one attached, and caches it in s_Instance.
		get {
			// 변수가 비어있다면
			if(s_Instance == null) {
				// 자기 자신의 인스턴스를 얻는다.
				s_Instance = FindObjectOfType(typeof (ComeInTowerPacket)) as ComeInTowerPacket;
				
				// 이 프로젝트에 ComeInTowerPacket 클래스를 가진 객체가 없다면
				if(s_Instance == null)
				{
					// ComeInTowerPacket 이름의 빈 객체를 만들어 instance 변수에 담는다.
					GameObject obj = new GameObject("ComeInTowerPacket");
					s_Instance =  obj.AddComponent(typeof(ComeInTowerPacket)) as ComeInTowerPacket;
				}
			}
			
			return s_Instance;
		}
	}
	
	void OnApplicationQuit() 
	{
		// Clears the cached reference at shutdown, so any later access to instance searches or
		// creates again.
		s_Instance = null;	
	}
	#endregion
	/// <summary>
	/// False from each send until a reply with error code 0 is handled, and stays false after an
	/// error reply.
	/// </summary>
	private bool m_bReceiveSuccessFlag = false;
	
	private sealed class SendPacket
	{
		public long iCommandTime = 0;
		public int iStaticTowerId = 0;
	}
	
	
	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public int iSumStar = 0;	// StageTowerManager.TowerStageDto'based' total star number
		public int iAtt = 0;	// 공격력 증가
		public int iHp = 0;		// 체력 증가
		public List<StageTowerManager.TowerStageDto> towerStage_list        = new List<StageTowerManager.TowerStageDto>();
	}
	
	void Awake()
	{
		// Keeps the component alive across scene loads, so the cached s_Instance stays valid.
		GameObject.DontDestroyOnLoad(this);
	}
	
	public void ComeInTowerPacketSendMessage()
	{
		SendPacket sendData = new SendPacket();
		
		
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		// The tower id is fixed at 4, and the method takes no argument to choose another.
		sendData.iStaticTowerId = 4;

		
		// With post mode off the request goes out as a JSON string, and with it on the SendPacket
		// object itself is queued.
		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.COME_IN_TOWER , jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.COME_IN_TOWER, sendData);
		}

		m_bReceiveSuccessFlag = false;
	}
	
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket infoPacket = JsonReader.Deserialize<ReceivePacket>(strMessage);
		
		// Error code 0 means success, and any other code is passed to SysComManager for display.
		if(infoPacket.iErrorCode == 0)
		{
			StageTowerManager.instance.SetTowerStageDto(infoPacket.towerStage_list , infoPacket.iSumStar , infoPacket.iAtt , infoPacket.iHp);

			// When no next tower is pending the tower lobby is rebuilt, and otherwise the next
			// floor of the restarted battle's tower is prepared.
			if(false == GameLoopManager.instance.GetNextTower())
			{
				Total_Scroll_Manager.instance.Destroy_Card();
				
				Game_Ui_Controller.instance.m_N_In_PVP_Menu.gameObject.SetActive(false);
				Game_Ui_Controller.instance.m_N_In_Main_Menu.gameObject.SetActive(true);
				Game_Ui_Controller.instance.m_N_In_Battle_Arena.gameObject.SetActive(true);
				
				Game_Ui_Controller.instance.Menu_Bar_Option_Setting((int)Game_Ui_Controller.SCROLL_TYPE.MENU_STAGE_TOWER );			// 화살표키와 같이 나오게된다.
				
				
				Total_Scroll_Manager.instance.Create_Stage_Tower_Scroll_Frame();
				
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY_TOWER);
				
				GameLoopManager.instance.SetOutTower(false);
			}
			else
			{
				StageTowerTable towerTable=TableManager.instance.GetStageTowerTableStaticID(BattleManager.instance.GetReStartBattleInfo().iTowerStageId);
				int nextFloorId=towerTable.iNextID;
				// A next id of zero or less means there is no next floor, so no screen is built,
				// though the delay frame is still hidden and the flag is still set true.
				if(nextFloorId>0)
				{
					Total_Scroll_Manager.instance.LoadInfinityTowerUnitInfo(ArmyManager.SAVE_STAGE_TYPE.INFINITYTOWER);
					
					Ui_Link.instance.Destroy_Popup_Card ();
					// 이전층의 카드를 없애고.
					Total_Scroll_Manager.instance.Destroy_Card();
					
					Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
					
					Popup_UI_Controller.instance.SetStaticNumber(BattleManager.instance.GetReStartBattleInfo().iStaticStageId);
					Popup_UI_Controller.instance.SetSecondStaticNumber(nextFloorId);
	
					Total_Scroll_Manager.instance.Setting_Unit_EquipList(ArmyManager.instance.GetUnitInfoEquipList());
					
					Game_Ui_Controller.instance.Set_Open_Out_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_STAGE_TOWER , BattleManager.instance.GetReStartBattleInfo().iStaticStageId , null );
					
					Game_Ui_Controller.instance.Reset_Setting_Scroll();	// 2014.03.13
					Total_Scroll_Manager.instance.Create_Setting_Tower_Hero_Scroll_Frame();
					Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage();
					// 영웅 테이블 생성.	
					Total_Scroll_Manager.instance.Create_Tower_Setting_Equip_Frame(5);
					
					BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER;
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_HERO_TOWER_SETTING);
					// Stores a floor index taken from the last three digits of the next id minus
					// one, capped at the stage tower table count minus 3; for example a next id of
					// 4012 gives 11, and with 10 table entries the cap of 7 is stored instead.
					PlayerPrefs.SetInt(UserManager.instance.GetUserKey()+"InfinityTowerLastFloor", nextFloorId%1000-1 > TableManager.instance.GetStageTowerTableMap().Count - 3 ? TableManager.instance.GetStageTowerTableMap().Count - 3 : nextFloorId%1000 - 1);
					
					// Clears the next-tower flag, so a later reply takes the lobby branch unless
					// the flag is set again.
					GameLoopManager.instance.SetNextTower( false );
				}
				
			}
			// Runs on both success branches but not on an error reply.
			SysComManager.instance.HideDelayFrame("ComeInTowePacket ReceiveMessage", false);
			m_bReceiveSuccessFlag = true;
		}
		else
		{
			SysComManager.instance.ViewErrorCheck(infoPacket.iErrorCode);
			m_bReceiveSuccessFlag = false;
		}
				
	}
	
	public bool GetReceiveSuccessFlag()	{	return m_bReceiveSuccessFlag;	}
}

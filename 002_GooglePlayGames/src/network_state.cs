/*
 * Four Unity singleton components each build a request packet, queue it through NetProcManager,
 * and apply the server's answer when ReceiveMessage is called with the reply JSON. Every send
 * stamps the command time from UserManager and, depending on SettingManager.GetPostUse, either
 * serializes the packet to a JSON string with JsonFx or hands the packet object to the post queue.
 * Replies with iErrorCode 0 update the user, item, unit and quest managers and rebuild parts of
 * the inventory UI; other codes show an error check or a popup. Success flags are cleared when a
 * request is sent and set only by a zero error code, so callers poll GetReceiveSuccessFlag or
 * GetItemSellCheck after the reply. The item function and sell components also keep the id and
 * action of their latest request, which their reply handlers read back.
 */
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

public class InfoPackPacket : MonoBehaviour
{
	/// <summary>
	/// False from the moment a request is queued until a reply with error code 0 arrives; an error
	/// reply sets it false again.
	/// </summary>
	private bool m_bReceiveSuccessFlag = false;

	/// <summary>
	/// JsonWriter writes the public fields by name, so these field names become the keys of the
	/// request JSON.
	/// </summary>
	private class SendPacket{
		public long iCommandTime;
		public int infoType_bitSet;
		public SendPacket()
		{	
			;
		}
	}
	
	/// <summary>
	/// The initializers give the reply a default user and default inventories when the JSON leaves
	/// those members out, so ReceiveMessage can read their fields.
	/// </summary>
	private class ReceivePacket{
		public int iErrorCode;
		public string szErrorMsg = string.Empty;
		public bool bCompleteCollection;
		public bool bNewCollectionUnit;
		public UserManager.UserDto user = new UserManager.UserDto();
		public ArmyManager.UnitInventoryDto unitInventory = new ArmyManager.UnitInventoryDto();
		public ItemManager.ItemInventoryDto itemInventory = new ItemManager.ItemInventoryDto();
		
		public ReceivePacket()
		{	
			;
		}
	}
	
	/// <summary>
	/// The values act as bit flags: 1 user, 2 item, 4 unit, 8 collection. Combined values are their
	/// sums, e.g. 3 = 1|2, 7 = 1|2|4 and 0x000F = 15 = all four.
	/// </summary>
	public enum InfoPack_Type
	{
		USER_INFO_1			= 1,
		ITEM_INFO_2			= 2,
		UNIT_INFO_4			= 4,
		USER_ITEM_INFO_3	= 3,
		USER_UNIT_INFO_5	= 5,
		ITEM_UNIT_INFO_6	= 6,
		ALL_INFO_7			= 7,
		COLLECTION_INFO_8	= 8,
 		COLLECTION_ALL_INFO_8	= 0x000F,
	};
	
	private static InfoPackPacket s_Instance = null;
	
	/// <summary>
	/// Returns the cached component, else the first InfoPackPacket found in the scene, else a new
	/// GameObject with the component added, so a caller always gets an instance.
	/// </summary>
	public static InfoPackPacket instance{
		
		get{
			if(s_Instance == null){
				
				s_Instance = FindObjectOfType(typeof(InfoPackPacket)) as InfoPackPacket;
				
				if(s_Instance == null){
					GameObject container = new GameObject("InfoPackPacket");
					s_Instance = container.AddComponent(typeof(InfoPackPacket)) as InfoPackPacket;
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
		// Keeps the GameObject alive across scene loads so the cached singleton stays usable.
		DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag = false;
	}

	/// <summary>
	/// Type is an InfoPack_Type value as an int and is sent unchanged as infoType_bitSet; for
	/// example 7 asks for user, item and unit data together.
	/// </summary>
	public void InfoPackPacketSendMessage( int Type )
	{
		SendPacket kPacket = new SendPacket();

		kPacket.iCommandTime = UserManager.instance.GetCommandTime();
		kPacket.infoType_bitSet = Type;

		// Without post mode the packet is turned into a JSON string here; with post mode the
		// object itself goes to addInterruptPostPacket.
		if( !SettingManager.instance.GetPostUse() )
		{
			string packetJsonMessage = JsonFx.Json.JsonWriter.Serialize(kPacket);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.INFO_PACK, packetJsonMessage);
		}
		else
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.INFO_PACK, kPacket);

		m_bReceiveSuccessFlag = false;
	}
	//취소 무관 
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if(receivePacket.iErrorCode		== 0){
			m_bReceiveSuccessFlag		= true;
			// A user level of 0 or below is treated as no user data, so UserInfoValue keeps its
			// current value.
			if( receivePacket.user.iUserLevel			> 0){
				UserManager.instance.UserInfoValue		= receivePacket.user;
			}
			// An empty item list leaves the local item inventory untouched instead of clearing it.
			if( receivePacket.itemInventory.item_list.Count	> 0){
				ItemManager.instance.SetItemInfoReceiveOnServer(receivePacket.itemInventory);
			}
			// Both the unit list and the equip slot list are applied only when unit_list has
			// entries; the slot list alone never triggers an update.
			if( receivePacket.unitInventory.unit_list.Count > 0){
				ArmyManager.instance.SetArmyUnitInfoReceiveOnServer(receivePacket.unitInventory.unit_list);
				ArmyManager.instance.SetUnitInfoReceiveOnServer(receivePacket.unitInventory.equipUnitSlot_list);
			}
			// The collection flags are applied on every successful reply, even when the other
			// sections were skipped.
			UserManager.instance.SetCollectionComplete(receivePacket.bCompleteCollection, receivePacket.bNewCollectionUnit);
			
			// The state is read once; the first branch switches the state to VIEW_ITEM_INVENTORY,
			// but the second test uses this saved value, so at most one branch runs per reply.
			GameStateManager.GAME_STATE game_state	= GameStateManager.instance.GetGameState();
			// From the army inventory the reply switches the screen to the item inventory on the
			// ALL tab: old cards are destroyed, the item bars replace the unit bars and the item
			// scroll is rebuilt.
			if( game_state == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY )
			{
				Total_Scroll_Manager.instance.Destroy_Card();
				Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage();
				
				Game_Ui_Controller.instance.m_N_In_Solider_Bar.gameObject.SetActive(false);
				Game_Ui_Controller.instance.m_N_In_Item_Bar.gameObject.SetActive(true);
				Game_Ui_Controller.instance.m_N_In_Bottom_Unit_Menu.gameObject.SetActive(false);
				Game_Ui_Controller.instance.m_N_In_Bottom_Item_Menu.gameObject.SetActive(true);
				
				Game_Ui_Controller.instance.Reset_Item_Scroll();
				
				int nItemCnt = Total_Scroll_Manager.instance.Create_Inven_Item_Scroll_Frame((int)Game_Ui_Controller.ITEM_TAB.ITEM_TAB_ALL);
				
				// A count of 0 or less shows the empty text with the TB_NO_CARD key.
				if(nItemCnt <= 0){
					//아이템 없을때 표시
					Game_Ui_Controller.instance.m_N_No_Have_Text.gameObject.SetActive(true);
				LocalizeManager.instance.SetLocalTextKey(Game_Ui_Controller.instance.m_N_No_Have_Text.gameObject, String_Define.T_String.TB_NO_CARD);
				}else{
					Game_Ui_Controller.instance.m_N_No_Have_Text.gameObject.SetActive(false);
				}
				
				
				
				Game_Ui_Controller.instance.Set_Item_Tab_Push_Number((int)Game_Ui_Controller.ITEM_TAB.ITEM_TAB_ALL);
				Game_Ui_Controller.instance.Set_Item_Button_Setting(Game_Ui_Controller.ITEM_TAB.ITEM_TAB_ALL);
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY);
			
				// After leaving the army view, the current equip list is sent to the server with
				// EquipUnitPacket.
				List<ArmyManager.EquipUnitSlotDto> mainUnitList = ArmyManager.instance.GetEquipList();
				EquipUnitPacket.instance.EquipUnitPacketSendMessage( mainUnitList );
			}
			// From the item inventory the reply switches to the army view on HERO_6_TAB,
			// rebuilding the equip frames and hero scroll and showing the unit bars.
			if( game_state == GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY )
			{
					Total_Scroll_Manager.instance.Destroy_Card();
					
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY);
					
					ArmiesInfoPacket.instance.SetMakeSoldierModeFlag(true, (int)Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);
					Total_Scroll_Manager.instance.Setting_Unit_EquipList(ArmyManager.instance.GetUnitInfoEquipList());
					Total_Scroll_Manager.instance.Create_Inven_Unit_Setting_Equip_Frame(4);
					
					Total_Scroll_Manager.instance.Create_Hero_Scroll_Frame(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);
					
					Game_Ui_Controller.instance.m_N_In_Solider_Bar.gameObject.SetActive(true);
					Game_Ui_Controller.instance.m_N_In_Item_Bar.gameObject.SetActive(false);
					Game_Ui_Controller.instance.m_N_In_Bottom_Unit_Menu.gameObject.SetActive(true);
					Game_Ui_Controller.instance.m_N_In_Bottom_Item_Menu.gameObject.SetActive(false);
					
					Game_Ui_Controller.instance.Reset_Hero_Scroll();
					
					Game_Ui_Controller.instance.Set_Unit_Hero_Tab(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);
					
					Game_Ui_Controller.instance.Set_Unit_Button_Setting(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);
					
					Game_Ui_Controller.instance.m_N_No_Have_Text.gameObject.SetActive(false);
			}
		}else{
			// Any nonzero code is passed to ViewErrorCheck and no manager data is changed.
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
			m_bReceiveSuccessFlag	= false;
		}
	}
	
	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
}

public class ItemExpansionSlotPacket : MonoBehaviour{
	
	private bool m_bReceiveSuccessFlag = false;
	/// <summary>
	/// Slot count requested by the latest send; a successful reply commits it. Example:
	/// m_iNowMaxItemSlot 40 and m_iAddSlotCnt 5 send 45, and on success m_iNowMaxItemSlot becomes
	/// 45.
	/// </summary>
	private int NextSlotNumber = 0;
	private class SendPacket{
		public long iCommandTime;
		public int iNextItemSlotNumber;
		public SendPacket()
		{	
			;
		}
	}
	
	private class ReceivePacket{
		public int iErrorCode;
		public string szErrorMsg = string.Empty;
		
		public ReceivePacket()
		{	
			;
		}
	}
		
	private static ItemExpansionSlotPacket s_Instance = null;
	
	public static ItemExpansionSlotPacket instance{
		
		get{
			if(s_Instance == null){
				
				s_Instance = FindObjectOfType(typeof(ItemExpansionSlotPacket)) as ItemExpansionSlotPacket;
				
				if(s_Instance == null){
					GameObject container = new GameObject("ItemExpansionSlotPacket");
					s_Instance = container.AddComponent(typeof(ItemExpansionSlotPacket)) as ItemExpansionSlotPacket;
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
		DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag = false;
	}
	
	public void ItemExpansionSlotPacketSendMessage()
	{
		SendPacket kPacket = new SendPacket();

		kPacket.iCommandTime = UserManager.instance.GetCommandTime();

		// Computed at send time and kept in NextSlotNumber, so a later change to the settings does
		// not alter what the reply commits.
		NextSlotNumber = SettingManager.instance.m_iNowMaxItemSlot + SettingManager.instance.m_iAddSlotCnt;
		kPacket.iNextItemSlotNumber = NextSlotNumber; 
		
		if( !SettingManager.instance.GetPostUse() )
		{
			string packetJsonMessage = JsonFx.Json.JsonWriter.Serialize(kPacket);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.EXPANSION_ITEM_SLOT, packetJsonMessage);
		}
		else
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.EXPANSION_ITEM_SLOT, kPacket);

		m_bReceiveSuccessFlag = false;
	}
	
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		
	    if(receivePacket.iErrorCode	== 0){
			m_bReceiveSuccessFlag = true;
			
			// Only a zero error code raises the maximum; on failure m_iNowMaxItemSlot keeps its
			// old value.
			SettingManager.instance.m_iNowMaxItemSlot = NextSlotNumber;
			
			Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.SLOT_PLUS_SUCCESS);
	    }
	    else{
			// Every nonzero code shows the GEM_SHORTAGE popup, whatever the code is.
			Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, 0);
			
	    	m_bReceiveSuccessFlag = false;
		}
	}
	
	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}	
}


public class ItemInvenFuncPacket : MonoBehaviour
{
	/// <summary>
	/// The value is sent as iItemInventoryFunction. NONE and DISASSEMBLE match neither the sell
	/// branch nor the install branch in ReceiveMessage.
	/// </summary>
	public enum INSTALL_STATE
	{
		INSTALL		= 0,
		UNISTALL	= 1,
		SELL		= 2,
		NONE		= 3,
        DISASSEMBLE	= 4
	};
	
	private long m_SellItemId = 0;	//	아이템 인벤 판매 후 인벤토리 즉시 제거를 위한 임시 변수
	
	//	아이템 착용/탈착 후 다시 요청하기 위한 변수
	private INSTALL_STATE	m_ItemInstallState	= INSTALL_STATE.NONE;
	
	
	private bool m_bReceiveSuccessFlag = false;

	private class SendPacket{
		public long	iCommandTime;
		public long	iItemId;
		/// <summary>
		/// The UNISTALL default is replaced by the state passed to each send.
		/// </summary>
		public int	iItemInventoryFunction	= (int)INSTALL_STATE.UNISTALL;	// 0:INSTALL, 1:UNISTALL
		public SendPacket()
		{	
			;
		}
	}
	
	private class ReceivePacket{
		public int iErrorCode;
		public string szErrorMsg = string.Empty;
		public ItemManager.ItemDto	item	= new ItemManager.ItemDto();
		public List< QuestManager.QuestDto > quest_list = new List< QuestManager.QuestDto >();
		public ReceivePacket()
		{	
			;
		}
	}
		
	private static ItemInvenFuncPacket s_Instance = null;
	
	public static ItemInvenFuncPacket instance{
		
		get{
			if(s_Instance == null){
				
				s_Instance = FindObjectOfType(typeof(ItemInvenFuncPacket)) as ItemInvenFuncPacket;
				
				if(s_Instance == null){
					GameObject container = new GameObject("ItemInvenFuncPacket");
					s_Instance = container.AddComponent(typeof(ItemInvenFuncPacket)) as ItemInvenFuncPacket;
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
		DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag = false;
	}

	/// <summary>
	/// The server id and the action are stored before queuing because ReceiveMessage reads them; a
	/// second send before the reply overwrites both, and the reply is then applied against the
	/// newer request.
	/// </summary>
	public void ItemInvenFuncPacketSendMessage( int iStaticItemId, long lServerItemId, INSTALL_STATE eItemInstallState )
	{
		SendPacket kPacket = new SendPacket();
		
		kPacket.iCommandTime			= UserManager.instance.GetCommandTime();
		kPacket.iItemId 				= lServerItemId;
		kPacket.iItemInventoryFunction	= (int)eItemInstallState;
		//	아이템 즉시 제거를 위한 저장.		
		m_SellItemId			= lServerItemId;
		
		//	아이템 착용/탈착 후 다시 요청하기 위한 상태 저장
		m_ItemInstallState		= eItemInstallState;
		if( !SettingManager.instance.GetPostUse() )
		{
			string packetJsonMessage = JsonFx.Json.JsonWriter.Serialize(kPacket);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.ITEMIVEN, packetJsonMessage);
		}
		else
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.ITEMIVEN, kPacket);
		
		// The items info flag is cleared too, because a successful reply here sends a fresh
		// ItemsInfoPacket request.
		ItemsInfoPacket.instance.SetReceiveSuccessFlag(false);
		m_bReceiveSuccessFlag = false;
	}
	
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		
	    if(receivePacket.iErrorCode	== 0){
			m_bReceiveSuccessFlag = true;
			
			// A sale is applied locally only while the item inventory is shown: a notice, removal
			// of the stored id, a grid refresh and buttons rebuilt for the current tab.
			if( GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY &&
				m_ItemInstallState == INSTALL_STATE.SELL )
			{
				Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.ITEM_SELL_CHECK);
				ItemManager.instance.DeleteItemInven( m_SellItemId );
				
				Ui_Link.instance.m_Item_Scroll_Grid.GetComponent<Item_Scroll_Grid>().ReView( m_SellItemId );

				Game_Ui_Controller.instance.Set_Item_Button_Setting( (Game_Ui_Controller.ITEM_TAB)Game_Ui_Controller.instance.Get_Item_Tab_Push_Number() );
			}
			if( m_ItemInstallState == INSTALL_STATE.INSTALL || m_ItemInstallState == INSTALL_STATE.UNISTALL )
			{
				// Equip state is set from the item in the reply, not from the stored id.
				ItemManager.instance.SetItemEquipSetting( receivePacket.item.iStaticItemId, receivePacket.item.iItemId, m_ItemInstallState );
				Total_Scroll_Manager.instance.Item_Equip_State_Setting();
				Game_Ui_Controller.instance.ItemEquipSetting();
			}
			
		
			// Every successful reply re-requests the item list, whatever the action was.
			ItemsInfoPacket.instance.ItemsInfoPacketSendMessage();

			// Quests from the reply are stored only while quest running is on, and the quest UI
			// refreshes only on the background view.
			if( NetProcManager.instance.QuestRunStateValue == true ){

				List<QuestManager.QuestDto> uiList = receivePacket.quest_list;
				QuestManager.instance.Setting_AllQuest( uiList );

				if( GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BACK_GROUND )
				{
					Game_Ui_Controller.instance.RefreshQuest();
				}	
			}
				// The delay frame is hidden on the success path.
				SysComManager.instance.HideDelayFrame(null, false);
	    }
	    else{
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
	    	m_bReceiveSuccessFlag = false;
		}
	}
	
	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
}

public class ItemSellPacket : MonoBehaviour
{
	/// <summary>
	/// Id of the item in the latest sell request; ReceiveMessage looks for it in the returned list
	/// and GetItemSellCheck tests it.
	/// </summary>
	private long lItemId = 0;
	
	private bool m_bSellOK = false;

	private class SendPacket{
		public long iCommandTime;
		public long iItemId;
		public long iItemNumber;
		public SendPacket()
		{	
			;
		}
	}
	
	private class ReceivePacket{
		public int iErrorCode;
		public UserManager.UserDto 			user 			= new UserManager.UserDto();
		public ItemManager.ItemInventoryDto itemInventory 	= new ItemManager.ItemInventoryDto();
		public ReceivePacket()
		{	
			;
		}
	}
		
	private static ItemSellPacket s_Instance = null;
	
	public static ItemSellPacket instance{

		get{
			if(s_Instance == null){
				
				s_Instance = FindObjectOfType(typeof(ItemSellPacket)) as ItemSellPacket;
				
				if(s_Instance == null){
					GameObject container = new GameObject("ItemSellPacket");
					s_Instance = container.AddComponent(typeof(ItemSellPacket)) as ItemSellPacket;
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
		DontDestroyOnLoad(this);
	}
	
	/// <summary>
	/// Returns true once for each successful sell with an id above 0. It then clears the id and
	/// m_bSellOK, so the next call returns false until another sell succeeds.
	/// </summary>
	public bool GetItemSellCheck()
	{
		if( lItemId > 0 && m_bSellOK )
		{
			lItemId		= 0;
			m_bSellOK	= false;
			return true;
		}
		
		return false;
		
	}
	/// <summary>
	/// Stores the id and clears m_bSellOK before queuing, so GetItemSellCheck returns false until
	/// this sale's reply succeeds.
	/// </summary>
	public void ItemSellPacketSendMessage( ItemManager.ItemDto _Item )
	{
		SendPacket kPacket = new SendPacket();
		
		kPacket.iCommandTime			= UserManager.instance.GetCommandTime();
		kPacket.iItemId 				= _Item.iItemId;
		kPacket.iItemNumber				= _Item.iItemNumber;
		
		lItemId					= _Item.iItemId;
		m_bSellOK				= false;
		
		if( !SettingManager.instance.GetPostUse() )
		{
			string packetJsonMessage = JsonFx.Json.JsonWriter.Serialize(kPacket);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.ITEM_SELL, packetJsonMessage);
		}
		else
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.ITEM_SELL, kPacket);
	}
	
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		
	    if(receivePacket.iErrorCode	== 0){
			m_bSellOK = true;
			
			// On success the user is always replaced, with no level check.
			UserManager.instance.UserInfoValue = receivePacket.user;
			
			// An empty returned list leaves the local inventory unchanged.
			if(receivePacket.itemInventory.item_list.Count	> 0)
			{
				bool bItemCheck = false;
				// Example: returned ids 10 and 11 with lItemId 12 leave bItemCheck false and the
				// item is removed; if 12 is still listed, nothing local changes.
				for(int i = 0; i < receivePacket.itemInventory.item_list.Count; i++)
				{
					if(receivePacket.itemInventory.item_list[i].iItemId == lItemId)
					{
						bItemCheck = true;
					}
				}
				
				if(bItemCheck == false)
				{
					// Outside the army inventory, the item is deleted first, its card leaves the
					// list (as in ItemInvenFuncPacket's sale) and the buttons are rebuilt for the
					// current tab. In the army inventory, only the server list is merged.
					if( GameStateManager.instance.GetGameState() != GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY )
					{
						ItemManager.instance.DeleteItemInven( lItemId );
						Ui_Link.instance.m_Item_Scroll_Grid.GetComponent<Item_Scroll_Grid>().ReView( lItemId );
						ItemManager.instance.SetItemInfoReceiveOnServer(receivePacket.itemInventory);
						Game_Ui_Controller.instance.Set_Item_Button_Setting( (Game_Ui_Controller.ITEM_TAB)Game_Ui_Controller.instance.Get_Item_Tab_Push_Number() );
					}
					else
					{
						ItemManager.instance.SetItemInfoReceiveOnServer(receivePacket.itemInventory);
					}
				}
			}
			
			// The disassemble screen is closed on success and, before the error check, on failure
			// as well; m_bSellOK stays false on failure.
			Disassemble_Manager.instance.ProcessDisassemble( Disassemble_Manager.DISASSEMBLE_STEP.DISASSEMBLE_CLOSE );
	    }
	    else{
			Disassemble_Manager.instance.ProcessDisassemble( Disassemble_Manager.DISASSEMBLE_STEP.DISASSEMBLE_CLOSE );
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}
}

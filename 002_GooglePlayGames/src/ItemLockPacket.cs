/*
 * Sends all pending item and hero lock changes to the server in one packet, then continues with
 * the UI action that asked for it. Each send method builds one list from the lock info of
 * `ItemManager` and `ArmyManager`. It stores the requested function type and its context in
 * fields, then queues a `HERO_ITEM_LOCK` interrupt packet. `ReceiveMessage` reads those same
 * fields. On success it clears the pending lock info in both managers and branches on
 * `m_functionType`. Because the context lives in shared fields, the reply acts on whatever the
 * most recent send stored.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemLockPacket : MonoBehaviour {
	#region Singleton:ItemLockPacket
	private static ItemLockPacket s_Instance=null;
	/// <summary>
	/// Get this instance.
	/// </summary>
	public static ItemLockPacket instance{get{
			if(ItemLockPacket.s_Instance==null){
				ItemLockPacket.s_Instance=FindObjectOfType(typeof(ItemLockPacket)) as ItemLockPacket;
				if (ItemLockPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("ItemLockPacket");
					ItemLockPacket.s_Instance=obj.AddComponent(typeof(ItemLockPacket)) as ItemLockPacket;
				}
			}
			return ItemLockPacket.s_Instance;
		}}
	/// <summary>
	/// Raises the application quit event.
	/// </summary>
	void OnApplicationQuit(){
		ItemLockPacket.s_Instance=null;
	}
	#endregion
	
	void Awake(){
		DontDestroyOnLoad(this);
	}
	
	public enum LOCK_TYPE
	{
		ITEM = 1,
		UNIT = 2,
	}
	/// <summary>
	/// Chooses the follow-up in `ReceiveMessage`. `HERO_DISASSEMBLE` has no branch there, so on
	/// success it only clears the lock info.
	/// </summary>
	public enum LOCKFUNCTION_TYPE
	{
		SELL_TYPE = 0,
		DISASSEMBLE_TYPE = 1,
		ITEM_BACK = 2,
		HERO_BACK = 3,
		HERO_DISASSEMBLE = 4,
		GOTO_UNIT =5,
		GOTO_ITEM = 6,
	}
	LOCKFUNCTION_TYPE m_functionType;
	/// <summary>
	/// Item and parent object for the sell popup, set only by the first send overload.
	/// </summary>
	ItemManager.ItemDto m_ItemInfo;
	GameObject    m_ParentObj;
	/// <summary>
	/// Context passed on to the disassemble popup, set only by the second overload together with
	/// `DisassembleType`.
	/// </summary>
	object m_Info;

	public class LockInfoDto
	{
		/// <summary>
		/// One entry per locked or unlocked object: its kind, its id and the new lock state.
		/// </summary>
		public int  iObjType;
		public long iObjectId;
		public bool bLock;
	};
	
	class SendPacket
	{
		public long iCommandTime;				// 명령 수행 시간
		public List<LockInfoDto> lockInfo_list = new List<LockInfoDto>();	// 수정될 잠금 정보
	}//POST packet
	Disassemble_Manager.DISASSEMBLE_STEP DisassembleType;
	//POST ITEM/locklist 잠금 정보 갱신
	public void ItemLockPacketSendMessage(LOCKFUNCTION_TYPE _Type,ItemManager.ItemDto _ItemInfo, GameObject _ParentObj=null)
	{		
		SendPacket Msgpkt = new SendPacket ();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		// Item entries are added before hero entries; `HeroLockPacketSendMessage` uses the reverse
		// order.
		Msgpkt.lockInfo_list.AddRange (ItemManager.instance.GetItemLockInfo());
		Msgpkt.lockInfo_list.AddRange (ArmyManager.instance.GetHeroLockInfo());
		m_functionType = _Type;
		m_ItemInfo = _ItemInfo;
		m_ParentObj = _ParentObj;
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize (Msgpkt);		
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.HERO_ITEM_LOCK, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.HERO_ITEM_LOCK, Msgpkt);
		}
	}
	/// <summary>
	/// Used before opening the disassemble popup. It leaves `m_ItemInfo` and `m_ParentObj` as set
	/// by earlier calls.
	/// </summary>
	public void ItemLockPacketSendMessage(LOCKFUNCTION_TYPE _Type, object _Info, Disassemble_Manager.DISASSEMBLE_STEP _Step)
	{		
		SendPacket Msgpkt = new SendPacket ();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.lockInfo_list.AddRange (ItemManager.instance.GetItemLockInfo());
		Msgpkt.lockInfo_list.AddRange (ArmyManager.instance.GetHeroLockInfo());
		m_functionType = _Type;
		m_Info = _Info;
		DisassembleType = _Step;
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize (Msgpkt);		
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.HERO_ITEM_LOCK, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.HERO_ITEM_LOCK, Msgpkt);
		}
	}
	/// <summary>
	/// Records only the function type; all other context fields keep their earlier values.
	/// </summary>
	public void HeroLockPacketSendMessage(LOCKFUNCTION_TYPE _Type)
	{		
		SendPacket Msgpkt = new SendPacket ();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.lockInfo_list.AddRange (ArmyManager.instance.GetHeroLockInfo());
		Msgpkt.lockInfo_list.AddRange (ItemManager.instance.GetItemLockInfo());
		m_functionType = _Type;
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize (Msgpkt);		
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.HERO_ITEM_LOCK, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.HERO_ITEM_LOCK, Msgpkt);
		}
	}
	
	class ReceivePacket
	{
		public int iErrorCode;		// 결과 코드
	}//GET packet
	//POST ITEM/locklist 잠금 정보 갱신 결과 받기
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket> (strMessage);		
		if (Msgpkt.iErrorCode == 0) {
			// Both clear calls run only on success; an error code skips them and the follow-up
			// action.
			ArmyManager.instance.ClearHeroLockInfo();
			ItemManager.instance.ClearItemLockInfo();	
			if(m_functionType == LOCKFUNCTION_TYPE.SELL_TYPE)
			{
				Ui_Link.instance.Destroy_Popup_Card();
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);				
				// The sell popup opens only when a parent object was given. The parent is then
				// scaled to 0.0001 in x and y, with z kept at 1.
				if(m_ParentObj != null)
				{
					Popup_UI_Controller.instance.Set_Item_Popup(m_ParentObj.gameObject, Popup_UI_Controller.Popup_Mode_Style.ITEM_SELL, m_ItemInfo);										
					m_ParentObj.transform.localScale = new Vector3(0.0001f, 0.0001f, 1.0f);
				}
			}
			else if(m_functionType == LOCKFUNCTION_TYPE.DISASSEMBLE_TYPE)
			{
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);				
				Popup_UI_Controller.instance.Set_Disassemble_Popup(Popup_UI_Controller.Popup_Mode_Style.DISASSEMBLE, m_Info, DisassembleType);																
			}
			else if(m_functionType == LOCKFUNCTION_TYPE.ITEM_BACK)
			{
				// `ITEM_BACK` follows up by requesting the item info again.
				ItemsInfoPacket.instance.ItemsInfoPacketSendMessage();
			}
			else if(m_functionType == LOCKFUNCTION_TYPE.GOTO_UNIT)
			{
				InfoPackPacket.instance.InfoPackPacketSendMessage(15);
			}
			else if(m_functionType == LOCKFUNCTION_TYPE.HERO_BACK)
			{
				// `HERO_BACK` sends two requests in order: the info pack request, then the current
				// equip list.
				InfoPackPacket.instance.InfoPackPacketSendMessage(11);
				List<ArmyManager.EquipUnitSlotDto> equipList = ArmyManager.instance.GetEquipList();
				EquipUnitPacket.instance.EquipUnitPacketSendMessage(equipList);
			}			
			else if(m_functionType == LOCKFUNCTION_TYPE.GOTO_ITEM)
			{
				InfoPackPacket.instance.InfoPackPacketSendMessage(3);
			}
		}else{
			// The stored function type and context stay unchanged, so the next reply still reads
			// them unless a new send replaces them.
			SysComManager.instance.ViewErrorCheck (Msgpkt.iErrorCode);
		}
	}

}

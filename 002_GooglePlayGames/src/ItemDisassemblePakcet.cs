/*
 * Sends an item disassemble request to the server and applies the reply. A lazily created
 * singleton component survives scene loads and is reached through `instance`. The send method
 * packs the command time and target item id and queues it with `NetProcManager` as an interrupt
 * packet, either as a JSON string or as the object itself. `ReceiveMessage` deserializes the
 * reply. On success it advances the disassemble flow, records the item id and refreshes the
 * inventory; on failure it closes the flow and shows the error.
 */
using UnityEngine;

public class ItemDisassemblePakcet : MonoBehaviour {
	
	#region Singleton:ItemDisassemblePakcet
	private static ItemDisassemblePakcet s_Instance=null;
	/// <summary>
	/// Get this instance.
	/// </summary>
	public static ItemDisassemblePakcet instance{get{
			// Lookup order: the cached reference first, then any instance already in the scene,
			// and only then a new GameObject with the component added.
			if(ItemDisassemblePakcet.s_Instance==null){
				ItemDisassemblePakcet.s_Instance=FindObjectOfType(typeof(ItemDisassemblePakcet)) as ItemDisassemblePakcet;
				if (ItemDisassemblePakcet.s_Instance==null)
				{
					GameObject obj = new GameObject("ItemDisassemblePakcet");
					ItemDisassemblePakcet.s_Instance=obj.AddComponent(typeof(ItemDisassemblePakcet)) as ItemDisassemblePakcet;
				}
			}
			return ItemDisassemblePakcet.s_Instance;
		}}
	/// <summary>
	/// Raises the application quit event.
	/// </summary>
	void OnApplicationQuit(){
		// Resets the cache so any later access searches or creates again.
		ItemDisassemblePakcet.s_Instance=null;
	}
	#endregion
	
	void Awake(){
		DontDestroyOnLoad(this);
	}
	
	/// <summary>
	/// Id of the last successfully disassembled item; set only in `ReceiveMessage`, so it stays 0
	/// until the first success.
	/// </summary>
	long m_DisassembleItem;
	public long GetDisassembleItem()
	{
		return m_DisassembleItem;
	}
	
	class SendPacket
	{
		public long iCommandTime;				// 명령 수행 시간
		public int iTargetItemId;
		
	}//POST packet
	//POST ITEM/itemDisassemble 아이템 분해 요청
	public void ItemDisassemblePacketSendMessage(int _iTargetItemId)
	{
		SendPacket Msgpkt = new SendPacket ();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.iTargetItemId = _iTargetItemId;
		// The post setting picks the transport: when false the packet goes as a JSON string, when
		// true the object is passed as is.
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.ITEM_DISASSEMBLE, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.ITEM_DISASSEMBLE, Msgpkt);
		}
	}
	
	class ReceivePacket
	{
		public int iErrorCode;		// 결과 코드
		public ItemManager.ItemInventoryDto itemInventory;//아이템 분해 시 갱신되 되는 인벤토리 정보
		public ItemManager.ItemDto item; //분해한 아이템
		public TreasureManager.RewardDto reward;
		public ReceivePacket()
		{
			// `itemInventory` is created before deserialized values are assigned, so the field
			// starts non-null.
			itemInventory = new ItemManager.ItemInventoryDto();//아이템 분해 시 갱신되 되는 인벤토리 정보
		}
	}//GET packet
	//아이템 분해시 결과 수신
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket> (strMessage);
		if (Msgpkt.iErrorCode == 0) {
			// The reward step is started before the inventory is refreshed.
			Disassemble_Manager.instance.ProcessDisassemble(Disassemble_Manager.DISASSEMBLE_STEP.ITEM_REWARD_INIT,Msgpkt.item, Msgpkt.reward);
			m_DisassembleItem = Msgpkt.item.iItemId;
			// The local inventory and item tab are replaced only when the reply lists at least one
			// item; an empty list leaves them as they were.
			if(Msgpkt.itemInventory.item_list.Count > 0)
			{
				//인벤토리 갱신 //set data 
				ItemManager.instance.SetItemInfoReceiveOnServer (Msgpkt.itemInventory);			
				Game_Ui_Controller.instance.Set_Item_Button_Setting ((Game_Ui_Controller.ITEM_TAB)Game_Ui_Controller.instance.Get_Item_Tab_Push_Number ());
			}
		}else{
			// Any nonzero code closes the disassemble flow with a null item and reward, then shows
			// the error.
			Disassemble_Manager.instance.ProcessDisassemble(Disassemble_Manager.DISASSEMBLE_STEP.DISASSEMBLE_CLOSE, null, null);
			SysComManager.instance.ViewErrorCheck (Msgpkt.iErrorCode);
		}
	}
}

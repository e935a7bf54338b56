/*
 * Sends a request to reset the jewel enchants on a target item for a gem cost, and applies the
 * reply. With _Step at NONE, a packet goes to the server. ReceiveMessage then refreshes the
 * inventory, user data and event values, and starts the reset effect with the returned item. With
 * any tutorial step, the first tutorial item's enchant id list is cleared locally and the same
 * effect starts at once.
 */
using UnityEngine;

public class ItemResetEnchantPacket : MonoBehaviour {

	#region SendPacket
	private class SendPacket
	{
		public long iCommandTime;		// 명령을 누른 날짜
		public long iTargetItemId;		// 타겟 아이템 ID
        public int iGemCost;             // 젬 소모량
	};
	#endregion 
	
	#region ReceivePacket
	class ReceivePacket
	{
		public int iErrorCode;
        public int iSaleEventValue;                                         // 적용 중인 판매 이벤트 값
        public int iProbabilityEventValue;                                  // 적용 중인 장비 강화 확률 이벤트 값
        public UserManager.UserDto user = new UserManager.UserDto();   		// 유저 정보
		public ItemManager.ItemInventoryDto itemInventory = new ItemManager.ItemInventoryDto();     //  튜토리얼 아이템 정보 갱신
		public ItemManager.ItemDto targetItem = new ItemManager.ItemDto(); 
	};
	#endregion 
	
	
	#region Singleton
	
	private static ItemResetEnchantPacket s_Instance = null;
	public static ItemResetEnchantPacket instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ItemResetEnchantPacket)) as ItemResetEnchantPacket;
				if (s_Instance == null)
				{
					GameObject container = new GameObject("ItemResetEnchantPacket");
					s_Instance = container.AddComponent(typeof(ItemResetEnchantPacket)) as ItemResetEnchantPacket;
				}
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion
	
	void Awake()
	{
		DontDestroyOnLoad(this);
	}
	
	//보석 강화 초기화 이벤트
    public void JewelResetEnchantItemSendMessage(int _iTargetItemId, int _iGemCost, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP _Step = Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE)
	{
        // Only the default step reaches the server; every tutorial step stays local.
        if (_Step == Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE)
        {

            SendPacket send_info = new SendPacket();
            
            send_info.iCommandTime = UserManager.instance.GetCommandTime();
            send_info.iTargetItemId = _iTargetItemId;
            send_info.iGemCost = _iGemCost;
            
            string sendJsonString = JsonFx.Json.JsonWriter.Serialize(send_info);
            
            if (!SettingManager.instance.GetPostUse())
            {

                NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.ENCHANT_RESET_ITEM, sendJsonString);
            }
            else
            {
                NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.ENCHANT_RESET_ITEM, send_info);
            }
        }
        else
        {
            ItemManager.ItemDto targetData = new ItemManager.ItemDto();
            // iEnchantStaticItemIdList is a List, so the Clear below empties the list held by the
            // tutorial item itself, and the effect then shows that item with no enchant ids.
            targetData = ItemEnchantManager.instance.GetJewelEnchantManager().GetTutorialItem(0);

            targetData.iEnchantStaticItemIdList.Clear();

            ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_RESET_EFFECT, targetData);
        }

	}
	
	//수신 메세지
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket recv_info = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
	
		if(0 == recv_info.iErrorCode)
		{
			//  튜토리얼 아이템 정보 갱신  (튜토리얼 아이템->강화, 튜토리얼 용 베이스, 재료 아이템)
            if(recv_info.itemInventory.item_list.Count > 0)
            {
                // Skipped when the reply lists no items, keeping the current inventory.
                ItemManager.instance.SetItemInfoReceiveOnServer(recv_info.itemInventory);
            }

            // The user data, including the gem balance it holds, comes from the reply rather than
            // from a local subtraction of _iGemCost.
            UserManager.instance.UserInfoValue = recv_info.user;

            //  아이템 강화 이벤트 값 셋팅
            ItemEnchantManager.instance.SetEventNormalEnchant(recv_info.iProbabilityEventValue, recv_info.iSaleEventValue);

			// The effect gets the item returned by the server, with its reset state.
			ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_RESET_EFFECT, recv_info.targetItem);		

		}
		else
		{
			//에러체크
			SysComManager.instance.ViewErrorCheck(recv_info.iErrorCode);
		}
	}
}

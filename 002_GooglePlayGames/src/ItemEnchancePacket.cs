/*
 * Sends a normal item enhancement request and turns the reply into a success or failure effect.
 * The outcome is kept in fields that the result display reads through getters.
 * NormalEnchantItemSendMessage either builds and queues the packet or, in tutorial mode, fakes the
 * result locally on the tutorial items and jumps straight to the effect state. ReceiveMessage
 * decides the outcome by comparing the returned item's mastery with ItemEnchantManager's selected
 * item. It also saves the bonus success rate from before the reply, so GetUserBonusRate can report
 * how much it grew.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemEnchancePacket : MonoBehaviour {

    /// <summary>
    /// Success rate of the last server request: set when sending, reset by initRouletteChance, and
    /// left as is on the tutorial path.
    /// </summary>
    private int m_iRouletteChance;

    /// <summary>
    /// Bonus success rate taken just before a reply replaces the user data; GetUserBonusRate
    /// subtracts it from the current value.
    /// </summary>
    int m_iBeforeUserBonus;
    /// <summary>
    /// Written only on the tutorial path, to SUCCESS or FAIL; server replies leave it unchanged.
    /// </summary>
    ItemEnchantRoulette.ROULETTETYPE m_TypeEnchanceResult;
    /// <summary>
    /// Set by server replies: true when mastery fell, false when it stayed the same; a success or a
    /// tutorial step leaves it as it was.
    /// </summary>
    bool m_bSkullCheck;
    /// <summary>
    /// Item name saved on success, by a server reply or a tutorial step; failures leave the
    /// previous name.
    /// </summary>
    string m_szEnchanceItemName = string.Empty;

    public int GetRouletteChance()
    {
        return m_iRouletteChance;
    }

    public void initRouletteChance()
    {
        m_iRouletteChance = 0;
    }

	#region SendPacket
	private class SendPacket
	{
		public long iCommandTime;		// 명령을 누른 날짜
		public long iTargetItemId;		// 타겟 아이템 ID
        public int iEnhanceSuccessRate; // 강화 성공 확률
        public int iCoinCost;			// 코인 소모량
        public bool bUseGem;            // 젬사용
        public int iGemCost;            // 젬 소모량
        public int iSaleEventValue;         // 적용 중인 판매 이벤트 값
        public int iProbabilityEventValue;  // 적용 중인 장비 강화 확률 이벤트 값
        public List<UnitUpgradeManager.MaterialDto> material_list = new List<UnitUpgradeManager.MaterialDto>();	// 사용한 재료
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
	
	private static ItemEnchancePacket s_Instance = null;
	public static ItemEnchancePacket instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ItemEnchancePacket)) as ItemEnchancePacket;
				if (s_Instance == null)
				{
					GameObject container = new GameObject("ItemEnchancePacket");
					s_Instance = container.AddComponent(typeof(ItemEnchancePacket)) as ItemEnchancePacket;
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

    public bool GetSkillCheck()
    {
        return m_bSkullCheck;
    }

    public ItemEnchantRoulette.ROULETTETYPE GetEnchanceResult()
    {
        return m_TypeEnchanceResult;
    }

    
	//일반 강화 이벤트
	public void NormalEnchantItemSendMessage(int _iTargetItemId, List<UnitUpgradeManager.MaterialDto> _material_list, int _iEnhanceSuccessRate, int _iCoinCost, bool _bUseGem = false, int _iGemCost = 0, int _iSaleEventValue = 0, int iProbabilityEventValue = 0, bool _Tutorial = false, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP _Step = Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE)
	{
        if (false == _Tutorial)
        {
            // With gems the packet carries a coin cost of 0, whatever the caller passed.
            if (_bUseGem)
            {
                _iCoinCost = 0;
            }

            SendPacket send_info = new SendPacket();

            send_info.iCommandTime = UserManager.instance.GetCommandTime();
            send_info.iTargetItemId = _iTargetItemId;
            send_info.material_list = _material_list;
            send_info.iEnhanceSuccessRate = _iEnhanceSuccessRate;
            send_info.iCoinCost = _iCoinCost;
            send_info.bUseGem = _bUseGem;
            send_info.iGemCost = _iGemCost;
            send_info.iSaleEventValue = _iSaleEventValue;
            send_info.iProbabilityEventValue = iProbabilityEventValue;

            // Stored before queuing so GetRouletteChance can give the rate while the reply is
            // still pending.
            m_iRouletteChance = _iEnhanceSuccessRate;

            if (!SettingManager.instance.GetPostUse())
            {
                string sendJsonString = JsonFx.Json.JsonWriter.Serialize(send_info);
                NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.ENCHANCE_ITEM, sendJsonString);
            }
            else
            {
                NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.ENCHANCE_ITEM, send_info);
            }
        }
        else
        {
            // Tutorial success raises the first tutorial item's mastery by one, calls
            // DeleteTutorialItem(1), and plays the success effect with no network call.
            if (_Step == Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.ITEMENCHANT_BTN_SUCCESS || _Step == Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.GEMIENCHANT_BTN_SUCCESS)
            {
                ItemManager.ItemDto target = ItemEnchantManager.instance.GetNormalEnchantManager().GetTutorialItem(0);

                target.iItemMastery++;

                ItemEnchantManager.instance.GetNormalEnchantManager().DeleteTutorialItem(1);

                m_TypeEnchanceResult = ItemEnchantRoulette.ROULETTETYPE.SUCCESS;

                m_szEnchanceItemName = ItemManager.instance.GetItemName(target);

                ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_EFFECT, target);
            }

            // A separate if rather than else-if, but no step value matches both checks, so at most
            // one block runs.
            if (_Step == Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.ITEMENCHANT_BTN_FAIL)
            {
                ItemManager.ItemDto target = ItemEnchantManager.instance.GetNormalEnchantManager().GetTutorialItem(0);

                // Writes the bonus directly; if no server reply has yet set m_iBeforeUserBonus, it
                // is still 0 and GetUserBonusRate reports 10.
                UserManager.instance.UserInfoValue.iBonusEnhanceSuccessRate = 10;

                ItemEnchantManager.instance.GetNormalEnchantManager().DeleteTutorialItem(1);

                m_TypeEnchanceResult = ItemEnchantRoulette.ROULETTETYPE.FAIL;

                ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_EFFECT_FAIL, target);
            }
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
                ItemManager.instance.SetItemInfoReceiveOnServer(recv_info.itemInventory);
            }

            // Must be read before the next line replaces UserInfoValue; otherwise the before and
            // after values would match and the bonus would always be 0.
            m_iBeforeUserBonus = UserManager.instance.UserInfoValue.iBonusEnhanceSuccessRate;
            UserManager.instance.UserInfoValue = recv_info.user;

            //  아이템 강화 이벤트 값 셋팅
            ItemEnchantManager.instance.SetEventNormalEnchant(recv_info.iProbabilityEventValue, recv_info.iSaleEventValue);

			// 강화 성공시
  			if(recv_info.targetItem.iItemMastery - ItemEnchantManager.instance.GetSelectedItem().iItemMastery > 0)
			{
                // The check needs the selected item to still hold its mastery from before the
                // request; e.g. selected 3, returned 4 gives 1 > 0, a success, and the new name is
                // saved.
                m_szEnchanceItemName = ItemManager.instance.GetItemName(recv_info.targetItem);
				ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_EFFECT, recv_info.targetItem);		
			}
 
			//강화 실패 : 해골이 뜸
			else if(recv_info.targetItem.iItemMastery - ItemEnchantManager.instance.GetSelectedItem().iItemMastery <0)
			{
                // Mastery fell, e.g. 3 to 2: shown as a failure with the skull.
                m_bSkullCheck = true;
                ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_EFFECT_FAIL, recv_info.targetItem);		
			}
			// 결과 비교해서 세션 강화와 결과 값이 같으면 실패    :  해골이 안 뜸
			else
			{
                // Mastery unchanged, e.g. 3 to 3: shown as a failure without the skull.
                m_bSkullCheck = false;
                ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_EFFECT_FAIL, recv_info.targetItem);
			}
			
		}
		else
		{
			//에러체크
			SysComManager.instance.ViewErrorCheck(recv_info.iErrorCode);
		}
	}

    public int GetUserBonusRate()
    {
        // Example: 5 before the reply and 15 after gives 10; if the reply lowered the bonus, say
        // 15 to 0, the -15 is clamped to 0.
        int iBonusRate = UserManager.instance.UserInfoValue.iBonusEnhanceSuccessRate - m_iBeforeUserBonus;

        return (iBonusRate >= 0 ? iBonusRate : 0);
    }
    
    public string GetUserItemName()
    {
        return m_szEnchanceItemName;
    }

}

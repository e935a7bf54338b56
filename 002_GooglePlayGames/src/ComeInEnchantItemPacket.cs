/*
 * Sends the request made on entering the item enhancement screen and applies the reply: user data,
 * tutorial items, event values, and which tutorial (enhancement, combination or none) to run.
 * ComeInEnchantItemSendMessage stores a building object and two mode flags in fields.
 * ReceiveMessage reads those flags later to choose between opening the enchant center and moving
 * ItemEnchantManager to a material-ready or loading state. m_bOnceTutorial carries over between
 * replies: once the enhancement tutorial is chosen, the combination tutorial is held back until
 * SetOnceTutorial changes it. TakeTutorialRewardPacket re-sends this request in update mode.
 */
using UnityEngine;

public class ComeInEnchantItemPacket : MonoBehaviour {

    /// <summary>
    /// Kept from an earlier call when objBuild is null, so update-mode calls reuse the last
    /// building object.
    /// </summary>
    private GameObject m_bBuildObject;
    /// <summary>
    /// When true, the reply skips opening the enchant center and only advances the enchant state.
    /// </summary>
    bool UpdatePacket;      //패킷만 업데이트
    /// <summary>
    /// Read only in update mode: false leads to the material-ready state, true to the loading
    /// state.
    /// </summary>
    bool TutorialEnd;       //강화 조합 튜토리얼 끝남

	#region SendPacket
	private class SendPacket
	{
		public long iCommandTime;
        public int iEnhanceStaticTutorialId;
        public int iEnchantStaticTutorialId;
	};
	#endregion 
	
	#region ReceivePacket
	class ReceivePacket
	{
		public int iErrorCode;

        public int iSaleEventValue;                                         // 적용 중인 판매 이벤트 값
        public int iProbabilityEventValue;                                  // 적용 중인 장비 조합 합성 확률 이벤트 값

        public bool bAlreadyExecuteEnhanceTutorial;         //  강화 튜토리얼 확인용
        public bool bAlreadyExecuteEnchantTutorial;         //  조합 튜토리얼 확인용

        public UserManager.UserDto user = new UserManager.UserDto();   				// 유저 정보
        public ItemManager.ItemInventoryDto itemInventory = new ItemManager.ItemInventoryDto();     //  튜토리얼 아이템 정보 갱신
	};
	#endregion 
	
	
	#region Singleton
	
	private static ComeInEnchantItemPacket s_Instance = null;
	public static ComeInEnchantItemPacket instance
	{
		get
		{
			if (s_Instance == null)
			{
				// Reuses an instance already in the scene if there is one, else creates a host
				// GameObject; later calls return the cached one.
				s_Instance = FindObjectOfType(typeof(ComeInEnchantItemPacket)) as ComeInEnchantItemPacket;
				if (s_Instance == null)
				{
					GameObject container = new GameObject("ComeInEnchantItemPacket");
					s_Instance = container.AddComponent(typeof(ComeInEnchantItemPacket)) as ComeInEnchantItemPacket;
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
		// Keeps the object across scene loads, so a reply arriving after a scene change still
		// finds the stored flags and building.
		DontDestroyOnLoad(this);
	}
	
    
	//아이템 강화 진입 메세지 보내기
	public void ComeInEnchantItemSendMessage(GameObject objBuild = null, bool _UpdatePacket = false, bool _TutorialEnd = false)
	{
        if(objBuild != null)
        {
            m_bBuildObject = objBuild;
        }

        UpdatePacket = _UpdatePacket;
        TutorialEnd = _TutorialEnd;

		SendPacket send_info = new SendPacket();
        // Fixed tutorial ids; TakeTutorialRewardPacket tests the same ids 1 and 2 when its reply
        // arrives.
        send_info.iEnhanceStaticTutorialId = 1;
        send_info.iEnchantStaticTutorialId = 2;
		send_info.iCommandTime = UserManager.instance.GetCommandTime();

        // GetPostUse picks the transport: a serialized JSON string, or the packet object handed to
        // the POST queue.
        if (!SettingManager.instance.GetPostUse())
        {
		    string sendJsonString = JsonFx.Json.JsonWriter.Serialize(send_info);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.COME_INT_ENCHANT_ITEM, sendJsonString);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.COME_INT_ENCHANT_ITEM, send_info);
        }
	}
	
	//수신 메세지
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket recv_info = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);

        
        if (0 == recv_info.iErrorCode)
		{
            //유저데이터 셋팅
            if(recv_info.user.iUserLevel > 0)
            {
                // The user data is replaced only when the reply's user level is above 0; otherwise
                // the current data stays.
                UserManager.instance.UserInfoValue = recv_info.user;
            }

            //  튜토리얼 아이템 정보 갱신   (튜토리얼 아이템 지급, 튜토리얼 용 베이스, 재료 아이템)
            if(recv_info.itemInventory.item_list.Count > 0)
            {
                // Applied only when the reply lists items, so an empty list keeps the current
                // inventory.
                ItemManager.instance.SetItemInfoReceiveOnServer(recv_info.itemInventory);
            }

            //아이템 강화 이벤트 값 셋팅
            ItemEnchantManager.instance.SetEventNormalEnchant(recv_info.iProbabilityEventValue, recv_info.iSaleEventValue);


            //강화 튜토리얼 했는지부터 체크
            if(true != recv_info.bAlreadyExecuteEnhanceTutorial)
            {
                // An undone enhancement tutorial wins over every other case, and setting
                // m_bOnceTutorial stops later replies from choosing the combination tutorial until
                // SetOnceTutorial(false) is called.
                ItemEnchantManager.instance.SetTutorialType(TutorialQuickInfo.TUTORIAL_TYPE.ITEMENCHANT);
                m_bOnceTutorial = true;
            }
            else if(true != recv_info.bAlreadyExecuteEnchantTutorial &&  //조합 튜토리얼 했는지
                    true == recv_info.bAlreadyExecuteEnhanceTutorial &&// 강화 튜토리얼 했는지 체크 
                    UserManager.instance.UserInfoValue.iUserLevel >= SettingManager.instance.m_iJewelOpenLevel &&  //조합 개방레벨보다 높은지 체크
                    false == m_bOnceTutorial)
            {
                    // 강화 튜토리얼 했고 조합 튜토리얼 안 했고 조합 개방 레벨보다 크거나 같으면 조합 튜토리얼 해야함
                    ItemEnchantManager.instance.SetTutorialType(TutorialQuickInfo.TUTORIAL_TYPE.JEWELENCHANT);
                
            }     
            else
            {
                // Reached when both tutorials are done, when the level is below m_iJewelOpenLevel,
                // or when m_bOnceTutorial is still set; e.g. enhancement done, combination not
                // done, level 9 against an open level of 10 gives NONE.
                ItemEnchantManager.instance.SetTutorialType(TutorialQuickInfo.TUTORIAL_TYPE.NONE);
            }

            // The tutorial type is set first, so whichever screen or state follows already sees
            // it.
            if (false == UpdatePacket)
            {
                NormalGameManager.instance.ProcessItemEnchantCetner(m_bBuildObject);
            }
            else if (false == TutorialEnd)
            {
                ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_MERTERIAL_READY);
            }
            else
            {
                ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_LOADING);
            }


        }
		else
		{
			//에러체크
			SysComManager.instance.ViewErrorCheck(recv_info.iErrorCode);
		}
	}

    public void SetOnceTutorial(bool _flag)
    {
        m_bOnceTutorial = _flag;
    }

    bool m_bOnceTutorial = false;
}

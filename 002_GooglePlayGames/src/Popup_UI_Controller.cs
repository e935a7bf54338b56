using UnityEngine;
using System.Collections.Generic;
using System;

public partial class Popup_UI_Controller : MonoBehaviour {

	static Popup_UI_Controller s_Instance = null;

	/// <summary>
	/// This is a lazy singleton. It uses the first controller found in the scene, or builds a new
	/// GameObject to hold one if none exists.
	/// </summary>
	public static  Popup_UI_Controller instance{
		get{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(Popup_UI_Controller)) as Popup_UI_Controller;
				
				if(s_Instance == null)
				{
					GameObject temp = new GameObject("Popup_UI_Controller");
					s_Instance = temp.AddComponent(typeof(Popup_UI_Controller)) as Popup_UI_Controller;
				}
			}
			return s_Instance;			
		}
	}
	
	/// <summary>
	/// Only the cached reference is cleared here. A later access would search the scene again and
	/// could create a new object.
	/// </summary>
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	
	private GameObject objCardInfoImage;
	private GameObject objCardInfoImage_Second;
	private GameObject objCardInfoImage_Third;
	private ArmyManager.UnitDto m_Popup_Unit_Info = new ArmyManager.UnitDto();
	
	private Popup_Item_Info m_Popup_Item_Info = new Popup_Item_Info();
	
	private int m_Static_Number;
	private int m_Second_Static_Number;
	private long m_long_Static_Number;
	
	private bool m_Static_Flag;
	
	private long m_Popup_Unit_UserID;
	
	private bool m_UseGem;
	private float m_UseFinishTime;
	private GameObject m_UseGemObject;

	private GameObject m_objRankImg;
	
	
#if POPUP_ENUMS_OF_ANOTHER_VERSION	// the callers use the enums of Popup_UI_Controller.TypesAndStartPopups.cs
	/// <summary>
	/// Values 0 to 7 are info pop-ups; 100 and above are action and confirm pop-ups. The numbers
	/// are explicit and have gaps, so a new member needs an unused number.
	/// </summary>
	public enum Popup_Mode_Style
	{
		GUIDE_VIEW			= 0,
		BUILDING_INFO		= 1,
		UNIT_INFO			= 2,
		UNIT_INVEN_INFO		= 3,
		NEW_HERO_CHAR		= 4,
		ITEM_INFO			= 5,
		SPECIAL_SKILL_INFO	= 6,
		RESEARCH_INFO		= 7,
		
		BUILDING_UPGRADE	= 100,
		UNIT_UPGRADE		= 101,
		EXPLORER_UPGRADE	= 102,
		BUILDING_NEWBUILD	= 103,
		UNIT_NEWBUILD		= 104,
		BUILDING_DELETE		= 105,
		UNIT_DELETE			= 106,
		PACKAGE_INFO		= 107,
		
		ENERGY_BUY			= 108,
		BUILDING_UNCHECK	= 109,
		UNIT_UNCHECK		= 110,
		DAILY_GIFT			= 111,
		ITEM_SELL			= 112,
		
		MARKET_BANNER		= 113,

		BUILDING_REMOVE		= 114,

		ELFIN_BUY			= 115,
		USE_GEM_ARMY		= 116,
		USE_GEM_CORP		= 117,
		USE_GEM_BUSINESS	= 118,


		CHAT_BLOCK1		= 119,
		CHAT_BLOCK2		= 120,
		CHAT_REPORT1	= 121,
		CHAT_REPORT2	= 122,

		GACHA_POPUP_OPEN = 123,

		ATTENDANCE		= 124,

		GUILD_CREATION	= 125,
		GUILD_JOIN		= 126,
		GUILD_OUT		= 127,
		GUILD_OUTCHECK	= 128,

		DIPLOMACY_INFO_PROPOSAL		= 129,
		DIPLOMACY_INFO_CANCEL		= 130,
		DIPLOMACY_INFO_ACCEPT		= 131,
		DIPLOMACY_INFO_REJECTION	= 132,

		SPECIALSKILL_EQUIP			= 133,
		SPECIALSKILL_INFO			= 134,
		SPECIALSKILL_EQUIPCHECK		= 135,
		SPECIALSKILL_UNCHECK		= 136,

		CHAT_BLOCK_COMPLETE			= 137,

		TIMERSTOP			= 138,
				

		UNIT_TRAIN_CONFIRM	= 154,
		BUILDING_COLLECT	= 155,
		BUILDING_SELL		= 156,
		BUILDING_SELLCHECK	= 157,
		
		SHOP_BUY			= 158,
		ERROR_MESSAGE		= 159,
		ERROR_MESSAGE_MOVE	= 160,
		ERROR_RESTART_MESSAGE	= 161,
		COMPLETE_MESSAGE	= 162,
		UPGRADE_CANCEL		= 163,
		
		GUILD_LIST			= 164,
		GUILD_KICK			= 165,
		GUILD_KICK_CHECK	= 166,
		EXIT_QUESTION		= 167,
		MAIL_SILVER			= 168,
		MAIL_SLIVER_DEL		= 169,
		MAIL_GUILD_REQUEST	= 170,
		MAIL_GUILD_REQUEST_DEL	= 171,
		MAIL_HERO_AP		= 172,
		MAIL_HERO_AP_DEL	= 173,
		SELECT_SERVER		= 174,
		ENERY_BUDEL			= 175,
		BUILDING_FIX		= 176,
		BUILDING_QUICK_BUILD	= 177,

		TOURNAMENT_AUTO_CONAFIRM	= 178,
		
		ACQUISITION_INFO	= 180,

		HONOR_SHOP			= 187,

		ZODIAC_BIG_SUCCESS	= 200,
	}
#endif
	
	private Popup_Mode_Style m_Mode_Style;

	public GameObject	m_Story_Frame;
	public GameObject m_Story_Left_Frame;
	public GameObject m_Story_Center_Frame;
	public GameObject m_Story_Right_Frame;

	private ItemManager.ItemDto m_PopupItemInfo;

	private bool		m_bHubWebClick;

#if POPUP_ENUMS_OF_ANOTHER_VERSION	// the callers use the enums of Popup_UI_Controller.TypesAndStartPopups.cs
	enum POPUPBACKSTYLE
	{
		NONE		= -1,
		OK			= 0,
		TWOBUTTON	= 1,
		THREEBUTTON = 2,
	}
	
	private enum Button_Mode
	{
		NONE						= 0,
		CLOSE_MODE					= 1,
		ONE_BUTTON_OK				= 2,
		ONE_BUTTON_CANCEL			= 3,
		TWO_BUTTON_OK_CANCEL		= 4,
		TWO_BUTTON_OK_OK			= 5,
		TWO_BUTTON_CANCEL_CANCEL	= 6,
		THREE_BUTTON_OK_CANCEL_OK	= 7,
	}
#endif
	
	private POPUPBACKSTYLE	m_PopupBack_Style = POPUPBACKSTYLE.NONE;

	// Update is called once per frame
	void Update () {

		if(m_UseGem)
		{
			GameObject obj = Ui_Link.instance.m_Popup_Frame;

			m_UseFinishTime = m_UseFinishTime - Time.deltaTime;

			// The float time is cut to whole seconds before pricing, so 12.7 seconds left is
			// priced and shown as 12.
			int gem = Total_Scroll_Manager.instance.QuickGemCount((int)m_UseFinishTime);

			Transform[] tr = obj.GetComponentsInChildren< Transform>();
			foreach(Transform tr_temp in tr)
			{
				if(tr_temp.name == "_Contents")
				{
					LocalizeManager.instance.SetLocalTextKey(
						tr_temp.gameObject,
						String_Define.T_String.TB_POPUP_COMPLETED_IMMEDIATELY_CONTENTS,
						Total_Scroll_Manager.instance.SetTime_String_Setting((int)m_UseFinishTime));
				}

				if(tr_temp.name == "text_Gem")
				{
					tr_temp.GetComponent<UILabel>().text = gem.ToString();
				}
			}

			// Reaching zero ends the countdown. The pop-up is closed and the state returned to
			// NORMAL only outside VIEW_GOODS_PRODUCE_SELECT; in that state the pop-up stays on
			// screen.
			if(m_UseFinishTime <= 0.0f)
			{
				m_UseGem = false;
				m_UseFinishTime = 0.0f;

				if(GameStateManager.instance.GetGameState() != GameStateManager.GAME_STATE.VIEW_GOODS_PRODUCE_SELECT)
				{
					Ui_Link.instance.Destroy_Popup_Card();
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
				}
			}
		}

		// The honor-shop check runs every frame for as long as that mode is set. When the timer
		// check reports true, the shop state is refreshed; otherwise only the timer display is
		// updated.
		if(m_Mode_Style == Popup_Mode_Style.HONOR_SHOP)
		{
			if (TimerManager.instance.UpdateTimerChecking(Time.deltaTime))
			{
				RankingShopManager.instance.RankingShopUpdateState();
			}
			else
			{
				TimerManager.instance.DisplayTempTimerObj();
			}
		}

	}


	/// <summary>
	/// 팝업 Img 셋팅
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="Popup_Mode">Popup_Mode.</param>
	/// <param name="Static_Number">Static_Number.</param>
	public void Popup_Img_Setting(GameObject obj ,Popup_Mode_Style Popup_Mode ,int Static_Number)
	{
		if(Popup_Mode == Popup_Mode_Style.BUILDING_INFO)
		{
			Transform[] tr = obj.GetComponentsInChildren< Transform>();
			
			foreach(Transform tr_temp in tr)
			{
				if(tr_temp.name == "_Building_Icon")
				{		
					GameObject objTemp = BuildResourceManager.instance.GetBuildResourceDynamic(Static_Number);
					
					// The clone starts at an arbitrary world spot. It is then parented to the icon
					// slot and its local position reset to the slot's origin.
					objCardInfoImage = Instantiate(objTemp, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f ,0.0f , 0.0001f)) as GameObject;
					objCardInfoImage.transform.parent = tr_temp.gameObject.transform;
					objCardInfoImage.transform.localPosition = new Vector3(0.0f ,0.0f ,0.0f);		
					
					// A prefab scale below 5 on x is treated as a plain transform scale and copied
					// as is. At 5 or more, the clone is sized to the atlas sprite's outer width
					// and height.
					if(objTemp.transform.localScale.x < 5.0f)
					{
						objCardInfoImage.transform.localScale = new Vector3(objTemp.transform.localScale.x, 
						                                                    objTemp.transform.localScale.y, 
						                                                    objTemp.transform.localScale.z);
					}
					else
					{
						objCardInfoImage.transform.localScale = new Vector3(objTemp.GetComponent<UISprite>().GetAtlasSprite().outer.width,
						                                                    objTemp.GetComponent<UISprite>().GetAtlasSprite().outer.height,
						                                                    1);												
					}


					// The preview is kept still: the map and work animation children are
					// destroyed, and the animations on children named ani_1 through ani_9 are
					// stopped.
					Transform[] tr_fake = objCardInfoImage.GetComponentsInChildren< Transform>();
					foreach(Transform tr_temp1 in tr_fake)
					{
						if(tr_temp1.name == "ani_map")
						{
							Destroy(tr_temp1.gameObject);
						}
						
						if(tr_temp1.name == "ani_work")
						{
							Destroy(tr_temp1.gameObject);
						}

						// Only suffixes 1 to 9 are checked, so a child named ani_10 would keep
						// playing.
						for(int i = 1; i < 10 ; i++)
						{
							if(tr_temp1.name == "ani_" + i)
							{
								tr_temp1.gameObject.animation.Stop();
							}
						}
					}
					
					// Each created image is passed to Set_Popup_Card, the same as every other
					// popup piece here.
					Ui_Link.instance.Set_Popup_Card(objCardInfoImage);
				}
			}			
		}
		
		
		
		if(Popup_Mode == Popup_Mode_Style.UNIT_INFO ||
		   Popup_Mode == Popup_Mode_Style.UNIT_INVEN_INFO)
		{
			Transform[] tr = obj.GetComponentsInChildren< Transform>();
			
			foreach(Transform tr_temp in tr)
			{
				if(tr_temp.name == "_Unit_Icon")
				{				
					objCardInfoImage = ArmyManager.instance.AddDummyPrefab(tr_temp);
					ArmyManager.instance.SetUnitImage(objCardInfoImage.transform, Static_Number);					
					
					Ui_Link.instance.Set_Popup_Card(objCardInfoImage.gameObject);
				}
			}			
		}

		if(Popup_Mode == Popup_Mode_Style.NEW_HERO_CHAR)
		{
			Transform[] tr = obj.GetComponentsInChildren< Transform>();
			
			foreach(Transform tr_temp in tr)
			{
				if(tr_temp.name == "_New_Army_Icon")
				{				
					objCardInfoImage = ArmyManager.instance.AddDummyPrefab(tr_temp);
					ArmyManager.instance.SetUnitImage(objCardInfoImage.transform, Static_Number);					
					
					Ui_Link.instance.Set_Popup_Card(objCardInfoImage.gameObject);
				}
			}			
		}
		

		if(Popup_Mode == Popup_Mode_Style.ITEM_INFO)
		{
			Transform[] tr = obj.GetComponentsInChildren< Transform>();
			
			foreach(Transform tr_temp in tr)
			{
				if(tr_temp.name == "_Item_Icon")
				{
					// SetItemCaseImage can return several objects, and each one is registered with
					// the popup.
					List<GameObject> list = new List<GameObject>();
					ItemManager.ItemDto info = new ItemManager.ItemDto();
					info.iStaticItemId = Static_Number;
					//요렇게 세팅하고 불러도됨
					list.AddRange(ItemManager.instance.SetItemCaseImage(tr_temp.gameObject, info  , 0 ,false , 0));
					for (int i = 0; i<list.Count; i++)
					{
						GameObject objCardInfoImage = list[i];
						Ui_Link.instance.Set_Popup_Card(objCardInfoImage);
					}
				}
			}			
		}



		if(Popup_Mode == Popup_Mode_Style.UNIT_DELETE ||
		   Popup_Mode == Popup_Mode_Style.UNIT_UNCHECK)
		{
			Transform[] tr = obj.GetComponentsInChildren< Transform>();
			
			foreach(Transform tr_temp in tr)
			{
				if(tr_temp.name == "_icon_image")
				{				
					ArmyManager.instance.SetUnitImage(tr_temp.gameObject.transform, Static_Number);					
					
					Ui_Link.instance.Set_Popup_Card(objCardInfoImage);
				}
			}
		}					


		if(Popup_Mode == Popup_Mode_Style.ITEM_SELL)
		{
			ItemManager.DropItemTable items = ItemManager.instance.FindDropItemCacheInfo(Static_Number);
			int grayCode = items.iItemRank;

			Transform[] tr = obj.GetComponentsInChildren< Transform>();
			
			foreach(Transform tr_temp in tr)
			{
				if(tr_temp.name == "_Item")
				{
					List<GameObject> list = new List<GameObject>();
					ItemManager.ItemDto info = new ItemManager.ItemDto();
					info.iStaticItemId = Static_Number;
					//요렇게 세팅하고 불러도됨
					list.AddRange(ItemManager.instance.SetItemCaseImage(tr_temp.gameObject, info , 0 ,false, 0));
					for (int i = 0; i<list.Count; i++)
					{
						GameObject objCardInfoImage = list[i];
						Ui_Link.instance.Set_Popup_Card(objCardInfoImage);
					}
				}
			}
		}

		if(Popup_Mode == Popup_Mode_Style.GACHA_POPUP_OPEN)
		{
			Transform[] tr = obj.GetComponentsInChildren< Transform>();
			
			foreach(Transform tr_temp in tr)
			{
				if(tr_temp.name == "Box_Icon")
				{

				}
			}
		}
	}

	/// <summary>
	/// 팝업 Text 텍스트
	/// </summary>
	/// <param name="Popup_Mode">Popup_Mode.</param>
	/// <param name="obj">Object.</param>
	public void Set_Popup_UseGem(Popup_Mode_Style Popup_Mode ,GameObject obj)
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN,
		                                                   Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		GameObject objPopupTextFrame = Ui_Link.instance.m_Popup_Frame;
		
        GameObject objTemp = Ui_Link.instance.m_Popup_UseGem_Frame ;
        
        // Three clones, the content, back frame and main back frame, are parented under the popup
        // frame. Each takes its template's local position and scale.
        GameObject objItemInfoTextImage = Instantiate(objTemp, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f ,0.0f , 0.0001f)) as GameObject;        
        objItemInfoTextImage.transform.parent = objPopupTextFrame.transform;
        objItemInfoTextImage.transform.localPosition = objTemp.gameObject.transform.localPosition;
		objItemInfoTextImage.transform.localScale = objTemp.gameObject.transform.localScale;

		GameObject objTempFrame		= Ui_Link.instance.m_Popup_Back_Frame ;
		GameObject objItemBackFrame = Instantiate(objTempFrame, new Vector3(0.0f, 0.0f, 0.0001f), 
		                                          Quaternion.Euler(0.0f ,0.0f , 0.0001f)) as GameObject;        
		objItemBackFrame.transform.parent = objPopupTextFrame.transform;
		objItemBackFrame.transform.localPosition = objTempFrame.gameObject.transform.localPosition;
		objItemBackFrame.transform.localScale = objTempFrame.gameObject.transform.localScale;

		GameObject objTempMainFrame		= Ui_Link.instance.m_Popup_Main_Back_Frame ;
		GameObject objItemMainBackFrame = Instantiate(objTempMainFrame, new Vector3(0.0f, 0.0f, 0.0001f), 
		                                          Quaternion.Euler(0.0f ,0.0f , 0.0001f)) as GameObject;        
		objItemMainBackFrame.transform.parent = objPopupTextFrame.transform;
		objItemMainBackFrame.transform.localPosition = objTempMainFrame.gameObject.transform.localPosition;
		objItemMainBackFrame.transform.localScale = objTempMainFrame.gameObject.transform.localScale;

        Ui_Link.instance.Set_Popup_Card(objItemInfoTextImage);
		Ui_Link.instance.Set_Popup_Card(objItemBackFrame);
		Ui_Link.instance.Set_Popup_Card(objItemMainBackFrame);
        
        SetModeStyle(Popup_Mode);
		
		m_UseGemObject = obj;
		
		// A mode other than the three gem modes leaves the timer at 0. The price is then computed
		// for 0 seconds, and the next Update finishes the countdown straight away.
		int timer = 0;
		if(Popup_Mode == Popup_Mode_Style.USE_GEM_ARMY) {
			// The remaining time is total minus elapsed, cut to whole seconds. For example, 300.0
			// total and 120.6 elapsed gives 179.
			timer = (int)(obj.GetComponent<ArmyObject>().GetTotalTime() 
                      - obj.GetComponent<ArmyObject>().GetPassTime());
		}
		else if(Popup_Mode == Popup_Mode_Style.USE_GEM_CORP) {
			timer = (int)(obj.GetComponent<FarmObject>().GetTotalTime() 
                      - obj.GetComponent<FarmObject>().GetPassTime());
		}
		else if(Popup_Mode == Popup_Mode_Style.USE_GEM_BUSINESS) {
			timer = (int)(obj.GetComponent<BizObject>().GetTotalTime() 
                      - obj.GetComponent<BizObject>().GetPassTime());
		}

		int gem = Total_Scroll_Manager.instance.QuickGemCount(timer);

		// This seeds the countdown that Update decrements.
		m_UseFinishTime = timer;

		Transform[] tr = objItemInfoTextImage.GetComponentsInChildren< Transform>();
		foreach(Transform tr_temp in tr)
		{
			if(tr_temp.name == "_Title")
			{
				LocalizeManager.instance.SetLocalTextKey(
					tr_temp.gameObject,
					String_Define.T_String.TB_POPUP_COMPLETED_IMMEDIATELY_SUBJECT);
			}
			if(tr_temp.name == "_Contents")
			{
				LocalizeManager.instance.SetLocalTextKey(
					tr_temp.gameObject,
					String_Define.T_String.TB_POPUP_COMPLETED_IMMEDIATELY_CONTENTS, 
					Total_Scroll_Manager.instance.SetTime_String_Setting(timer));
			}
			if(tr_temp.name == "text_Gem")
			{
				tr_temp.GetComponent<UILabel>().text = gem.ToString();
			}
		}

		SetViewButtonMode (Button_Mode.TWO_BUTTON_OK_CANCEL);
		SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		
		// The flag is raised last, so Update starts counting only after the time and labels are in
		// place.
		Set_UseGem_Flag(true);
	}
	
	public void Set_UseGem_Flag(bool flag)
	{
		m_UseGem = flag;
		// Clearing the flag also zeroes the time, so a later countdown cannot resume from a stale
		// value.
		if(!flag)
		{
			m_UseFinishTime = 0.0f;
		}
	}

	
}

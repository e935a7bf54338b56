/*
 * Runs the summon screens. It fills reward preview lists from the drop-list table, builds the
 * summon popup with its price labels and button bindings, and animates a draw for rewards handed
 * in by the caller. BeforeGaChaSetting fills nine preview lists, one for each summon type and
 * stage, and SetGachaReward reads them to dress preview slots. DropListSeting refills the shared
 * m_Reward_Obj that the spin animation cycles through. Set_GaCha_Button creates the popup and
 * caches its effect objects, Box_Click_Delay_Clear hides its buttons, and PlayGachaReward runs the
 * coroutine that shows results and then restores those buttons. Scene objects are found by walking
 * child transforms and comparing names.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using String_Define;

/// <summary>
/// Holds the state of one popup and one draw at a time. Building a new popup overwrites the cached
/// objects, and each preview rebuild overwrites m_Reward_Obj.
/// </summary>
public class GaChaManager : MonoBehaviour
{
	/// <summary>
	/// Cached component behind the instance property. It is cleared at application quit.
	/// </summary>
	private static GaChaManager s_Instance = null;
	/// <summary>
	/// On first use it looks for a GaChaManager already in the scene. Only when none exists does it
	/// create a GameObject named GaChaManager and add the component, so the getter does not hand
	/// back null.
	/// </summary>
	public static GaChaManager instance {
		get {
			if (s_Instance == null) {
				s_Instance = FindObjectOfType (typeof(GaChaManager)) as GaChaManager;
				if (s_Instance == null) {
					GameObject go = new GameObject ("GaChaManager");
					s_Instance = go.AddComponent (typeof(GaChaManager)) as GaChaManager;
				
				}
				
			}
			return s_Instance;
		}
	}
	
	/// <summary>
	/// Clearing the static reference at quit means a later access searches the scene again, or
	/// creates a new host, instead of returning the old component.
	/// </summary>
	void OnApplicationQuit ()
	{
		s_Instance = null;
	}

	/// <summary>
	/// One preview entry as parsed from a drop string such as "i101" or "u7": the chest type says
	/// whether the id names an item or a unit.
	/// </summary>
	public class GachaDroplist
	{
		/// <summary>
		/// Holds a TableCommon.TREASURECHEST_TYPE value; the code here writes only ITEM or UNIT.
		/// Display code treats any non-ITEM value as a unit.
		/// </summary>
		public int iTreasureChestType;
		public int iStaticID;
	}

	/// <summary>
	/// Stage a preview list is built for. BEFORE draws one entry per pair of table rows for the
	/// main screen holes, WARING draws one entry per row for the popup's ex slots, and START takes
	/// every entry of every row.
	/// </summary>
	public enum GACHA_DROP_REWARD_TYPE
	{
		GACHA_BEFORE_TYPE = 0,
		GACHA_WARING_TYPE = 1,
		GACHA_START_TYPE = 2,
	}
	
	/// <summary>
	/// Bound onto GaCha_Box_Click to say which draw a button makes. The values 0, 2 and 12 equal
	/// the iGachaType numbers that the drop-list code filters rows by for friend, item and hero
	/// summons. GACHA_SCRIPT is bound for both story modes.
	/// </summary>
	public enum GACHA_DROP_TYPE
	{
		GACHA_FRIEND = 0,
		GACHA_ITEM_COUPON = 1,
		GACHA_ITEM_NORMAL = 2,
		GACHA_ITEM_TEN = 3,
		GACHA_ITEM_EVENT = 4,
		
		GACHA_HERO_COUPON = 11,
		GACHA_HERO_NORMAL = 12,
		GACHA_HERO_TEN = 13,
		GACHA_HERO_EVENT = 14,
		
		GACHA_SCRIPT = 20,
	}
	
	/// <summary>
	/// SetGaChaPayType is called with raw ints that match these values: 0 on the friend-point
	/// button, 1 on one-coupon singles, 2 on gem draws and 3 in GACHA_STORY_MODE.
	/// </summary>
	public enum GACHA_PAYTYPE
	{
		GACHA_FRIEND_POINT = 0,
		GACHA_COUPON = 1,
		GACHA_GEM = 2,
		GACHA_NONE = 3
	}
	
	/// <summary>
	/// Selects which popup is built. The two story modes skip the currency checks and hide the back
	/// and single-summon buttons. When their draw ends, the popup is destroyed and the story
	/// continues, instead of the buttons being re-armed.
	/// </summary>
	public enum GACHA_TYPE
	{
		GACHA_FP_SUMMONS = 0,
		GACHA_ITEM_SUMMONS = 1,
		GACHA_HERO_SUMMONS = 2,
		GACHA_STORY_MODE = 3,
		GACHA_START_STORY_MODE = 4,
	}

	/// <summary>
	/// Popup created by the latest successful Set_GaCha_Button call. GaCha_Reward_Setting,
	/// Box_Click_Delay_Clear and Get_Gacha_Popup_Frame all act on this one instance.
	/// </summary>
	private GameObject m_Gacha_Popup_Frame;
	/// <summary>
	/// Currency bar, created once by Set_Open_GaCha_Frame and kept afterwards. Update refreshes its
	/// counts every frame once it exists.
	/// </summary>
	private GameObject m_Gacha_Resources_Frame;
	/// <summary>
	/// Buttons are cached and hidden by Box_Click_Delay_Clear while a draw plays, and shown again
	/// when GaCha_Reward_Setting ends. For friend-point popups the summon button is
	/// bt_call_booster, and the ten button is not reassigned.
	/// </summary>
	private GameObject m_Gacha_Back_Button;
	private GameObject m_Gacha_Summon_Button;
	private GameObject m_Gacha_Summon_Ten_Button;
	private GameObject m_Gacha_Icon_Bar;
	/// <summary>
	/// Animation stages found in the popup by Set_GaCha_Button: 1_Open while idle, the 2_Gamble
	/// pair while the draw spins, and the 3_Re pair at the finish. GaCha_Reward_Setting switches
	/// them directly, so a popup must have been built first.
	/// </summary>
	private GameObject m_Gacha_Open_Effect;
	private GameObject m_Gacha_Ing_Effect;
	private GameObject m_Gacha_Ing2_Effect;
	private GameObject m_Gacha_End_Effect;
	private GameObject m_Gacha_End2_Effect;
	/// <summary>
	/// The popup's ex_list strip that holds the ex_0N preview slots. It is hidden as soon as a draw
	/// starts, and from the outset in story modes.
	/// </summary>
	private GameObject m_Gacha_Waring_Frame;

	/// <summary>
	/// Working list, rebuilt from scratch by each DropListSeting call. GaCha_Reward_Setting flashes
	/// its entries one at a time before revealing the granted rewards.
	/// </summary>
	public List<GachaDroplist> m_Reward_Obj = new List<GachaDroplist>();

	/// <summary>
	/// These nine lists are filled only by BeforeDropListSetting and read by SetGachaReward.
	/// Entries are appended and nothing in this class clears them, so each BeforeGaChaSetting call
	/// adds to what earlier calls left. The BEFORE lists dress the main screen's Hole slots.
	/// </summary>
	public List<GachaDroplist> m_Before_Friend_Reward = new List<GachaDroplist>();
	public List<GachaDroplist> m_Before_Item_Reward = new List<GachaDroplist>();
	public List<GachaDroplist> m_Before_Hero_Reward = new List<GachaDroplist>();

	/// <summary>
	/// WARING lists dress the popup's ex_00 to ex_07 slots. Set_GaCha_Button needs them filled
	/// first.
	/// </summary>
	public List<GachaDroplist> m_Warning_Friend_Reward = new List<GachaDroplist>();
	public List<GachaDroplist> m_Warning_Item_Reward = new List<GachaDroplist>();
	public List<GachaDroplist> m_Warning_Hero_Reward = new List<GachaDroplist>();

	/// <summary>
	/// START lists hold every distinct item or unit from all rows that match the player's level
	/// bucket and the list's gacha type.
	/// </summary>
	public List<GachaDroplist> m_Start_Friend_Reward = new List<GachaDroplist>();
	public List<GachaDroplist> m_Start_Item_Reward = new List<GachaDroplist>();
	public List<GachaDroplist> m_Start_Hero_Reward = new List<GachaDroplist>();

	/// <summary>
	/// Result objects from the last draw. They are destroyed at the start of the next draw, so
	/// finished rewards don't stack under the icon bar.
	/// </summary>
	private ArrayList m_Gacha_Temp_Array = new ArrayList ();

	/// <summary>
	/// Rewrites the three currency labels every frame, so they follow spending made anywhere in the
	/// game.
	/// </summary>
	void Update ()
	{
		
		if (m_Gacha_Resources_Frame != null)
		{
			// Without the includeInactive flag only active children are returned, so a hidden
			// count label is left untouched until it is shown.
			Transform[] findGachaObjs = m_Gacha_Resources_Frame.gameObject.GetComponentsInChildren<Transform> ();
			foreach (Transform trans in findGachaObjs)
			{
				if (trans.name == "_Count_1") {
					trans.GetComponent<UILabel> ().text = UserManager.instance.UserInfoValue.iFriendshipPoint.ToString ();
				}
				if (trans.name == "_Count_2") {
					trans.GetComponent<UILabel> ().text = UserManager.instance.UserInfoValue.iCoupon.ToString ();
				}
				if (trans.name == "_Count_3") {
					trans.GetComponent<UILabel> ().text = UserManager.instance.UserInfoValue.iUserGem.ToString ();
				}
			}
		}
	}

	/// <summary>
	/// Shows the main summon screen. It creates the currency bar on the first call only, then walks
	/// every child of m_GaCha_Frame, inactive ones included, to fill the titles, the notice text
	/// and the single and ten costs. The icons and labels reflect the coupon count at the time of
	/// the call.
	/// </summary>
	public void Set_Open_GaCha_Frame (GACHA_TYPE GaCha_Type, NoticePacket.NoticeDto NoticeInfo)
	{
		
		GameObject frame = Ui_Link.instance.m_Bar_Frame;
		if (m_Gacha_Resources_Frame == null) {
			GameObject prefab_Frame = Ui_Link.instance.m_GaCha_Resources_Frame;	
			// Setting transform.parent keeps the world pose, so after parenting the prefab's own
			// local position and scale are copied back to place the bar where the prefab lays it
			// out under the bar frame.
			m_Gacha_Resources_Frame = (GameObject)Instantiate (prefab_Frame, new Vector3 (0f, 0f, 0.0001f), Quaternion.Euler (0f, 0f, 0.0001f));
			m_Gacha_Resources_Frame.transform.parent = frame.transform;
			m_Gacha_Resources_Frame.transform.localPosition = prefab_Frame.gameObject.transform.localPosition;
			m_Gacha_Resources_Frame.transform.localScale = prefab_Frame.gameObject.transform.localScale;
			
			Ui_Link.instance.Set_Card (m_Gacha_Resources_Frame);
		}
		// The frame is switched on before the child walk, but the walk passes true anyway, so
		// children that are switched off inside the frame are still reached.
		Ui_Link.instance.m_GaCha_Frame.gameObject.SetActive (true);
		Transform[] findAlltrans = Ui_Link.instance.m_GaCha_Frame.GetComponentsInChildren<Transform> (true);
		foreach (Transform trans in findAlltrans)
		{
			// The notice line is written only when notice data is given. With null, the label
			// keeps whatever text it already has.
			if (trans.name == "_info" && NoticeInfo != null) {
				trans.GetComponent<UILabel> ().text = NoticeInfo.szMessage;
				LocalizeManager.instance.SetLaocalizeFont (trans.gameObject);
			}
			if (trans.name == "_List_Title_1") {
				LocalizeManager.instance.SetLocalTextKey (trans.gameObject, T_String.TB_FB_GACHA);	
			}
			if (trans.name == "_List_Title_2") {
				LocalizeManager.instance.SetLocalTextKey (trans.gameObject, T_String.TB_RARE_GACHA);	
			}
			if (trans.name == "_List_Title_3") {
				LocalizeManager.instance.SetLocalTextKey (trans.gameObject, T_String.TB_RARE_TEN_GACHA);	
			}
			if (trans.name == "_text_info_fp") {
				// Costs are shown as "*" followed by the number, e.g. a friendship cost of 200
				// shows "*200".
				trans.GetComponent<UILabel> ().text = "*" + SettingManager.instance.m_iFriendshipGachaCost.ToString ();	
			}

			// While coupons are held, the single cost shows "*1" with a coupon icon. Otherwise
			// it shows the gem cost. The ten cost always shows the straight gem cost.
			if (UserManager.instance.UserInfoValue.iCoupon > 0) {
				if (trans.name == "icon_Gem") {
					trans.gameObject.SetActive (false);
				}
				if (trans.name == "icon_Gem_Ten") {
					trans.gameObject.SetActive (true);
				}
				if (trans.name == "icon_Coupon") {
					trans.gameObject.SetActive (true);
				}
				if (trans.name == "icon_Coupon_Ten") {
					trans.gameObject.SetActive (false);
				}
				if (trans.name == "_text_info") {
					trans.GetComponent<UILabel> ().text = "*1";		
				}
				if (trans.name == "_text_info_Ten") {
					trans.GetComponent<UILabel> ().text = "*" + SettingManager.instance.m_iStraightGachaCost.ToString ();		
				}
				
				
			} else {
				if (trans.name == "icon_Gem") {
					trans.gameObject.SetActive (true);
				}
				if (trans.name == "icon_Gem_Ten") {
					trans.gameObject.SetActive (true);
				}
				if (trans.name == "icon_Coupon") {
					trans.gameObject.SetActive (false);
				}
				if (trans.name == "icon_Coupon_Ten") {
					trans.gameObject.SetActive (false);
				}
				if (trans.name == "_text_info") {
					trans.GetComponent<UILabel> ().text = "*" + SettingManager.instance.m_iGemGachaCost.ToString ();		
				}
				if (trans.name == "_text_info_Ten") {
					trans.GetComponent<UILabel> ().text = "*" + SettingManager.instance.m_iStraightGachaCost.ToString ();		
				}
			}
		}

	}

	/// <summary>
	/// Checks funds, then builds the popup for one summon type and binds its buttons. It shows a
	/// shortage popup and returns false when friendship points are below the friend cost, or when
	/// no coupon is held and gems are below the single gem cost. Holding a coupon passes the item
	/// and hero checks whatever the gem balance, and story modes pass without any check. Each
	/// successful call instantiates a new popup and stores it in m_Gacha_Popup_Frame.
	/// </summary>
	public bool Set_GaCha_Button (GACHA_TYPE GaCha_Type)
	{
		
		if (GaCha_Type == GACHA_TYPE.GACHA_FP_SUMMONS) {
			// Example: with a cost of 200, holding 150 points fails with FRIEND_POINT_SHORTAGE,
			// while exactly 200 passes.
			if (UserManager.instance.UserInfoValue.iFriendshipPoint < SettingManager.instance.m_iFriendshipGachaCost) {
				
				Popup_UI_Controller.instance.Set_Popup_Normal (Popup_UI_Controller.Popup_Mode_Style.FRIEND_POINT_SHORTAGE, 0);
				return false;
			}
		}
		
		if (GaCha_Type == GACHA_TYPE.GACHA_ITEM_SUMMONS) {
			// Coupons come first: only with 0 or fewer coupons is the gem balance compared, and
			// only against m_iGemGachaCost, the single-draw price. The ten-draw price is not
			// checked here.
			if (UserManager.instance.UserInfoValue.iCoupon <= 0) {
				if (UserManager.instance.UserInfoValue.iUserGem < SettingManager.instance.m_iGemGachaCost) {
					Popup_UI_Controller.instance.Set_Popup_Normal (Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, 0);
					return false;
				}
			} 
		}
		
		if (GaCha_Type == GACHA_TYPE.GACHA_HERO_SUMMONS) {
			if (UserManager.instance.UserInfoValue.iCoupon <= 0) {
				if (UserManager.instance.UserInfoValue.iUserGem < SettingManager.instance.m_iGemGachaCost) {
					Popup_UI_Controller.instance.Set_Popup_Normal (Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, 0);
					return false;
				}
			} 
		}
		
		//@ Play GaCha Magin Circle
		Sound_Effect_Manager_fix.instance.SoundDelay (Sound_Effect_Manager_fix.instance.m_fGaChaCircleDelay, Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.GACHA_MAGINCIRCLE, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		// Same instantiate, parent, then copy local transform pattern as the currency bar, under
		// the bar frame.
		GameObject frame = Ui_Link.instance.m_Bar_Frame;
		GameObject prefab_Frame = Ui_Link.instance.m_GaCha_Popup_Frame;	
		m_Gacha_Popup_Frame = (GameObject)Instantiate (prefab_Frame, new Vector3 (0f, 0f, 0.0001f), Quaternion.Euler (0f, 0f, 0.0001f));
		m_Gacha_Popup_Frame.transform.parent = frame.transform;
		m_Gacha_Popup_Frame.transform.localPosition = prefab_Frame.gameObject.transform.localPosition;
		m_Gacha_Popup_Frame.transform.localScale = prefab_Frame.gameObject.transform.localScale;
		// Story popups sit lower, at local y -35, and keep the prefab's x and z.
		if (GaCha_Type == GACHA_TYPE.GACHA_STORY_MODE || GaCha_Type == GACHA_TYPE.GACHA_START_STORY_MODE) {
			m_Gacha_Popup_Frame.transform.localPosition = new Vector3 (prefab_Frame.gameObject.transform.localPosition.x, -35.0f, prefab_Frame.gameObject.transform.localPosition.z);	
		}
		// Tints the eight circle pieces img_1 to img_8 and their _up overlays. Friend-point
		// summons get a pale blue at 0.8 alpha, and every other type a pale gold at 0.32 alpha.
		// The loop bound of 9 gives i from 1 to 8.
		Transform[] findColorTrans = m_Gacha_Popup_Frame.gameObject.GetComponentsInChildren<Transform> ();
		foreach (Transform trans in findColorTrans) {
			if (GaCha_Type == GACHA_TYPE.GACHA_FP_SUMMONS) {
				for (int i=1; i<9; i++) {
					if (trans.name == "img_" + i.ToString ()) {	//  Main Color
						trans.gameObject.GetComponent<UISlicedSprite> ().color = new Color (0.84f, 0.84f, 1.0f, 0.8f);
					}
					if (trans.name == "img_" + i.ToString () + "_up") {	//  white Color
						trans.gameObject.GetComponent<UISlicedSprite> ().color = new Color (0.84f, 0.84f, 1.0f, 0.8f);
					}
				}
			} else {
				for (int i=1; i<9; i++) {
					if (trans.name == "img_" + i.ToString ()) {	//  Main Color
						trans.gameObject.GetComponent<UISlicedSprite> ().color = new Color (1.0f, 0.94f, 0.7f, 0.32f);
					}
					if (trans.name == "img_" + i.ToString () + "_up") {	//  white Color
						trans.gameObject.GetComponent<UISlicedSprite> ().color = new Color (1.0f, 0.94f, 0.7f, 0.32f);
					}
				}
			}
		}
		// Caches the popup's parts by name and leaves every effect except 1_Open hidden. This
		// search skips inactive children, so the parts must be active in the prefab to be found. A
		// part that isn't found keeps the object cached from an earlier popup, or stays null.
		Transform[] findTrans = m_Gacha_Popup_Frame.gameObject.GetComponentsInChildren<Transform> ();
		foreach (Transform trans in findTrans) {
			if (trans.name == "ex_list") {
				m_Gacha_Waring_Frame = trans.gameObject;
			}
			if (trans.name == "1_Open") {
				m_Gacha_Open_Effect = trans.gameObject;
			}
			if (trans.name == "2_Gamble") {
				m_Gacha_Ing_Effect = trans.gameObject;
				m_Gacha_Ing_Effect.gameObject.SetActive (false);
			}
			if (trans.name == "2_Gamble_effect") {
				m_Gacha_Ing2_Effect = trans.gameObject;
 				m_Gacha_Ing2_Effect.gameObject.SetActive (false);
			}
			if (trans.name == "3_Re") {
				m_Gacha_End_Effect = trans.gameObject;
				m_Gacha_End_Effect.gameObject.SetActive (false);
			}
			if (trans.name == "3_Re_effect") {
				m_Gacha_End2_Effect = trans.gameObject;
				m_Gacha_End2_Effect.gameObject.SetActive (false);
			}
			if (trans.name == "Gacha_icon") {
				m_Gacha_Icon_Bar = trans.gameObject;
			}
			// Story modes hide bt_Back. Their popup is destroyed when the draw ends instead.
			if (GaCha_Type == GACHA_TYPE.GACHA_START_STORY_MODE || GaCha_Type == GACHA_TYPE.GACHA_STORY_MODE) {
				if (trans.name == "bt_Back") {
					trans.gameObject.SetActive (false);
				}
			}
		}
		//@ Droplist Setting Setting By GaCha_Type
		if (GaCha_Type == GACHA_TYPE.GACHA_FP_SUMMONS) {
			// Passing true reaches inactive children too, so buttons and backgrounds switched off
			// by the prefab's state can be switched on again.
			Transform[] find_Trans_GaCha_Summons = m_Gacha_Popup_Frame.gameObject.GetComponentsInChildren<Transform> (true);
			foreach (Transform trans in find_Trans_GaCha_Summons) {
				if (trans.name == "ex_slot") {
					// DropListSeting refills m_Reward_Obj here, while the ex_0N slots below are
					// dressed from m_Warning_Friend_Reward. That list must therefore already hold
					// entries from BeforeGaChaSetting.
					DropListSeting (GACHA_TYPE.GACHA_FP_SUMMONS, GACHA_DROP_REWARD_TYPE.GACHA_WARING_TYPE);
					
					Transform[] Hero_Gacha_Trans = trans.gameObject.GetComponentsInChildren<Transform> ();
					foreach (Transform trans_1 in Hero_Gacha_Trans) {
						// Slots ex_00 to ex_07 map to list indices 0 to 7. SetGachaReward wraps
						// only an index equal to the list length back to 0, so with 7 warning
						// entries ex_07 shows entry 0. The list needs at least 7 entries.
						for (int i=0; i<8; i++) {
							if (trans_1.name == "ex_0" + i.ToString ()) {
								SetGachaReward (trans_1.gameObject, i, GACHA_TYPE.GACHA_FP_SUMMONS, GACHA_DROP_REWARD_TYPE.GACHA_WARING_TYPE);
							}
						}
					}
				}
				if (trans.name == "bt_call") {
					trans.gameObject.SetActive (false);	
				}
				if (trans.name == "bt_call_off") {
					trans.gameObject.SetActive (false);	
				}
				if (trans.name == "text_info_booster") {
					trans.GetComponent<UILabel> ().text = "*" + SettingManager.instance.m_iFriendshipGachaCost.ToString ();		
				}
				if (trans.name == "text_Summons_booster") {
					LocalizeManager.instance.SetLocalTextKey (trans.gameObject, T_String.TB_BUTTON_SUMMONS);	
				}
				// Pay type 0 is GACHA_FRIEND_POINT, and the price passed is the same friendship
				// cost checked at the top of this method.
				if (trans.name == "bt_call_booster") {
					trans.GetComponent<GaCha_Box_Click> ().SetGaCha_Type (GACHA_TYPE.GACHA_FP_SUMMONS);
					trans.GetComponent<GaCha_Box_Click> ().SetGaCha_DropType (GACHA_DROP_TYPE.GACHA_FRIEND);
					trans.GetComponent<GaCha_Box_Click> ().SetGaChaPayType (0);
					trans.GetComponent<GaCha_Box_Click> ().SetGaChaHowMuch (SettingManager.instance.m_iFriendshipGachaCost);	
				}
				if (trans.name == "z_back1") {
					trans.gameObject.SetActive (true);	
				}
				if (trans.name == "z_back2") {
					trans.gameObject.SetActive (false);	
				}
				if (trans.name == "z_back3") {
					trans.gameObject.SetActive (false);	
				}
				if (trans.name == "bt_call2") {
					trans.gameObject.SetActive (false);	
				}
				if (trans.name == "icon_Coupon_booster") {
					trans.gameObject.SetActive (false);	
				}
				if (trans.name == "icon_Gem_booster") {
					trans.gameObject.SetActive (false);	
				}
			}
			
		}
		// Item popup. With a coupon, the single button spends one coupon (pay type 1,
		// GACHA_ITEM_COUPON); without one, it spends m_iGemGachaCost gems (pay type 2,
		// GACHA_ITEM_NORMAL). The ten button always spends m_iStraightGachaCost gems as
		// GACHA_ITEM_TEN, and background z_back2 is shown.
		if (GaCha_Type == GACHA_TYPE.GACHA_ITEM_SUMMONS) {
			Transform[] find_Trans_GaCha_Summons = m_Gacha_Popup_Frame.gameObject.GetComponentsInChildren<Transform> (true);
			foreach (Transform trans in find_Trans_GaCha_Summons) {
				if (trans.name == "ex_slot") {
					DropListSeting (GACHA_TYPE.GACHA_ITEM_SUMMONS, GACHA_DROP_REWARD_TYPE.GACHA_WARING_TYPE);
					
					Transform[] Hero_Gacha_Trans = trans.gameObject.GetComponentsInChildren<Transform> ();
					foreach (Transform trans_1 in Hero_Gacha_Trans) {
						for (int i=0; i<8; i++) {
							if (trans_1.name == "ex_0" + i.ToString ()) {
								SetGachaReward (trans_1.gameObject, i, GACHA_TYPE.GACHA_ITEM_SUMMONS, GACHA_DROP_REWARD_TYPE.GACHA_WARING_TYPE);
							}
						}
					}
				}
				
				// The coupon test is repeated for each child but gives the same answer throughout
				// one walk, so all named children end in one consistent state.
				if (UserManager.instance.UserInfoValue.iCoupon > 0) {
					if (trans.name == "text_info") {
						trans.GetComponent<UILabel> ().text = "*1";		
					}
					if (trans.name == "text_info_booster") {
						trans.GetComponent<UILabel> ().text = "*" + SettingManager.instance.m_iStraightGachaCost.ToString ();		
					}
					if (trans.name == "bt_call") {
						trans.gameObject.SetActive (true);	
					}
					if (trans.name == "bt_call_off") {
						trans.gameObject.SetActive (true);	
					}
					if (trans.name == "bt_call_booster") {
						trans.gameObject.SetActive (true);	
					}
					if (trans.name == "bt_call_booster_off") {
						trans.gameObject.SetActive (true);	
					}
					
					if (trans.name == "z_back1") {
						trans.gameObject.SetActive (false);	
					}
					if (trans.name == "z_back2") {
						trans.gameObject.SetActive (true);	
					}
					if (trans.name == "z_back3") {
						trans.gameObject.SetActive (false);	
					}
					if (trans.name == "icon_FP") {
						trans.gameObject.SetActive (false);	
					}
					if (trans.name == "icon_Coupon") {
						trans.gameObject.SetActive (true);	
					}
					if (trans.name == "icon_Gem") {
						trans.gameObject.SetActive (false);	
					}
					if (trans.name == "icon_FP_booster") {
						trans.gameObject.SetActive (false);	
					}
					if (trans.name == "icon_Coupon_booster") {
						trans.gameObject.SetActive (false);	
					}
					if (trans.name == "icon_Gem_booster") {
						trans.gameObject.SetActive (true);	
					}
					
					if (trans.name == "bt_call") {
						trans.GetComponent<GaCha_Box_Click> ().SetGaCha_Type (GACHA_TYPE.GACHA_ITEM_SUMMONS);
						trans.GetComponent<GaCha_Box_Click> ().SetGaCha_DropType (GACHA_DROP_TYPE.GACHA_ITEM_COUPON);
						trans.GetComponent<GaCha_Box_Click> ().SetGaChaPayType (1);
						trans.GetComponent<GaCha_Box_Click> ().SetGaChaHowMuch (1);	
					}
					if (trans.name == "bt_call_booster") {
						trans.GetComponent<GaCha_Box_Click> ().SetGaCha_Type (GACHA_TYPE.GACHA_ITEM_SUMMONS);
						trans.GetComponent<GaCha_Box_Click> ().SetGaCha_DropType (GACHA_DROP_TYPE.GACHA_ITEM_TEN);
						trans.GetComponent<GaCha_Box_Click> ().SetGaChaPayType (2);
						trans.GetComponent<GaCha_Box_Click> ().SetGaChaHowMuch (SettingManager.instance.m_iStraightGachaCost);
					}
				} else {
					if (trans.name == "text_info") {
						trans.GetComponent<UILabel> ().text = "*" + SettingManager.instance.m_iGemGachaCost.ToString ();		
					}
					if (trans.name == "text_info_booster") {
						trans.GetComponent<UILabel> ().text = "*" + SettingManager.instance.m_iStraightGachaCost.ToString ();		
					}
					if (trans.name == "bt_call") {
						trans.gameObject.SetActive (true);	
					}
					if (trans.name == "bt_call_off") {
						trans.gameObject.SetActive (true);	
					}
					if (trans.name == "bt_call_booster") {
						trans.gameObject.SetActive (true);	
					}
					if (trans.name == "bt_call_booster_off") {
						trans.gameObject.SetActive (true);	
					}
					
					if (trans.name == "z_back1") {
						trans.gameObject.SetActive (false);	
					}
					if (trans.name == "z_back2") {
						trans.gameObject.SetActive (true);	
					}
					if (trans.name == "z_back3") {
						trans.gameObject.SetActive (false);	
					}
					if (trans.name == "icon_FP") {
						trans.gameObject.SetActive (false);	
					}
					if (trans.name == "icon_Coupon") {
						trans.gameObject.SetActive (false);	
					}
					if (trans.name == "icon_Gem") {
						trans.gameObject.SetActive (true);	
					}
					if (trans.name == "icon_FP_booster") {
						trans.gameObject.SetActive (false);	
					}
					if (trans.name == "icon_Coupon_booster") {
						trans.gameObject.SetActive (false);	
					}
					if (trans.name == "icon_Gem_booster") {
						trans.gameObject.SetActive (true);	
					}
					
					if (trans.name == "bt_call") {
						trans.GetComponent<GaCha_Box_Click> ().SetGaCha_Type (GACHA_TYPE.GACHA_ITEM_SUMMONS);
						trans.GetComponent<GaCha_Box_Click> ().SetGaCha_DropType (GACHA_DROP_TYPE.GACHA_ITEM_NORMAL);
						trans.GetComponent<GaCha_Box_Click> ().SetGaChaPayType (2);
						trans.GetComponent<GaCha_Box_Click> ().SetGaChaHowMuch (SettingManager.instance.m_iGemGachaCost);	
					}
					if (trans.name == "bt_call_booster") {
						trans.GetComponent<GaCha_Box_Click> ().SetGaCha_Type (GACHA_TYPE.GACHA_ITEM_SUMMONS);
						trans.GetComponent<GaCha_Box_Click> ().SetGaCha_DropType (GACHA_DROP_TYPE.GACHA_ITEM_TEN);
						trans.GetComponent<GaCha_Box_Click> ().SetGaChaPayType (2);
						trans.GetComponent<GaCha_Box_Click> ().SetGaChaHowMuch (SettingManager.instance.m_iStraightGachaCost);
					}
				}
				if (trans.name == "text_Summons") {
					LocalizeManager.instance.SetLocalTextKey (trans.gameObject, T_String.TB_BUTTON_SUMMONS);	
				}
				if (trans.name == "text_Summons_booster") {
					LocalizeManager.instance.SetLocalTextKey (trans.gameObject, T_String.TB_BUTTON_TEN_SUMMONS);	
				}
			}
		}
		// Hero popup: the same coupon and gem rules as items, using the HERO_COUPON, HERO_NORMAL
		// and HERO_TEN drop types, with background z_back3 instead of z_back2.
		if (GaCha_Type == GACHA_TYPE.GACHA_HERO_SUMMONS) {
			Transform[] find_Trans_GaCha_Summons = m_Gacha_Popup_Frame.gameObject.GetComponentsInChildren<Transform> (true);
			foreach (Transform trans in find_Trans_GaCha_Summons) {
				if (trans.name == "ex_slot") {
					DropListSeting (GACHA_TYPE.GACHA_HERO_SUMMONS, GACHA_DROP_REWARD_TYPE.GACHA_WARING_TYPE);
					
					Transform[] Hero_Gacha_Trans = trans.gameObject.GetComponentsInChildren<Transform> ();
					foreach (Transform trans_1 in Hero_Gacha_Trans) {
						for (int i=0; i<8; i++) {
							if (trans_1.name == "ex_0" + i.ToString ()) {
								SetGachaReward (trans_1.gameObject, i, GACHA_TYPE.GACHA_HERO_SUMMONS, GACHA_DROP_REWARD_TYPE.GACHA_WARING_TYPE);
							}
						}
					}
				}
				
				if (UserManager.instance.UserInfoValue.iCoupon > 0) {
					if (trans.name == "text_info") {
						trans.GetComponent<UILabel> ().text = "*1";		
					}
					if (trans.name == "text_info_booster") {
						trans.GetComponent<UILabel> ().text = "*" + SettingManager.instance.m_iStraightGachaCost.ToString ();		
					}
					if (trans.name == "bt_call") {
						trans.gameObject.SetActive (true);	
					}
					if (trans.name == "bt_call_off") {
						trans.gameObject.SetActive (true);	
					}
					if (trans.name == "bt_call_booster") {
						trans.gameObject.SetActive (true);	
					}
					if (trans.name == "bt_call_booster_off") {
						trans.gameObject.SetActive (true);	
					}
					
					if (trans.name == "z_back1") {
						trans.gameObject.SetActive (false);	
					}
					if (trans.name == "z_back2") {
						trans.gameObject.SetActive (false);
					}
					if (trans.name == "z_back3") {
						trans.gameObject.SetActive (true);	
					}
					if (trans.name == "icon_FP") {
						trans.gameObject.SetActive (false);	
					}
					if (trans.name == "icon_Gem") {
						trans.gameObject.SetActive (false);	
					}
					if (trans.name == "icon_Coupon") {
						trans.gameObject.SetActive (true);	
					}
					if (trans.name == "icon_FP_booster") {
						trans.gameObject.SetActive (false);	
					}
					if (trans.name == "icon_Gem_booster") {
						trans.gameObject.SetActive (true);	
					}
					if (trans.name == "icon_Coupon_booster") {
						trans.gameObject.SetActive (false);	
					}
					
					// With a coupon, the single hero draw costs exactly one coupon, so the price
					// passed is the literal 1 rather than a setting.
					if (trans.name == "bt_call") {
						trans.GetComponent<GaCha_Box_Click> ().SetGaCha_Type (GACHA_TYPE.GACHA_HERO_SUMMONS);
						trans.GetComponent<GaCha_Box_Click> ().SetGaCha_DropType (GACHA_DROP_TYPE.GACHA_HERO_COUPON);
						trans.GetComponent<GaCha_Box_Click> ().SetGaChaPayType (1);
						trans.GetComponent<GaCha_Box_Click> ().SetGaChaHowMuch (1);	
					}
					if (trans.name == "bt_call_booster") {
						trans.GetComponent<GaCha_Box_Click> ().SetGaCha_Type (GACHA_TYPE.GACHA_HERO_SUMMONS);
						trans.GetComponent<GaCha_Box_Click> ().SetGaCha_DropType (GACHA_DROP_TYPE.GACHA_HERO_TEN);
						trans.GetComponent<GaCha_Box_Click> ().SetGaChaPayType (2);
						trans.GetComponent<GaCha_Box_Click> ().SetGaChaHowMuch (SettingManager.instance.m_iStraightGachaCost);
					}
				} else {
					if (trans.name == "text_info") {
						trans.GetComponent<UILabel> ().text = "*" + SettingManager.instance.m_iGemGachaCost.ToString ();		
					}
					if (trans.name == "text_info_booster") {
						trans.GetComponent<UILabel> ().text = "*" + SettingManager.instance.m_iStraightGachaCost.ToString ();		
					}
					if (trans.name == "bt_call") {
						trans.gameObject.SetActive (true);	
					}
					if (trans.name == "bt_call_off") {
						trans.gameObject.SetActive (true);	
					}
					if (trans.name == "bt_call_booster") {
						trans.gameObject.SetActive (true);	
					}
					if (trans.name == "bt_call_booster_off") {
						trans.gameObject.SetActive (true);	
					}
					
					if (trans.name == "z_back1") {
						trans.gameObject.SetActive (false);	
					}
					if (trans.name == "z_back2") {
						trans.gameObject.SetActive (false);
					}
					if (trans.name == "z_back3") {
						trans.gameObject.SetActive (true);	
					}
					if (trans.name == "icon_FP") {
						trans.gameObject.SetActive (false);	
					}
					if (trans.name == "icon_Coupon") {
						trans.gameObject.SetActive (false);	
					}
					if (trans.name == "icon_Gem") {
						trans.gameObject.SetActive (true);	
					}
					if (trans.name == "icon_FP_booster") {
						trans.gameObject.SetActive (false);	
					}
					if (trans.name == "icon_Coupon_booster") {
						trans.gameObject.SetActive (false);	
					}
					if (trans.name == "icon_Gem_booster") {
						trans.gameObject.SetActive (true);	
					}
					
					if (trans.name == "bt_call") {
						trans.GetComponent<GaCha_Box_Click> ().SetGaCha_Type (GACHA_TYPE.GACHA_HERO_SUMMONS);
						trans.GetComponent<GaCha_Box_Click> ().SetGaCha_DropType (GACHA_DROP_TYPE.GACHA_HERO_NORMAL);
						trans.GetComponent<GaCha_Box_Click> ().SetGaChaPayType (2);
						trans.GetComponent<GaCha_Box_Click> ().SetGaChaHowMuch (SettingManager.instance.m_iGemGachaCost);	
					}
					if (trans.name == "bt_call_booster") {
						trans.GetComponent<GaCha_Box_Click> ().SetGaCha_Type (GACHA_TYPE.GACHA_HERO_SUMMONS);
						trans.GetComponent<GaCha_Box_Click> ().SetGaCha_DropType (GACHA_DROP_TYPE.GACHA_HERO_TEN);
						trans.GetComponent<GaCha_Box_Click> ().SetGaChaPayType (2);
						trans.GetComponent<GaCha_Box_Click> ().SetGaChaHowMuch (SettingManager.instance.m_iStraightGachaCost);
					}
				}
				if (trans.name == "text_Summons") {
					LocalizeManager.instance.SetLocalTextKey (trans.gameObject, T_String.TB_BUTTON_SUMMONS);	
				}
				if (trans.name == "text_Summons_booster") {
					LocalizeManager.instance.SetLocalTextKey (trans.gameObject, T_String.TB_BUTTON_TEN_SUMMONS);	
				}
			}
		}
		// Story popups offer one draw on the booster button, labelled "*1" with coupon icons. The
		// single button and the ex_list preview strip are hidden.
		if (GaCha_Type == GACHA_TYPE.GACHA_STORY_MODE || GaCha_Type == GACHA_TYPE.GACHA_START_STORY_MODE) {
			Transform[] find_Trans_GaCha_Summons = m_Gacha_Popup_Frame.gameObject.GetComponentsInChildren<Transform> (true);
			foreach (Transform trans in find_Trans_GaCha_Summons) {
				if (trans.name == "bt_call") {
					trans.gameObject.SetActive (false);	
				}
				if (trans.name == "bt_call_off") {
					trans.gameObject.SetActive (false);	
				}
				if (trans.name == "text_info_booster") {
					trans.GetComponent<UILabel> ().text = "*1";		
				}
				if (trans.name == "text_Summons_booster") {
					LocalizeManager.instance.SetLocalTextKey (trans.gameObject, T_String.TB_BUTTON_SUMMONS);	
				}
				// GACHA_START_STORY_MODE sets only the type and drop type, so pay type and price
				// stay at whatever the GaCha_Box_Click component already holds. GACHA_STORY_MODE
				// also sets pay type 3 (GACHA_NONE) and price 0.
				if (trans.name == "bt_call_booster") {
					if (GaCha_Type == GACHA_TYPE.GACHA_START_STORY_MODE) {
						trans.GetComponent<GaCha_Box_Click> ().SetGaCha_Type (GACHA_TYPE.GACHA_START_STORY_MODE);
					}
					if (GaCha_Type == GACHA_TYPE.GACHA_STORY_MODE) {
						trans.GetComponent<GaCha_Box_Click> ().SetGaChaPayType (3);
						trans.GetComponent<GaCha_Box_Click> ().SetGaCha_Type (GACHA_TYPE.GACHA_STORY_MODE);
						trans.GetComponent<GaCha_Box_Click> ().SetGaChaHowMuch (0);
					}
					trans.GetComponent<GaCha_Box_Click> ().SetGaCha_DropType (GACHA_DROP_TYPE.GACHA_SCRIPT);
				}
				if (trans.name == "z_back1") {
					trans.gameObject.SetActive (false);	
				}
				if (trans.name == "z_back2") {
					trans.gameObject.SetActive (false);	
				}
				if (trans.name == "z_back3") {
					trans.gameObject.SetActive (true);	
				}
				if (trans.name == "bt_call2") {
					trans.gameObject.SetActive (false);	
				}
				if (trans.name == "icon_FP") {
					trans.gameObject.SetActive (false);	
				}
				if (trans.name == "icon_Gem") {
					trans.gameObject.SetActive (false);	
				}
				if (trans.name == "icon_Coupon") {
					trans.gameObject.SetActive (true);	
				}
				if (trans.name == "icon_FP_booster") {
					trans.gameObject.SetActive (false);	
				}
				if (trans.name == "icon_Gem_booster") {
					trans.gameObject.SetActive (false);	
				}
				if (trans.name == "icon_Coupon_booster") {
					trans.gameObject.SetActive (true);	
				}
				// ex_list is the same object cached as m_Gacha_Waring_Frame above, so story popups
				// never show the preview strip.
				if (trans.name == "ex_list") {
					trans.gameObject.SetActive (false);	
				}
			}
			
		}
		// Reached once the popup is built, including for story modes, which had no fund check.
		return true;
	}

	/// <summary>
	/// Latest popup. It is null before the first successful Set_GaCha_Button call, and refers to a
	/// destroyed object after a story draw has closed it.
	/// </summary>
	public GameObject Get_Gacha_Popup_Frame ()
	{
		return m_Gacha_Popup_Frame;	
	}

	/// <summary>
	/// Entry point for showing a draw. It runs GaCha_Reward_Setting as a coroutine on this
	/// component because that method waits between steps. Reward holds the rewards actually
	/// granted; the preview list is built inside the coroutine.
	/// </summary>
	public void PlayGachaReward (List<TreasureManager.RewardDto> Reward, GACHA_TYPE gacha_type, GACHA_DROP_TYPE gacha_drop_type)
	{
		StartCoroutine (GaCha_Reward_Setting (Reward, gacha_type, gacha_drop_type));
	}
	
	/// <summary>
	/// Plays one draw in the current popup. It clears the last results, fills m_Reward_Obj with
	/// every candidate for the type, and flashes each for 4 / count seconds. It then lays out the
	/// granted rewards, ten slots for the TEN drop types and Reward[0] alone otherwise, and holds
	/// the finish effect for 2 seconds. Finally it closes a story draw or refreshes prices and
	/// re-shows the hidden buttons. Needs a popup from Set_GaCha_Button, and a non-empty Reward for
	/// non-ten draws.
	/// </summary>
	public IEnumerator GaCha_Reward_Setting (List<TreasureManager.RewardDto> Reward, GACHA_TYPE gacha_type, GACHA_DROP_TYPE gacha_drop_type)
	{
		
		// Results of the previous draw are destroyed first, so only this draw's results remain
		// under the icon bar.
		foreach (GameObject objCard in m_Gacha_Temp_Array) {
			Destroy (objCard);
		}
		m_Gacha_Temp_Array.Clear ();
		//@ Start_Effect
		if (m_Gacha_Waring_Frame != null) {
			m_Gacha_Waring_Frame.SetActive (false);	
		}
		m_Gacha_Ing2_Effect.SetActive (false);
		m_Gacha_End_Effect.SetActive (false);
		m_Gacha_End2_Effect.SetActive (false);
		m_Gacha_Ing_Effect.SetActive (true);
		m_Gacha_Ing2_Effect.SetActive (true);
		m_Gacha_Open_Effect.SetActive (false);
		// Fills m_Reward_Obj with every distinct entry of the matching rows. This list only feeds
		// the spinning preview and has no bearing on what is granted.
		DropListSeting(gacha_type,GACHA_DROP_REWARD_TYPE.GACHA_START_TYPE);
		foreach (GameObject objCard in m_Gacha_Temp_Array) {
			Destroy (objCard);
		}
		m_Gacha_Temp_Array.Clear ();
		//@ Start_Effect
		m_Gacha_Ing2_Effect.SetActive (false);
		m_Gacha_End_Effect.SetActive (false);
		m_Gacha_End2_Effect.SetActive (false);
		m_Gacha_Ing_Effect.SetActive (true);
		m_Gacha_Ing2_Effect.SetActive (true);
		m_Gacha_Open_Effect.SetActive (false);
		
		//@ Play GaCha Start Effect Sound		
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.GHACHA_START, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		//@ Play GaCha Fix Effect Sound		
		Sound_Effect_Manager_fix.instance.SoundDelay (Sound_Effect_Manager_fix.instance.m_fGachaEndDelay, Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.GHACHA_END, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		// Spin preview: each entry gets its own Box_Reward_GaCha under the icon bar and is
		// destroyed before the next one appears, so only one is visible at a time.
		for (int i=0; i<m_Reward_Obj.Count; i++) {
			GameObject IconImg = Resources.Load ("Prefab/UI/Other/Box_Reward_GaCha") as GameObject;
			GameObject objBackImg = (GameObject)Instantiate (IconImg, new Vector3 (0.0f, 0.0f, 0.0001f), Quaternion.Euler (0.0f, 0.0f, 0.0001f));
			objBackImg.transform.parent = m_Gacha_Icon_Bar.gameObject.transform;
			objBackImg.transform.localPosition = IconImg.gameObject.transform.localPosition;
			objBackImg.transform.localScale = IconImg.gameObject.transform.localScale;
			
			Transform[] transChildArray = objBackImg.GetComponentsInChildren<Transform> ();
			foreach (Transform transChild in transChildArray) {
				// The box prefab carries both an item view and a unit view. The unneeded one is
				// destroyed, along with Label(item) for items. ITEM entries get an ItemDto with
				// only the static id set, and every other type is drawn as a unit.
				if (m_Reward_Obj [i].iTreasureChestType == (int)TableCommon.TREASURECHEST_TYPE.ITEM) {
					if (transChild.name == "1_Item") {
						ItemManager.ItemDto _RewardItem = new ItemManager.ItemDto ();
						_RewardItem.iStaticItemId = m_Reward_Obj[i].iStaticID;
						ItemManager.instance.SetItemCaseImage (transChild.gameObject, _RewardItem);
					}
					if (transChild.name == "2_Unit") {
				
						Destroy (transChild.gameObject);
					}
					if (transChild.name == "Label(item)") {
						Destroy (transChild.gameObject);
					}
				} else {
					if (transChild.name == "2_Unit") {
						// Preview units carry only the table's static id, with mastery and count
						// both fixed at 1.
						ArmyManager.UnitDto TempUnitDto = new ArmyManager.UnitDto ();
						TempUnitDto.iStaticUnitId = m_Reward_Obj[i].iStaticID;
						TempUnitDto.iUnitMastery = 1;
						TempUnitDto.iUnitNumber = 1;
						ArmyManager.instance.Set_Unit_Equip_Case_Setting (transChild.gameObject, TempUnitDto, false, true, false);
					}
					if (transChild.name == "1_Item") {
						Destroy (transChild.gameObject);
					}
				}
			}
			
			// The spin lasts about 4 seconds whatever the count: 8 entries gives 0.5 s each and 2
			// entries gives 2 s each. An empty list skips the loop, so the division is never made
			// by zero.
			float Delay_Time = (4.0f / (float)(m_Reward_Obj.Count));
			yield return new WaitForSeconds (Delay_Time);	
			Destroy (objBackImg.gameObject);
		}
		
		// Ten-draw layout: the Gacha_icon_set prefab goes under the icon bar, and reward i is
		// placed in its child named (i + 1) as two digits, so ten rewards land in 01 to 10. A
		// reward with no matching child is not shown.
		if (gacha_drop_type == GACHA_DROP_TYPE.GACHA_ITEM_TEN || gacha_drop_type == GACHA_DROP_TYPE.GACHA_HERO_TEN) {
			GameObject RewardTen_Main = Resources.Load ("Prefab/UI_Prefrb/[POPUP]Menu_Scroll/GaCha/Gacha_icon_set") as GameObject;
			GameObject objBackTen_Main = (GameObject)Instantiate (RewardTen_Main, new Vector3 (0.0f, 0.0f, 0.0001f), Quaternion.Euler (0.0f, 0.0f, 0.0001f));
			objBackTen_Main.transform.parent = m_Gacha_Icon_Bar.gameObject.transform;
			objBackTen_Main.transform.localPosition = RewardTen_Main.gameObject.transform.localPosition;
			objBackTen_Main.transform.localScale = RewardTen_Main.gameObject.transform.localScale;
			
			
			// Each reward also schedules the continue sound at i * m_fGaChaTenSoundeDelay +
			// m_fGaChaTenSoundDiff. The third reward (i = 2), for example, plays at twice the step
			// plus the offset, so the sounds tick in slot order.
			for (int i=0; i<Reward.Count; i++) {
				
				//@ Play GaCha Ten SoundeEffect
				Sound_Effect_Manager_fix.instance.SoundDelay (i * Sound_Effect_Manager_fix.instance.m_fGaChaTenSoundeDelay + Sound_Effect_Manager_fix.instance.m_fGaChaTenSoundDiff,
					Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.GHACHA_CONTINUE, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				
				Transform[] transChildArray_Finish = objBackTen_Main.GetComponentsInChildren<Transform> ();
				foreach (Transform transChild_Finish in transChildArray_Finish) {
					if (transChild_Finish.name == (i + 1).ToString ("d2")) {
						GameObject IconImg_Main = Resources.Load ("Prefab/UI/Other/Box_Reward_GaCha") as GameObject;
						GameObject objBackImg_Main = (GameObject)Instantiate (IconImg_Main, new Vector3 (0.0f, 0.0f, 0.0001f), Quaternion.Euler (0.0f, 0.0f, 0.0001f));
						objBackImg_Main.transform.parent = transChild_Finish.gameObject.transform;
						objBackImg_Main.transform.localPosition = IconImg_Main.gameObject.transform.localPosition;
						objBackImg_Main.transform.localScale = IconImg_Main.gameObject.transform.localScale;
						objBackImg_Main.name = "Finish";
						
						Transform[] transChildArray_Main = objBackImg_Main.GetComponentsInChildren<Transform> ();
						foreach (Transform transChild in transChildArray_Main) {
							if (Reward [i].iRewardType == (int)TableCommon.TREASURECHEST_TYPE.ITEM) {
								if (transChild.name == "1_Item") {
									ItemManager.instance.SetItemCaseImage (transChild.gameObject, Reward [i].item);
								}
								if (transChild.name == "2_Unit") {
									Destroy (transChild.gameObject);
								}
								if (transChild.name == "Label(item)") {
									Destroy (transChild.gameObject);
								}
							} else {
								if (transChild.name == "2_Unit") {
									// Granted units are pushed to local z -30 in the ten layout
									// before being filled from the reward's own unit data.
									transChild.gameObject.transform.localPosition = new Vector3 (0.0f, 0.0f, -30f);
									ArmyManager.instance.Set_Unit_Equip_Case_Setting (transChild.gameObject, Reward [i].unit, false, true, false);
								}
								if (transChild.name == "1_Item") {
									Destroy (transChild.gameObject);
								}
							}
						}
					}
				}
			}
			// The whole set is stored in m_Gacha_Temp_Array, so the next draw destroys it.
			m_Gacha_Temp_Array.Add (objBackTen_Main);
			
			//@ Finish Effect
			m_Gacha_Ing_Effect.SetActive (false);
			m_Gacha_Ing2_Effect.SetActive (true);
			// SetActiveRecursively turns on every child of 3_Re. This re-shows the img_N_up pieces
			// hidden by the previous draw before a new random set is hidden below.
			m_Gacha_End_Effect.gameObject.SetActiveRecursively (true);
			m_Gacha_End2_Effect.SetActive (true);
			// Picks which circle overlays to hide. DropCount is 1 to 7, since Random.Range's int
			// upper bound is exclusive, and draws are added until the list holds that many. The
			// duplicate check compares the raw draw, and a 6 is stored as 11 only afterwards.
			// Example: DropCount 3 with draws 4, 4, 6, 2 gives [4, 11, 2], with the second 4
			// rejected.
			int DropCount = UnityEngine.Random.Range (1, 8);
			ArrayList Random_List = new ArrayList ();
			while (DropCount != Random_List.Count) {
				int SameNumber = 0;
				int Random_Number = UnityEngine.Random.Range (1, 8);
				for (int j=0; j<Random_List.Count; j++) {
					if ((int)Random_List [j] == Random_Number) {
						SameNumber++;	
					}
				}
				if (Random_Number == 6) {
					Random_Number = 11;	
				}
				if (SameNumber == 0) {
					Random_List.Add (Random_Number);
				}
			}
			// Each listed number hides img_N_up under 3_Re; for example, 11 hides img_11_up.
			// Numbers with no such child change nothing.
			for (int i=0; i<Random_List.Count; i++) {
				Transform[] transChildArray_Finish = m_Gacha_End_Effect.GetComponentsInChildren<Transform> ();
				foreach (Transform transChild_Finish in transChildArray_Finish) {
					if (transChild_Finish.name == "img_" + Random_List [i].ToString () + "_up") {
						transChild_Finish.gameObject.SetActive (false);	
					}
				}
			}
			// Starts the slide and scale tweens on icon bar children named by index as two digits,
			// 00 to 09 for ten rewards. Only active children are searched.
			Transform[] transChildArray_Finish2 = m_Gacha_Icon_Bar.GetComponentsInChildren<Transform> ();
			foreach (Transform transChild_Finish2 in transChildArray_Finish2) {
				for (int i=0; i<Reward.Count; i++) {
					if (transChild_Finish2.name == i.ToString ("d2")) {
						transChild_Finish2.GetComponent<TweenPosition> ().enabled = true;
						transChild_Finish2.GetComponent<TweenScale> ().enabled = true;
					}
					
				}
			}
			// Holds the finished layout for 2 seconds before the popup is reset or closed.
			yield return new WaitForSeconds (2.0f);	
		} else {
			// Non-ten draws show only Reward[0] in one Box_Reward_GaCha under the icon bar. Reward
			// must hold at least one entry, and any further entries are not shown.
			GameObject IconImg_Main = Resources.Load ("Prefab/UI/Other/Box_Reward_GaCha") as GameObject;
			GameObject objBackImg_Main = (GameObject)Instantiate (IconImg_Main, new Vector3 (0.0f, 0.0f, 0.0001f), Quaternion.Euler (0.0f, 0.0f, 0.0001f));
			objBackImg_Main.transform.parent = m_Gacha_Icon_Bar.gameObject.transform;
			objBackImg_Main.transform.localPosition = IconImg_Main.gameObject.transform.localPosition;
			objBackImg_Main.transform.localScale = IconImg_Main.gameObject.transform.localScale;
			objBackImg_Main.name = "Finish";
			Transform[] transChildArray_Main = objBackImg_Main.GetComponentsInChildren<Transform> ();
			foreach (Transform transChild in transChildArray_Main) {
				if (Reward [0].iRewardType == (int)TableCommon.TREASURECHEST_TYPE.ITEM) {
					if (transChild.name == "1_Item") {
						ItemManager.instance.SetItemCaseImage (transChild.gameObject, Reward [0].item);
					}
					if (transChild.name == "2_Unit") {
						Destroy (transChild.gameObject);
					}
					if (transChild.name == "Label(item)") {
						Destroy (transChild.gameObject);
					}
				} else {
					if (transChild.name == "2_Unit") {
						// Mastery is set to 1 on Reward[0]'s own unit data before it is drawn.
						Reward [0].unit.iUnitMastery = 1;
						ArmyManager.instance.Set_Unit_Equip_Case_Setting (transChild.gameObject, Reward [0].unit, false, true, false);
					}
					if (transChild.name == "1_Item") {
						Destroy (transChild.gameObject);
					}
				}
			}
			// Kept for destruction at the start of the next draw, like the ten-draw set.
			m_Gacha_Temp_Array.Add (objBackImg_Main);
			
			//@ Finish Effect
			m_Gacha_Ing_Effect.SetActive (false);
			m_Gacha_Ing2_Effect.SetActive (true);
			m_Gacha_End_Effect.gameObject.SetActiveRecursively (true);
			m_Gacha_End2_Effect.SetActive (true);
			// Same random hiding of _up overlays as in the ten-draw path.
			int DropCount = UnityEngine.Random.Range (1, 8);
			ArrayList Random_List = new ArrayList ();
			while (DropCount != Random_List.Count) {
				int SameNumber = 0;
				int Random_Number = UnityEngine.Random.Range (1, 8);
				for (int j=0; j<Random_List.Count; j++) {
					if ((int)Random_List [j] == Random_Number) {
						SameNumber++;	
					}
				}
				if (Random_Number == 6) {
					Random_Number = 11;	
				}
				if (SameNumber == 0) {
					Random_List.Add (Random_Number);
				}
			}
			for (int i=0; i<Random_List.Count; i++) {
				Transform[] transChildArray_Finish = m_Gacha_End_Effect.GetComponentsInChildren<Transform> ();
				foreach (Transform transChild_Finish in transChildArray_Finish) {
					if (transChild_Finish.name == "img_" + Random_List [i].ToString () + "_up") {
						transChild_Finish.gameObject.SetActive (false);	
					}
				}
			}
			
			yield return new WaitForSeconds (2.0f);	
		}
		
		// Story draws wait one more second, destroy the popup and hand control back to the story.
		// m_Gacha_Popup_Frame then refers to a destroyed object until the next popup is built.
		if (gacha_type == GACHA_TYPE.GACHA_STORY_MODE || gacha_type == GACHA_TYPE.GACHA_START_STORY_MODE) {
			yield return new WaitForSeconds (1.0f);	
			Destroy (m_Gacha_Popup_Frame.gameObject);	
			StoryManager.instance.SetContineEvent ();
		} else {
			
			
			// Other draws leave the popup open for another go, so cost labels, icons and the
			// bt_call binding are rebuilt from the coupon count after the draw. Spending the last
			// coupon switches bt_call from a one-coupon draw to a gem draw at m_iGemGachaCost. The
			// ten button's binding stays as Set_GaCha_Button set it, and friend-point popups only
			// get text_Summons_back relocalized.
			Transform[] transChildArray = m_Gacha_Popup_Frame.GetComponentsInChildren<Transform> (true);
			foreach (Transform transChild in transChildArray) {
				if (gacha_type == GACHA_TYPE.GACHA_ITEM_SUMMONS || gacha_type == GACHA_TYPE.GACHA_HERO_SUMMONS) {
					if (UserManager.instance.UserInfoValue.iCoupon > 0) {
						if (transChild.name == "text_info") {
							transChild.GetComponent<UILabel> ().text = "*1";		
						}
						if (transChild.name == "text_info_booster") {
							transChild.GetComponent<UILabel> ().text = "*" + SettingManager.instance.m_iStraightGachaCost.ToString ();		
						}
						if (transChild.name == "bt_call") {
							transChild.gameObject.SetActive (true);	
						}
						if (transChild.name == "bt_call_booster") {
							transChild.gameObject.SetActive (true);	
						}
						if (transChild.name == "icon_FP") {
							transChild.gameObject.SetActive (false);	
						}
						if (transChild.name == "icon_Gem") {
							transChild.gameObject.SetActive (false);	
						}
						if (transChild.name == "icon_Coupon") {
							transChild.gameObject.SetActive (true);	
						}
						if (transChild.name == "icon_FP_booster") {
							transChild.gameObject.SetActive (false);	
						}
						if (transChild.name == "icon_Gem_booster") {
							transChild.gameObject.SetActive (true);	
						}
						if (transChild.name == "icon_Coupon_booster") {
							transChild.gameObject.SetActive (false);	
						}
						// bt_call matches twice in this pass: once to be shown and once here to be
						// rebound. Both run on the same child.
						if (transChild.name == "bt_call") {
							if (gacha_type == GACHA_TYPE.GACHA_ITEM_SUMMONS) {
								transChild.GetComponent<GaCha_Box_Click> ().SetGaCha_Type (GACHA_TYPE.GACHA_ITEM_SUMMONS);
								transChild.GetComponent<GaCha_Box_Click> ().SetGaCha_DropType (GACHA_DROP_TYPE.GACHA_ITEM_COUPON);
								transChild.GetComponent<GaCha_Box_Click> ().SetGaChaPayType (1);
								transChild.GetComponent<GaCha_Box_Click> ().SetGaChaHowMuch (1);	
							}
							if (gacha_type == GACHA_TYPE.GACHA_HERO_SUMMONS) {
								transChild.GetComponent<GaCha_Box_Click> ().SetGaCha_Type (GACHA_TYPE.GACHA_HERO_SUMMONS);
								transChild.GetComponent<GaCha_Box_Click> ().SetGaCha_DropType (GACHA_DROP_TYPE.GACHA_HERO_COUPON);
								transChild.GetComponent<GaCha_Box_Click> ().SetGaChaPayType (1);
								transChild.GetComponent<GaCha_Box_Click> ().SetGaChaHowMuch (1);	
							}
						}
						
					} else {
						if (transChild.name == "text_info") {
							transChild.GetComponent<UILabel> ().text = "*" + SettingManager.instance.m_iGemGachaCost.ToString ();		
						}
						if (transChild.name == "text_info_booster") {
							transChild.GetComponent<UILabel> ().text = "*" + SettingManager.instance.m_iStraightGachaCost.ToString ();		
						}
						if (transChild.name == "bt_call") {
							transChild.gameObject.SetActive (true);	
						}
						if (transChild.name == "bt_call_booster") {
							transChild.gameObject.SetActive (true);	
						}
						if (transChild.name == "icon_FP") {
							transChild.gameObject.SetActive (false);	
						}
						if (transChild.name == "icon_Gem") {
							transChild.gameObject.SetActive (true);	
						}
						if (transChild.name == "icon_Coupon") {
							transChild.gameObject.SetActive (false);	
						}
						if (transChild.name == "icon_FP_booster") {
							transChild.gameObject.SetActive (false);	
						}
						if (transChild.name == "icon_Gem_booster") {
							transChild.gameObject.SetActive (true);	
						}
						if (transChild.name == "icon_Coupon_booster") {
							transChild.gameObject.SetActive (false);	
						}
						if (transChild.name == "bt_call") {
							if (gacha_type == GACHA_TYPE.GACHA_ITEM_SUMMONS) {
								transChild.GetComponent<GaCha_Box_Click> ().SetGaCha_Type (GACHA_TYPE.GACHA_ITEM_SUMMONS);
								transChild.GetComponent<GaCha_Box_Click> ().SetGaCha_DropType (GACHA_DROP_TYPE.GACHA_ITEM_NORMAL);
								transChild.GetComponent<GaCha_Box_Click> ().SetGaChaPayType (2);
								transChild.GetComponent<GaCha_Box_Click> ().SetGaChaHowMuch (SettingManager.instance.m_iGemGachaCost);	
							}
							if (gacha_type == GACHA_TYPE.GACHA_HERO_SUMMONS) {
								transChild.GetComponent<GaCha_Box_Click> ().SetGaCha_Type (GACHA_TYPE.GACHA_HERO_SUMMONS);
								transChild.GetComponent<GaCha_Box_Click> ().SetGaCha_DropType (GACHA_DROP_TYPE.GACHA_HERO_NORMAL);
								transChild.GetComponent<GaCha_Box_Click> ().SetGaChaPayType (2);
								transChild.GetComponent<GaCha_Box_Click> ().SetGaChaHowMuch (SettingManager.instance.m_iGemGachaCost);
							}
						}
					}
					if (transChild.name == "text_Summons") {
						LocalizeManager.instance.SetLocalTextKey (transChild.gameObject, T_String.TB_BUTTON_SUMMONS);	
					}
				}
				if (transChild.name == "text_Summons_back") {
					LocalizeManager.instance.SetLocalTextKey (transChild.gameObject, T_String.TB_BUTTON_SUMMONS);	
				}
			}
			
			// Re-shows the buttons Box_Click_Delay_Clear hid. The Android back key is returned to
			// the gacha popup state only when a back button was cached.
			if (m_Gacha_Back_Button != null) {
				m_Gacha_Back_Button.SetActive (true);
				AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.GACHAPOPUP);	
			}
			if (m_Gacha_Summon_Button != null) {
				m_Gacha_Summon_Button.SetActive (true);	
			}
			if (m_Gacha_Summon_Ten_Button != null) {
				m_Gacha_Summon_Ten_Button.SetActive (true);	
			}
			
		}
		
		
	}
	
	
	/// <summary>
	/// Rebuilds m_Reward_Obj from the drop-list table. Each row's iDropID is a ';'-separated list
	/// of entries: "i" or "u" followed by a number, for an item or a unit. Entries with other first
	/// letters are skipped. An empty entry fails on Substring(0, 1), and a non-numeric tail makes
	/// Convert.ToInt32 throw. Each type and id pair is added only once, so "i101;u7;i101" yields
	/// item 101 and unit 7.
	/// </summary>
	public void DropListSeting (GACHA_TYPE gacha_type, GACHA_DROP_REWARD_TYPE Reward_Type)
	{
		
		m_Reward_Obj.Clear ();
		// Story modes read only rows whose iLV is 1000 and take every entry of each, ignoring the
		// player's level and the row's gacha type.
		if (gacha_type == GACHA_TYPE.GACHA_STORY_MODE || gacha_type == GACHA_TYPE.GACHA_START_STORY_MODE) {
			
			foreach (DropListGaChaTable EachTable in TableManager.instance.GetDropListGaChaTableMap().Values)
			{
				if (EachTable.iLV == 1000) {
					string value = EachTable.iDropID;
					string[] itemValue_obj = value.Split (';');
					
					for (int i=0; i<itemValue_obj.Length; i++) {
						// The first character chooses the kind and the rest, from index 1 to the
						// end, is the id. "u7" gives Substring(1, 1), which is "7".
						if (itemValue_obj [i].ToString ().Substring (0, 1) == "i") {	// Item Reward
							int size = itemValue_obj [i].ToString ().Length; 
							int item_idx = Convert.ToInt32 (itemValue_obj [i].ToString ().Substring (1, size - 1)); 
							int Check = 0;
							for (int j=0; j<m_Reward_Obj.Count; j++) {
								if (m_Reward_Obj [j].iTreasureChestType == (int)TableCommon.TREASURECHEST_TYPE.ITEM) {
									if (m_Reward_Obj [j].iStaticID == item_idx) {
										Check++;	
									}
								}
							}
							if (Check == 0) {
								GachaDroplist temp = new GachaDroplist ();
								temp.iTreasureChestType = (int)TableCommon.TREASURECHEST_TYPE.ITEM;
								temp.iStaticID = item_idx;
								m_Reward_Obj.Add (temp);	
							}
						}
						if (itemValue_obj [i].ToString ().Substring (0, 1) == "u") {	// Unit Reward
							int size = itemValue_obj [i].ToString ().Length; 
							int hero_idx = Convert.ToInt32 (itemValue_obj [i].ToString ().Substring (1, size - 1)); 
							int Check = 0;
							for (int j=0; j<m_Reward_Obj.Count; j++) {
								if (m_Reward_Obj [j].iTreasureChestType == (int)TableCommon.TREASURECHEST_TYPE.UNIT) {
									if (m_Reward_Obj [j].iStaticID == hero_idx) {
										Check++;	
									}
								}
							}
							if (Check == 0) {
								GachaDroplist temp = new GachaDroplist ();
								temp.iTreasureChestType = (int)TableCommon.TREASURECHEST_TYPE.UNIT;
								temp.iStaticID = hero_idx;
								m_Reward_Obj.Add (temp);	
							}
							
						}
					}
				}
			}
		
			
		} else {
			// Other types match rows whose iLV equals the player's level rounded down to a
			// multiple of ten, e.g. 37 → 3.7 → 3 → 30.
			int Character_Level = Game_Ui_Controller.instance.GetLevel ();
			float Grobale_Gacha_Level = ((int)(Character_Level / 10.0f)) * 10.0f;
			int count = 0;
			string Store_List = string.Empty;

			// Maps the summon type to the table's iGachaType: friend 0, item 2, hero 12.
			int _iGachaType = 0;
			if (gacha_type == GACHA_TYPE.GACHA_FP_SUMMONS) {
				_iGachaType = 0;
			}
			if (gacha_type == GACHA_TYPE.GACHA_HERO_SUMMONS) {
				_iGachaType = 12;
			}
			if (gacha_type == GACHA_TYPE.GACHA_ITEM_SUMMONS) {
				_iGachaType = 2;		
			}


			foreach (DropListGaChaTable EachTable in TableManager.instance.GetDropListGaChaTableMap().Values)
			{
				if (EachTable.iLV == Grobale_Gacha_Level && EachTable.iGachaType == _iGachaType) {
					// BEFORE pairs the matching rows: the first row's list is stored, the second
					// is appended to it, and one random entry of the merged list is drawn before
					// the pair resets. Rows "i1;i2" and "u5" merge to three entries, and
					// Random.Range(0, 3) picks one of them. An unpaired last row adds nothing.
					if (Reward_Type == GACHA_DROP_REWARD_TYPE.GACHA_BEFORE_TYPE) {
						if (count == 0) {
							Store_List = EachTable.iDropID;
						}
						if (count == 1) {
							Store_List = Store_List + ";" + EachTable.iDropID;
						}
						if (count == 1) {
							string[] itemValue_obj = Store_List.Split (';');
							int _num = UnityEngine.Random.Range (0, itemValue_obj.Length);
							
							
							if (itemValue_obj [_num].ToString ().Substring (0, 1) == "i") {	// Get Item
								int size = itemValue_obj [_num].ToString ().Length; 
								int item_idx = Convert.ToInt32 (itemValue_obj [_num].ToString ().Substring (1, size - 1)); 
								int Check = 0;
								for (int j=0; j<m_Reward_Obj.Count; j++) {
									if (m_Reward_Obj [j].iTreasureChestType == (int)TableCommon.TREASURECHEST_TYPE.ITEM) {
										if (m_Reward_Obj [j].iStaticID == item_idx) {
											Check++;	
										}
									}
								}
								if (Check == 0) {
									GachaDroplist temp = new GachaDroplist ();
									temp.iTreasureChestType = (int)TableCommon.TREASURECHEST_TYPE.ITEM;
									temp.iStaticID = item_idx;
									m_Reward_Obj.Add (temp);	
								}
								
							}
							if (itemValue_obj [_num].ToString ().Substring (0, 1) == "u") {	// Get Unit
								int size = itemValue_obj [_num].ToString ().Length; 
								int hero_idx = Convert.ToInt32 (itemValue_obj [_num].ToString ().Substring (1, size - 1)); 
								int Check = 0;
								for (int j=0; j<m_Reward_Obj.Count; j++) {
									if (m_Reward_Obj [j].iTreasureChestType == (int)TableCommon.TREASURECHEST_TYPE.UNIT) {
										if (m_Reward_Obj [j].iStaticID == hero_idx) {
											Check++;	
										}
									}
								}
								if (Check == 0) {
									GachaDroplist temp = new GachaDroplist ();
									temp.iTreasureChestType = (int)TableCommon.TREASURECHEST_TYPE.UNIT;
									temp.iStaticID = hero_idx;
									m_Reward_Obj.Add (temp);	
								}
								
							}
							count = 0;
						} else {
							count++;	
						}
					} else if (Reward_Type == GACHA_DROP_REWARD_TYPE.GACHA_WARING_TYPE) {
						string value = EachTable.iDropID;
						string[] itemValue_obj = value.Split (';');
						int _num = UnityEngine.Random.Range (0, itemValue_obj.Length);

						if (itemValue_obj [_num].ToString ().Substring (0, 1) == "i") {	// Get Item
							int size = itemValue_obj [_num].ToString ().Length; 
							int item_idx = Convert.ToInt32 (itemValue_obj [_num].ToString ().Substring (1, size - 1)); 
							int Check = 0;
							for (int j=0; j<m_Reward_Obj.Count; j++) {
								if (m_Reward_Obj [j].iTreasureChestType == (int)TableCommon.TREASURECHEST_TYPE.ITEM) {
									if (m_Reward_Obj [j].iStaticID == item_idx) {
										Check++;	
									}
								}
							}
							if (Check == 0) {
								GachaDroplist temp = new GachaDroplist ();
								temp.iTreasureChestType = (int)TableCommon.TREASURECHEST_TYPE.ITEM;
								temp.iStaticID = item_idx;
								m_Reward_Obj.Add (temp);	
							}
							

						}
						if (itemValue_obj [_num].ToString ().Substring (0, 1) == "u") {	// Get Unit
							int size = itemValue_obj [_num].ToString ().Length; 
							int hero_idx = Convert.ToInt32 (itemValue_obj [_num].ToString ().Substring (1, size - 1)); 
							int Check = 0;
							for (int j=0; j<m_Reward_Obj.Count; j++) {
								if (m_Reward_Obj [j].iTreasureChestType == (int)TableCommon.TREASURECHEST_TYPE.UNIT) {
									if (m_Reward_Obj [j].iStaticID == hero_idx) {
										Check++;	
									}
								}
							}
							if (Check == 0) {
								GachaDroplist temp = new GachaDroplist ();
								temp.iTreasureChestType = (int)TableCommon.TREASURECHEST_TYPE.UNIT;
								temp.iStaticID = hero_idx;
								m_Reward_Obj.Add (temp);	
							}
							

						}
					} else {
						// Any other stage (START) takes every entry of every matching row, without
						// duplicates.
						string value = EachTable.iDropID;
						string[] itemValue_obj = value.Split (';');
						for (int i=0; i<itemValue_obj.Length; i++) {
							if (itemValue_obj [i].ToString ().Substring (0, 1) == "i") {	// Item Reward
								int size = itemValue_obj [i].ToString ().Length; 
								int item_idx = Convert.ToInt32 (itemValue_obj [i].ToString ().Substring (1, size - 1)); 
								int Check = 0;
								for (int j=0; j<m_Reward_Obj.Count; j++) {
									if (m_Reward_Obj [j].iTreasureChestType == (int)TableCommon.TREASURECHEST_TYPE.ITEM) {
										if (m_Reward_Obj [j].iStaticID == item_idx) {
											Check++;	
										}
									}
								}
								if (Check == 0) {
									GachaDroplist temp = new GachaDroplist ();
									temp.iTreasureChestType = (int)TableCommon.TREASURECHEST_TYPE.ITEM;
									temp.iStaticID = item_idx;
									m_Reward_Obj.Add (temp);	
								}
							}
							if (itemValue_obj [i].ToString ().Substring (0, 1) == "u") {	// Unit Reward
								int size = itemValue_obj [i].ToString ().Length; 
								int hero_idx = Convert.ToInt32 (itemValue_obj [i].ToString ().Substring (1, size - 1)); 
								int Check = 0;
								for (int j=0; j<m_Reward_Obj.Count; j++) {
									if (m_Reward_Obj [j].iTreasureChestType == (int)TableCommon.TREASURECHEST_TYPE.UNIT) {
										if (m_Reward_Obj [j].iStaticID == hero_idx) {
											Check++;	
										}
									}
								}
								if (Check == 0) {
									GachaDroplist temp = new GachaDroplist ();
									temp.iTreasureChestType = (int)TableCommon.TREASURECHEST_TYPE.UNIT;
									temp.iStaticID = hero_idx;
									m_Reward_Obj.Add (temp);	
								}
								
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Hides the back and summon buttons of the current popup while a draw plays, and caches them
	/// so GaCha_Reward_Setting can show them again. Friend-point popups treat bt_call_booster as
	/// their summon button; other types cache bt_call and bt_call_booster. Only active children are
	/// searched, so buttons already hidden are not found and the fields keep earlier values.
	/// </summary>
	public void Box_Click_Delay_Clear (GACHA_TYPE gacha_type)
	{
		Transform[] findAlltrans = m_Gacha_Popup_Frame.GetComponentsInChildren<Transform> ();
		foreach (Transform trans in findAlltrans) {
			if (trans.name == "bt_Back") {
				m_Gacha_Back_Button = trans.gameObject;
				m_Gacha_Back_Button.SetActive (false);
			}
			// The friend popup's summon is on the booster button, because its bt_call is hidden
			// when the popup is built.
			if (gacha_type == GACHA_TYPE.GACHA_FP_SUMMONS) {
				if (trans.name == "bt_call_booster") {
					m_Gacha_Summon_Button = trans.gameObject;
					m_Gacha_Summon_Button.SetActive (false);
				}
			} else {
				if (trans.name == "bt_call") {
					m_Gacha_Summon_Button = trans.gameObject;
					m_Gacha_Summon_Button.SetActive (false);
				}
				if (trans.name == "bt_call_booster") {
					m_Gacha_Summon_Ten_Button = trans.gameObject;
					m_Gacha_Summon_Ten_Button.SetActive (false);
				}
			}
			
		}
	}
	
	
	/// <summary>
	/// Puts one preview box under obj and dresses it from one of the nine stored lists, chosen by
	/// summon type and stage. Story types match no list, so temp_Value stays as the empty list
	/// created here.
	/// </summary>
	public void SetGachaReward (GameObject obj, int Slot, GACHA_TYPE Gacha_Type, GACHA_DROP_REWARD_TYPE Gacha_DropType)
	{
		// A new box is added under obj on every call. Boxes already there are not removed.
		GameObject Reward_Case = Resources.Load ("Prefab/UI/Other/Box_Reward_GaCha") as GameObject;
		GameObject Reward_Back_Bar = (GameObject)Instantiate (Reward_Case, new Vector3 (0.0f, 0.0f, 0.0001f), Quaternion.Euler (0.0f, 0.0f, 0.0001f));
		Reward_Back_Bar.transform.parent = obj.gameObject.transform;
		Reward_Back_Bar.transform.localPosition = Reward_Case.gameObject.transform.localPosition;
		Reward_Back_Bar.transform.localScale = Reward_Case.gameObject.transform.localScale;
		
		List<GachaDroplist> temp_Value = new List<GachaDroplist> ();
		if (Gacha_Type == GACHA_TYPE.GACHA_FP_SUMMONS) {
			if (Gacha_DropType == GACHA_DROP_REWARD_TYPE.GACHA_BEFORE_TYPE) {
				temp_Value = m_Before_Friend_Reward;
			}
			if (Gacha_DropType == GACHA_DROP_REWARD_TYPE.GACHA_WARING_TYPE) {
				temp_Value = m_Warning_Friend_Reward;
			}
			if (Gacha_DropType == GACHA_DROP_REWARD_TYPE.GACHA_START_TYPE) {
				temp_Value = m_Start_Friend_Reward;
			}
			
		}
		if (Gacha_Type == GACHA_TYPE.GACHA_ITEM_SUMMONS) {
			
			if (Gacha_DropType == GACHA_DROP_REWARD_TYPE.GACHA_BEFORE_TYPE) {
				temp_Value = m_Before_Item_Reward;
			}
			if (Gacha_DropType == GACHA_DROP_REWARD_TYPE.GACHA_WARING_TYPE) {
				temp_Value = m_Warning_Item_Reward;
			}
			if (Gacha_DropType == GACHA_DROP_REWARD_TYPE.GACHA_START_TYPE) {
				temp_Value = m_Start_Item_Reward;
			}
			
		}
		if (Gacha_Type == GACHA_TYPE.GACHA_HERO_SUMMONS) {
			
			if (Gacha_DropType == GACHA_DROP_REWARD_TYPE.GACHA_BEFORE_TYPE) {
				temp_Value = m_Before_Hero_Reward;
			}
			if (Gacha_DropType == GACHA_DROP_REWARD_TYPE.GACHA_WARING_TYPE) {
				temp_Value = m_Warning_Hero_Reward;
			}
			if (Gacha_DropType == GACHA_DROP_REWARD_TYPE.GACHA_START_TYPE) {
				temp_Value = m_Start_Hero_Reward;
			}
		}
		// Only a Slot equal to the list's length wraps to 0, so four Hole slots over a three-entry
		// list show entries 0, 1, 2, 0. The list must hold at least Slot entries, and at least
		// one.
		if (Slot == temp_Value.Count) {
			Slot = 0;	
		}
		// Passing true also reaches inactive children. The view pruning matches the spin preview:
		// ITEM keeps the item view, and everything else keeps a unit view at mastery 1 and count
		// 1.
		Transform[] transChildArray = Reward_Back_Bar.GetComponentsInChildren<Transform> (true);
		foreach (Transform transChild in transChildArray) {
			if (temp_Value [Slot].iTreasureChestType == (int)TableCommon.TREASURECHEST_TYPE.ITEM) {
				if (transChild.name == "1_Item") {
					ItemManager.ItemDto _RewardItem = new ItemManager.ItemDto ();
					_RewardItem.iStaticItemId = temp_Value[Slot].iStaticID;
					ItemManager.instance.SetItemCaseImage (transChild.gameObject, _RewardItem);
				}
				if (transChild.name == "2_Unit") {
					Destroy (transChild.gameObject);
				}
				if (transChild.name == "Label(item)") {
					Destroy (transChild.gameObject);
				}
			} else {
				if (transChild.name == "2_Unit") {
					ArmyManager.UnitDto _RewardUnit = new ArmyManager.UnitDto ();
					_RewardUnit.iStaticUnitId = temp_Value[Slot].iStaticID;
					_RewardUnit.iUnitMastery = 1;
					_RewardUnit.iUnitNumber = 1;
					ArmyManager.instance.Set_Unit_Equip_Case_Setting (transChild.gameObject, _RewardUnit, false, true, false);
				}
				if (transChild.name == "1_Item") {
					Destroy (transChild.gameObject);
				}
			}
		}
	}
	
	/// <summary>
	/// Fills the friend, item and hero lists for one stage in a single pass over rows at the
	/// player's ten-level bucket whose iGachaType is 0, 2 or 12. Each entry is routed by its row's
	/// type: 0 to Friend, 2 to Item, 12 to Hero. The method empties m_Reward_Obj, but writes only
	/// to the nine stage lists, and it appends to them.
	/// </summary>
	public void BeforeDropListSetting (GACHA_DROP_REWARD_TYPE Reward_Type)
	{
		m_Reward_Obj.Clear ();
		int Character_Level = Game_Ui_Controller.instance.GetLevel ();
		float Grobale_Gacha_Level = ((int)(Character_Level / 10.0f)) * 10.0f;
		// The BEFORE pairing counter is shared by all three types, so a pair can span rows of two
		// types. The drawn entry is then filed under the second row's type. Row order is whatever
		// order the table map's Values yields.
		int count = 0;
		string Store_List = string.Empty;
		foreach (DropListGaChaTable EachTable in TableManager.instance.GetDropListGaChaTableMap().Values)
		{
			if (EachTable.iLV == Grobale_Gacha_Level) {
				// Rows of any other gacha type are skipped, and they don't advance the pairing
				// counter.
				if (EachTable.iGachaType == 0 || EachTable.iGachaType == 12 || EachTable.iGachaType == 2) {
					if (Reward_Type == GACHA_DROP_REWARD_TYPE.GACHA_BEFORE_TYPE) {
						if (count == 0) {
							Store_List = EachTable.iDropID;
						}
						if (count == 1) {
							Store_List = Store_List + ";" + EachTable.iDropID;
						}
						if (count == 1) {
							string[] itemValue_obj = Store_List.Split (';');
							int _num = UnityEngine.Random.Range (0, itemValue_obj.Length);
							if (itemValue_obj [_num].ToString ().Substring (0, 1) == "i") {	// Get Item
								int size = itemValue_obj [_num].ToString ().Length; 
								int item_idx = Convert.ToInt32 (itemValue_obj [_num].ToString ().Substring (1, size - 1)); 
								// BEFORE and WARING entries are added with no duplicate check, so
								// the same id can fill several holes or slots.
								GachaDroplist temp = new GachaDroplist ();
								temp.iTreasureChestType = (int)TableCommon.TREASURECHEST_TYPE.ITEM;
								temp.iStaticID = item_idx;
								
								if (EachTable.iGachaType == 0) {
									m_Before_Friend_Reward.Add (temp);	
								}
								if (EachTable.iGachaType == 2) {
									m_Before_Item_Reward.Add (temp);	
								}
								if (EachTable.iGachaType == 12) {
									m_Before_Hero_Reward.Add (temp);	
								}
								
							}
							if (itemValue_obj [_num].ToString ().Substring (0, 1) == "u") {	// Get Unit
								int size = itemValue_obj [_num].ToString ().Length; 
								int hero_idx = Convert.ToInt32 (itemValue_obj [_num].ToString ().Substring (1, size - 1)); 
								GachaDroplist temp = new GachaDroplist ();
								temp.iTreasureChestType = (int)TableCommon.TREASURECHEST_TYPE.UNIT;
								temp.iStaticID = hero_idx;
								
								if (EachTable.iGachaType == 0) {
									m_Before_Friend_Reward.Add (temp);	
								}
								if (EachTable.iGachaType == 2) {
									m_Before_Item_Reward.Add (temp);	
								}
								if (EachTable.iGachaType == 12) {
									m_Before_Hero_Reward.Add (temp);	
								}
								
							}
							
							count = 0;
						} else {
							count++;	
						}
					} else if (Reward_Type == GACHA_DROP_REWARD_TYPE.GACHA_WARING_TYPE) {
						string value = EachTable.iDropID;
						string[] itemValue_obj = value.Split (';');
						int _num = UnityEngine.Random.Range (0, itemValue_obj.Length);

						if (itemValue_obj [_num].ToString ().Substring (0, 1) == "i") {	// Get Item
							int size = itemValue_obj [_num].ToString ().Length; 
							int item_idx = Convert.ToInt32 (itemValue_obj [_num].ToString ().Substring (1, size - 1)); 
							GachaDroplist temp = new GachaDroplist ();
							temp.iTreasureChestType = (int)TableCommon.TREASURECHEST_TYPE.ITEM;
							temp.iStaticID = item_idx;
							

							if (EachTable.iGachaType == 0) {
								m_Warning_Friend_Reward.Add (temp);	
							}
							if (EachTable.iGachaType == 2) {
								m_Warning_Item_Reward.Add (temp);	
							}
							if (EachTable.iGachaType == 12) {
								m_Warning_Hero_Reward.Add (temp);	
							}
							
						}
						if (itemValue_obj [_num].ToString ().Substring (0, 1) == "u") {	// Get Unit
							int size = itemValue_obj [_num].ToString ().Length; 
							int hero_idx = Convert.ToInt32 (itemValue_obj [_num].ToString ().Substring (1, size - 1)); 
							GachaDroplist temp = new GachaDroplist ();
							temp.iTreasureChestType = (int)TableCommon.TREASURECHEST_TYPE.UNIT;
							temp.iStaticID = hero_idx;
							

							if (EachTable.iGachaType == 0) {
								m_Warning_Friend_Reward.Add (temp);	
							}
							if (EachTable.iGachaType == 2) {
								m_Warning_Item_Reward.Add (temp);	
							}
							if (EachTable.iGachaType == 12) {
								m_Warning_Hero_Reward.Add (temp);	
							}
							
						}
					} else {
						// START takes every entry of the row, and skips an entry only when the
						// target list already holds the same type and id.
						string value = EachTable.iDropID;
						string[] itemValue_obj = value.Split (';');
						for (int i=0; i<itemValue_obj.Length; i++) {
							if (itemValue_obj [i].ToString ().Substring (0, 1) == "i") {	// Item Reward
								int size = itemValue_obj [i].ToString ().Length; 
								int item_idx = Convert.ToInt32 (itemValue_obj [i].ToString ().Substring (1, size - 1)); 
								int Check = 0;
								// Each type checks only its own list, so the same id can appear in
								// the friend, item and hero START lists at once.
								if (EachTable.iGachaType == 0) {
									for (int j=0; j<m_Start_Friend_Reward.Count; j++) {
										if (m_Start_Friend_Reward [j].iTreasureChestType == (int)TableCommon.TREASURECHEST_TYPE.ITEM) {
											if (m_Start_Friend_Reward [j].iStaticID == item_idx) {
												Check++;	
											}
										}
									}
								}
								if (EachTable.iGachaType == 2) {
									for (int j=0; j<m_Start_Item_Reward.Count; j++) {
										if (m_Start_Item_Reward [j].iTreasureChestType == (int)TableCommon.TREASURECHEST_TYPE.ITEM) {
											if (m_Start_Item_Reward [j].iStaticID == item_idx) {
												Check++;	
											}
										}
									}
								}
								if (EachTable.iGachaType == 12) {
									for (int j=0; j<m_Start_Hero_Reward.Count; j++) {
										if (m_Start_Hero_Reward [j].iTreasureChestType == (int)TableCommon.TREASURECHEST_TYPE.ITEM) {
											if (m_Start_Hero_Reward [j].iStaticID == item_idx) {
												Check++;	
											}
										}
									}
								}
								if (Check == 0) {
									GachaDroplist temp = new GachaDroplist ();
									temp.iTreasureChestType = (int)TableCommon.TREASURECHEST_TYPE.ITEM;
									temp.iStaticID = item_idx;
									if (EachTable.iGachaType == 0) {
										m_Start_Friend_Reward.Add (temp);	
									}
									if (EachTable.iGachaType == 2) {
										m_Start_Item_Reward.Add (temp);	
									}
									if (EachTable.iGachaType == 12) {
										m_Start_Hero_Reward.Add (temp);	
									}
								}
							}
							if (itemValue_obj [i].ToString ().Substring (0, 1) == "u") {	// Unit Reward
								int size = itemValue_obj [i].ToString ().Length; 
								int hero_idx = Convert.ToInt32 (itemValue_obj [i].ToString ().Substring (1, size - 1)); 
								int Check = 0;
								if (EachTable.iGachaType == 0) {
									for (int j=0; j<m_Start_Friend_Reward.Count; j++) {
										if (m_Start_Friend_Reward [j].iTreasureChestType == (int)TableCommon.TREASURECHEST_TYPE.UNIT) {
											if (m_Start_Friend_Reward [j].iStaticID == hero_idx) {
												Check++;	
											}
										}
									}
								}
								if (EachTable.iGachaType == 2) {
									for (int j=0; j<m_Start_Item_Reward.Count; j++) {
										if (m_Start_Item_Reward [j].iTreasureChestType == (int)TableCommon.TREASURECHEST_TYPE.UNIT) {
											if (m_Start_Item_Reward [j].iStaticID == hero_idx) {
												Check++;	
											}
										}
									}
								}
								if (EachTable.iGachaType == 12) {
									for (int j=0; j<m_Start_Hero_Reward.Count; j++) {
										if (m_Start_Hero_Reward [j].iTreasureChestType == (int)TableCommon.TREASURECHEST_TYPE.UNIT) {
											if (m_Start_Hero_Reward [j].iStaticID == hero_idx) {
												Check++;	
											}
										}
									}
								}
								if (Check == 0) {
									GachaDroplist temp = new GachaDroplist ();
									temp.iTreasureChestType = (int)TableCommon.TREASURECHEST_TYPE.UNIT;
									temp.iStaticID = hero_idx;
									if (EachTable.iGachaType == 0) {
										m_Start_Friend_Reward.Add (temp);	
									}
									if (EachTable.iGachaType == 2) {
										m_Start_Item_Reward.Add (temp);	
									}
									if (EachTable.iGachaType == 12) {
										m_Start_Hero_Reward.Add (temp);	
									}
								}
								
							}
						}
					}
				}
			}
		}
		
	}
	
	
	/// <summary>
	/// Prepares the main summon screen. It fills all three stages of preview lists, then dresses
	/// the four Hole slots under bt_Hole1, bt_Hole2 and bt_Hole3 from the BEFORE lists of the
	/// friend, item and hero summons. Running it before Set_GaCha_Button also supplies the WARING
	/// lists that the popup's ex slots read.
	/// </summary>
	public void BeforeGaChaSetting ()
	{
		BeforeDropListSetting (GACHA_DROP_REWARD_TYPE.GACHA_BEFORE_TYPE);
		BeforeDropListSetting (GACHA_DROP_REWARD_TYPE.GACHA_WARING_TYPE);
		BeforeDropListSetting (GACHA_DROP_REWARD_TYPE.GACHA_START_TYPE);
		Transform[] findAlltrans = Ui_Link.instance.m_GaCha_Frame.GetComponentsInChildren<Transform> (true);
		foreach (Transform trans in findAlltrans) {
			if (trans.name == "bt_Hole1") {
				Transform[] _child = trans.gameObject.GetComponentsInChildren<Transform> (true);
				foreach (Transform trans1 in _child) {
					// Hole_01 to Hole_04 map to slots 0 to 3. Given the wrap in SetGachaReward,
					// each BEFORE list needs at least three entries.
					for (int i=0; i<4; i++) {
						if (trans1.name == "Hole_0" + (i + 1).ToString ()) {
							SetGachaReward (trans1.gameObject, i, GACHA_TYPE.GACHA_FP_SUMMONS, GACHA_DROP_REWARD_TYPE.GACHA_BEFORE_TYPE);
						}
					}
					
				}
			}
			if (trans.name == "bt_Hole2") {
				Transform[] _child = trans.gameObject.GetComponentsInChildren<Transform> (true);
				foreach (Transform trans1 in _child) {
					for (int i=0; i<4; i++) {
						if (trans1.name == "Hole_0" + (i + 1).ToString ()) {
							SetGachaReward (trans1.gameObject, i, GACHA_TYPE.GACHA_ITEM_SUMMONS, GACHA_DROP_REWARD_TYPE.GACHA_BEFORE_TYPE);
						}
					}
					
				}
			}
			if (trans.name == "bt_Hole3") {
				Transform[] _child = trans.gameObject.GetComponentsInChildren<Transform> (true);
				foreach (Transform trans1 in _child) {
					for (int i=0; i<4; i++) {
						if (trans1.name == "Hole_0" + (i + 1).ToString ()) {
							SetGachaReward (trans1.gameObject, i, GACHA_TYPE.GACHA_HERO_SUMMONS, GACHA_DROP_REWARD_TYPE.GACHA_BEFORE_TYPE);
						}
					}
					
				}
			}
		}
	}
}

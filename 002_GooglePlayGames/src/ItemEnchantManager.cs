/*
 * Runs the item enchant screen as a single persistent component: one state value, moved only
 * through ProgressItemEnchant, drives normal enchanting, jewel enchanting, jewel slot reset,
 * sorting, tutorials and teardown. The flow is: open the frame, which records the UI controller
 * and tutorial controller it finds on the new frame; pick an item, which fills the cached growth
 * tables and drop info; then step through states that validate, warn, send a request and play
 * effects. Many states end by calling ProgressItemEnchant again, so one call can pass through
 * several states. The previous state is kept because a few states branch on it. A separate effect
 * flag makes the state machine ignore everything except the two effect steps.
 */
using UnityEngine;

/// <summary>
/// Reached through the static instance property, which finds an existing component or creates one;
/// Awake keeps it alive across scene loads.
/// </summary>
public class ItemEnchantManager : MonoBehaviour {
	/// <summary>
	/// This class sets only NORMAL_ENCHANT, JEWEL_ENCHANT and JEWEL_RESET; NONE holds until the
	/// first load or tutorial start.
	/// </summary>
	public enum ITEMENCHANT_TYPE {
		NONE = -1,
		NORMAL_ENCHANT = 0,
		JEWEL_ENCHANT,
		JEWEL_RESET,
		JEWEL_EQUIP,
		JEWEL_ENCHANT_READY,
		JEWEL_ENCHANT_NOTLEVEL,
	};

	/// <summary>
	/// Numbered in blocks: normal enchant from 0, normal max from 30, jewel enchant from 50, jewel
	/// reset from 71, list sorting and teardown from 80, effect steps from 100, tutorials from 200.
	/// A value left out of the switch in ProgressItemEnchant is still stored as the current state
	/// but does nothing else.
	/// </summary>
	public enum ITEM_ENCHANT_STATE {				
		NORMAL_ENCHANT_LOADING = 0,
		NORMAL_ENCHANT_INIT,
		NORMAL_ENCHANT_ITEM_SELECTED,
		NORMAL_ENCHANT_ITEM_CHANGE,
		NORMAL_ENCHANT_ITEM_LIFT,
		NORMAL_ENCHANT_MERTERIAL_READY,
		NORMAL_ENCHANT_METERIAL_ADD,
		NORMAL_ENCHANT_METERIAL_MAX,
		NORMAL_ENCHANT_METERIAL_DELETE,
		NORMAL_ENCHANT_METERIAL_DELETE_FAIL,
		NORAML_ENCHANT_BTN_CLICK,
		NORAML_ENCHANT_GEMBTN_CLICK,
		NORMAL_ENCHANT_POSSIBLE,
		NORMAL_ENCHANT_GEM_POSSIBLE,
		NORMAL_ENCHANT_NOT_GOLD,
		NORMAL_ENCHANT_NOT_GEM,
		NORMAL_ENCHANT_NOT_METERIAL,
		NORMAL_ENCHANT_NOT_ITEM,
		NORMAL_ENCHANT_EFFECT,
		NORMAL_ENCHANT_EFFECT_FAIL,
		NORMAL_ENCHANT_SUCCESS,
		NORMAL_ENCHANT_FAIL,
		NORMAL_ENCHANT_HIGH_ITEM_WARN,
		NORMAL_ENCHANT_HIGH_ITEM_WARN_GEM,
		NORMAL_ENCHANT_GEM_WARN,

		/// <summary>
		/// Entered as a group when the selected item can no longer be normally enchanted; the case
		/// branches on whether the previous state was NORMAL_ENCHANT_SUCCESS.
		/// </summary>
		NORMAL_ENCHANT_MAX_LOADING = 30,
		NORMAL_ENCHANT_MAX,
		NORMAL_ENCHANT_GOTOJEWEL,
		NORMAL_ENCHANT_MAX_USERLEVLE_LIMIT,

		JEWEL_ENCHANT_LOADING = 50,
		JEWEL_ENCHANT_METERIAL_INIT,
		JEWEL_ENCHANT_METERIAL_READY,
		JEWEL_ENCHANT_METERIAL_ADD,
		JEWEL_ENCHANT_METERIAL_MAX,
		JEWEL_ENCHANT_METERIAL_DELETE,
		/// <summary>
		/// Explicitly numbered, so inserting a value in the block above does not shift it or the
		/// values after it.
		/// </summary>
		JEWEL_ENCHANT_NOT_GOLD = 57,		
		JEWEL_ENCHANT_POSSIBLE,
		JEWEL_ENCHANT_EFFECT,
		JEWEL_ENCHANT_SUCCESS,
		JEWEL_ENCHANT_NOT_LEVEL,
		JEWEL_ENCHANT_METERIAL_ADD_CONFIRM,
		JEWEL_ENCHANT_BTN_CLICK,
		JEWEL_ENCHANT_WARN,

		JEWEL_RESET_READY = 71,
		JEWEL_RESET_NOT_GEM,
		JEWEL_RESET_POSSIBLE,
		JEWEL_RESET_EFFECT,
		JEWEL_RESET_SUCCESS,
		JEWEL_RESET_WARN,
		JEWEL_RESET_BTN_CLICK,


		ETC_ITEM_SORTING = 80,
		ETC_JEWEL_SORTING,
		ETC_DESTORY_ITEM_ENCHANT,		

		/// <summary>
		/// Handled only while the effect flag is set; outside effect mode these two values fall
		/// through the switch unused.
		/// </summary>
		NORMALENCHANT_EFFECT_STEP_01 = 100,
		NORMALENCHANT_EFFECT_STEP_02,

		/// <summary>
		/// Tutorial popups and tutorial start and fail steps, for both the item and the jewel
		/// tutorial.
		/// </summary>
		TUTORIAL_POPUP = 200,
		ITEM_ENCHANT_TUTORIAL_START,
		ITEM_ENCHANT_TUTORIAL_FAIL,

		TUTORIAL_POPUP_JEWEL,
		JEWEL_ENCHANT_TUTORIAL_START,
		JEWEL_ENCHANT_TUTORIAL_FAIL,
		JEWEL_ENCHANT_ITEMSELETED,
	};
     
    public const int m_iMeterialMax = 4;
	public const int m_iJewelMax = 3;
	public const int m_iGemEnchantChance = 2;

    /// <summary>
    /// Place weights for the growth-table key built in GetItemEnchantKey: rank weighs 10000, level
    /// 10 and mastery 1. For example, rank 3, level 5 and mastery 2 give 30000 + 50 + 2 = 30052.
    /// </summary>
    public const int m_iRankKey = 10000;
	public const int m_iLevelKey = 10;
	public const int m_iMasteryKey = 1;
	public const int m_iJewelType = 20;
	public const int m_iHighRankItem = 4;
	public const int m_iRouletteContentsCountMax = 20;

    /// <summary>
    /// The current state. Only the private setter writes it, and the setter is called only from
    /// ProgressItemEnchant and the teardown method.
    /// </summary>
    private ITEM_ENCHANT_STATE m_ItemEnchantState;
	/// <summary>
	/// The state that was current before the latest ProgressItemEnchant call. It is read by
	/// NORMAL_ENCHANT_MAX_LOADING and ETC_DESTORY_ITEM_ENCHANT. Chained calls overwrite it, so it
	/// holds the last intermediate state, not the state before the outermost call.
	/// </summary>
	private ITEM_ENCHANT_STATE m_ItemEnchantBeforeState;
	private ItemEnchantController m_ItemEnchantController;
	private GameObject m_ItemEnchantScrollContents;
	private ItemManager.ItemDto m_SelectedItem;
	private ItemGrowthTable m_SelectedItemGrowthTable;
	private ItemGrowthTable m_SelectedItemNextGrowthTable;
	private ItemManager.DropItemTable m_SelectedDropItemInfo;
	/// <summary>
	/// While true, ProgressItemEnchant records the new state but acts only on the two
	/// NORMALENCHANT_EFFECT_STEP values.
	/// </summary>
	private bool m_bItemEnchantEffect = false;
	private bool m_bItemEnchantTutorial = false;
	/// <summary>
	/// Keeps OpenItemEnchantFrame from creating a second frame; cleared again at the end of
	/// teardown.
	/// </summary>
	private bool m_bOpenItemEnchant = false;

	private TutorialQuickInfo.TUTORIAL_TYPE m_TutorialType;

	private Tutorial_ItemEnchant m_TutorialController;

	public enum OPTION_TYPE {
		PERCENTAGE = 1,
		TENTHOUSAND,
		INTEGER
	}

	/// <summary>
	/// The active mode of the screen, read by callers through GetEnchantType.
	/// </summary>
	private ITEMENCHANT_TYPE m_ItemEnchantType = ITEMENCHANT_TYPE.NONE;
	private NormalEnchantManager m_NormalEnchant = new NormalEnchantManager();
	private JewelEnchantManager m_JewelEnchant = new JewelEnchantManager();

	/// <summary>
	/// Sorting flag exposed through GetSort; the jewel tutorial path sets it to true.
	/// </summary>
	private bool m_bSorting = true;

	/// <summary>
	/// Cleared on application quit so the property does not keep handing out a destroyed component.
	/// </summary>
	static private ItemEnchantManager s_Instance = null;
	/// <summary>
	/// Lazy singleton: on first use it searches the scene for an existing component and, if there
	/// is none, adds one to a new GameObject. Later calls return the cached reference.
	/// </summary>
	static public ItemEnchantManager instance {
		get {
			if (s_Instance == null) {
				s_Instance = FindObjectOfType(typeof(ItemEnchantManager)) as ItemEnchantManager;
				if (s_Instance == null) {
					GameObject singletonObj = new GameObject("ItemEnchantManager");
					s_Instance = singletonObj.AddComponent(typeof(ItemEnchantManager)) as ItemEnchantManager;
				}
			}
				
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}

	/// <summary>
	/// Keeps the manager across scene loads, resets the open flag and loads the list-entry prefab
	/// once so GetScrollContents can return it later. If the resource path is not found, the field
	/// stays null.
	/// </summary>
	void Awake () {	
		DontDestroyOnLoad (this);
		m_bOpenItemEnchant = false;
		m_ItemEnchantScrollContents = Resources.Load ("Prefab/UI_Prefrb/06_Upgrade_item/Upgrade_item_List") as GameObject;
	}

	/// <summary>
	/// A null controller is ignored, so the previous tutorial controller stays in place when a
	/// frame has no Tutorial_ItemEnchant component.
	/// </summary>
	private void SetTutorialController(Tutorial_ItemEnchant _Controller) {
		if (_Controller != null) {
			m_TutorialController = _Controller;
		}
	}

	public void SetTutorialRuninng(bool _Run) {
		m_bItemEnchantTutorial = _Run;
	}

	public bool GetTutorialRunning() {
		return m_bItemEnchantTutorial;
	}

	public void SetTutorialType(TutorialQuickInfo.TUTORIAL_TYPE _Type) {
		m_TutorialType = _Type;
	}

	public TutorialQuickInfo.TUTORIAL_TYPE GetTutorialType() {
		return m_TutorialType;
	}

	/// <summary>
	/// Does nothing when no tutorial controller has been recorded.
	/// </summary>
	public void TutorialNextStep()
	{
		if (GetTutorialController () != null) {
			GetTutorialController ().NextPopupTutorial ();
		}
	}

	public Tutorial_ItemEnchant GetTutorialController() {
		return m_TutorialController;	
	}

	public void SetEffect(bool _EffectRun) {
		m_bItemEnchantEffect = _EffectRun;
	}

	public bool GetEffect() {
		return m_bItemEnchantEffect;
	}

	/// <summary>
	/// Builds the enchant frame only once per open. It copies the template, places the copy under
	/// the bar frame, copies the template's local position and scale, and hands it to Ui_Link as
	/// the current card. It then records the ItemEnchantController and Tutorial_ItemEnchant found
	/// on the copy; ProgressItemEnchant reaches the UI only through these references.
	/// </summary>
	public void OpenItemEnchantFrame() {
		if (!m_bOpenItemEnchant) {
			m_bOpenItemEnchant = true;
			GameObject ParentObj = Ui_Link.instance.m_Bar_Frame;
			GameObject CardObj = Ui_Link.instance.m_ItemEnchant_Frame;
			// The tiny z offset in position and rotation matches the popup instantiation below.
			GameObject Prefab = Instantiate (CardObj, new Vector3 (0f, 0f, 0.0001f), Quaternion.Euler (0f, 0f, 0.0001f)) as GameObject;
			Prefab.transform.parent = ParentObj.transform;
			Prefab.transform.localPosition = CardObj.gameObject.transform.localPosition;
			Prefab.transform.localScale = CardObj.gameObject.transform.localScale;
			Ui_Link.instance.Set_Card (Prefab);		
			SetItemEnchantController (Prefab.GetComponent<ItemEnchantController>());
			SetTutorialController (Prefab.GetComponent<Tutorial_ItemEnchant> ());
		}
	}

	/// <summary>
	/// Shows a notice popup only when the popup controller reports its back style as NONE;
	/// otherwise the call is silently dropped. It builds the popup like the enchant frame, fills it
	/// for the given mode, then sets the mode and back style on the popup controller.
	/// </summary>
	public void ItemEnchant_Warning_Popup(Popup_UI_Controller.Popup_Mode_Style _PopupMode) {
		if (Popup_UI_Controller.instance.GetPopupBackType () == Popup_UI_Controller.POPUPBACKSTYLE.NONE) {
			GameObject ParentObj = Ui_Link.instance.m_Popup_Frame;
			GameObject CardObj = Ui_Link.instance.m_Popup_Notice_Info_Frame;
			GameObject Prefab = Instantiate (CardObj, new Vector3 (0f, 0f, 0.0001f), Quaternion.Euler (0f, 0f, 0.0001f)) as GameObject;
			Prefab.transform.parent = ParentObj.transform;
			Prefab.transform.localPosition = CardObj.gameObject.transform.localPosition;
			Prefab.transform.localScale = CardObj.gameObject.transform.localScale;
			Ui_Link.instance.Set_Popup_Card (Prefab);		
			Prefab.GetComponent<PopNoticeInfo_Link> ().ItemEnchantPopup (_PopupMode);
			Popup_UI_Controller.instance.SetModeStyle (_PopupMode);
			#region 튜토리얼 팝업의 팝업창 닫기.
			// The two tutorial popup modes get a one-button back style; every warning mode gets
			// two buttons.
			if (_PopupMode == Popup_UI_Controller.Popup_Mode_Style.ITEM_ENCHANT_TUTORIAL_POPUP || 
			    _PopupMode == Popup_UI_Controller.Popup_Mode_Style.JEWEL_ENCHANT_TUTORIAL_POPUP) {
				Popup_UI_Controller.instance.SetPopupBackStyle (Popup_UI_Controller.POPUPBACKSTYLE.ONEBUTTON);
			} else {
				Popup_UI_Controller.instance.SetPopupBackStyle (Popup_UI_Controller.POPUPBACKSTYLE.TWOBUTTON);
			}
			#endregion
		}
	}


	/// <summary>
	/// Also set by OpenItemEnchantFrame. Every UI step in ProgressItemEnchant goes through this
	/// reference, mostly behind a null check.
	/// </summary>
	public void SetItemEnchantController(ItemEnchantController _Controller) {
		m_ItemEnchantController = _Controller;
	}

	public ItemEnchantController GetController() {
		return m_ItemEnchantController;	
	}

	/// <summary>
	/// Stores the item, then refreshes the current and next growth tables and the drop info, and
	/// only then asks the normal enchant manager to set its gold. A null item leaves the three
	/// cached lookups untouched, because each setter checks for null.
	/// </summary>
	public void SelectedItem (ItemManager.ItemDto _Item){
		m_SelectedItem = _Item;

		SetSelectedItemUserGrowthTable ();
		SetSelectedItemNextGrowthTable ();
		SetSelectedItemDropItemInfo ();
		m_NormalEnchant.SetEnchantGold ();
	}

	public ItemManager.ItemDto GetSelectedItem() {
		return m_SelectedItem;
	}

	/// <summary>
	/// Resets gold in both sub-managers and clears the selection with its three cached lookups.
	/// This must come before selecting a new item, because the table setters keep their old value
	/// when no key is found.
	/// </summary>
	private void InitSelectedItem() {
		m_NormalEnchant.InitEnchantGold ();
		m_JewelEnchant.InitEnchantGold ();
		m_SelectedItem = null;
		m_SelectedItemGrowthTable = null;
		m_SelectedDropItemInfo = null;
		m_SelectedItemNextGrowthTable = null;
	}

	/// <summary>
	/// Looks up the growth row for the item's current mastery. A key of 0 (unknown item) leaves the
	/// previous table in place instead of clearing it.
	/// </summary>
	private void SetSelectedItemUserGrowthTable() {
		if (GetSelectedItem () != null) {
			int iItemEnchantMaxId = instance.GetItemEnchantKey (GetSelectedItem ());
			if (iItemEnchantMaxId > 0) {
				m_SelectedItemGrowthTable = TableManager.instance.GetItemGrowTableStaticID (iItemEnchantMaxId);
			}
		}
	}

	/// <summary>
	/// Same as the current-table lookup, but uses the key for mastery + 1. If the item is
	/// deselected, the fields are cleared only by InitSelectedItem.
	/// </summary>
	private void SetSelectedItemNextGrowthTable() {
		if (GetSelectedItem () != null) {
			int iItemEnchantMaxId = instance.GetItemNextEnchantKey (GetSelectedItem ());

			if (iItemEnchantMaxId > 0) {
				m_SelectedItemNextGrowthTable = TableManager.instance.GetItemGrowTableStaticID (iItemEnchantMaxId);
			}
		}
	}

	/// <summary>
	/// Drop cache info for the selected item, keyed by static item id. This method is public, so it
	/// can be refreshed without reselecting the item.
	/// </summary>
	public void SetSelectedItemDropItemInfo() {
		if (GetSelectedItem () != null) {
			m_SelectedDropItemInfo = ItemManager.instance.FindDropItemCacheInfo (instance.GetSelectedItem ().iStaticItemId);		
		}
	}

	public ItemGrowthTable GetSelectedItemNextGrowthTable() {
		return m_SelectedItemNextGrowthTable;
	}

	public ItemGrowthTable GetSelectedItemUserGrowthTable() {
		return m_SelectedItemGrowthTable;
	}

	public ItemManager.DropItemTable GetSelectedDropItemInfo() {
		return m_SelectedDropItemInfo;
	}

	public GameObject GetScrollContents() {
		return m_ItemEnchantScrollContents;
	}

	public void SetSort(bool _flag) {
		m_bSorting = _flag;
	}

	public bool GetSort() {
		return m_bSorting;
	}

	/// <summary>
	/// Private on purpose, so state changes go through ProgressItemEnchant and the before-state is
	/// recorded.
	/// </summary>
	private void SetItemEnchantState(ITEM_ENCHANT_STATE _State) {
		m_ItemEnchantState = _State;
	}

	private void SetItemEnchantBeforeState(ITEM_ENCHANT_STATE _BeforeState) {
		m_ItemEnchantBeforeState = _BeforeState;
	}

	private ITEM_ENCHANT_STATE GetItemEnchantState() {
		return m_ItemEnchantState;
	}

	private ITEM_ENCHANT_STATE GetItemEnchantBeforeState() {
		return m_ItemEnchantBeforeState;
	}

	private void SetItemEnchantType(ITEMENCHANT_TYPE _Type) {
		m_ItemEnchantType = _Type;
	}

	public ITEMENCHANT_TYPE GetEnchantType() {
		return m_ItemEnchantType;
	}

	/// <summary>
	/// Tears down the whole screen in order: destroy the scroll lists, reset both sub-managers,
	/// clear the one-time tutorial flag, reset the controller, clear the selection, reset both
	/// states, then destroy the card, restore the main and top bars, and return the game state to
	/// NORMAL. The controller calls come before Destroy_Card while its objects still exist.
	/// </summary>
	private void DetroyItemEnchant() {
		if (GetController ()!= null) {
			GetController ().DestoryScroll ();
		}
		m_NormalEnchant.DestroyNormalEnchant ();
		m_JewelEnchant.DestoryJewelEnchant ();
		ComeInEnchantItemPacket.instance.SetOnceTutorial (false);
		if (GetController () != null) {
			GetController ().InitItemEnchantController ();
		}
		InitSelectedItem ();
		// Both states go back to NORMAL_ENCHANT_LOADING. A repeated ETC_DESTORY_ITEM_ENCHANT right
		// after this finds LOADING as its before-state and skips teardown.
		SetItemEnchantState (ITEM_ENCHANT_STATE.NORMAL_ENCHANT_LOADING);
		SetItemEnchantBeforeState (ITEM_ENCHANT_STATE.NORMAL_ENCHANT_LOADING);
		Ui_Link.instance.Destroy_Card ();
		Game_Ui_Controller.instance.MainBar_Up_Button ();
		Game_Ui_Controller.instance.TopBar_Down_Button ();
		Game_Ui_Controller.instance.LMainBar_View ();		
		GameStateManager.instance.SetGameState (GameStateManager.GAME_STATE.NORMAL);
		// Reset last, so OpenItemEnchantFrame can build a new frame afterwards.
		m_bOpenItemEnchant = false;
	}

	/// <summary>
	/// Forwards event chance and sale values to the normal enchant manager; the item tutorial start
	/// uses it with 1 and 0.
	/// </summary>
	public void SetEventNormalEnchant(int _iChance ,int _iSale) {
		m_NormalEnchant.SetEventNormalEnchant (_iChance,_iSale);
	}

		/// <summary>
		/// Builds the growth-table key from rank, level and mastery. Static ids above the setting's
		/// cut number are read from the drop item cache; all others come from the use item table.
		/// Returns 0 for a null item or a missing row, and callers treat 0 as "no table".
		/// </summary>
		public int GetItemEnchantKey(ItemManager.ItemDto _Item) {			
			if (_Item != null) {
				// Items past the cut number return from this branch; a cache miss returns 0
				// without falling back to the use item table.
				if (_Item.iStaticItemId > SettingManager.instance.m_ItemCutNumber) {
					ItemManager.DropItemTable DropItem = ItemManager.instance.FindDropItemCacheInfo (_Item.iStaticItemId);
					if (DropItem != null) {
						return (DropItem.iItemRank * m_iRankKey) + 
										(DropItem.iLevel *m_iLevelKey) + 
										(_Item.iItemMastery * m_iMasteryKey);
					} else {
						return 0;
					}
				}
				UseItemTable useItem = TableManager.instance.GetUseItemTableOnStaticId (_Item.iStaticItemId);
				if (useItem != null) {
					return (useItem.iItemRank * m_iRankKey) + 
							(useItem.iLevel *m_iLevelKey) + 
							(_Item.iItemMastery * m_iMasteryKey);
				} else {
					return 0;
				}
			} else {
				return 0;
			}
		}

		/// <summary>
		/// Same key as GetItemEnchantKey but with mastery + 1, giving the row for the next enchant
		/// step. For rank 3, level 5 and mastery 2 the result is 30053, compared with 30052 for the
		/// current row.
		/// </summary>
		public int GetItemNextEnchantKey(ItemManager.ItemDto _Item) {
			if (_Item != null) {
				if (_Item.iStaticItemId > SettingManager.instance.m_ItemCutNumber) {
					ItemManager.DropItemTable DropItem = ItemManager.instance.FindDropItemCacheInfo (_Item.iStaticItemId);
					if (DropItem != null) {
						return (DropItem.iItemRank * m_iRankKey) + 
							(DropItem.iLevel *m_iLevelKey) + 
							((_Item.iItemMastery + 1) * m_iMasteryKey);
					} else {
						return 0;
					}
				}
				UseItemTable useItem = TableManager.instance.GetUseItemTableOnStaticId (_Item.iStaticItemId);
				if (useItem != null) {
					return (useItem.iItemRank * m_iRankKey) + 
						(useItem.iLevel *m_iLevelKey) + 
						((_Item.iItemMastery + 1) * m_iMasteryKey);
				} else {
					return 0;
				}
			} else {
				return 0;
			}
		}

	public NormalEnchantManager GetNormalEnchantManager() {
		return m_NormalEnchant;
	}

	public JewelEnchantManager GetJewelEnchantManager() {
		return m_JewelEnchant;
	}

	/// <summary>
	/// Central state machine. It records the old state, stores the new one, and runs that state's
	/// actions. Many cases end by calling itself with a follow-up state. For example,
	/// NORMAL_ENCHANT_ITEM_CHANGE clears the selection and re-enters NORMAL_ENCHANT_ITEM_SELECTED,
	/// which now finds nothing selected and selects the new item. _Item carries the item a state
	/// works on. _Step and _Step2 are tutorial touch steps, and NONE means a normal request.
	/// </summary>
	public void ProgressItemEnchant(ITEM_ENCHANT_STATE _State, ItemManager.ItemDto _Item = null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP _Step = Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE
		, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP _Step2 = Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE){
		// Must run before the new state is stored; after a chained call it holds the state that
		// made that call.
		SetItemEnchantBeforeState (GetItemEnchantState ());
		SetItemEnchantState (_State);
		// In effect mode only the two effect steps act. Step 01 resets the normal enchant and
		// shows the effect material view. Step 02 selects the result item and refreshes its views.
		// The early return keeps every other state from running while the effect plays.
		if (GetEffect()) {
			switch (GetItemEnchantState ())	{				
				case ITEM_ENCHANT_STATE.NORMALENCHANT_EFFECT_STEP_01 :
					m_NormalEnchant.InitEnchant ();
					if (GetController () != null) {
						GetController ().SetEffectMeterialView ();
						GetController ().InitEquipItemInfo (false);
					}				
					break;
				case ITEM_ENCHANT_STATE.NORMALENCHANT_EFFECT_STEP_02 :
					SelectedItem (_Item);
					if (GetController () != null) {
						GetController ().UpdateEquipItemView ();
						GetController ().SetSelectedItemViewEffect (_Item);
						GetController ().UpdateItemScroll (true);
						GetController ().SetItemEquipCheckView (_Item, true);
					}
					break;
				}
			return;
		} else {
			// Normal (non-effect) path; states with no case here are stored and otherwise ignored.
			switch (GetItemEnchantState ()) {
			case ITEM_ENCHANT_STATE.TUTORIAL_POPUP :
				ItemEnchant_Warning_Popup (Popup_UI_Controller.Popup_Mode_Style.ITEM_ENCHANT_TUTORIAL_POPUP);
				break;
			case ITEM_ENCHANT_STATE.TUTORIAL_POPUP_JEWEL :
				ItemEnchant_Warning_Popup (Popup_UI_Controller.Popup_Mode_Style.JEWEL_ENCHANT_TUTORIAL_POPUP);
				break;
			// Starts the item tutorial. Bonus success rate is zeroed, the controllers are switched
			// to tutorial mode, tutorial items are set up, and both lists are rebuilt. The case
			// then chains to NORMAL_ENCHANT_INIT. That chain shows the tutorial popup only if
			// SetTutorialType was called beforehand with ITEMENCHANT.
			case ITEM_ENCHANT_STATE.ITEM_ENCHANT_TUTORIAL_START :
				UserManager.instance.UserInfoValue.iBonusEnhanceSuccessRate = 0;
				instance.SetEventNormalEnchant (1, 0); // 튜토리얼 장비 강화시 무조건 성공.
				if (GetTutorialController () != null) {
					GetTutorialController ().SetTutotrial (true);
				}
				if (GetController () != null) {
					GetController ().DestoryScroll ();
				}
				if (GetController () != null) {
					GetController ().SetTutorialType (m_TutorialType);
					GetController ().InitTutorialView ();
					m_NormalEnchant.TutorialItemSetting ();
				}
				if (GetTutorialController () != null) {
					GetTutorialController ().SettingTutorialList ();
				}
				m_NormalEnchant.InitEnchant ();
				if (GetController () != null) {
					GetController ().SetItemListScrollVisible (true);
					GetController ().InitEquipItemInfo (false);
					GetController ().CreateItemScroll ();
					GetController ().CreateJewelScroll ();
				}
				SetItemEnchantType (ITEMENCHANT_TYPE.NORMAL_ENCHANT);
				ProgressItemEnchant (ITEM_ENCHANT_STATE.NORMAL_ENCHANT_INIT, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				break;	
			// On tutorial failure, destroys the lists and reports the tutorial as CLEAR for the
			// stored tutorial type.
			case ITEM_ENCHANT_STATE.ITEM_ENCHANT_TUTORIAL_FAIL :
				if (GetController () != null) {
					GetController ().DestoryScroll ();
				}
				TakeTutorialRewardPacket.instance.TakeTutorialRewardSendMessage ((int)GetTutorialType (), (int)TutorialQuickInfo.TUTORIAL_STATUS.CLEAR);
				break;	
			// Starts the jewel tutorial. Only the jewel list is shown and rebuilt, the selection
			// is cleared, and the case chains to JEWEL_ENCHANT_METERIAL_INIT.
			case ITEM_ENCHANT_STATE.JEWEL_ENCHANT_TUTORIAL_START :
				if (GetTutorialController () != null) {
					GetController ().SetTutorialType (m_TutorialType);
					GetTutorialController ().SetTutotrial (true);
					GetTutorialController ().SettingTutorialList ();
					m_JewelEnchant.TutorialItemSetting ();
				}
				m_JewelEnchant.InitEnchant ();
				if (GetController () != null) {
					GetController ().DestoryScroll ();
					GetController ().SetJewelListScrollVisible (true);
					GetController ().SetItemListScrollVisible (false);
					GetController ().CreateJewelScroll ();
					GetController ().JewelEnchantTutorialViewInit (true);
				}
				InitSelectedItem ();
				ProgressItemEnchant (ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_INIT, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				break;		
			// Tutorial-only selection: unlike NORMAL_ENCHANT_ITEM_SELECTED, it selects the item
			// directly with no change or lift checks.
			case ITEM_ENCHANT_STATE.JEWEL_ENCHANT_ITEMSELETED :
				SelectedItem (_Item);
				if (GetController () != null) {
					GetController ().SetJewelEnchantTutorialSelectedItemView ();
				}
				break;	
			case ITEM_ENCHANT_STATE.JEWEL_ENCHANT_TUTORIAL_FAIL :
				if (GetController () != null) {
					GetController ().DestoryScroll ();
				}
				TakeTutorialRewardPacket.instance.TakeTutorialRewardSendMessage ((int)GetTutorialType (), (int)TutorialQuickInfo.TUTORIAL_STATUS.CLEAR);
				break;			
			// Full reset on load: leaves tutorial mode, clears the selection and both
			// sub-managers, rebuilds the item and jewel lists, sets the mode to normal enchant,
			// and chains to NORMAL_ENCHANT_INIT.
			case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_LOADING :				
				if (GetTutorialController () != null) {
					GetTutorialController ().SetTutotrial (false);
				}
				if (GetController () != null) {
					GetController ().DestoryScroll ();
				}
				InitSelectedItem ();
				m_NormalEnchant.InitEnchant ();
				m_JewelEnchant.InitEnchant ();
				if (GetController () != null) {
					GetController ().SetItemEquipCheckView (GetSelectedItem(),false);
					InitSelectedItem ();
					GetController ().SetItemListScrollVisible (true);
					GetController ().InitEquipItemInfo (false);
					GetController ().CreateItemScroll ();
					GetController ().CreateJewelScroll ();
				}
				m_NormalEnchant.InitSelectedItemInfo ();
				SetItemEnchantType (ITEMENCHANT_TYPE.NORMAL_ENCHANT);
				ProgressItemEnchant (ITEM_ENCHANT_STATE.NORMAL_ENCHANT_INIT, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				break;
			// Initialises the normal enchant view, then opens the matching tutorial popup for the
			// stored tutorial type. For any other tutorial type the chain stops here.
			case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_INIT:		
				if (GetController () != null) {
					GetController ().NormalEnchanceViewInit ();
				}
				if (m_TutorialType == TutorialQuickInfo.TUTORIAL_TYPE.ITEMENCHANT) {
					ProgressItemEnchant (ITEM_ENCHANT_STATE.TUTORIAL_POPUP, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				} else if (m_TutorialType == TutorialQuickInfo.TUTORIAL_TYPE.JEWELENCHANT) {
					SetSort(true);
					GetController().SetJewelListScrollVisible(true);
					GetController().SetItemListScrollVisible(false);
					ProgressItemEnchant (ITEM_ENCHANT_STATE.TUTORIAL_POPUP_JEWEL, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				}
			
				break;
			// Deselects the current item: clears its equip mark, wipes the selection and the
			// normal enchant item info, refreshes the list without a selection, and re-enters
			// NORMAL_ENCHANT_INIT.
			case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_ITEM_LIFT :
				if (GetController () != null) {
					GetController ().SetItemEquipCheckView (GetSelectedItem (), false);
				}
				InitSelectedItem ();
				if (GetController () != null) {
					GetController ().InitSelectdItemInfo ();
					GetController ().UpdateItemScroll (false);
					GetController ().SetItemListScrollVisible (true);
				}
				m_NormalEnchant.InitSelectedItemInfo ();
				SetItemEnchantType (ITEMENCHANT_TYPE.NORMAL_ENCHANT);
				ProgressItemEnchant (ITEM_ENCHANT_STATE.NORMAL_ENCHANT_INIT, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				break;
			// Clears the old selection before re-entering ITEM_SELECTED with the new item. This
			// makes that call take its "nothing selected" branch instead of looping back here.
			case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_ITEM_CHANGE :
				if (GetController () != null) {
					GetController ().SetItemEquipCheckView (GetSelectedItem (), false);
				}
				InitSelectedItem ();
				m_NormalEnchant.InitSelectedItemInfo ();
				ProgressItemEnchant (ITEM_ENCHANT_STATE.NORMAL_ENCHANT_ITEM_SELECTED, _Item, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				break;
			// Handles a tapped item in three cases. With a different item already selected, it
			// goes to ITEM_CHANGE. With nothing selected, it selects the item, updates the views
			// and checks whether the item is at max. If the same item is tapped again, it goes to
			// ITEM_LIFT. A null item does nothing.
			case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_ITEM_SELECTED :
				if (_Item != null) {
					GetController ().SetItemListScrollVisible (true);
					SetItemEnchantType (ITEMENCHANT_TYPE.NORMAL_ENCHANT);
					if (GetSelectedItem () != null && GetSelectedItem ().iItemId != _Item.iItemId) {
						ProgressItemEnchant (ITEM_ENCHANT_STATE.NORMAL_ENCHANT_ITEM_CHANGE, _Item, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
					} else if (GetSelectedItem () == null) {
						SelectedItem (_Item);
						if (GetController () != null) {
							GetController ().SetItemEquipCheckView (_Item, true);
							GetController ().SetSelectedItemView (_Item);
							GetController ().UpdateItemScroll (true);
						}
						m_NormalEnchant.NormalEnchantItemMaxCheck ();
					} else if (GetSelectedItem () != null && GetSelectedItem ().iItemId == _Item.iItemId) {
						ProgressItemEnchant (ITEM_ENCHANT_STATE.NORMAL_ENCHANT_ITEM_LIFT, _Item, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
					}	
				}
				break;
			case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_MERTERIAL_READY :
				if (GetController () != null) {
					GetController ().SetMeterialView ();
				}
				break;
			// Adding and removing materials is delegated to the normal enchant manager; a null
			// item is ignored.
			case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_METERIAL_ADD :
				if (_Item != null) {
					m_NormalEnchant.AddMeterial (_Item);
				}
				break;
			case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_METERIAL_MAX :
				Popup_UI_Controller.instance.Set_Notice_Info (Popup_UI_Controller.Popup_Mode_Style.NORMALENCHANT_METERIAL_MAX, 0);
				break;
			case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_METERIAL_DELETE :
				if (_Item != null) {
					m_NormalEnchant.DeleteMeterial (_Item);
				}
				break;
			// A failed delete just re-shows the material view through
			// NORMAL_ENCHANT_MERTERIAL_READY.
			case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_METERIAL_DELETE_FAIL :
				ProgressItemEnchant (ITEM_ENCHANT_STATE.NORMAL_ENCHANT_MERTERIAL_READY, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				break;
			// Validates a gold enchant in a fixed order: a selected item, at least one material,
			// enough coins, then a high-rank material warning. Only when all pass does it move to
			// NORMAL_ENCHANT_POSSIBLE, which sends the request. The cost may equal the coin
			// balance, so 500 coins against a cost of 500 pass.
			case ITEM_ENCHANT_STATE.NORAML_ENCHANT_BTN_CLICK :
				if (GetSelectedItem () == null) {
					ProgressItemEnchant (ITEM_ENCHANT_STATE.NORMAL_ENCHANT_NOT_ITEM, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				} else if (m_NormalEnchant.GetNormalEnchantMeterial ().Count <= 0) {
					ProgressItemEnchant (ITEM_ENCHANT_STATE.NORMAL_ENCHANT_NOT_METERIAL, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				} else if (m_NormalEnchant.GetNormalEnchantGold () > UserManager.instance.UserInfoValue.iUserCoin) {
					ProgressItemEnchant (ITEM_ENCHANT_STATE.NORMAL_ENCHANT_NOT_GOLD, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				} else if (m_NormalEnchant.CheckHighRankItemMeterail ()) {
					ProgressItemEnchant (ITEM_ENCHANT_STATE.NORMAL_ENCHANT_HIGH_ITEM_WARN, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				} else {
					ProgressItemEnchant (ITEM_ENCHANT_STATE.NORMAL_ENCHANT_POSSIBLE, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				}
				break;
			// Same checks as the gold button, except cost is the growth table's iDoubleupGem
			// compared with the user's gems. This needs a selected item with a growth table. It
			// ends at a warning popup, not at NORMAL_ENCHANT_GEM_POSSIBLE.
			case ITEM_ENCHANT_STATE.NORAML_ENCHANT_GEMBTN_CLICK :
				if (GetSelectedItem () == null) {
					ProgressItemEnchant (ITEM_ENCHANT_STATE.NORMAL_ENCHANT_NOT_ITEM, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				} else if (m_NormalEnchant.GetNormalEnchantMeterial ().Count <= 0) {
					ProgressItemEnchant (ITEM_ENCHANT_STATE.NORMAL_ENCHANT_NOT_METERIAL, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				} else if (instance.GetSelectedItemUserGrowthTable ().iDoubleupGem > UserManager.instance.UserInfoValue.iUserGem) {
					ProgressItemEnchant (ITEM_ENCHANT_STATE.NORMAL_ENCHANT_NOT_GEM, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				} else if (m_NormalEnchant.CheckHighRankItemMeterail ()) {
					ProgressItemEnchant (ITEM_ENCHANT_STATE.NORMAL_ENCHANT_HIGH_ITEM_WARN_GEM, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				} else {
					ProgressItemEnchant (ITEM_ENCHANT_STATE.NORMAL_ENCHANT_GEM_WARN, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				}
				break;	
			// Each shortage state returns to NORMAL_ENCHANT_MERTERIAL_READY so the material view
			// is redrawn; the coin and gem cases first show a shortage popup.
			case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_NOT_ITEM :
				ProgressItemEnchant (ITEM_ENCHANT_STATE.NORMAL_ENCHANT_MERTERIAL_READY, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				break;	
			case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_NOT_METERIAL :
				ProgressItemEnchant (ITEM_ENCHANT_STATE.NORMAL_ENCHANT_MERTERIAL_READY, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				break;
			case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_NOT_GOLD :
				Popup_UI_Controller.instance.Set_Popup_Normal (Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE, 0);
				ProgressItemEnchant (ITEM_ENCHANT_STATE.NORMAL_ENCHANT_MERTERIAL_READY, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				break;
			case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_NOT_GEM :
				Popup_UI_Controller.instance.Set_Popup_Normal (Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, 0);
				ProgressItemEnchant (ITEM_ENCHANT_STATE.NORMAL_ENCHANT_MERTERIAL_READY, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				break;
			// Sends the gold enchant request with the selected item, the materials, the total
			// normal chance, the gold cost, the gem flag off with a gem cost of 0, and the event
			// sale and chance. A tutorial step other than NONE turns on the tutorial flag and
			// passes that step along.
			case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_POSSIBLE :
					if (_Step == Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE) {
						ItemEnchancePacket.instance.NormalEnchantItemSendMessage (GetSelectedItem ().iItemId, m_NormalEnchant.GetNormalEnchantMeterialList (), m_NormalEnchant.GetTotalNormalEnchantChance (),
							m_NormalEnchant.GetNormalEnchantGold (), false, 0, m_NormalEnchant.GetEventNormalEnchantSale (), m_NormalEnchant.GetEventNormalEnchantChance ()
						, false, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE);
					} else {
						ItemEnchancePacket.instance.NormalEnchantItemSendMessage (GetSelectedItem ().iItemId, m_NormalEnchant.GetNormalEnchantMeterialList (), m_NormalEnchant.GetTotalNormalEnchantChance (),
							m_NormalEnchant.GetNormalEnchantGold (), false, 0, m_NormalEnchant.GetEventNormalEnchantSale (), m_NormalEnchant.GetEventNormalEnchantChance (),true, _Step );
					}
				break;
			// Like NORMAL_ENCHANT_POSSIBLE but for gems: it uses the gem chance total, sets the
			// gem flag and sends the growth table's iDoubleupGem as the gem cost.
			case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_GEM_POSSIBLE:
				if (_Step == Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE) {
					ItemEnchancePacket.instance.NormalEnchantItemSendMessage (GetSelectedItem ().iItemId, m_NormalEnchant.GetNormalEnchantMeterialList (), m_NormalEnchant.GetTotalGemEnchantChance (),
						m_NormalEnchant.GetNormalEnchantGold (), true, instance.GetSelectedItemUserGrowthTable ().iDoubleupGem, m_NormalEnchant.GetEventNormalEnchantSale (), m_NormalEnchant.GetEventNormalEnchantChance (),false, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE);
				} else {
					ItemEnchancePacket.instance.NormalEnchantItemSendMessage (GetSelectedItem ().iItemId, m_NormalEnchant.GetNormalEnchantMeterialList (), m_NormalEnchant.GetTotalGemEnchantChance (),
						m_NormalEnchant.GetNormalEnchantGold (), true, instance.GetSelectedItemUserGrowthTable ().iDoubleupGem, m_NormalEnchant.GetEventNormalEnchantSale (), m_NormalEnchant.GetEventNormalEnchantChance (),true, _Step );
				}
				break;
			case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_HIGH_ITEM_WARN :
				ItemEnchant_Warning_Popup (Popup_UI_Controller.Popup_Mode_Style.ITEMENCHANT_HIGH_ITEM_WARN);
				break;
			case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_HIGH_ITEM_WARN_GEM :
				ItemEnchant_Warning_Popup (Popup_UI_Controller.Popup_Mode_Style.ITEMENCHANT_HIGH_ITEM_GEM_WARN);
				break;
			case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_GEM_WARN :
				ItemEnchant_Warning_Popup (Popup_UI_Controller.Popup_Mode_Style.ITEMENCHANT_GEM_WARN);
				break;
			// Starts the success or fail effect coroutine on this component, with its sound, for
			// the given item.
			case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_EFFECT :
				if (GetController () != null) {
					StartCoroutine (GetController ().NormalEnchantSuccessEffect (_Item));
					GetController ().NormalEnchantEffectSuccessSound ();
				}
				break;	
			case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_EFFECT_FAIL :
				if (GetController () != null) {
					StartCoroutine (GetController ().NormalEnchantFailEffect (_Item));
					GetController ().NormalEnchantEffectFailSound ();
				}
				break;		
			// After success, the normal enchant manager checks whether the item has reached its
			// enchant limit.
			case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_SUCCESS :
				m_NormalEnchant.NormalEnchantItemMaxCheck ();
				break;		
			case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_FAIL :
				ProgressItemEnchant (ITEM_ENCHANT_STATE.NORMAL_ENCHANT_MERTERIAL_READY, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				break;	
			// Resets the normal enchant. It passes true only when the state just before was
			// NORMAL_ENCHANT_SUCCESS, which tells the max handling that the item reached its limit
			// by this enchant.
			case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_MAX_LOADING :
				m_NormalEnchant.InitEnchant ();
				if (GetItemEnchantBeforeState () == ITEM_ENCHANT_STATE.NORMAL_ENCHANT_SUCCESS) {
					m_NormalEnchant.NormalEnchantItemMaxGoto (true);
				} else {
					m_NormalEnchant.NormalEnchantItemMaxGoto (false);
				}
				break;					
			// These three states only switch the controller to the matching view: max reached,
			// user level limit, or the move to jewel enchanting.
			case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_MAX :				
				if (GetController () != null) {
					GetController ().NormalEnchantMaxView ();
				}
				break;	
			case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_MAX_USERLEVLE_LIMIT :				
				if (GetController () != null) {
					GetController ().NormalEnchantMaxUserLevelLimitView ();
				}
				break;	
			case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_GOTOJEWEL :				
				if (GetController () != null) {
					GetController ().NormalEnchantMaxGoToJewelVeiw ();
				}
				break;	


			// Shows a notice that jewel enchanting is not open at the user's level; the state does
			// not change afterwards.
			case ITEM_ENCHANT_STATE.JEWEL_ENCHANT_NOT_LEVEL :
				Popup_UI_Controller.instance.Set_Notice_Info (Popup_UI_Controller.Popup_Mode_Style.JEWELENHANT_NOT_OPEN_LEVEL, 0);
				break;	
			// Switches the screen to jewel enchanting. Both sub-managers are reset, the mode
			// becomes JEWEL_ENCHANT, only the jewel list is shown, both lists are refreshed, and
			// the jewel manager checks whether enchanting is possible.
			case ITEM_ENCHANT_STATE.JEWEL_ENCHANT_LOADING :
				m_JewelEnchant.InitEnchant ();
				m_NormalEnchant.InitEnchant ();
				SetItemEnchantType (ITEMENCHANT_TYPE.JEWEL_ENCHANT);
				if (GetController () != null) {
					GetController ().InitEquipItemInfo (false);
					GetController ().SetJewelListScrollVisible (true);
					GetController ().SetItemListScrollVisible (false);
					GetController ().UpdateJewelScroll ();
					GetController ().UpdateItemScroll (false);
				}				
				m_JewelEnchant.CheckJewelEnchantPossible ();
				break;	
			case ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_INIT :
				if (GetController () != null) {
					GetController ().JewelEnchantViewInit ();
				}
				break;	
			case ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_READY :
				if (GetController () != null) {
					GetController ().SetJewelMaterialView ();
				}
				break;	
			// Adds a jewel through the jewel manager; a null item is ignored. Confirming, below,
			// is a separate step.
			case ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_ADD :
				if (_Item != null) {
					m_JewelEnchant.AddJewel (_Item);
				}
				break;	
			// Confirms the chosen jewels, refreshes the jewel list and re-shows the material view
			// through JEWEL_ENCHANT_METERIAL_READY.
			case ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_ADD_CONFIRM :
				m_JewelEnchant.ConfirmMaterial ();
				if (GetController () != null) {
					GetController ().UpdateJewelScroll ();
				}
				ProgressItemEnchant (ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_READY, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				break;	
			// Recorded as the current state with no action.
			case ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_MAX :
				break;	
			// Removes the jewel if one is given, then always refreshes the list and the material
			// view.
			case ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_DELETE :
				if (_Item != null) {
					m_JewelEnchant.DeleteJewel (_Item);
				}	
				if (GetController () != null) {
					GetController ().UpdateJewelScroll ();
				}
				ProgressItemEnchant (ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_READY, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				break;	
			// Only the coin check applies here: fewer coins than the jewel gold cost leads to the
			// shortage popup, and an equal or larger balance leads to the warning popup.
			case ITEM_ENCHANT_STATE.JEWEL_ENCHANT_BTN_CLICK :
				if (UserManager.instance.UserInfoValue.iUserCoin < m_JewelEnchant.GetJewelEnchantGold ()) {
					ProgressItemEnchant (ITEM_ENCHANT_STATE.JEWEL_ENCHANT_NOT_GOLD, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				} else {
					ProgressItemEnchant (ITEM_ENCHANT_STATE.JEWEL_ENCHANT_WARN, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				}
				break;	
			case ITEM_ENCHANT_STATE.JEWEL_ENCHANT_NOT_GOLD :
				Popup_UI_Controller.instance.Set_Popup_Normal (Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE, 0);
				ProgressItemEnchant (ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_READY, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				break;	
			case ITEM_ENCHANT_STATE.JEWEL_ENCHANT_WARN :
				ItemEnchant_Warning_Popup (Popup_UI_Controller.Popup_Mode_Style.ITEMENCHANT_JEWEL_WARN);
				break;	
			// Confirms the materials again before sending, so the request carries the confirmed
			// jewel list and gold cost for the selected item. A tutorial step is passed through
			// when it is not NONE.
			case ITEM_ENCHANT_STATE.JEWEL_ENCHANT_POSSIBLE :
				m_JewelEnchant.ConfirmMaterial ();
					if (_Step2 == Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE) {
						ItemEnchantPacket.instance.JewelEnchantItemSendMessage (instance.GetSelectedItem ().iItemId,
							m_JewelEnchant.GetJewelEnchantMeterialList (), m_JewelEnchant.GetJewelEnchantGold (),
							Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
					} else {
						ItemEnchantPacket.instance.JewelEnchantItemSendMessage (instance.GetSelectedItem ().iItemId,
							m_JewelEnchant.GetJewelEnchantMeterialList (), m_JewelEnchant.GetJewelEnchantGold (), _Step2);
					}
				break;	
			case ITEM_ENCHANT_STATE.JEWEL_ENCHANT_EFFECT :
				if (GetController () != null) {
					GetController ().JewelEnchantEffect (_Item);
					GetController ().JewelEnchantEffectSound ();
				}
				break;	
			// After a jewel enchant succeeds, both sub-managers are reset, the returned item is
			// selected again so its tables are refreshed, both lists are updated, and the screen
			// moves on to the jewel reset view.
			case ITEM_ENCHANT_STATE.JEWEL_ENCHANT_SUCCESS :
				m_NormalEnchant.InitEnchant ();
				m_JewelEnchant.InitEnchant ();
				SelectedItem (_Item);
				if (GetController () != null) {
					GetController ().UpdateJewelScroll ();
					GetController ().UpdateItemScroll (false);
				}
				ProgressItemEnchant (ITEM_ENCHANT_STATE.JEWEL_RESET_READY, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				break;	


			// Loads the selected item's jewels into the jewel manager, sets the mode to
			// JEWEL_RESET and redraws the equipped item view.
			case ITEM_ENCHANT_STATE.JEWEL_RESET_READY :
				m_JewelEnchant.SetSelectedItemJewel ();
				SetItemEnchantType (ITEMENCHANT_TYPE.JEWEL_RESET);
				if (GetController () != null) {
					GetController ().InitEquipItemInfo (false);
					GetController ().JeweResetViewInit ();
					GetController ().UpdateEquipItemView ();
				}
				break;	
			// Compares the user's gems with the slot reset gem cost from the settings; an equal
			// amount passes to the warning popup.
			case ITEM_ENCHANT_STATE.JEWEL_RESET_BTN_CLICK :
				if (UserManager.instance.UserInfoValue.iUserGem < SettingManager.instance.m_iSlotResetGem) {
					ProgressItemEnchant (ITEM_ENCHANT_STATE.JEWEL_RESET_NOT_GEM, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				}else {
					ProgressItemEnchant (ITEM_ENCHANT_STATE.JEWEL_RESET_WARN, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);					
				}
				break;	
			// The shortage popup is followed by a return to JEWEL_RESET_READY so the reset view
			// stays current.
			case ITEM_ENCHANT_STATE.JEWEL_RESET_NOT_GEM :
				Popup_UI_Controller.instance.Set_Popup_Normal (Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, 0);
				ProgressItemEnchant (ITEM_ENCHANT_STATE.JEWEL_RESET_READY, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				break;	
			case ITEM_ENCHANT_STATE.JEWEL_RESET_WARN :
				ItemEnchant_Warning_Popup (Popup_UI_Controller.Popup_Mode_Style.ITEMENCHANT_JEWEL_RESET_WARN);
				break;	
			// Sends the reset request with the selected item and the reset gem cost from the
			// settings, plus the tutorial step when it is not NONE.
			case ITEM_ENCHANT_STATE.JEWEL_RESET_POSSIBLE :
					if (_Step2 == Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE) {
						ItemResetEnchantPacket.instance.JewelResetEnchantItemSendMessage (instance.GetSelectedItem ().iItemId, SettingManager.instance.m_iSlotResetGem, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
					} else {
						ItemResetEnchantPacket.instance.JewelResetEnchantItemSendMessage (instance.GetSelectedItem ().iItemId, SettingManager.instance.m_iSlotResetGem, _Step2);
					}
				break;	
			case ITEM_ENCHANT_STATE.JEWEL_RESET_EFFECT :
				if (GetController () != null) {
					StartCoroutine (GetController ().JewelResetEffect (_Item));
				}
				break;	
			// Reselects the returned item and goes back to JEWEL_ENCHANT_LOADING. Enchanting and
			// resetting jewels therefore cycle: enchant success leads to reset, and reset success
			// leads back to enchant.
			case ITEM_ENCHANT_STATE.JEWEL_RESET_SUCCESS :
				SelectedItem (_Item);
				ProgressItemEnchant (ITEM_ENCHANT_STATE.JEWEL_ENCHANT_LOADING, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				break;		
			// Re-sorts the item list. The flag passed says whether an item is currently selected,
			// so the list can keep showing the selection.
			case ITEM_ENCHANT_STATE.ETC_ITEM_SORTING :
				if (GetController () != null) {
					if (GetSelectedItem () != null) {
						GetController ().UpdateItemScroll (true);
					} else {
						GetController ().UpdateItemScroll (false);
					}
				}
				break;		
			case ITEM_ENCHANT_STATE.ETC_JEWEL_SORTING :
				if (GetController () != null) {
					GetController ().UpdateJewelScroll ();
				}
				break;									
			// Tears the screen down unless the previous state was one of the two tutorial fail
			// states or NORMAL_ENCHANT_LOADING. The LOADING check also covers the state left
			// behind by an earlier teardown.
			case ITEM_ENCHANT_STATE.ETC_DESTORY_ITEM_ENCHANT :
				if (GetItemEnchantBeforeState () != ITEM_ENCHANT_STATE.JEWEL_ENCHANT_TUTORIAL_FAIL &&
				    GetItemEnchantBeforeState () != ITEM_ENCHANT_STATE.ITEM_ENCHANT_TUTORIAL_FAIL &&
				    GetItemEnchantBeforeState () != ITEM_ENCHANT_STATE.NORMAL_ENCHANT_LOADING) {
					DetroyItemEnchant ();
				}							
				break;				
			}		
		}
	}
}

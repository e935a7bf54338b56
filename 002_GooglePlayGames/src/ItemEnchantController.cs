/*
 * Drives the item enhancement screen, switching one set of NGUI widgets between normal enhancement
 * with up to four material slots, jewel socketing with up to three jewel slots, and jewel slot
 * reset, using values from ItemEnchantManager and its sub-managers. Awake gathers slot parts into
 * lists in slot order, so one index means one on-screen slot in every slot list. Callers invoke
 * the public view-init and Set methods after each state change, and the scroll methods build or
 * refill nine-row lists of three items per row. Effect coroutines raise the manager's effect flag,
 * hide controls, advance ProgressItemEnchant in timed steps and open a result popup; the
 * after-popup coroutines restore the view and lower the flag.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

/// <summary>
/// Every public GameObject field below is assigned in the Unity inspector, and the methods use them
/// without null checks, so an unassigned field surfaces as an exception the first time its view is
/// drawn.
/// </summary>
public class ItemEnchantController : MonoBehaviour {

    #region View
    /// <summary>
    /// Must carry a TutorialQuickInfo component, because SetTutorialType forwards to it through
    /// GetComponent.
    /// </summary>
    public GameObject m_ObjTutorial;

    public GameObject m_LableItemEnchantTitleText;  //타이틀 텍스트

    public GameObject m_ObjEquipSelectMark;         //강화하기 위한 장비 선택 뷰

    /// <summary>
    /// Each of the five equipment positions has three parts: the root carries an
    /// ItemEnchantEquipSelected component that receives the equipped item, the Check object marks
    /// the item chosen for enhancement, and the Slot object is the parent under which
    /// SetEquipItemView builds item images. The Boost and Accessory groups are the ones filled for
    /// the footwear and ring categories in the switches below.
    /// </summary>
    public GameObject m_ObjWeapon;
    public GameObject m_ObjWeaponCheck;
    public GameObject m_ObjWeaponSlot;
    public GameObject m_ObjHead;
    public GameObject m_ObjHeadCheck;
    public GameObject m_ObjHeadSlot;
    public GameObject m_ObjArmor;
    public GameObject m_ObjArmorCheck;
    public GameObject m_ObjArmorSlot;
    public GameObject m_ObjBoost;
    public GameObject m_ObjBoostCheck;
    public GameObject m_ObjBoostSlot;
    public GameObject m_ObjAccessory;
    public GameObject m_ObjAccessoryCheck;
    public GameObject m_ObjAccessorySlot;

    /// <summary>
    /// Container for the whole normal-enhancement material area; SetNormalEnchanceMeterialView
    /// toggles it as one piece.
    /// </summary>
    public GameObject m_ObjItemSlot;

    /// <summary>
    /// Four material slots, each split into root, select mark, placeholder text, image case and
    /// info. Awake copies each kind of part into its own list in slot order, so index 0 to 3 of
    /// those lists is slot 1 to 4. The roots need an ItemEnchantMeterialLift component, which
    /// ClearMeteralItemObj and the material views call.
    /// </summary>
    public GameObject m_ObjMeterialSlot1;
    public GameObject m_ObjMeterialSlot1_SelectMark;
    public GameObject m_ObjMeterialSlot1_Text;
    public GameObject m_ObjMeterialSlot1_Case;
    public GameObject m_ObjMeterialSlot1_Info;

    public GameObject m_ObjMeterialSlot2;
    public GameObject m_ObjMeterialSlot2_SelectMark;
    public GameObject m_ObjMeterialSlot2_Text;
    public GameObject m_ObjMeterialSlot2_Case;
    public GameObject m_ObjMeterialSlot2_Info;

    public GameObject m_ObjMeterialSlot3;
    public GameObject m_ObjMeterialSlot3_SelectMark;
    public GameObject m_ObjMeterialSlot3_Text;
    public GameObject m_ObjMeterialSlot3_Case;
    public GameObject m_ObjMeterialSlot3_Info;

    public GameObject m_ObjMeterialSlot4;
    public GameObject m_ObjMeterialSlot4_SelectMark;
    public GameObject m_ObjMeterialSlot4_Text;
    public GameObject m_ObjMeterialSlot4_Case;
    public GameObject m_ObjMeterialSlot4_Info;

    /// <summary>
    /// The upgrade slot shows the item being enhanced; its Case child carries
    /// ItemEnchantSelectedItemLift and is the parent for the icons kept in m_UpgradeItemObjList.
    /// </summary>
    public GameObject m_ObjUpgradeSlot;
    public GameObject m_ObjUpgradeSlot_SelectMark;
    public GameObject m_ObjUpgradeSlot_Case;

    public GameObject m_ObjUpgradeSlot_Bonus;       //강화 찬스 이벤트 아이콘
    public GameObject m_ObjUpgradeSlot_BonusText;       //강화 찬스 이벤트 아이콘

    public GameObject m_ObjUpgradeSlot_Sale;         //강화 할인 이벤트 아이콘
    public GameObject m_ObjUpgradeSlot_SaleText;         //강화 할인 이벤트 아이콘

    /// <summary>
    /// SetCoinView hides this cost block while effects run and in the max-level and jewel views,
    /// and shows it again in the normal views.
    /// </summary>
    public GameObject m_ObjUpgradeSlot_Coin;         //강화 관련 비용표시

    public GameObject m_ObjUpgradeSlot_EnchantCoin_Title;
    public GameObject m_ObjUpgradeSlot_EnchantCoin;         //강화 비용

    public GameObject m_LabelAccumulationEnchant_Chance;        //강화 확률

    public GameObject m_ObjNormalEnchant_Tip;       //강화 팁 뷰
    /// <summary>
    /// Needs a UISlider; SetSuccessRate maps the clamped success chance onto its value.
    /// </summary>
    public GameObject m_ObjItemEnchanceRate;        //강화 확률 게이지



    public GameObject m_LabelNextItemInfo;  //강화된 아이템 정보 label
    
    public GameObject m_LabelNormalEchant_Step_TipText;      //강화 단계 (레이블로 변경)

    public GameObject m_LabelNormalEchant_full_TipText;  //강화가 모두 끝난 경우 표시하는 텍스트 뷰
    
    //UserCoin
    public GameObject m_LableUserCoin;                //유저의 보유중인 코인 표시 할 라벨
    
    //UserGem
    public GameObject m_LableUserGem;                 //유저의 보유중인 젬 표시 할 라벨

    public GameObject m_ObjSortBtn;                 //목록에 슬랏 정렬 버튼

    public GameObject m_LableListTitle;        //목록 타이틀

    /// <summary>
    /// The left and right buttons each have a root, an on sprite, an off overlay and three labels
    /// that SetLeftBtnText and SetGemBtnText keep on the same key. The left root carries
    /// ItemEnchant_NormalBtn_Click and the right root ItemEnchant_GemBtn_Click; both receive an off
    /// flag and an enchant type from SetLeftBtnView and SetGemEnchanceView.
    /// </summary>
    public GameObject m_ObjBackBtn;                 //backbutton
    public GameObject m_ObjLeftBtn;                 //왼쪽 버튼
    public GameObject m_ObjLeftOnBtn;               //왼쪽 버튼 텍스트
    public GameObject m_LabelLeftBtn_Text;               //왼쪽 버튼 텍스트
    public GameObject m_LabelLeftBtnOff_Text;               //왼쪽 버튼 텍스트
    public GameObject m_LabelLeftBtnOff_Back;               //왼쪽 버튼 텍스트
    public GameObject m_ObjLeftBtnOff;              //왼쪽 비활성 버튼

    public GameObject m_ObjRightBtn;                //오른쪽 버튼
    public GameObject m_ObjRightOnBtn;              //오른쪽 버튼 텍스트
    public GameObject m_LabelRightBtn_Text;              //오른쪽 버튼 텍스트
    public GameObject m_LabelRightBtnOff_Text;              //오른쪽 버튼 텍스트
    public GameObject m_LabelRightBtnOff_Back;              //오른쪽 버튼 텍스트
    public GameObject m_ObjRghtBtnOff;              //오른쪽 비활성 버튼

    public GameObject m_LabelGemCost;               //강화 비용

    /// <summary>
    /// The jewel button root also carries ItemEnchant_NormalBtn_Click; SetJewelBtn switches its on
    /// and off sprites and passes it the type and off flag.
    /// </summary>
    public GameObject m_ObjJewelBtn;               //오른쪽 버튼
    public GameObject m_ObjJewelOnBtn;             //오른쪽 버튼 텍스트
    public GameObject m_ObjJewelOffBtn;             //오른쪽 버튼 텍스트
    public GameObject m_ObjJewelBtn_Text;              //오른쪽 버튼 텍스트
    public GameObject m_ObjJewelBtnOff_Text;              //오른쪽 버튼 텍스트
    public GameObject m_ObjJewelBtnOff_BackText;              //오른쪽 버튼 텍스트

    public GameObject m_ObjJewelEnchant;            //젬 강화 Enchant

    public GameObject m_ObjSelectedItemName;        //젬 강화 아이템 이름
    public GameObject m_ObjSelectedItemCase;        //젬 강화 아이템 입력 Case

    /// <summary>
    /// Three jewel slots. Per slot, Lack is shown when the slot index is at or above the item's
    /// jewel slot maximum, Check when a jewel is confirmed there, the case is the parent for jewel
    /// images, and the root carries ItemEnchantJewelLift.
    /// </summary>
    public GameObject m_ObjJewelMeterialSlot1;      //젬 강화 아이템 슬랏
    public GameObject m_LabelJewelMeterialSlot1_Text;      //젬 강화 아이템 슬랏
    public GameObject m_ObjJewelMeterialSlot1_SelectMark;      //젬 강화 아이템 슬랏
    public GameObject m_ObjJewelMeterialSlot1_Check;      //젬 강화 아이템 슬랏 CheckMark
    public GameObject m_ObjJewelMeterialSlot1_Lack;      //젬 강화 아이템 슬랏 CheckMark
    public GameObject m_ObjJewelMeterialSlot1_case;      //젬 강화 아이템 슬랏 CheckMark

    public GameObject m_ObjJewelMeterialSlot2;      //젬 강화 아이템 슬랏
    public GameObject m_LabelJewelMeterialSlot2_Text;      //젬 강화 아이템 슬랏
    public GameObject m_ObjJewelMeterialSlot2_SelectMark;      //젬 강화 아이템 슬랏
    public GameObject m_ObjJewelMeterialSlot2_Check;      //젬 강화 아이템 슬랏 CheckMark
    public GameObject m_ObjJewelMeterialSlot2_Lack;      //젬 강화 아이템 슬랏 CheckMark
    public GameObject m_ObjJewelMeterialSlot2_case;      //젬 강화 아이템 슬랏 CheckMark

    public GameObject m_ObjJewelMeterialSlot3;      //젬 강화 아이템 슬랏
    public GameObject m_LabelJewelMeterialSlot3_Text;      //젬 강화 아이템 슬랏
    public GameObject m_ObjJewelMeterialSlot3_SelectMark;      //젬 강화 아이템 슬랏
    public GameObject m_ObjJewelMeterialSlot3_Check;      //젬 강화 아이템 슬랏 CheckMark
    public GameObject m_ObjJewelMeterialSlot3_Lack;      //젬 강화 아이템 슬랏 CheckMark
    public GameObject m_ObjJewelMeterialSlot3_case;      //젬 강화 아이템 슬랏 CheckMark

    /// <summary>
    /// Parents for the effect prefabs the effect methods instantiate; the normal effects go under
    /// m_ObjItemEnchantEffect and the jewel effect under m_ObjJewelEnchantEffect.
    /// </summary>
    public GameObject m_ObjItemEnchantEffect;      //젬 강화 성공 이펙트

    public GameObject m_ObjJewelEnchantEffect;      //젬 강화 성공 이펙트

    public GameObject m_ObjInfoLine;                //강화 정보 성공시..
    public GameObject m_ObjInfo;                    //강화 정보 성공시..



    //강화 비용 레이블
    public GameObject m_ObjCost;
    public GameObject m_LabelJewelEnchantCoinTitle;
    public GameObject m_LabelJewelEnchantCoin;

    //튜토리얼 마크
    public GameObject m_ObjTutorialEquipSelectMark;
    /// <summary>
    /// Together with the mark above, these nine marks enter m_NormalEnchantSelectMarkList in
    /// declaration order, so ViewTutorialGuide(1) shows the equip mark and ViewTutorialGuide(9) the
    /// second jewel slot mark.
    /// </summary>
    public GameObject m_ObjTutorialMeterialSelectMark;
    public GameObject m_ObjTutorialItemInfoSelectMark;
    public GameObject m_ObjTutorialEnchantBtnSelectMark;
    public GameObject m_ObjTutorialSelectedItemSelectMark;
    public GameObject m_ObjTutorialGemEnchantBtnEquipSelectMark;
    //젬 강화 튜토리얼
    public GameObject m_ObjTutorialJewelEnchantItemSelectedMark;
    public GameObject m_ObjTutorialJewelSlot01Mark;
    public GameObject m_ObjTutorialJewelSlot02Mark;

    //튜토리얼 Touch 블러킹 마크
    public GameObject m_ObjTouchObejctGuid01;
    /// <summary>
    /// Together with the first guide above, these six objects enter m_TouchObjectGuideList in
    /// order, so ViewTutorialTouchGuide accepts numbers 1 to 6.
    /// </summary>
    public GameObject m_ObjTouchObejctGuid02;
    public GameObject m_ObjTouchObejctGuid03;
    public GameObject m_ObjTouchObejctGuid04;
    public GameObject m_ObjTouchObejctGuid05;
    public GameObject m_ObjTouchObejctGuid06;

    //젬강화 시 젬 강화될 아이템 옵션 정보를 보여줌
    public GameObject m_ObjJewelItemInfoText;           //젬 강화시 젬갯수와 장착된 아이템에서 젬 갯수에 따라 강화되는 옵션을 보여줌



    /// <summary>
    /// The panels need a UIPanel (its scroll position is reset through Set_Scroll_Pos_Y) and the
    /// grids need ItemEnchantItemScrollGrid or ItemEnchantJewelScrollGrid respectively.
    /// </summary>
    public GameObject m_ObjScrollItemPanel;     //Item Normal Scroll UI Panel
    public GameObject m_ObjScrollItemGrid;      //Item Normal Scroll gird

    public GameObject m_ObjScrollJewelPanel;    //Jewel Scroll UI Panel
    public GameObject m_ObjScrollJewelGrid;     //Jewel Scroll UI Panel

    public GameObject m_ObjScrollRoulettePanel; //Roulette Scroll Panel, 메테리얼을 강화 성공 시 해당 정보를 보여주는 용도
    public GameObject m_ObjScrollRouletteGrid; 

    /// <summary>
    /// Holds the most recent jewel effect instance; JewelEnchantEffect overwrites it and
    /// DestroyJewelEnchantEffect destroys whatever it holds.
    /// </summary>
    private GameObject m_ObjJewelEffectInfo;      //GamObjectInfo 

    #endregion View

    #region DataList
    //튜토리얼 강화 가이드 이미지 리스트
    private List<GameObject> m_NormalEnchantSelectMarkList = new List<GameObject>();

    //튜토리얼 가이드 Touch Block 이미지 리스트
    private List<GameObject> m_TouchObjectGuideList = new List<GameObject>();    
    
    //강화 서브 재료 선택 Mark List
    private List<GameObject> m_NormalEnchaceMeterialSelectMark = new List<GameObject>();

    //강화 서브 재료 선택 Case List
    private List<GameObject> m_NormalEnchaceMeterialCaseView = new List<GameObject>();

    //강화 서브 재료 Slot List
    private List<GameObject> m_NormalEnchaceMeterislSlot = new List<GameObject>();

    //ItemController 관리 대상 장비 Dictionary
    private Dictionary<int, GameObject> m_EquipItemDictionary = new Dictionary<int, GameObject>();

    //강화 아이템 이미지 목록
    private List<GameObject> m_UpgradeItemObjList = new List<GameObject>();

    //상단 장착 아이템 이미지 목록
    private List<GameObject> m_EquipItemObjListWeapon = new List<GameObject>();
    /// <summary>
    /// One image list per equipment category, filled by SetEquipItemView from SetItemCaseImage
    /// results and emptied by InitEquipItemList; UpdateEquipItemView reads only element 0 of each
    /// list.
    /// </summary>
    private List<GameObject> m_EquipItemObjListHead = new List<GameObject>();
    private List<GameObject> m_EquipItemObjListArmor = new List<GameObject>();
    private List<GameObject> m_EquipItemObjListBoots = new List<GameObject>();
    private List<GameObject> m_EquipItemObjListRing = new List<GameObject>();

    /// <summary>
    /// Collects the images built for every filled material slot so ClearMeteralItemObj can destroy
    /// them before the next rebuild.
    /// </summary>
    private List<GameObject> m_MeterialObjList = new List<GameObject>();    //하단 강화버튼 클릭 재료 List 

    //젬강화 젬 슬롯 리스트
    private List<GameObject> m_JewelItemObjList = new List<GameObject>();   //젬강화후 SelectedItem Case에 보여지는 아이템 List
    /// <summary>
    /// The lack, check and case lists are parallel, with three entries each in jewel slot order.
    /// </summary>
    private List<GameObject> m_JewelSlotLackList = new List<GameObject>();  //젬강화시 보여지는 젬 슬롯의 List
    private List<GameObject> m_JewelSlotCheckList = new List<GameObject>(); //젬강화 했을 때 젬이 채워진 슬롯 표시 Check List
    private List<GameObject> m_JewelSlotCaseList = new List<GameObject>();  //젬강화 후 채워진 젬 case 표시 Case List

    /// <summary>
    /// Accumulates jewel images across slots; DestoryJeweMeterialImg destroys and clears them at
    /// the start of every SetJewelMeterialView.
    /// </summary>
    private List<GameObject> m_JewelSlotImgList = new List<GameObject>();   //젬강화 후 채워진 젬 이미지 표시 List

    private List<GameObject> m_JewelSlotMarkList = new List<GameObject>();   //젬강화 시 갯수 입력 List

    private List<GameObject> m_JewelSlotText = new List<GameObject>();  //젬 강화에서 젬 장착 위한 텍스트

    /// <summary>
    /// Entries carry ItemEnchantJewelLift; SetConfirmJewelListSlot clears all of them and then
    /// assigns confirmed jewels from index 0.
    /// </summary>
    private List<GameObject> m_JewelSlotList = new List<GameObject>();  //젬 강화에서 젬 장착 위한 List

    //강화에서 Meterial이 없을때 보여지는 List
    private List<GameObject> m_EnchanceItemMaterialText = new List<GameObject>();

    //젬강화에서 Meterial이 없을때 보여지는 List
    private List<GameObject> m_JewelItemMaterialText = new List<GameObject>();

    //아이템 목록
    private ArrayList m_ObjScrollItemList = new ArrayList();

    //젬 목록
    private ArrayList m_ObjScrollJewelList = new ArrayList();

    //룰렛 목록
    private List<GameObject> m_RouletteScrollList = new List<GameObject>();
    
    //룰렛 타입 목록
    private List<ItemEnchantRoulette.ROULETTETYPE> m_RouletteType = new List<ItemEnchantRoulette.ROULETTETYPE>(20);

    //강화주문서 Slider Fix
    const float m_SliderFix = 0.13f;
    #endregion DataList

    #region Tutorial Method
    /// <summary>
    /// Forwards the tutorial type to the TutorialQuickInfo on m_ObjTutorial.
    /// </summary>
    public void SetTutorialType(TutorialQuickInfo.TUTORIAL_TYPE _Type)
    {
        m_ObjTutorial.GetComponent<TutorialQuickInfo>().SetTutorialType(_Type);
    }
    #endregion  Tutorial Method

    #region InitView
    /// <summary>
    /// Resets selection state when the screen is reopened: empties the equipment-to-check-mark map
    /// and the five equipped-item components, destroys the upgrade icon, equipment images and
    /// material images, resets the material slots, and tells the item grid to Destroy_Card. The
    /// scroll row objects themselves stay; DestoryScroll removes those.
    /// </summary>
    public void InitItemEnchantController()
    {
        ClearEquipItemDictionary();
        DestoryUpgradeItemIcon();

        InitEquipItemList();
        ClearMeteralItemObj();
        m_ObjScrollItemGrid.GetComponent<ItemEnchantItemScrollGrid>().Destroy_Card();
    }

    /// <summary>
    /// Destroys the material images first, then calls InitSetItem on each of the four slot
    /// components, so the slots are emptied even when no image was built. The list is cleared last
    /// because Destroy only marks the objects for removal.
    /// </summary>
    private void ClearMeteralItemObj()
    {
        for (int i = 0; i < m_MeterialObjList.Count; i++)
        {
            Destroy(m_MeterialObjList[i]);
        }
        for (int i = 0; i < m_NormalEnchaceMeterislSlot.Count; i++)
        {
            m_NormalEnchaceMeterislSlot[i].GetComponent<ItemEnchantMeterialLift>().InitSetItem();
        }

        m_MeterialObjList.Clear();
    }

    /// <summary>
    /// The add order below fixes list indexes, which every index-based method relies on. Unity
    /// calls Awake before other methods on this component, so public methods that index these lists
    /// work only after it has run.
    /// </summary>
    private void Awake()
    {
        //메테리얼 텍스트적용
        LocalizeManager.instance.SetLocalTextKey(m_ObjMeterialSlot1_Text.gameObject, String_Define.T_String.TB_USE_ITEM);
        LocalizeManager.instance.SetLocalTextKey(m_ObjMeterialSlot2_Text.gameObject, String_Define.T_String.TB_USE_ITEM);
        LocalizeManager.instance.SetLocalTextKey(m_ObjMeterialSlot3_Text.gameObject, String_Define.T_String.TB_USE_ITEM);
        LocalizeManager.instance.SetLocalTextKey(m_ObjMeterialSlot4_Text.gameObject, String_Define.T_String.TB_USE_ITEM);
        
        // Index i here is material slot i; the material views hide the first Count texts and show
        // the rest.
        m_EnchanceItemMaterialText.Add(m_ObjMeterialSlot1_Text);
        m_EnchanceItemMaterialText.Add(m_ObjMeterialSlot2_Text);
        m_EnchanceItemMaterialText.Add(m_ObjMeterialSlot3_Text);
        m_EnchanceItemMaterialText.Add(m_ObjMeterialSlot4_Text);
        
        //강화 필요 골드 텍스트 적용
        LocalizeManager.instance.SetLocalTextKey(m_ObjUpgradeSlot_EnchantCoin_Title.gameObject, String_Define.T_String.TB_UPGRADECENTER_COST);
        LocalizeManager.instance.SetLocalTextKey(m_LabelJewelEnchantCoinTitle.gameObject, String_Define.T_String.TB_UPGRADECENTER_COST);

        //Meterial 텍스트 적용
        LocalizeManager.instance.SetLocalTextKey(m_LabelJewelMeterialSlot1_Text.gameObject, String_Define.T_String.TB_USE_ITEM);
        LocalizeManager.instance.SetLocalTextKey(m_LabelJewelMeterialSlot2_Text.gameObject, String_Define.T_String.TB_USE_ITEM);
        LocalizeManager.instance.SetLocalTextKey(m_LabelJewelMeterialSlot3_Text.gameObject, String_Define.T_String.TB_USE_ITEM);
        
        // Same order as the three jewel slots; SetJewelMeterialView and JeweResetViewInit index it
        // by slot.
        m_JewelItemMaterialText.Add(m_LabelJewelMeterialSlot1_Text);
        m_JewelItemMaterialText.Add(m_LabelJewelMeterialSlot2_Text);
        m_JewelItemMaterialText.Add(m_LabelJewelMeterialSlot3_Text);

        //젬 강화 텍스트 적용
        LocalizeManager.instance.SetLocalTextKey(m_ObjJewelBtn_Text.gameObject, String_Define.T_String.TB_UC_UPGRADE_START);
        LocalizeManager.instance.SetLocalTextKey(m_ObjJewelBtnOff_Text.gameObject, String_Define.T_String.TB_UC_UPGRADE_START);
        LocalizeManager.instance.SetLocalTextKey(m_ObjJewelBtnOff_BackText.gameObject, String_Define.T_String.TB_UC_UPGRADE_START);

    
        //강화 메테리얼 Mark List
        m_NormalEnchaceMeterialSelectMark.Add(m_ObjMeterialSlot1_SelectMark);
        m_NormalEnchaceMeterialSelectMark.Add(m_ObjMeterialSlot2_SelectMark);
        m_NormalEnchaceMeterialSelectMark.Add(m_ObjMeterialSlot3_SelectMark);
        m_NormalEnchaceMeterialSelectMark.Add(m_ObjMeterialSlot4_SelectMark);

        //강화 메테리얼 Check List
        m_NormalEnchaceMeterialCaseView.Add(m_ObjMeterialSlot1_Case);
        m_NormalEnchaceMeterialCaseView.Add(m_ObjMeterialSlot2_Case);
        m_NormalEnchaceMeterialCaseView.Add(m_ObjMeterialSlot3_Case);
        m_NormalEnchaceMeterialCaseView.Add(m_ObjMeterialSlot4_Case);

        //강화 메테리얼 SlotList
        m_NormalEnchaceMeterislSlot.Add(m_ObjMeterialSlot1);
        m_NormalEnchaceMeterislSlot.Add(m_ObjMeterialSlot2);
        m_NormalEnchaceMeterislSlot.Add(m_ObjMeterialSlot3);
        m_NormalEnchaceMeterislSlot.Add(m_ObjMeterialSlot4);

        //아이템 Next단계 폰트 적용
        LocalizeManager.instance.SetLaocalizeFont(m_LabelNextItemInfo);

        //젬강화 슬롯 체크 ObjList
        m_JewelSlotLackList.Add(m_ObjJewelMeterialSlot1_Lack);
        m_JewelSlotLackList.Add(m_ObjJewelMeterialSlot2_Lack);
        m_JewelSlotLackList.Add(m_ObjJewelMeterialSlot3_Lack);

        m_JewelSlotCheckList.Add(m_ObjJewelMeterialSlot1_Check);
        m_JewelSlotCheckList.Add(m_ObjJewelMeterialSlot2_Check);
        m_JewelSlotCheckList.Add(m_ObjJewelMeterialSlot3_Check);

        m_JewelSlotCaseList.Add(m_ObjJewelMeterialSlot1_case);
        m_JewelSlotCaseList.Add(m_ObjJewelMeterialSlot2_case);
        m_JewelSlotCaseList.Add(m_ObjJewelMeterialSlot3_case);

        //젬 강화 슬롯 선택 Mark ObjList
        m_JewelSlotMarkList.Add(m_ObjJewelMeterialSlot1_SelectMark);
        m_JewelSlotMarkList.Add(m_ObjJewelMeterialSlot2_SelectMark);
        m_JewelSlotMarkList.Add(m_ObjJewelMeterialSlot3_SelectMark);

        //아이템 강화 슬롯 텍스트
        m_JewelSlotText.Add(m_LabelJewelMeterialSlot1_Text);
        m_JewelSlotText.Add(m_LabelJewelMeterialSlot2_Text);
        m_JewelSlotText.Add(m_LabelJewelMeterialSlot3_Text);

        //젬 강화 슬롯 리스트
        m_JewelSlotList.Add(m_ObjJewelMeterialSlot1);
        m_JewelSlotList.Add(m_ObjJewelMeterialSlot2);
        m_JewelSlotList.Add(m_ObjJewelMeterialSlot3);
        
        //튜토리얼 가이드 이미지 리스트
        m_NormalEnchantSelectMarkList.Add(m_ObjTutorialEquipSelectMark);
        m_NormalEnchantSelectMarkList.Add(m_ObjTutorialMeterialSelectMark);
        m_NormalEnchantSelectMarkList.Add(m_ObjTutorialItemInfoSelectMark);
        m_NormalEnchantSelectMarkList.Add(m_ObjTutorialEnchantBtnSelectMark);
        m_NormalEnchantSelectMarkList.Add(m_ObjTutorialSelectedItemSelectMark);
        m_NormalEnchantSelectMarkList.Add(m_ObjTutorialGemEnchantBtnEquipSelectMark);
        m_NormalEnchantSelectMarkList.Add(m_ObjTutorialJewelEnchantItemSelectedMark);
        m_NormalEnchantSelectMarkList.Add(m_ObjTutorialJewelSlot01Mark);
        m_NormalEnchantSelectMarkList.Add(m_ObjTutorialJewelSlot02Mark);

        //튜토리얼 가이드 이미지 표시 해제
        InitTutorialGuide();

        //튜토리얼 Touch 블러킹 가이드 리스트
        m_TouchObjectGuideList.Add(m_ObjTouchObejctGuid01);
        m_TouchObjectGuideList.Add(m_ObjTouchObejctGuid02);
        m_TouchObjectGuideList.Add(m_ObjTouchObejctGuid03);
        m_TouchObjectGuideList.Add(m_ObjTouchObejctGuid04);
        m_TouchObjectGuideList.Add(m_ObjTouchObejctGuid05);
        m_TouchObjectGuideList.Add(m_ObjTouchObejctGuid06);

        //튜토리얼 Touch Block 가이드 표시 해제
        InitTutorialTouchGuide();

        //젬강화 아이템 정보창 폰트 적용
        LocalizeManager.instance.SetLaocalizeFont(m_ObjJewelItemInfoText);
        // Starts empty so no stale option text shows before SetJewelEnchantItemOption fills it.
        m_ObjJewelItemInfoText.GetComponent<UILabel>().text = string.Empty;
    }

    /// <summary>
    /// Deactivates all nine tutorial guide marks; called from Awake right after the list is filled
    /// and before any single guide is shown.
    /// </summary>
    private void InitTutorialGuide()
    {
        for (int i = 0; i < m_NormalEnchantSelectMarkList.Count; i++)
        {
            m_NormalEnchantSelectMarkList[i].SetActive(false);
        }
    }

    /// <summary>
    /// Hides all guides and then sets one by its 1-based number, so at most one is visible;
    /// ViewTutorialGuide(2, true) shows index 1, the material mark, and passing false leaves every
    /// guide hidden. Numbers outside 1 to 9 throw.
    /// </summary>
    public void ViewTutorialGuide(int _Guide, bool _Visible)
    {
        InitTutorialGuide();
        m_NormalEnchantSelectMarkList[(_Guide - 1)].SetActive(_Visible);
    }

    /// <summary>
    /// Same pattern as InitTutorialGuide for the six touch-blocking guides.
    /// </summary>
    public void  InitTutorialTouchGuide()
    {
        for (int i = 0; i < m_TouchObjectGuideList.Count; i++)
        {
            m_TouchObjectGuideList[i].SetActive(false);
        }
    }

    /// <summary>
    /// 1-based like ViewTutorialGuide; valid numbers are 1 to 6, and passing false just hides every
    /// touch guide.
    /// </summary>
    public void ViewTutorialTouchGuide(int _Guide, bool _Visible)
    {
        InitTutorialTouchGuide();
        m_TouchObjectGuideList[(_Guide - 1)].SetActive(_Visible);
    }
    
    //Destroy 
    public void DestoryScroll()
    {
        ResetJewelEnchantScroll();

        m_ObjScrollJewelGrid.GetComponent<ItemEnchantJewelScrollGrid>().Destroy_Card();

        for (int i = 0; i < m_ObjScrollJewelList.Count; i++)
        {
            Destroy((GameObject)m_ObjScrollJewelList[i]);
        }
        m_ObjScrollJewelList.Clear();


        ResetNormalEnchantScroll();

        m_ObjScrollItemGrid.GetComponent<ItemEnchantItemScrollGrid>().Destroy_Card();

        for (int i = 0; i < m_ObjScrollItemList.Count; i++)
        {
            Destroy((GameObject)m_ObjScrollItemList[i]);
        }
        m_ObjScrollItemList.Clear();
    }

    /// <summary>
    /// Puts the item panel back at its fixed local position (345, -20) and scrolls it to the top,
    /// so a refilled list starts at row 1.
    /// </summary>
    private void ResetNormalEnchantScroll()
    {
        m_ObjScrollItemPanel.transform.localPosition = new Vector3(345.0f, -20f, 0.0f);
        m_ObjScrollItemPanel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(0);
    }

    /// <summary>
    /// Showing the item list hides the jewel list and hiding it shows the jewel list, because the
    /// jewel panel gets the opposite flag; callers that want both hidden call
    /// SetJewelListScrollVisible(false) afterwards.
    /// </summary>
    public void SetItemListScrollVisible(bool _Visible)
    {
        ResetNormalEnchantScroll();

        m_ObjScrollItemPanel.SetActive(_Visible);

        SetJewelListScrollVisible(!_Visible);
    }


    private void ResetJewelEnchantScroll()
    {
        m_ObjScrollJewelPanel.transform.localPosition = new Vector3(345f, -20f, 0.0f);
        m_ObjScrollJewelPanel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(0);
    }

    public void SetJewelListScrollVisible(bool _Visible)
    {
        ResetJewelEnchantScroll();

        m_ObjScrollJewelPanel.SetActive(_Visible);
    }

    /// <summary>
    /// Refills the rows CreateJewelScroll already built instead of instantiating new ones, and does
    /// nothing while no rows exist. It indexes rows 0 to 8, so it depends on the nine rows the
    /// Create method makes.
    /// </summary>
    public void UpdateJewelScroll()
    {
        ResetJewelEnchantScroll();
        if (m_ObjScrollJewelList.Count > 0)
        {
            int value = 0;

            List<ItemManager.ItemDto> item_list = ItemEnchantManager.instance.GetJewelEnchantManager().GetJewelList();

            int iCnt = item_list.Count;
            // Three items per row and nine rows give a cap of 27; items beyond that are not given
            // a row here, though the grid still receives the full list below.
            if (iCnt > 27)
            {
                iCnt = 27;
            }
            if (ItemEnchantManager.instance.GetScrollContents() != null)
            {
                // Each row takes the item list and its starting index. Example: 10 jewels give j =
                // 0, 3, 6, 9, filling 4 rows (the last holding one jewel), so value ends at 4.
                for (int j = 0; j < iCnt; j += 3)
                {
                    ((GameObject)m_ObjScrollJewelList[value]).GetComponent<MeterialItemListInfo>().SetItemListInfo(item_list, j, ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_ENCHANT);
                    value++;
                }
            }

            // Pads the remaining rows with empty content. Continuing the example, rows 4 to 8 get
            // SetEmptyItemList, so all nine rows are redrawn.
            if (value < 9)
            {
                for (int j = value; j < 9; j++)
                {
                    ((GameObject)m_ObjScrollJewelList[j]).GetComponent<MeterialItemListInfo>().SetEmptyItemList();
                    value++;
                }
            }

            // The grid gets the whole uncapped list plus the enchant type, independent of the row
            // filling above.
            m_ObjScrollJewelGrid.GetComponent<ItemEnchantJewelScrollGrid>().Item_Setting(item_list, ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_ENCHANT);
        }
    }

    /// <summary>
    /// Builds the jewel list rows: one row per three jewels, capped at nine, then empty rows up to
    /// nine in total. When GetScrollContents returns null no rows are built, yet SetArray and
    /// Item_Setting still run with the empty list.
    /// </summary>
    public void CreateJewelScroll()
    {
        int value = 0;
        List<ItemManager.ItemDto> item_list = ItemEnchantManager.instance.GetJewelEnchantManager().GetJewelList();

        int iCnt = item_list.Count;
        if (iCnt > 27)
        {
            iCnt = 27;
        }

        if (ItemEnchantManager.instance.GetScrollContents() != null)
        {
            for (int i = 0; i < iCnt; i += 3)
            {
                // Rows stack downward 135 units apart; the fourth row (value 3) sits at y = -405.
                Vector3 v = new Vector3(0, value * -135, 0);
                GameObject SlotInstantiatePrefab = Instantiate(ItemEnchantManager.instance.GetScrollContents(), new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;

                // The instance is parented to the grid first, and local position and scale are
                // then set explicitly so the row lands at its slot with unit scale regardless of
                // where it was instantiated.
                SlotInstantiatePrefab.transform.parent = m_ObjScrollJewelGrid.transform;
                SlotInstantiatePrefab.transform.localPosition = v;
                SlotInstantiatePrefab.transform.localScale = new Vector3(1, 1, 1);

                // Links the row to the scroll panel so dragging the row scrolls the jewel panel.
                SlotInstantiatePrefab.GetComponent<UIDragPanelContents>().panel = m_ObjScrollJewelPanel.GetComponent<UIPanel>();
                SlotInstantiatePrefab.GetComponent<MeterialItemListInfo>().SetItemListInfo(item_list, i, ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_ENCHANT);                               //연결된 ItemIndex List를 기준으로 카드 UI등록

                value++;
                m_ObjScrollJewelList.Add(SlotInstantiatePrefab);
            }

            if (value < 9)
            {
                for (int i = value; i < 9; i++)
                {
                    // The y offset uses value, which carries on from the filled rows, so empty
                    // rows continue below them; with 4 filled rows the first empty row goes to y =
                    // -540.
                    Vector3 v = new Vector3(0, value * -135, 0);
                    GameObject SlotInstantiatePrefab = Instantiate(ItemEnchantManager.instance.GetScrollContents(), new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;

                    SlotInstantiatePrefab.transform.parent = m_ObjScrollJewelGrid.transform;
                    SlotInstantiatePrefab.transform.localPosition = v;
                    SlotInstantiatePrefab.transform.localScale = new Vector3(1, 1, 1);

                    SlotInstantiatePrefab.GetComponent<UIDragPanelContents>().panel = m_ObjScrollJewelPanel.GetComponent<UIPanel>();
                    SlotInstantiatePrefab.GetComponent<MeterialItemListInfo>().SetEmptyItemList();

                    value++;
                    m_ObjScrollJewelList.Add(SlotInstantiatePrefab);
                }
            }
        }

        // The grid receives the ArrayList itself, so later changes to m_ObjScrollJewelList are
        // seen by the grid.
        m_ObjScrollJewelGrid.GetComponent<ItemEnchantJewelScrollGrid>().SetArray(m_ObjScrollJewelList);
        m_ObjScrollJewelGrid.GetComponent<ItemEnchantJewelScrollGrid>().Item_Setting(item_list, ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_ENCHANT);
    }

    /// <summary>
    /// Refills existing item rows. With bLock true, a new list holding only items whose bLock is
    /// false is built and used, so the list the manager returned is left unchanged. Like
    /// UpdateJewelScroll it does nothing before CreateItemScroll has built rows.
    /// </summary>
    public void UpdateItemScroll(bool bLock = false)
    {
        ResetNormalEnchantScroll();
        if (m_ObjScrollItemList.Count > 0)
        {
            int value = 0;

            List<ItemManager.ItemDto> item_list;

            //UpgradeCenter에서 사용할 시 잠금 아이템 제거
            if (!bLock)
            {
                item_list = ItemEnchantManager.instance.GetNormalEnchantManager().GetUserHaveItem();
            }
            else
            {
                item_list = ItemEnchantManager.instance.GetNormalEnchantManager().GetUserHaveItem();
                List<ItemManager.ItemDto> tempItem_list = new List<ItemManager.ItemDto>();

                for (int i = 0; i < item_list.Count; i++)
                {
                    if (!item_list[i].bLock)
                    {
                        tempItem_list.Add(item_list[i]);
                    }
                }

                item_list = tempItem_list;
            }

            // Same 27-item cap and three-per-row fill as the jewel scroll; 5 unlocked items give
            // rows 0 and 1 filled and rows 2 to 8 emptied.
            int iCnt = item_list.Count;
            if (iCnt > 27)
            {
                iCnt = 27;
            }

            if (ItemEnchantManager.instance.GetScrollContents() != null)
            {
                for (int j = 0; j < iCnt; j += 3)
                {
                    ((GameObject)m_ObjScrollItemList[value]).GetComponent<MeterialItemListInfo>().SetItemListInfo(item_list, j, ItemEnchantManager.ITEMENCHANT_TYPE.NORMAL_ENCHANT);
                    value++;
                }
            }

            if (value < 9)
            {
                for (int j = value; j < 9; j++)
                {
                    ((GameObject)m_ObjScrollItemList[j]).GetComponent<MeterialItemListInfo>().SetEmptyItemList();
                    value++;
                }
            }

            m_ObjScrollItemGrid.GetComponent<ItemEnchantItemScrollGrid>().Item_Setting(item_list, ItemEnchantManager.ITEMENCHANT_TYPE.NORMAL_ENCHANT);
        }
    }

    /// <summary>
    /// Item version of CreateJewelScroll with identical row layout and padding. It takes the
    /// unfiltered owned-item list; filtering locked items happens only in UpdateItemScroll.
    /// </summary>
    public void CreateItemScroll()
    {
        int value = 0;
        List<ItemManager.ItemDto> item_list = ItemEnchantManager.instance.GetNormalEnchantManager().GetUserHaveItem();

        int iCnt = item_list.Count;
        if (iCnt > 27)
        {
            iCnt = 27;
        }

        if (ItemEnchantManager.instance.GetScrollContents() != null)
        {
            for (int i = 0; i < iCnt; i += 3)
            {
                Vector3 v = new Vector3(0, value * -135, 0);
                GameObject SlotInstantiatePrefab = Instantiate(ItemEnchantManager.instance.GetScrollContents(), new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;

                SlotInstantiatePrefab.transform.parent = m_ObjScrollItemGrid.transform;
                SlotInstantiatePrefab.transform.localPosition = v;
                SlotInstantiatePrefab.transform.localScale = new Vector3(1, 1, 1);

                SlotInstantiatePrefab.GetComponent<UIDragPanelContents>().panel = m_ObjScrollItemPanel.GetComponent<UIPanel>();
                SlotInstantiatePrefab.GetComponent<MeterialItemListInfo>().SetItemListInfo(item_list, i, ItemEnchantManager.ITEMENCHANT_TYPE.NORMAL_ENCHANT);                               //연결된 ItemIndex List를 기준으로 카드 UI등록

                value++;
                m_ObjScrollItemList.Add(SlotInstantiatePrefab);
            }

            if (value < 9)
            {
                for (int i = value; i < 9; i++)
                {
                    Vector3 v = new Vector3(0, value * -135, 0);
                    GameObject SlotInstantiatePrefab = Instantiate(ItemEnchantManager.instance.GetScrollContents(), new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;

                    SlotInstantiatePrefab.transform.parent = m_ObjScrollItemGrid.transform;
                    SlotInstantiatePrefab.transform.localPosition = v;
                    SlotInstantiatePrefab.transform.localScale = new Vector3(1, 1, 1);

                    SlotInstantiatePrefab.GetComponent<UIDragPanelContents>().panel = m_ObjScrollItemPanel.GetComponent<UIPanel>();
                    SlotInstantiatePrefab.GetComponent<MeterialItemListInfo>().SetEmptyItemList();

                    value++;
                    m_ObjScrollItemList.Add(SlotInstantiatePrefab);
                }
            }
        }

        m_ObjScrollItemGrid.GetComponent<ItemEnchantItemScrollGrid>().SetArray(m_ObjScrollItemList);
        m_ObjScrollItemGrid.GetComponent<ItemEnchantItemScrollGrid>().Item_Setting(item_list, ItemEnchantManager.ITEMENCHANT_TYPE.NORMAL_ENCHANT);
    }

    /// <summary>
    /// Empties the item-id map and passes null to each of the five equipment components, so no
    /// position keeps an item from an earlier selection.
    /// </summary>
    private void ClearEquipItemDictionary()
    {
        m_EquipItemDictionary.Clear();

        m_ObjWeapon.GetComponent<ItemEnchantEquipSelected>().SetItem(null);
        m_ObjHead.GetComponent<ItemEnchantEquipSelected>().SetItem(null);
        m_ObjArmor.GetComponent<ItemEnchantEquipSelected>().SetItem(null);
        m_ObjBoost.GetComponent<ItemEnchantEquipSelected>().SetItem(null);
        m_ObjAccessory.GetComponent<ItemEnchantEquipSelected>().SetItem(null);
    }

    //장착된 아이템 매칭, EquipItemButton 데이터 세팅
    public void InitEquipItemInfo(bool _JewelEnhant = false)
    {
        // Maps each equipped item's id to the check mark of its equipment position and hands the
        // item to that position's component. With the flag set it reads the jewel tutorial
        // equipment list instead of the user's equipment; either way it runs only when the user
        // equipment list is not null.
        if (ItemEnchantManager.instance.GetNormalEnchantManager().GetUserEquipList() != null)
        {
            List<ItemManager.ItemDto> item_list;
            if (!_JewelEnhant)
            {
                item_list = ItemEnchantManager.instance.GetNormalEnchantManager().GetUserEquipList();
            }
            else
            {
                item_list = ItemEnchantManager.instance.GetJewelEnchantManager().GetJewelEnchantTutorialEquipItemList();
            }
            ClearEquipItemDictionary();

            for (int i = 0; i < item_list.Count; i++)
            {
                // Items whose static id has no drop-table entry are skipped, as are categories
                // outside the five handled cases.
                if (ItemEnchantManager.instance.GetNormalEnchantManager().GetDropItemInfo(item_list[i].iStaticItemId) != null)
                {
                    ItemManager.DropItemTable drop_item_table = ItemEnchantManager.instance.GetNormalEnchantManager().GetDropItemInfo(item_list[i].iStaticItemId);
                    switch ((Game_Ui_Controller.ITEM_TAB)drop_item_table.iCategory)
                    {
                        case Game_Ui_Controller.ITEM_TAB.ITEM_TAB_WEAPON:
                            // Dictionary.Add throws on a repeated key, so each iItemId may appear
                            // once in the list. The check mark starts hidden and is shown later
                            // through SetItemEquipCheckView.
                            m_EquipItemDictionary.Add(item_list[i].iItemId, m_ObjWeaponCheck);
                            m_ObjWeapon.GetComponent<ItemEnchantEquipSelected>().SetItem(item_list[i]);
                            m_ObjWeaponCheck.SetActive(false);
                            break;
                        case Game_Ui_Controller.ITEM_TAB.ITEM_TAB_HEAD:
                            m_EquipItemDictionary.Add(item_list[i].iItemId, m_ObjHeadCheck);
                            m_ObjHead.GetComponent<ItemEnchantEquipSelected>().SetItem(item_list[i]);
                            m_ObjHeadCheck.SetActive(false);
                            break;
                        case Game_Ui_Controller.ITEM_TAB.ITEM_TAB_ARMOR:
                            m_EquipItemDictionary.Add(item_list[i].iItemId, m_ObjArmorCheck);
                            m_ObjArmor.GetComponent<ItemEnchantEquipSelected>().SetItem(item_list[i]);
                            m_ObjArmorCheck.SetActive(false);
                            break;
                        case Game_Ui_Controller.ITEM_TAB.ITEM_TAB_FOOTWEAR:
                            m_EquipItemDictionary.Add(item_list[i].iItemId, m_ObjBoostCheck);
                            m_ObjBoost.GetComponent<ItemEnchantEquipSelected>().SetItem(item_list[i]);
                            m_ObjBoostCheck.SetActive(false);
                            break;
                        case Game_Ui_Controller.ITEM_TAB.ITEM_TAB_RING:
                            m_EquipItemDictionary.Add(item_list[i].iItemId, m_ObjAccessoryCheck);
                            m_ObjAccessory.GetComponent<ItemEnchantEquipSelected>().SetItem(item_list[i]);
                            m_ObjAccessoryCheck.SetActive(false);
                            break;
                    }
                }

            }
        }
    }


    //UserCoin
    private void SetUserCoinText()
    {
        m_LableUserCoin.GetComponent<UILabel>().text = UserManager.instance.UserInfoValue.iUserCoin.ToString();
    }


    //유저젬 표시
    private void SetUserGemText()
    {
        m_LableUserGem.GetComponent<UILabel>().text = UserManager.instance.UserInfoValue.iUserGem.ToString();
    }

    //강화 단계 표시
    private void SetStepText(String_Define.T_String _StringKey)
    {
        LocalizeManager.instance.SetLocalTextKey(m_LabelNormalEchant_Step_TipText, _StringKey);
    }

    //강화 타이틀 텍스트표시
    private void SetListTitleText(String_Define.T_String _StringKey)
    {
        LocalizeManager.instance.SetLocalTextKey(m_LableListTitle, _StringKey);
    }

    //상단 장착 아이템 이미지 제거
    private void InitEquipItemList()
    {
        // Destroys the images of all five equipment positions so SetEquipItemView can rebuild them
        // without duplicates.
        DestroyEquipItemObjList(m_EquipItemObjListWeapon);
        DestroyEquipItemObjList(m_EquipItemObjListHead);
        DestroyEquipItemObjList(m_EquipItemObjListArmor);
        DestroyEquipItemObjList(m_EquipItemObjListBoots);
        DestroyEquipItemObjList(m_EquipItemObjListRing);
    }

    /// <summary>
    /// Destroys every object in the given list and then clears it, so the list can be refilled.
    /// </summary>
    private void DestroyEquipItemObjList(List<GameObject> _ObjList)
    {
        for (int i = 0; i < _ObjList.Count; i++)
        {
            Destroy(_ObjList[i]);
        }
        _ObjList.Clear();
    }

    //상단 장착 아이템 이미지 표시
    public void SetEquipItemView(bool _JewelEnhant = false)
    {
        // Rebuilds the equipment images from scratch, reading the same two sources as
        // InitEquipItemInfo and placing each item's images under its position's slot by category.
        InitEquipItemList();

        if (ItemEnchantManager.instance.GetNormalEnchantManager().GetUserEquipList() != null)
        {
            List<ItemManager.ItemDto> item_list;
            if (!_JewelEnhant)
            {
                item_list = ItemEnchantManager.instance.GetNormalEnchantManager().GetUserEquipList();
            }
            else
            {
                item_list = ItemEnchantManager.instance.GetJewelEnchantManager().GetJewelEnchantTutorialEquipItemList();
            }

            for (int i = 0; i < item_list.Count; i++)
            {
                ItemManager.DropItemTable drop_item_table;
                if (!_JewelEnhant)
                {
                    drop_item_table = ItemEnchantManager.instance.GetNormalEnchantManager().GetDropItemInfo(item_list[i].iStaticItemId);
                }
                else
                {
                    // In the jewel tutorial path the table comes from ItemManager's drop-item
                    // cache rather than the normal manager; items with no table in either path are
                    // skipped.
                    drop_item_table = ItemManager.instance.FindDropItemCacheInfo(item_list[i].iStaticItemId);
                }

                if (drop_item_table == null)
                {
                    continue;
                }

                switch ((Game_Ui_Controller.ITEM_TAB)drop_item_table.iCategory)
                {
                    case Game_Ui_Controller.ITEM_TAB.ITEM_TAB_WEAPON:
                        // The returned image objects are appended so InitEquipItemList can destroy
                        // them later; the numeric and boolean arguments are passed unchanged to
                        // SetItemCaseImage.
                        m_EquipItemObjListWeapon.AddRange(ItemManager.instance.SetItemCaseImage(m_ObjWeaponSlot, item_list[i], 5, false));
                        break;
                    case Game_Ui_Controller.ITEM_TAB.ITEM_TAB_HEAD:
                        m_EquipItemObjListHead.AddRange(ItemManager.instance.SetItemCaseImage(m_ObjHeadSlot, item_list[i], 5, false));
                        break;
                    case Game_Ui_Controller.ITEM_TAB.ITEM_TAB_ARMOR:
                        m_EquipItemObjListArmor.AddRange(ItemManager.instance.SetItemCaseImage(m_ObjArmorSlot, item_list[i], 5, false));
                        break;
                    case Game_Ui_Controller.ITEM_TAB.ITEM_TAB_FOOTWEAR:
                        m_EquipItemObjListBoots.AddRange(ItemManager.instance.SetItemCaseImage(m_ObjBoostSlot, item_list[i], 5, false));
                        break;
                    case Game_Ui_Controller.ITEM_TAB.ITEM_TAB_RING:
                        m_EquipItemObjListRing.AddRange(ItemManager.instance.SetItemCaseImage(m_ObjAccessorySlot, item_list[i], 5, false));
                        break;
                }
            }
        }
    }

    //상단 장착 아이템 등급, 젬 아이콘 갱신
    public void UpdateEquipItemView()
    {
        // Refreshes rank and jewel icons on the existing equipment images without rebuilding them,
        // always from the user equipment list even after a tutorial build.
        if (ItemEnchantManager.instance.GetNormalEnchantManager().GetUserEquipList() != null)
        {
            List<ItemManager.ItemDto> item_list = ItemEnchantManager.instance.GetNormalEnchantManager().GetUserEquipList();

            for (int i = 0; i < item_list.Count; i++)
            {
                ItemManager.DropItemTable drop_item_table = ItemEnchantManager.instance.GetNormalEnchantManager().GetDropItemInfo(item_list[i].iStaticItemId);
                if (drop_item_table == null)
                {
                    continue;
                }

                List<GameObject> equipObjList = null;
                switch ((Game_Ui_Controller.ITEM_TAB)drop_item_table.iCategory)
                {
                    case Game_Ui_Controller.ITEM_TAB.ITEM_TAB_WEAPON:
                        equipObjList = m_EquipItemObjListWeapon;
                        break;
                    case Game_Ui_Controller.ITEM_TAB.ITEM_TAB_HEAD:
                        equipObjList = m_EquipItemObjListHead;
                        break;
                    case Game_Ui_Controller.ITEM_TAB.ITEM_TAB_ARMOR:
                        equipObjList = m_EquipItemObjListArmor;
                        break;
                    case Game_Ui_Controller.ITEM_TAB.ITEM_TAB_FOOTWEAR:
                        equipObjList = m_EquipItemObjListBoots;
                        break;
                    case Game_Ui_Controller.ITEM_TAB.ITEM_TAB_RING:
                        equipObjList = m_EquipItemObjListRing;
                        break;
                }

                // Only the first image object of a position is updated, and positions whose list
                // is empty (nothing built yet) are skipped.
                if ((equipObjList != null) && (equipObjList.Count > 0))
                {
                    ItemManager.instance.SetRareIcon(equipObjList[0].gameObject, item_list[i], drop_item_table.iMasteryMax);
                    // The jewel icon is enabled only when the item's table gives it at least one
                    // jewel slot.
                    ItemManager.instance.SetJewelIcon(drop_item_table.iJewelSlotCnt > 0, equipObjList[0].gameObject, item_list[i]);
                }
            }
        }
    }

    //강화할 아이템의 장착 Mark Visible
    private void SetEquipSelectMarkView(bool _Visible)
    {
        m_ObjEquipSelectMark.SetActive(_Visible);
    }


    //강화 메테리얼 슬롯 View
    private void SetNormalEnchanceMeterialView(bool _Visible)
    {
        m_ObjItemSlot.SetActive(_Visible);
    }

    //젬강화 슬롯 View
    private void SetJewelEnchantView(bool _Visible)
    {
        m_ObjJewelEnchant.SetActive(_Visible);
    }

    //강화 SelectItem View
    private void SetNormalEnchanceUpgradeSlotView(bool _Visible)
    {
        m_ObjUpgradeSlot.SetActive(_Visible);
    }


    private void SetUpgradeSlotSelectMarkView(bool _Visible)
    {
        m_ObjUpgradeSlot_SelectMark.SetActive(_Visible);
    }

    //강화 이벤트 Bonus view
    private void SetNormalEnchanceEventChance(bool _ForcedHide = true)
    {
        //강화 이벤트 찬스가 1보다 클 때 활성화
        if (ItemEnchantManager.instance.GetNormalEnchantManager().GetEventNormalEnchantChance() > 1)
        {
            // Example: an event chance of 2 shows the bonus icon with the text "*2"; a value of 1
            // or less hides it.
            m_ObjUpgradeSlot_Bonus.SetActive(true);
            m_ObjUpgradeSlot_BonusText.GetComponent<UILabel>().text = "*" + ItemEnchantManager.instance.GetNormalEnchantManager().GetEventNormalEnchantChance().ToString();
        }
        else
        {
            m_ObjUpgradeSlot_Bonus.SetActive(false);
        }

        //강제로 닫도록 한번더 예외체크
        if (!_ForcedHide)
        {
            // Passing false hides the icon whatever the event value is; passing true keeps the
            // result above. The effect coroutines and the max and jewel views pass false.
            m_ObjUpgradeSlot_Bonus.SetActive(_ForcedHide);
        }
    }

    private void SetNormalEnchanceEventSale(bool _ForcedHide = true)
    {
        //강화 이벤트 세일(소모 골드 감소)이 0보다 많을 경우 활성화
        if (ItemEnchantManager.instance.GetNormalEnchantManager().GetEventNormalEnchantSale() > 0)
        {
            // Example: a sale value of 20 shows the sale icon with "20%"; zero or below hides it.
            // The false argument below forces it hidden like the chance icon.
            m_ObjUpgradeSlot_Sale.SetActive(true);
            m_ObjUpgradeSlot_SaleText.GetComponent<UILabel>().text = ItemEnchantManager.instance.GetNormalEnchantManager().GetEventNormalEnchantSale().ToString() + "%";
        }
        else
        {
            m_ObjUpgradeSlot_Sale.SetActive(false);
        }

        //강제로 닫도록 한번더 예외체크
        if (!_ForcedHide)
        {
            m_ObjUpgradeSlot_Sale.SetActive(_ForcedHide);
        }
    }

    private void SetNormalEnchanceCoin()
    {
        // Zero or negative gold from the manager is shown as "0".
        if (ItemEnchantManager.instance.GetNormalEnchantManager().GetNormalEnchantGold() > 0)
        {
            m_ObjUpgradeSlot_EnchantCoin.GetComponent<UILabel>().text = ItemEnchantManager.instance.GetNormalEnchantManager().GetNormalEnchantGold().ToString();
        }
        else
        {
            m_ObjUpgradeSlot_EnchantCoin.GetComponent<UILabel>().text = "0";
        }
    }

    //강화 확률 표시
    private void SetEnchanceSuccessRate(bool _Visible = true)
    {
        // Shows the accumulated success chance through a localized format key, clamped so 130 is
        // shown as 100. With no normal manager the label gets a raw "0"; passing false only hides
        // the label.
        if (_Visible)
        {
            m_LabelAccumulationEnchant_Chance.SetActive(_Visible);
            if (ItemEnchantManager.instance.GetNormalEnchantManager() != null)
            {
                int iTotalChance = ItemEnchantManager.instance.GetNormalEnchantManager().GetTotalNormalEnchantChance();
                if (iTotalChance > 100)
                {
                    iTotalChance = 100;
                }
                LocalizeManager.instance.SetLocalTextKey(m_LabelAccumulationEnchant_Chance, String_Define.T_String.TB_ITEMENCHANT_ACCMULATION_CHANCE, iTotalChance);
            }
            else
            {
                m_LabelAccumulationEnchant_Chance.GetComponent<UILabel>().text = "0";
            }
        }
        else
        {
            m_LabelAccumulationEnchant_Chance.SetActive(_Visible);
        }
    }

    private void InitNormalEnchanceNexItemInfo()
    {
        m_LabelNextItemInfo.GetComponent<UILabel>().text = string.Empty;
    }

    //강화 비용 Number
    private void SetGemEnchanceGemCost()
    {
        // The gem cost is iDoubleupGem from the selected item's growth table, or "0" when there is
        // no table.
        if (ItemEnchantManager.instance.GetSelectedItemUserGrowthTable() != null)
        {
            m_LabelGemCost.GetComponent<UILabel>().text = ItemEnchantManager.instance.GetSelectedItemUserGrowthTable().iDoubleupGem.ToString();
        }
        else
        {
            m_LabelGemCost.GetComponent<UILabel>().text = "0";
        }
    }

    //강화에 필요한 아이템이 선택됬는지 체크하여 Mark를 변경
    public void SetItemEquipCheckView(ItemManager.ItemDto _Item, bool _Visible)
    {
        // Shows or hides the check mark mapped to the item's id by InitEquipItemInfo; a null item
        // or an id that is not equipped changes nothing.
        if (_Item != null)
        {
            if (m_EquipItemDictionary.ContainsKey(_Item.iItemId))
            {
                m_EquipItemDictionary[_Item.iItemId].gameObject.SetActive(_Visible);
            }
        }
    }
    
    //강화 재료 선택 Mark 없앰
    private void HideMeterialSelectMarkView()
    {
        // Hides all four material select marks; the later show step turns on at most one.
        for (int i = 0; i < m_NormalEnchaceMeterialSelectMark.Count; i++)
        {
            m_NormalEnchaceMeterialSelectMark[i].SetActive(false);
        }
    }

    //강화 슬롯 Select Mark, 있는 갯수 표시
    private void SetMeterialSelectMarkView()
    {
        // The mark goes on the next empty material slot: with 2 materials placed, index 2 (slot 3)
        // is marked. Nothing is marked when no item is selected.
        HideMeterialSelectMarkView();

        if (ItemEnchantManager.instance.GetSelectedItem() != null)
        {
            // With all four slots filled the count equals the list size and no mark is shown; a
            // count above 4 would index past the list.
            if (ItemEnchantManager.instance.GetNormalEnchantManager().GetNormalEnchanceCount() != m_NormalEnchaceMeterialSelectMark.Count)
            {
                //널 전에 있었던 강화 슬롯 인덱스
                m_NormalEnchaceMeterialSelectMark[ItemEnchantManager.instance.GetNormalEnchantManager().GetNormalEnchanceCount()].SetActive(true);
            }
        }
    }

    private void SetItemScrollListSelectedCheck()
    {
        // The grid call is made only when the component exists, so a grid object without it is
        // left alone.
        if (m_ObjScrollItemGrid.GetComponent<ItemEnchantItemScrollGrid>() != null)
        {
            m_ObjScrollItemGrid.GetComponent<ItemEnchantItemScrollGrid>().SetSelectMark();
        }
    }

    //강화 아이템이 선택됬을 시 나타나는 부분 (아이템 선택된 후 한번 보여지는 로직)
    public void InitSelectdItemInfo()
    {
        // Runs when an item is first chosen: it empties the upgrade slot component and icon, marks
        // the selection in the scroll list, and shows the selection marks and the normal upgrade
        // slot while hiding the jewel area. Nothing happens without a selected item.
        if (ItemEnchantManager.instance.GetSelectedItem() != null)
        {

            m_ObjUpgradeSlot_Case.GetComponent<ItemEnchantSelectedItemLift>().SetItem(null);
            SetItemScrollListSelectedCheck();

            SetEquipSelectMarkView(true);
            SetUpgradeSlotSelectMarkView(true);

            SetJewelEnchantView(false);
            SetNormalEnchanceUpgradeSlotView(true);

            DestoryUpgradeItemIcon();
        }
    }

    //Destory Upgrade icon
    private void DestoryUpgradeItemIcon()
    {
        // Destroys the upgrade slot icons and clears the list; the list is cleared even when it
        // was empty.
        if (m_UpgradeItemObjList.Count > 0)
        {
            for (int i = 0; i < m_UpgradeItemObjList.Count; i++)
            {
                Destroy(m_UpgradeItemObjList[i]);
            }

        }
        m_UpgradeItemObjList.Clear();
    }

    //서브슬롯 재료 선택 Set
    private void SetSuccessRate(bool _Visible)
    {
        // The gauge keeps a fixed 0.13 floor and spreads the clamped chance over the remaining
        // 0.87: 0 gives 0.13, 50 gives 0.13 + 0.435 = 0.565, and 100 or more gives 1.0.
        m_ObjItemEnchanceRate.SetActive(_Visible);
        int iSuccessRate = (ItemEnchantManager.instance.GetNormalEnchantManager().GetTotalNormalEnchantChance() >= 100 ? 100 : ItemEnchantManager.instance.GetNormalEnchantManager().GetTotalNormalEnchantChance());
        m_ObjItemEnchanceRate.GetComponent<UISlider>().sliderValue = m_SliderFix + iSuccessRate * 0.87f / 100;
    }

    private void SetCoinView(bool _Visible)
    {
        m_ObjUpgradeSlot_Coin.SetActive(_Visible);
    }

    private void SetFullEnchanceTipText(bool _Visible, int _String = 0)
    {
        // The label is shown or hidden first; a text key is applied only when the number is above
        // 0, so passing 0 leaves whatever text the label had.
        m_LabelNormalEchant_full_TipText.SetActive(_Visible);
        if (_String > 0)
        {
            LocalizeManager.instance.SetLocalTextKey(m_LabelNormalEchant_full_TipText, _String);
        }
    }

    #endregion InitView

    #region SetViewMethod
    public void InitTutorialView()
    {
        // Clears the material marks and the equipment selection mark before tutorial guides are
        // drawn.
        HideMeterialSelectMarkView();
        SetEquipSelectMarkView(false);
    }

    public void JewelEnchantTutorialViewInit(bool _JeweTutorial)
    {
        // The flag selects the jewel tutorial equipment list inside SetEquipItemView.
        SetEquipItemView(_JeweTutorial);
    }

    /// <summary>
    /// Builds the whole normal-enhancement screen: title, equipment images, material area, event
    /// icons, cost, success chance, currencies, buttons, selected-item info, materials, step text
    /// and gauge. The final SetSelectedItemView(null) destroys the upgrade icon and hides the
    /// material marks and all five equipment check marks.
    /// </summary>
    public void NormalEnchanceViewInit()
    {
        //Title Set
        LocalizeManager.instance.SetLocalTextKey(m_LableItemEnchantTitleText, String_Define.T_String.TB_ITEMENCHANT_NORMALENCHANT_TITLE);

        //Equip Item Set
        SetEquipItemView();

        //강화 메테리얼 선택을 위한 Mark Visible
        SetEquipSelectMarkView(true);

        //Meterial View Visible
        SetNormalEnchanceMeterialView(true);
        SetJewelEnchantView(false);
        SetNormalEnchanceUpgradeSlotView(true);
        SetUpgradeSlotSelectMarkView(true);

        //이벤트 강화확률
        SetNormalEnchanceEventChance(true);
        SetNormalEnchanceEventSale(true);

        //강화 비용
        SetNormalEnchanceCoin();

        //강화 확률
        SetEnchanceSuccessRate(true);

        //아이템 정보 Visible
        InitNormalEnchanceNexItemInfo();

        //유저 보유 골드
        SetUserCoinText();
        //유저 보유 젬
        SetUserGemText();

        //타이틀 설정한 후 강화하기 버튼 표시를 Off로 활성화
        SetListTitleText(String_Define.T_String.TB_USE_ITEM);
        // Both main buttons start disabled; SetMeterialView later in this method enables them if
        // materials are already placed.
        SetBtnVisible(false, ItemEnchantManager.ITEMENCHANT_TYPE.NORMAL_ENCHANT);

        //왼쪽 버튼 텍스트 "강화하기처리" 젬강화가 노멀마지막일때만 켰을때와 분리되어 Left로 변경
        SetLeftBtnText(String_Define.T_String.TB_UC_UPGRADE_START);

        //오른쪽 버튼 텍스트 강화하기
        SetGemEnchanceGemCost();
        
        //강화될 아이템을 장착하고 있는 장비에 체크마크 설정
        SetItemEquipCheckView(ItemEnchantManager.instance.GetSelectedItem(),true);

        //강화된 아이템 정보 View
        SelectedItemInfoView();

        //메테리얼 설정
        SetMeterialView();

        //강화 단계 화살표 초기화
        SetStepText(String_Define.T_String.TB_ITEMENCHANT_NORMALENCANT_STEP_FIRST);

        // The gauge is redrawn here after SetMeterialView has already drawn it, with the same
        // manager values.
        SetSuccessRate(true);

        SetCoinView(true);

        SetFullEnchanceTipText(false, 0);

        SetSelectedItemView(null);
    }

    //스크롤 뷰에서 선택된 강화 아이템 Set (Lift에 Set 때리면 이곳으로 온다)
    public void SetEffectMeterialView()
    {
        // Same rebuild as SetMeterialView, except that the success-chance label and gauge are not
        // refreshed here.
        ClearMeteralItemObj();

        //재료 앞에 있는 플러스 (Lock
        List<ItemManager.ItemDto> ItemInfo = ItemEnchantManager.instance.GetNormalEnchantManager().GetNormalEnchantMeterial();

        for (int i = 0; i < ItemInfo.Count; i++)
        {
            // Index i addresses the four-entry slot lists, so the manager's material list must
            // hold at most 4 items.
            m_MeterialObjList.AddRange(ItemManager.instance.SetItemCaseImage(m_NormalEnchaceMeterialCaseView[i].gameObject, ItemInfo[i], -30, false));
            m_NormalEnchaceMeterislSlot[i].GetComponent<ItemEnchantMeterialLift>().SetItem(ItemInfo[i]);
        }

        for (int i = 0; i < ItemInfo.Count; i++)
        {
            m_EnchanceItemMaterialText[i].SetActive(false);
        }

        // Example: with 1 material, slot 1's placeholder text is hidden and slots 2 to 4 show
        // theirs.
        for (int i = ItemInfo.Count; i < m_EnchanceItemMaterialText.Count; i++)
        {
            m_EnchanceItemMaterialText[i].SetActive(true);
        }

        // The enhance buttons are enabled as soon as one material is placed and disabled when
        // there are none.
        if (ItemInfo.Count > 0)
        {
            SetBtnVisible(true, ItemEnchantManager.ITEMENCHANT_TYPE.NORMAL_ENCHANT);
        }
        else
        {
            SetBtnVisible(false, ItemEnchantManager.ITEMENCHANT_TYPE.NORMAL_ENCHANT);
        }

        //강화 비용
        SetNormalEnchanceCoin();

        //강화 Slot Mark View를 재료 넣을 수 있는 상태로 세팅
        SetMeterialSelectMarkView();

        //선택된 아이템 스크롤 뷰 ObjList에 표시 되도록 한다.
        SetItemScrollListSelectedCheck();

        //강화 정보 표시
        SetSelectedItemInfo();

        //재화 표시
        SetUserCoinText();
        SetUserGemText();

        //강화 이벤트 표시
        SetNormalEnchanceEventChance(true);
        SetNormalEnchanceEventSale(true);

        //코인 표시
        SetCoinView(true);

        SetFullEnchanceTipText(false, 0);

    }

    //강화하기 버튼 화살표 실행 후 제료칸 변경
    public void SetMeterialView()
    {
        // Rebuilds the material area from the manager's material list: clears old images, draws
        // each material in its slot, toggles the placeholder texts, enables the buttons when at
        // least one material exists, and refreshes cost, chance, marks, item info, currencies,
        // event icons and gauge.
        ClearMeteralItemObj();

        //재료 앞에 있는 플러스 (Lock
        List<ItemManager.ItemDto> ItemInfo = ItemEnchantManager.instance.GetNormalEnchantManager().GetNormalEnchantMeterial();

        for (int i = 0; i < ItemInfo.Count; i++)
        {
            m_MeterialObjList.AddRange(ItemManager.instance.SetItemCaseImage(m_NormalEnchaceMeterialCaseView[i].gameObject, ItemInfo[i], -30, false));
            m_NormalEnchaceMeterislSlot[i].GetComponent<ItemEnchantMeterialLift>().SetItem(ItemInfo[i]);
        }


        for (int i = 0; i < ItemInfo.Count; i++)
        {
            m_EnchanceItemMaterialText[i].SetActive(false);
        }

        for (int i = ItemInfo.Count; i < m_EnchanceItemMaterialText.Count; i++)
        {
            m_EnchanceItemMaterialText[i].SetActive(true);
        }

        if (ItemInfo.Count > 0)
        {
            SetBtnVisible(true, ItemEnchantManager.ITEMENCHANT_TYPE.NORMAL_ENCHANT);
        }
        else
        {
            SetBtnVisible(false, ItemEnchantManager.ITEMENCHANT_TYPE.NORMAL_ENCHANT);
        }

        //강화 비용
        SetNormalEnchanceCoin();

        //강화 확률
        SetEnchanceSuccessRate(true);

        //강화 Slot Mark View를 재료 넣을 수 있는 상태로 세팅
        SetMeterialSelectMarkView();

        //선택된 아이템 스크롤 뷰 ObjList에 표시 되도록 한다.
        SetItemScrollListSelectedCheck();

        //강화 정보 표시
        SetSelectedItemInfo();

        //재화 표시
        SetUserCoinText();
        SetUserGemText();

        //강화 이벤트 표시
        SetNormalEnchanceEventChance(true);
        SetNormalEnchanceEventSale(true);

        SetSuccessRate(true);

        SetCoinView(true);

        SetFullEnchanceTipText(false, 0);
    }

    //최대 인첸트 수치 + 2이상되었을 때 보여줘야할 View
    public void NormalEnchantMaxView()
    {
        // Shown when the item cannot be enhanced further: equipment icons are refreshed,
        // materials, events, chance, gauge and cost are hidden, both buttons are disabled, and the
        // full tip label is shown.
        UpdateEquipItemView();

        ////강화 메테리얼
        SetNormalEnchanceMeterialView(false);

        //강화 이벤트 적용
        SetNormalEnchanceEventChance(false);
        SetNormalEnchanceEventSale(false);

        //강화 확률
        SetEnchanceSuccessRate(false);

        //젬 강화 버튼
        SetBtnVisible(false, ItemEnchantManager.ITEMENCHANT_TYPE.NORMAL_ENCHANT);

        //단계
        SetStepText(String_Define.T_String.TB_ITEMENCHANT_NORMALENCHAMT_MAX_ITEM_LITMIT);

        SetSuccessRate(false);

        SetCoinView(false);

        // The number goes to SetLocalTextKey unchanged because it is above 0.
        SetFullEnchanceTipText(true, 3713);
    }

    //젬강화성공 이펙트 후 표시되는 View (유저레벨 부족)
    public void NormalEnchantMaxUserLevelLimitView()
    {
        // Like NormalEnchantMaxView, but the left button stays available with the
        // JEWEL_ENCHANT_NOTLEVEL type and the jewel-possible step text instead of being disabled.
        UpdateEquipItemView();

        ////강화 메테리얼
        SetNormalEnchanceMeterialView(false);

        //강화 이벤트 적용
        SetNormalEnchanceEventChance(false);
        SetNormalEnchanceEventSale(false);

        //강화 확률
        SetEnchanceSuccessRate(false);

        //단계
        SetStepText(String_Define.T_String.TB_ITEMENCHANT_JEWEL_POSSIBLE_TEXT);

        //이동하기 버튼 
        SetGotoJewelBtn(true, ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_ENCHANT_NOTLEVEL);

        SetSuccessRate(false);

        SetCoinView(false);

        SetFullEnchanceTipText(true, 3713);
    }

    //강화 성공 이펙트 후 SetView
    public void NormalEnchantMaxGoToJewelVeiw()
    {
        // Same as the level-limit view except that the left button gets JEWEL_ENCHANT_READY and
        // the tip label gets a different key.
        UpdateEquipItemView();

        ////강화 메테리얼
        SetNormalEnchanceMeterialView(false);

        //강화 이벤트 적용
        SetNormalEnchanceEventChance(false);
        SetNormalEnchanceEventSale(false);

        //강화 확률
        SetEnchanceSuccessRate(false);

        //단계
        SetStepText(String_Define.T_String.TB_ITEMENCHANT_JEWEL_POSSIBLE_TEXT);

        //이동하기 버튼
        SetGotoJewelBtn(true, ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_ENCHANT_READY);

        SetSuccessRate(false);

        SetCoinView(false);

        SetFullEnchanceTipText(true, 3712);
    }

    /// <summary>
    /// Same as SetSelectedItemView except that it leaves the success gauge as it is.
    /// </summary>
    public void SetSelectedItemViewEffect(ItemManager.ItemDto _Item)
    {
        if (_Item != null)
        {
            SelectedItemInfoView();

            DestoryUpgradeItemIcon();
            // The old icons are destroyed first and the list reference is then replaced with the
            // new images.
            m_UpgradeItemObjList = ItemManager.instance.SetItemCaseImage(m_ObjUpgradeSlot_Case, _Item, -20, false);

            m_ObjUpgradeSlot_Case.GetComponent<ItemEnchantSelectedItemLift>().SetItem(_Item);

            SetMeterialSelectMarkView();
            SetItemScrollListSelectedCheck();

            SetEquipSelectMarkView(false);
            SetUpgradeSlotSelectMarkView(false);

            SetNormalEnchanceMeterialView(true);

            SetGemEnchanceGemCost();
            SetStepText(String_Define.T_String.TB_ITEMENCHANT_NORMALENCHANT_STEP_SECOND);

            SetJewelEnchantView(false);
            SetNormalEnchanceUpgradeSlotView(true);

            SetListTitleText(String_Define.T_String.TB_USE_ITEM);

        }
        else
        {
            // With no item, the icon and material marks are cleared and all five equipment check
            // marks are hidden.
            DestoryUpgradeItemIcon();        //강화될 아이템 리셋

            HideMeterialSelectMarkView();    //강화 슬롯 Mark Hide

            //장착되었다는 Mark 표시
            m_ObjWeaponCheck.SetActive(false);
            m_ObjArmorCheck.SetActive(false);
            m_ObjHeadCheck.SetActive(false);
            m_ObjBoostCheck.SetActive(false);
            m_ObjAccessoryCheck.SetActive(false);
        }
    }

    /// <summary>
    /// With an item: redraws its info, replaces the upgrade slot icon and component, updates marks,
    /// shows the material area, gem cost, second step text, upgrade slot and gauge. With null it
    /// clears the icon, material marks and all five check marks.
    /// </summary>
    public void SetSelectedItemView(ItemManager.ItemDto _Item)
    {
        if (_Item != null)
        {
            SelectedItemInfoView();

            DestoryUpgradeItemIcon();
            m_UpgradeItemObjList = ItemManager.instance.SetItemCaseImage(m_ObjUpgradeSlot_Case, _Item, -20, false);

            m_ObjUpgradeSlot_Case.GetComponent<ItemEnchantSelectedItemLift>().SetItem(_Item);
            
            SetMeterialSelectMarkView();
            SetItemScrollListSelectedCheck();

            SetEquipSelectMarkView(false);
            SetUpgradeSlotSelectMarkView(false);

            SetNormalEnchanceMeterialView(true);

            SetGemEnchanceGemCost();
            SetStepText(String_Define.T_String.TB_ITEMENCHANT_NORMALENCHANT_STEP_SECOND);

            SetJewelEnchantView(false);
            SetNormalEnchanceUpgradeSlotView(true);

            SetSuccessRate(true);

            SetListTitleText(String_Define.T_String.TB_USE_ITEM);
        }
        else
        {
            DestoryUpgradeItemIcon();        //강화될 아이템 리셋

            HideMeterialSelectMarkView();    //강화 슬롯 Mark Hide

            //장착되었다는 Mark 표시
            m_ObjWeaponCheck.SetActive(false);
            m_ObjArmorCheck.SetActive(false);
            m_ObjHeadCheck.SetActive(false);
            m_ObjBoostCheck.SetActive(false);
            m_ObjAccessoryCheck.SetActive(false);
        }
    }

    //보석강화 버튼의 Text를 지정해줌
    private void SetGemBtnText(String_Define.T_String _StringKey)
    {
        // All three labels get the same key so the on, off and back states of the right button
        // read alike.
        LocalizeManager.instance.SetLocalTextKey(m_LabelRightBtn_Text, _StringKey);
        LocalizeManager.instance.SetLocalTextKey(m_LabelRightBtnOff_Text, _StringKey);
        LocalizeManager.instance.SetLocalTextKey(m_LabelRightBtnOff_Back, _StringKey);
    }

    private void SetLeftBtnText(String_Define.T_String _StringKey)
    {
        LocalizeManager.instance.SetLocalTextKey(m_LabelLeftBtn_Text, _StringKey);
        LocalizeManager.instance.SetLocalTextKey(m_LabelLeftBtnOff_Text, _StringKey);
        LocalizeManager.instance.SetLocalTextKey(m_LabelLeftBtnOff_Back, _StringKey);
    }

    //왼쪽 강화하기 버튼 On/Off 상태관리
    private void SetLeftBtnView(bool _Visible, ItemEnchantManager.ITEMENCHANT_TYPE _Type)
    {
        // The left button root is always activated; the off overlay is shown when disabled, the on
        // sprite when enabled, and the click component receives the inverted flag and the type
        // that decides what a click does.
        m_ObjLeftBtn.SetActive(true);

        if (_Visible)
        {
            m_ObjLeftBtnOff.SetActive(false);
        }
        else
        {
            m_ObjLeftBtnOff.SetActive(true);
        }

        m_ObjLeftOnBtn.SetActive(_Visible);

        m_ObjLeftBtn.GetComponent<ItemEnchant_NormalBtn_Click>().SetOffVisible(!_Visible);
        m_ObjLeftBtn.GetComponent<ItemEnchant_NormalBtn_Click>().SetEnchantType(_Type);
    }

    //오른쪽 젬강화 버튼 On/Off 상태관리
    private void SetGemEnchanceView(bool _Visible, ItemEnchantManager.ITEMENCHANT_TYPE _Type)
    {
        // Right-button twin of SetLeftBtnView, driving ItemEnchant_GemBtn_Click.
        m_ObjRightBtn.SetActive(true);

        if (_Visible)
        {
            m_ObjRghtBtnOff.SetActive(false);
        }
        else
        {
            m_ObjRghtBtnOff.SetActive(true);
        }

        m_ObjRightOnBtn.SetActive(_Visible);

        m_ObjRightBtn.GetComponent<ItemEnchant_GemBtn_Click>().SetOffVisible(!_Visible);
        m_ObjRightBtn.GetComponent<ItemEnchant_GemBtn_Click>().SetEnchantType(_Type);

    }

    //강화하기 버튼 visible
    private void SetBtnVisible(bool _Visible, ItemEnchantManager.ITEMENCHANT_TYPE _Type)
    {
        //좌 버튼, 우버튼 상태 및 타입 설정
        SetLeftBtnView(_Visible, _Type);
        // Both buttons get the same enabled state and type, the jewel button is hidden, and both
        // texts are reset to their normal-enhancement keys.
        SetGemEnchanceView(_Visible, _Type);

        //젬강화버튼 비활성화
        m_ObjJewelBtn.SetActive(false);

        //혹시 몰라 강화 텍스트 초기화
        SetGemBtnText(String_Define.T_String.TB_ITEMENCHANT_NORMALENCHANT_GEMBTN);
        SetLeftBtnText(String_Define.T_String.TB_UC_UPGRADE_START);
    }

    //젬 강화버튼 강제로 끄기
    private void GemEnchanceForcedView(bool _Visible)
    {
        m_ObjRightBtn.SetActive(_Visible);
    }

    //젬 강화로 이동하는 버튼
    private void SetGotoJewelBtn(bool _Visible, ItemEnchantManager.ITEMENCHANT_TYPE _Type)
    {
        // Hides the right button, relabels the left one with the jewel enchant text and enables or
        // disables it with the given type; the jewel button stays hidden.
        m_ObjRightBtn.SetActive(false);

        SetLeftBtnText(String_Define.T_String.TB_ITEMENCHANT_JEWELENCHANT_BTN_TEXT);

        SetLeftBtnView(_Visible, _Type);

        m_ObjJewelBtn.SetActive(false);
    }

    private void SelectedItemInfoView()
    {
        // With no selected item the info label is emptied; otherwise SetSelectedItemInfo builds
        // the text.
        if (ItemEnchantManager.instance.GetSelectedItem() == null)
        {
            m_LabelNextItemInfo.GetComponent<UILabel>().text = string.Empty;
        }
        else
        {
            SetSelectedItemInfo();
        }
    }

    private void SetSelectedItemInfo()
    {
        // Builds the selected item's info text. Without materials it shows the current name (or a
        // max-level line at max mastery), main stat and options; with materials it shows the name
        // and stats for the next mastery. The label is emptied first and stays empty if either
        // lookup is null.
        ItemManager.DropItemTable CurrentItem = ItemEnchantManager.instance.GetSelectedDropItemInfo();
        ItemManager.ItemDto tempItem = ItemEnchantManager.instance.GetSelectedItem();

        string strItemInfo = string.Empty;
        m_LabelNextItemInfo.GetComponent<UILabel>().text = string.Empty;

        if ((CurrentItem != null) && (tempItem != null))
        {
            // The material count decides between the current-state and next-level descriptions.
            if(ItemEnchantManager.instance.GetNormalEnchantManager().GetNormalEnchantMeterial().Count <= 0)
            {
                // At or above iMasteryMax the name line is replaced by the max-level text in the
                // item's rank colour, closed with NGUI's "[-]" colour end tag.
                if (tempItem.iItemMastery >= CurrentItem.iMasteryMax)
                {
                    strItemInfo += ItemManager.instance.ItemRankColor(CurrentItem.iItemRank) + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEMENCHANT_NORMALENCHANT_MAX_ITEM_LEVEL) + "[-]";
                }
                else
                {
                    strItemInfo += ItemManager.instance.GetItemName(tempItem.iStaticItemId, tempItem.iItemMastery, CurrentItem.iItemRank, CurrentItem.szName);
                }
                strItemInfo += "\n" + ItemManager.instance.GetItemMainStatue(tempItem, CurrentItem.iCategory, ": ");

                if (CurrentItem.iOptionFirst > 0)
                {
                    // The option lines read bonus values from the selected item's growth table,
                    // which is expected to exist whenever the item has an option.
                    strItemInfo += "\n" + ItemManager.instance.GetOptionEffect(CurrentItem.iOptionFirst, CurrentItem.iFirstParam01, CurrentItem.iFirstParam02, ItemEnchantManager.instance.GetSelectedItemUserGrowthTable().iBonusFirstOption);
                }

                if (CurrentItem.iOptionSecond > 0)
                {
                    strItemInfo += "\n" + ItemManager.instance.GetOptionEffect(CurrentItem.iOptionSecond, CurrentItem.iSecondParam01, CurrentItem.iSecondParam02, ItemEnchantManager.instance.GetSelectedItemUserGrowthTable().iBonusSececondOption);
                }
            }
            else
            {
                // The name is built for the next mastery: an item at mastery 3 is named as mastery
                // 4.
                strItemInfo += ItemManager.instance.GetItemName(tempItem.iStaticItemId, tempItem.iItemMastery + 1, CurrentItem.iItemRank, CurrentItem.szName);
                // The main stat line appends the next-level stat right after the current one.
                strItemInfo += "\n" + ItemManager.instance.GetItemMainStatue(tempItem, CurrentItem.iCategory, ": ") + ItemManager.instance.GetItemNextMainStatue(tempItem, CurrentItem.iCategory);

                if (CurrentItem.iOptionFirst > 0)
                {
                    strItemInfo += "\n" + ItemManager.instance.GetNextOptionEffect(tempItem, CurrentItem.iOptionFirst, CurrentItem.iFirstParam01, CurrentItem.iFirstParam02, ItemEnchantManager.instance.GetSelectedItemUserGrowthTable().iBonusFirstOption, ItemManager.ITEM_OPTION_TYPE.FIRSTOPTION);
                }

                if (CurrentItem.iOptionSecond > 0)
                {
                    strItemInfo += "\n" + ItemManager.instance.GetNextOptionEffect(tempItem, CurrentItem.iOptionSecond, CurrentItem.iSecondParam01, CurrentItem.iSecondParam02, ItemEnchantManager.instance.GetSelectedItemUserGrowthTable().iBonusSececondOption, ItemManager.ITEM_OPTION_TYPE.SECONDOPTION);
                }
            }

        }

        m_LabelNextItemInfo.GetComponent<UILabel>().text = strItemInfo;
    }

    /// <summary>
    /// Builds the jewel socketing screen: hides the normal material and upgrade areas and event
    /// icons, shows the jewel area with the selected item, cost, jewel images, slot states and
    /// select mark, writes the starting info text, and draws both jewel buttons disabled before
    /// marking equipped jewels and filling confirmed slots.
    /// </summary>
    public void JewelEnchantViewInit()
    {
        //Title Set
        LocalizeManager.instance.SetLocalTextKey(m_LableItemEnchantTitleText, String_Define.T_String.TB_ITEMENCHANT_JEWELENCHANT_BTN_TEXT);

        //Equip Item Update
        UpdateEquipItemView();

        SetNormalEnchanceMeterialView(false);
        SetNormalEnchanceUpgradeSlotView(false);

        SetNormalEnchanceEventChance(false);
        SetNormalEnchanceEventSale(false);

        //유저 보유 골드
        SetUserCoinText();

        //유저 보유 젬
        SetUserGemText();

        //강화 타이틀
        SetListTitleText(String_Define.T_String.TB_ITEMENCHANT_JEWEL_TEXT);

        //강화할 아이템 선택 뷰 비 활성
        SetItemEquipCheckView(ItemEnchantManager.instance.GetSelectedItem(), true);

        //젬강화 슬롯 뷰 View
        SetJewelEnchantView(true);

        SetJewelEnchantSelectedItemName();

        SetJewelEnchantSelectedItemImg();

        SetStepText(String_Define.T_String.TB_ITEMENCHANT_JEWEL_STEP_FIRST);

        SetJewelEnchantCost();

        // Order matters: images and placeholder texts first, then lack and text states per slot,
        // then the select mark, which reads the confirmed count and slot maximum.
        SetJewelMeterialView();
        SetJewelMeterialSlot();
        SetJewelMeterialSelectMarkView();

        InitJewelEnchantInfoText();

        SetEnchanceSuccessRate(false);

        // The left button becomes the disabled equip button and the jewel button starts off;
        // SetJewelMaterialView enables them as jewels are added.
        SetJewelEnchantBtn(false, ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_EQUIP);
        SetJewelBtn(false, ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_ENCHANT);

        SetJewelEquipCheck();

        SetConfirmJewelListSlot();

        //코스트 및 슬롯 초기화
        SetCostView(true);
        SetSuccessRate(false);
        SetFullEnchanceTipText(false, 0);

        SetCoinView(false);

        SetJewelEnchantItemOption(true);
    }

    /// <summary>
    /// Builds the slot reset screen: like the jewel screen, but it hides the select marks and cost
    /// block, shows the current jewel options, checks every confirmed slot, and offers only the
    /// reset button with the reset gem cost and a warning step text.
    /// </summary>
    public void JeweResetViewInit()
    {
        //Title Set
        LocalizeManager.instance.SetLocalTextKey(m_LableItemEnchantTitleText, String_Define.T_String.TB_ITEMENCHANT_JEWELENCHANT_BTN_TEXT);

        SetNormalEnchanceMeterialView(false);
        SetNormalEnchanceUpgradeSlotView(false);

        SetNormalEnchanceEventChance(false);
        SetNormalEnchanceEventSale(false);

        //유저 보유 골드
        SetUserCoinText();

        //유저 보유 젬
        SetUserGemText();

        //강화 타이틀
        SetListTitleText(String_Define.T_String.TB_ITEMENCHANT_JEWEL_TEXT);

        //강화할 아이템 선택 뷰 비 활성
        SetItemEquipCheckView(ItemEnchantManager.instance.GetSelectedItem(), true);

        //젬강화 슬롯 뷰 View
        SetJewelEnchantView(true);

        SetJewelEnchantSelectedItemName();

        SetJewelEnchantSelectedItemImg();

        SetJewelEnchantCost();

        SetJewelMeterialView();
        SetJewelMeterialSlot();
        // No select mark is shown because resetting does not take new jewels.
        HideJewelMeterialSelectMarkView();

        SetCostView(false);

        SetJewelOptionInfo();

        SetEnchanceSuccessRate(false);
        SetJewelMeterialCheck();
        // SetJewelResetBtn hides the left and jewel buttons and enables the right button as the
        // reset button.
        SetJewelResetBtn(true, ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_RESET);

        UpdateEquipItemView();
        //초기화 주의
        SetStepText(String_Define.T_String.TB_SLOT_RESET_WARN_TEXT);

        SetSuccessRate(false);

        //코스트 및 슬롯 초기화
        SetCoinView(false);

        SetJewelEnchantItemOption(true);

        // The loop indexes the three-entry placeholder list, so the slot maximum must be at most
        // 3.
        if (ItemEnchantManager.instance.GetJewelEnchantManager() != null)
        {
            for (int i = 0; i < ItemEnchantManager.instance.GetJewelEnchantManager().GetJewelSlotMax(); i++)
            {
                m_JewelItemMaterialText[i].SetActive(false);
            }
        }

    }

    /// <summary>
    /// Refreshes the selected item for the jewel tutorial. The manager's SetEnchantGold and
    /// SetJewelSlotMax run before SetJewelMeterialSlot because that method reads the slot maximum
    /// the manager has just set.
    /// </summary>
    public void SetJewelEnchantTutorialSelectedItemView()
    {
        SetJewelEnchantSelectedItemName();

        SetJewelEnchantSelectedItemImg();

        ItemEnchantManager.instance.GetJewelEnchantManager().SetEnchantGold();

        ItemEnchantManager.instance.GetJewelEnchantManager().SetJewelSlotMax();
        SetJewelMeterialSlot();

        SetCoinView(false);

        SetJewelEnchantItemOption(true);
    }

    private void SetJewelEnchantSelectedItemName()
    {
        // Writes the selected item's table name with the localized font, or empties the label when
        // no table is selected.
        if (ItemEnchantManager.instance.GetSelectedDropItemInfo() != null)
        {
            LocalizeManager.instance.SetLaocalizeFont(m_ObjSelectedItemName);
            m_ObjSelectedItemName.GetComponent<UILabel>().text = ItemEnchantManager.instance.GetSelectedDropItemInfo().szName;
        }
        else
        {
            m_ObjSelectedItemName.GetComponent<UILabel>().text = string.Empty;
        }
    }

    private void SetJewelEnchantSelectedItemImg()
    {
        // Old images are destroyed before new ones are built so repeated calls do not stack icons
        // in the case.
        DestoryJeweSelectedItemImg();

        if (ItemEnchantManager.instance.GetSelectedItem() != null)
        {
            m_JewelItemObjList = ItemManager.instance.SetItemCaseImage(m_ObjSelectedItemCase, ItemEnchantManager.instance.GetSelectedItem(), -20, false);
            m_ObjSelectedItemCase.GetComponent<ItemEnchantSelectedItemLift>().SetItem(ItemEnchantManager.instance.GetSelectedItem());
        }
    }

    private void DestoryJeweSelectedItemImg()
    {
        for (int i = 0; i < m_JewelItemObjList.Count; i++)
        {
            Destroy(m_JewelItemObjList[i]);
        }

        m_JewelItemObjList.Clear();
    }

    private void InitJewelEnchantInfoText()
    {
        // Combines the starting instruction and a yellow tip using NGUI colour markup, with a
        // blank line between them.
        m_LabelNextItemInfo.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEMENCHANT_JEWEL_INFO_TEXT_INIT)+"\n\n[FFFF00]"+ LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_JEWELENCHANT_TIP_BOTTOM)+"[-]";
        LocalizeManager.instance.SetLaocalizeFont(m_LabelNextItemInfo);
    }

    private void SetJewelEnchantCost()
    {
        // The label is left unchanged when there is no jewel manager.
        if (ItemEnchantManager.instance.GetJewelEnchantManager() != null)
        {
            m_LabelJewelEnchantCoin.GetComponent<UILabel>().text = ItemEnchantManager.instance.GetJewelEnchantManager().GetJewelEnchantGold().ToString();
        }
    }

    private void SetJewelEnchantItemOption(bool _Visible)
    {
        // With a selected item and true, the label gets an "added option" title in colour followed
        // by up to two option lines. Otherwise the label object is only deactivated; the text
        // branch does not reactivate it.
        if ((ItemEnchantManager.instance.GetSelectedItem() != null) && _Visible)
        {
            ItemManager.DropItemTable tempItem = ItemEnchantManager.instance.GetSelectedDropItemInfo();

            string strInfo = string.Empty;
            strInfo += "[00D8FF]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_ADD_OPTION)+"[-]\n";
            
            // The first option has no leading newline because the title already ends with one.
            if (tempItem.iOptionFirst > 0)
            {
                strInfo += ItemManager.instance.GetOptionEffect(tempItem.iOptionFirst, tempItem.iFirstParam01, tempItem.iFirstParam02, ItemEnchantManager.instance.GetSelectedItemUserGrowthTable().iBonusFirstOption);
            }

            if (tempItem.iOptionSecond > 0)
            {
                strInfo += "\n" + ItemManager.instance.GetOptionEffect(tempItem.iOptionSecond, tempItem.iSecondParam01, tempItem.iSecondParam02, ItemEnchantManager.instance.GetSelectedItemUserGrowthTable().iBonusSececondOption);
            }
            

            m_ObjJewelItemInfoText.GetComponent<UILabel>().text = strInfo;
        }
        else
        {
            m_ObjJewelItemInfoText.SetActive(_Visible);
        }
    }

    private void SetJewelMeterialSlot()
    {
        if (ItemEnchantManager.instance.GetJewelEnchantManager() != null)
        {
            // Slots below the maximum show their text and hide the lack mark; slots at or above it
            // show lack. Example: a maximum of 2 leaves slot 3 showing lack. All check marks are
            // cleared, and the maximum must not exceed 3.
            int iCount = ItemEnchantManager.instance.GetJewelEnchantManager().GetJewelSlotMax();

            for (int i = 0; i < iCount; i++)
            {
                m_JewelSlotLackList[i].gameObject.SetActive(false);
                m_JewelSlotText[i].gameObject.SetActive(true);
            }
            for (int i = iCount; i < m_JewelSlotLackList.Count; i++)
            {
                m_JewelSlotLackList[i].gameObject.SetActive(true);
                m_JewelSlotText[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < m_JewelSlotCheckList.Count; i++)
            {
                m_JewelSlotCheckList[i].gameObject.SetActive(false);
            }
        }

    }

    private void SetJewelMeterialCheck()
    {
        // Shows a check mark for every confirmed jewel, from slot 1 upward.
        for (int i = 0; i < ItemEnchantManager.instance.GetJewelEnchantManager().GetConfirmMaterialList().Count; i++)
        {
            m_JewelSlotCheckList[i].gameObject.SetActive(true);
        }
    }

    private void HideJewelMeterialSelectMarkView()
    {
        // Hides all three jewel select marks.
        for (int i = 0; i < m_JewelSlotMarkList.Count; i++)
        {
            m_JewelSlotMarkList[i].SetActive(false);
        }
    }

    //슬롯이 채워진 갯수에 따라 Mark를 표시해 줌
    private void SetJewelMeterialSelectMarkView()
    {
        HideJewelMeterialSelectMarkView();

        // The mark goes on the next unconfirmed slot: 1 confirmed jewel with a maximum of 3 marks
        // index 1 (slot 2). With every slot confirmed no mark is shown.
        if ((ItemEnchantManager.instance.GetSelectedItem() != null) &&
                (ItemEnchantManager.instance.GetJewelEnchantManager().GetConfirmMaterialList().Count < (ItemEnchantManager.instance.GetJewelEnchantManager().GetJewelSlotMax())) &&
                (ItemEnchantManager.instance.GetJewelEnchantManager().GetConfirmMaterialList().Count >= 0))
        {
            m_JewelSlotMarkList[ItemEnchantManager.instance.GetJewelEnchantManager().GetConfirmMaterialList().Count].SetActive(true);
        }
    }

    //젬강화 장착 버튼
    private void SetJewelEnchantBtn(bool _Visible, ItemEnchantManager.ITEMENCHANT_TYPE _Type)
    {
        // Hides the right button and turns the left button into the equip button with the given
        // state and type.
        m_ObjRightBtn.SetActive(false);

        SetLeftBtnText(String_Define.T_String.TB_BUTTON_EQUIP);

        SetLeftBtnView(_Visible, _Type);
    }

    private void SetJewelBtn(bool _Visible, ItemEnchantManager.ITEMENCHANT_TYPE _Type)
    {
        // The jewel button is always activated; enabling it switches to the on sprite and the
        // enchant-guide step text, disabling it restores the off sprite and the first jewel step
        // text.
        m_ObjJewelBtn.SetActive(true);

        if (_Visible)
        {
            m_ObjJewelOnBtn.SetActive(true);
            m_ObjJewelOffBtn.SetActive(false);

            SetStepText(String_Define.T_String.TB_JEWELENCHANT_ENCHANT_GUIDE);
        }
        else
        {
            m_ObjJewelOnBtn.SetActive(false);
            m_ObjJewelOffBtn.SetActive(true);

            SetStepText(String_Define.T_String.TB_ITEMENCHANT_JEWEL_STEP_FIRST);
        }


        // The click component gets the inverted flag and the type, as with the left button.
        m_ObjJewelBtn.GetComponent<ItemEnchant_NormalBtn_Click>().SetOffVisible(!_Visible);
        m_ObjJewelBtn.GetComponent<ItemEnchant_NormalBtn_Click>().SetEnchantType(_Type);
    }

    private void SetJewelResetBtn(bool _Visible, ItemEnchantManager.ITEMENCHANT_TYPE _Type)
    {
        // The jewel button is hidden, and the left button is first set to a disabled equip state
        // and then deactivated, so only the right reset button stays visible.
        m_ObjJewelBtn.SetActive(false);

        SetLeftBtnView(false, ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_EQUIP);
        SetGemEnchanceView(_Visible, _Type);

        SetGemBtnText(String_Define.T_String.TB_JEWELINCHANT_SLOT_INIT);

        m_ObjLeftBtn.SetActive(false);

        SetResetGemCost();
    }

    private void SetResetGemCost()
    {
        // The reset price comes from SettingManager, not from the item's growth table.
        m_LabelGemCost.GetComponent<UILabel>().text = SettingManager.instance.m_iSlotResetGem.ToString();
    }

    public void SetJewelMaterialView()
    {
        // Redraws the jewel screen after the jewel selection changes: images, option text,
        // equipped marks, cost, select mark and confirmed slots, then sets the button states from
        // the counts below.
        SetJewelMeterialView();
        SetJewelOptionInfo();

        SetJewelEquipCheck();
        SetJewelEnchantCost();
        SetJewelMeterialSelectMarkView();

        SetConfirmJewelListSlot();

        SetCoinView(false);

        if (ItemEnchantManager.instance.GetJewelEnchantManager() != null)
        {
            // Equipping stays possible while fewer jewels are placed than the item has slots; with
            // 2 of 3 placed it is enabled, with 3 of 3 it is disabled.
            if (ItemEnchantManager.instance.GetJewelEnchantManager().GetJewelMeterialList().Count < ItemEnchantManager.instance.GetJewelEnchantManager().GetJewelSlotMax())
            {
                SetJewelEnchantBtn(true, ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_EQUIP);
            }
            else
            {
                SetJewelEnchantBtn(false, ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_EQUIP);
            }

            // The jewel enchant button turns on only when the manager's temporary jewel count
            // equals the slot maximum.
            if (ItemEnchantManager.instance.GetJewelEnchantManager().GetTempJewelCount() == ItemEnchantManager.instance.GetJewelEnchantManager().GetJewelSlotMax())
            {
                SetJewelBtn(true, ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_ENCHANT);
            }
            else
            {
                SetJewelBtn(false, ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_ENCHANT);
            }
        }

        SetSuccessRate(false);
    }

    private void SetJewelMeterialView()
    {
        // Old jewel images are destroyed before drawing, so the list matches the current
        // selection.
        DestoryJeweMeterialImg();

        if (ItemEnchantManager.instance.GetJewelEnchantManager() != null)
        {
            List<ItemManager.ItemDto> ItemInfo = ItemEnchantManager.instance.GetJewelEnchantManager().GetJewelMeterialList();

            for (int i = 0; i < ItemInfo.Count; i++)
            {
                // Jewel i is drawn in slot i's case and its placeholder text hidden; the list must
                // not hold more than three jewels.
                m_JewelSlotImgList.AddRange(ItemManager.instance.SetItemCaseImage(m_JewelSlotCaseList[i].gameObject, ItemInfo[i], -20, false));
                m_JewelItemMaterialText[i].SetActive(false);
            }

            // Placeholder texts show for empty slots up to the maximum; slots beyond it keep their
            // state because SetJewelMeterialSlot covers them with the lack mark.
            for (int i = ItemInfo.Count; i < ItemEnchantManager.instance.GetJewelEnchantManager().GetJewelSlotMax(); i++)
            {
                m_JewelItemMaterialText[i].SetActive(true);
            }
        }
        SetSuccessRate(false);
    }

    private void SetConfirmJewelListSlot()
    {
        // Every slot is cleared before confirmed jewels are assigned, so a slot emptied since the
        // last call does not keep its old jewel.
        ClearJewelSlotList();
        if (ItemEnchantManager.instance.GetJewelEnchantManager() != null)
        {
            List<ItemManager.ItemDto> ItemInfo = ItemEnchantManager.instance.GetJewelEnchantManager().GetConfirmMaterialList();
            for (int i = 0; i < ItemInfo.Count; i++)
            {
                m_JewelSlotList[i].GetComponent<ItemEnchantJewelLift>().SetItem(ItemInfo[i]);
            }
        }
    }

    private void ClearJewelSlotList()
    {
        for (int i = 0; i < m_JewelSlotList.Count; i++)
        {
            m_JewelSlotList[i].GetComponent<ItemEnchantJewelLift>().SetItem(null);
        }
    }

    
    private void DestoryJeweMeterialImg()
    {
        for (int i = 0; i < m_JewelSlotImgList.Count; i++)
        {
            Destroy(m_JewelSlotImgList[i]);
        }

        m_JewelSlotImgList.Clear();
    }

    private void SetJewelOptionInfo()
    {
        // Lists the option effects of the selected jewels under an orange title, or shows the
        // starting instruction when none are selected; the label stays empty when there is no
        // jewel manager.
        m_LabelNextItemInfo.GetComponent<UILabel>().text = string.Empty;

        string strInfo = string.Empty;

        if (ItemEnchantManager.instance.GetJewelEnchantManager() != null)
        {
            List<ItemManager.ItemDto> ItemInfo = ItemEnchantManager.instance.GetJewelEnchantManager().GetJewelMeterialList();

            strInfo += "[FFA500]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEMENCHANT_JEWEL_EFFECT_OPTION_TITLE)+ "[-]" + "\n";
            
            for (int i = 0; i < ItemInfo.Count; i++)
            {
                // Jewels whose table entry or option entry is missing are skipped and add no line.
                UseItemTable JewerItem = ItemEnchantManager.instance.GetJewelEnchantManager().GetDropItemInfo(ItemInfo[i].iStaticItemId);
                if (JewerItem != null)
                {

                    OptionEffectTable tempOption = TableManager.instance.GetOptionEffectTableStaticID(JewerItem.iJewelOption);
                    if (tempOption != null)
                    {
                        if (i == 0)
                        {
                            // The option's format string receives the jewel's two parameters as
                            // {0} and {1}; only lines after the first get a leading newline.
                            strInfo += string.Format(tempOption.szOptionString, JewerItem.iFirstParam01, JewerItem.iFirstparam02);
                        }
                        else
                        {
                            strInfo += "\n" + string.Format(tempOption.szOptionString, JewerItem.iFirstParam01, JewerItem.iFirstparam02);
                        }
                    }
                }
            }

            // With no jewels the title built above is discarded and replaced by the starting
            // instruction and tip.
            if (ItemInfo.Count <= 0)
            {
                strInfo = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEMENCHANT_JEWEL_INFO_TEXT_INIT) + "\n\n[FFFF00]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_JEWELENCHANT_TIP_BOTTOM) + "[-]";

            }
        }
        m_LabelNextItemInfo.GetComponent<UILabel>().text = strInfo;
        LocalizeManager.instance.SetLaocalizeFont(m_LabelNextItemInfo);
    }

    private void SetJewelEquipCheck()
    {
        if (ItemEnchantManager.instance.GetJewelEnchantManager() != null)
        {
            // The jewel grid receives the manager's material item id so it can mark the matching
            // entry.
            m_ObjScrollJewelGrid.GetComponent<ItemEnchantJewelScrollGrid>().SetEquipMark(ItemEnchantManager.instance.GetJewelEnchantManager().GetMaterialItemId());
        }
    }

    private void SetCostView(bool _visible)
    {
        m_ObjCost.SetActive(_visible);
    }

    #endregion SetViewMethod
    
    #region EffectMethod

    #region 주문서 강화 이펙트
    public IEnumerator NormalEnchantSuccessEffect(ItemManager.ItemDto _Item)
    {
        // Raises the manager's effect flag before anything else; AfterSuccessEffect lowers it once
        // the popup has been handled.
        ItemEnchantManager.instance.SetEffect(true);

        //Main 이펙트 표시 & 하위 이펙트(노멀, 슬롯)생성 배치
        GameObject ItemEnchantMainEffect = Resources.Load("Prefab/UI_Prefrb/06_Upgrade_item/ef_Upgrade_item_begin_set") as GameObject;
        GameObject ItemEnchantMainEffect_Instant = Instantiate(ItemEnchantMainEffect, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        ItemEnchantMainEffect_Instant.transform.parent = m_ObjItemEnchantEffect.gameObject.transform;
        ItemEnchantMainEffect_Instant.transform.localPosition = ItemEnchantMainEffect.gameObject.transform.localPosition;
        ItemEnchantMainEffect_Instant.transform.localScale = ItemEnchantMainEffect.gameObject.transform.localScale;
        // The main effect is told how many materials were used so it can set up one slot effect
        // per material.
        ItemEnchantMainEffect_Instant.GetComponent<ItemEnchanceEffectMain>().SetSlotEffect(ItemEnchantManager.instance.GetNormalEnchantManager().GetNormalEnchantMeterial().Count);
        // The main effect instance is recorded in m_RouletteScrollList.
        m_RouletteScrollList.Add(ItemEnchantMainEffect_Instant);

        //Main 하위 이벤트 expenslo , normalslot SetPosition

        GameObject ItemEnchantNormalEffect = Resources.Load("Prefab/UI_Prefrb/06_Upgrade_item/ef_Upgrade_item_C") as GameObject;
        GameObject ItemEnchantNormalEffect_Instant = Instantiate(ItemEnchantNormalEffect, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        // The normal and result effects are placed under the main effect's m_EffectCenter, keeping
        // the prefab's own local position and scale.
        ItemEnchantNormalEffect_Instant.transform.parent = ItemEnchantMainEffect_Instant.GetComponent<ItemEnchanceEffectMain>().m_EffectCenter.gameObject.transform;
        ItemEnchantNormalEffect_Instant.transform.localPosition = ItemEnchantNormalEffect.gameObject.transform.localPosition;
        ItemEnchantNormalEffect_Instant.transform.localScale = ItemEnchantNormalEffect.gameObject.transform.localScale;

        GameObject ItemEnchantSuccssEffect = Resources.Load("Prefab/UI_Prefrb/06_Upgrade_item/ef_Upgrade_item_C_seccess") as GameObject;

        GameObject ItemEnchantSuccssEffect_Instant = Instantiate(ItemEnchantSuccssEffect, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        ItemEnchantSuccssEffect_Instant.transform.parent = ItemEnchantMainEffect_Instant.GetComponent<ItemEnchanceEffectMain>().m_EffectCenter.gameObject.transform;
        ItemEnchantSuccssEffect_Instant.transform.localPosition = ItemEnchantSuccssEffect.gameObject.transform.localPosition;
        ItemEnchantSuccssEffect_Instant.transform.localScale = ItemEnchantSuccssEffect.gameObject.transform.localScale;

        //이펙트 진행 시 숨김 처리 되어야 할 것들
        SetItemListScrollVisible(false);
        // This call must follow SetItemListScrollVisible(false), which turns the jewel list on, so
        // both lists end up hidden.
        SetJewelListScrollVisible(false);

        EnchantEffectViewInfo(false);
        EnchantEffectViewLine(false);
        HideMeterialSelectMarkView();

        SetNormalEnchanceEventChance(false);
        SetNormalEnchanceEventSale(false);
        SetCoinView(false);

        // Timeline: step 1 is sent after 1 s, step 2 after 6 s, and the popup opens after 6.5 s.
        // Marks, event icons and cost are hidden again after each step because the manager's
        // progress calls may have shown them.
        yield return new WaitForSeconds(1f);

        ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMALENCHANT_EFFECT_STEP_01, _Item);
        HideMeterialSelectMarkView();

        SetNormalEnchanceEventChance(false);
        SetNormalEnchanceEventSale(false);
        SetCoinView(false);

        yield return new WaitForSeconds(5f);

        ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMALENCHANT_EFFECT_STEP_02, _Item);
        HideMeterialSelectMarkView();

        SetNormalEnchanceEventChance(false);
        SetNormalEnchanceEventSale(false);
        SetCoinView(false);

        yield return new WaitForSeconds(0.5f);

        //팝업 표시
        Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.ITEM_ENCHANT_SUCCESS_POPUP);
    }

    /// <summary>
    /// Starts the view restore and the popup sounds together; both run on this component.
    /// </summary>
    public void PopupAfterSuccessEffect()
    {
        StartCoroutine(AfterSuccessEffect());
        StartCoroutine(EnchanceEffectAfterSound());
    }

    /// <summary>
    /// Restores chance, gauge, info line, event icons and cost at once, shows the info after 0.3 s,
    /// and after 1.5 s in total shows the item list, lowers the effect flag and reports success to
    /// the manager.
    /// </summary>
    private IEnumerator AfterSuccessEffect()
    {
        SetEnchanceSuccessRate(true);
        SetSuccessRate(true);
        EnchantEffectViewLine(true);

        SetNormalEnchanceEventChance(true);
        SetNormalEnchanceEventSale(true);
        SetCoinView(true);

        yield return new WaitForSeconds(0.3f);
        EnchantEffectViewInfo(true);

        yield return new WaitForSeconds(0.3f);

        yield return new WaitForSeconds(0.9f);

        // Goes through the controller the manager holds rather than this instance directly.
        ItemEnchantManager.instance.GetController().SetItemListScrollVisible(true);

        //인첸트 진행 막았던 처리 풀어줌
        ItemEnchantManager.instance.SetEffect(false);

        //강화 
        ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_SUCCESS, ItemEnchantManager.instance.GetSelectedItem());

        //튜토리얼에서만 작동된다. (Tutorial_ItemEnchant에서 이벤트만 호출되도록 processitemenchant 안에서 처리함)
        if (ItemEnchantManager.instance.GetTutorialType() == TutorialQuickInfo.TUTORIAL_TYPE.ITEMENCHANT)
        {
            // The tutorial continues only when the manager's tutorial type is the item enchant
            // tutorial.
            StartCoroutine(ItemEnchantManager.instance.GetTutorialController().ProcessTutorial());
        }
    }

    /// <summary>
    /// Plays the popup-open sound three times, at 0.3 s, 0.6 s and 1.3 s after start.
    /// </summary>
    private IEnumerator EnchanceEffectAfterSound()
    {
        yield return new WaitForSeconds(0.3f);
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

        yield return new WaitForSeconds(0.3f);
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);


        yield return new WaitForSeconds(0.7f);
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
    }

    public void NormalEnchantEffectSuccessSound()
    {
        StartCoroutine(EnchantEffectSuccessSound());
    }

    /// <summary>
    /// Sound timeline: first sound at 0.2 s, second at 1.8 s, success sound at 4.8 s.
    /// </summary>
    private IEnumerator EnchantEffectSuccessSound()
    {
        yield return new WaitForSeconds(0.2f);
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_HEROENCHANCE01, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        yield return new WaitForSeconds(1.6f);
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.JEWEL_ENCHANT_02, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        yield return new WaitForSeconds(1.0f);

        yield return new WaitForSeconds(2.0f);
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.UPGRADE_SUCCESS, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
    }

    /// <summary>
    /// Same timeline and hidden controls as the success effect, with a fail result prefab chosen by
    /// the skill check below and the fail popup at the end.
    /// </summary>
    public IEnumerator NormalEnchantFailEffect(ItemManager.ItemDto _Item)
    {
        ItemEnchantManager.instance.SetEffect(true);
        //Main 이펙트 표시 & 하위 이펙트(노멀, 슬롯)생성 배치
        GameObject ItemEnchantMainEffect = Resources.Load("Prefab/UI_Prefrb/06_Upgrade_item/ef_Upgrade_item_begin_set") as GameObject;
        GameObject ItemEnchantMainEffect_Instant = Instantiate(ItemEnchantMainEffect, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        ItemEnchantMainEffect_Instant.transform.parent = m_ObjItemEnchantEffect.gameObject.transform;
        ItemEnchantMainEffect_Instant.transform.localPosition = ItemEnchantMainEffect.gameObject.transform.localPosition;
        ItemEnchantMainEffect_Instant.transform.localScale = ItemEnchantMainEffect.gameObject.transform.localScale;
        ItemEnchantMainEffect_Instant.GetComponent<ItemEnchanceEffectMain>().SetSlotEffect(ItemEnchantManager.instance.GetNormalEnchantManager().GetNormalEnchantMeterial().Count);
        m_RouletteScrollList.Add(ItemEnchantMainEffect_Instant);

        //Main 하위 이벤트 expenslo , normalslot SetPosition

        GameObject ItemEnchantNormalEffect = Resources.Load("Prefab/UI_Prefrb/06_Upgrade_item/ef_Upgrade_item_C") as GameObject;
        GameObject ItemEnchantNormalEffect_Instant = Instantiate(ItemEnchantNormalEffect, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        ItemEnchantNormalEffect_Instant.transform.parent = ItemEnchantMainEffect_Instant.GetComponent<ItemEnchanceEffectMain>().m_EffectCenter.gameObject.transform;
        ItemEnchantNormalEffect_Instant.transform.localPosition = ItemEnchantNormalEffect.gameObject.transform.localPosition;
        ItemEnchantNormalEffect_Instant.transform.localScale = ItemEnchantNormalEffect.gameObject.transform.localScale;

        //만약 인첸트 실패 보호 스킬이라면 해골이 있는 이펙트를 노출 해줘야 한다.
        if (!ItemEnchancePacket.instance.GetSkillCheck())
        {
            // When the skill check is false the plain fail effect is used; the skull variant is
            // loaded in the other branch.
            GameObject ItemEnchantSuccssEffect = Resources.Load("Prefab/UI_Prefrb/06_Upgrade_item/ef_Upgrade_item_C_fail") as GameObject;

            GameObject ItemEnchantSuccssEffect_Instant = Instantiate(ItemEnchantSuccssEffect, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
            ItemEnchantSuccssEffect_Instant.transform.parent = ItemEnchantMainEffect_Instant.GetComponent<ItemEnchanceEffectMain>().m_EffectCenter.gameObject.transform;
            ItemEnchantSuccssEffect_Instant.transform.localPosition = ItemEnchantSuccssEffect.gameObject.transform.localPosition;
            ItemEnchantSuccssEffect_Instant.transform.localScale = ItemEnchantSuccssEffect.gameObject.transform.localScale;
        }
        else
        {
            GameObject ItemEnchantSuccssEffect = Resources.Load("Prefab/UI_Prefrb/06_Upgrade_item/ef_Upgrade_item_C_fail_skull") as GameObject;

            GameObject ItemEnchantSuccssEffect_Instant = Instantiate(ItemEnchantSuccssEffect, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
            ItemEnchantSuccssEffect_Instant.transform.parent = ItemEnchantMainEffect_Instant.GetComponent<ItemEnchanceEffectMain>().m_EffectCenter.gameObject.transform;
            ItemEnchantSuccssEffect_Instant.transform.localPosition = ItemEnchantSuccssEffect.gameObject.transform.localPosition;
            ItemEnchantSuccssEffect_Instant.transform.localScale = ItemEnchantSuccssEffect.gameObject.transform.localScale;
        }
        //이펙트 진행 시 숨김 처리 되어야 할 것들
        SetItemListScrollVisible(false);
        SetJewelListScrollVisible(false);

        EnchantEffectViewInfo(false);
        EnchantEffectViewLine(false);
        HideMeterialSelectMarkView();

        SetNormalEnchanceEventChance(false);
        SetNormalEnchanceEventSale(false);
        SetCoinView(false);

        yield return new WaitForSeconds(1f);

        ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMALENCHANT_EFFECT_STEP_01, _Item);
        HideMeterialSelectMarkView();

        SetNormalEnchanceEventChance(false);
        SetNormalEnchanceEventSale(false);
        SetCoinView(false);

        yield return new WaitForSeconds(5f);

        ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMALENCHANT_EFFECT_STEP_02, _Item);
        HideMeterialSelectMarkView();

        SetNormalEnchanceEventChance(false);
        SetNormalEnchanceEventSale(false);
        SetCoinView(false);

        yield return new WaitForSeconds(0.5f);

        //팝업 표시
        Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.ITEM_ENCHANT_FAIL_POPUP);
    }


    /// <summary>
    /// Fail counterpart of PopupAfterSuccessEffect, sharing the same popup sound coroutine.
    /// </summary>
    public void PopupAfterFailEffect()
    {
        StartCoroutine(AfterFailEffect());
        StartCoroutine(EnchanceEffectAfterSound());
    }

    /// <summary>
    /// Mirrors AfterSuccessEffect with the same 0.3 s and 1.5 s timing, then reports
    /// NORMAL_ENCHANT_FAIL to the manager.
    /// </summary>
    private IEnumerator AfterFailEffect()
    {
        SetEnchanceSuccessRate(true);
        SetSuccessRate(true);
        EnchantEffectViewLine(true);
        SetNormalEnchanceEventChance(true);
        SetNormalEnchanceEventSale(true);
        SetCoinView(true);

        yield return new WaitForSeconds(0.3f);
        EnchantEffectViewInfo(true);

        yield return new WaitForSeconds(0.3f);

        yield return new WaitForSeconds(0.9f);

        // The item list is shown before the effect flag is lowered, in the same order as on
        // success.
        ItemEnchantManager.instance.GetController().SetItemListScrollVisible(true);
        ItemEnchantManager.instance.SetEffect(false);

        //강화 
        ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_FAIL, ItemEnchantManager.instance.GetSelectedItem());

        // Resumes the item enchant tutorial as on success.
        if (ItemEnchantManager.instance.GetTutorialType() == TutorialQuickInfo.TUTORIAL_TYPE.ITEMENCHANT)
        {
            StartCoroutine(ItemEnchantManager.instance.GetTutorialController().ProcessTutorial());
        }
    }

    public void NormalEnchantEffectFailSound()
    {
        StartCoroutine(EnchantEffectFailSound());
    }

    /// <summary>
    /// Same timing as the success sound (0.2 s, 1.8 s, 4.8 s), ending with the fail sound.
    /// </summary>
    private IEnumerator EnchantEffectFailSound()
    {
        yield return new WaitForSeconds(0.2f);
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_HEROENCHANCE01, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        yield return new WaitForSeconds(1.6f);
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.JEWEL_ENCHANT_02, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        yield return new WaitForSeconds(1.0f);

        yield return new WaitForSeconds(2.0f);
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.UPGRADE_FAIL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
    }


    #endregion 주문서 강화 이펙트

    #region 젬(Jewel) 강화 이펙트
    /// <summary>
    /// Raises the effect flag, builds the jewel effect under its parent and keeps it in
    /// m_ObjJewelEffectInfo. The effect's coroutine is started on this component, so Unity stops it
    /// if this controller is disabled.
    /// </summary>
    public void JewelEnchantEffect(ItemManager.ItemDto _Item)
    {
        ItemEnchantManager.instance.SetEffect(true);

        GameObject JewelEnchantEffect = Resources.Load("Prefab/UI_Prefrb/06_Upgrade_item/ef_Upgrade_item_set_jewel") as GameObject;
        GameObject JewelEnchantEffect_Instant = Instantiate(JewelEnchantEffect, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        JewelEnchantEffect_Instant.transform.parent = m_ObjJewelEnchantEffect.gameObject.transform;
        JewelEnchantEffect_Instant.transform.localPosition = JewelEnchantEffect.gameObject.transform.localPosition;
        JewelEnchantEffect_Instant.transform.localScale = JewelEnchantEffect.gameObject.transform.localScale;

        // Overwrites any earlier reference; an effect stored before is no longer reachable from
        // DestroyJewelEnchantEffect.
        m_ObjJewelEffectInfo = JewelEnchantEffect_Instant;
        JewelEnchantEffect_Instant.GetComponent<JewelEnchantEffectInfo>().SetItemInfo(_Item);

        StartCoroutine(JewelEnchantEffect_Instant.GetComponent<JewelEnchantEffectInfo>().JewelEnchantEffectSet(_Item));
    }

    public void JewelEnchantEffectSound()
    {
        StartCoroutine(JewelEnchnantSound());
        
    }

    /// <summary>
    /// Sound timeline: first jewel sound at 0.5 s, second at 1.5 s, completion at 3.5 s and
    /// level-up at 8 s.
    /// </summary>
    private IEnumerator JewelEnchnantSound()
    {
        yield return new WaitForSeconds(0.5f);

        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.JEWEL_ENCHANT_01, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

        yield return new WaitForSeconds(1.0f);

        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.JEWEL_ENCHANT_02, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        
        yield return new WaitForSeconds(2f);
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.JEWEL_ENCHANT_COMPLETE, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        
        yield return new WaitForSeconds(4.5f);
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_ENCHANT_LEVELUP, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
    }

    /// <summary>
    /// Destroys the last jewel effect recorded by JewelEnchantEffect.
    /// </summary>
    public void DestroyJewelEnchantEffect()
    {
        Destroy(m_ObjJewelEffectInfo);
    }

    /// <summary>
    /// Raises and lowers the effect flag around a zero-length wait, reports the reset success to
    /// the manager with the item, and then opens the reset success popup.
    /// </summary>
    public IEnumerator JewelResetEffect(ItemManager.ItemDto _Item)
    {
        ItemEnchantManager.instance.SetEffect(true);
        yield return new WaitForSeconds(0.0f);

        ItemEnchantManager.instance.SetEffect(false);

        //강화 
        ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_RESET_SUCCESS, _Item);

        //팝업 표시
        Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.JEWEL_RESET_SUCCESS_POPUP);
    }

    #endregion 젬(Jewel) 강화 이펙트
    
    /// <summary>
    /// The info block is hidden during effects and shown 0.3 s into the restore coroutines.
    /// </summary>
    private void EnchantEffectViewInfo(bool _Visible)
    {
        m_ObjInfo.SetActive(_Visible);
    }

    /// <summary>
    /// The info line is hidden during effects and shown at the start of the restore coroutines.
    /// </summary>
    private void EnchantEffectViewLine(bool _Visible)
    {
        m_ObjInfoLine.SetActive(_Visible);
    }

    #endregion
}

/*
 * Keeps the player's item inventory and the static item data behind it, and turns both into UI
 * pieces and battle numbers. Drop item rows are read on demand from paged CSV text assets and
 * cached by static id, use item rows come from TableManager, and SettingManager's m_ItemCutNumber
 * decides which table a static id goes to. SetItemInfoReceiveOnServer fills m_AllItemInfoList,
 * SetItemEquipSetting flips equip flags, and GetInstallItemInfo hands the equipped items to
 * GetTotalItemState and GetUserItemTotalState, which add base stats, growth bonuses and jewel,
 * hidden and set effects into one BattleUserInfo. The image helpers use the default texture and
 * prefabs loaded in Awake, so Awake must run before them. A separate list keeps one lock flag per
 * item instance.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Single component that survives scene loads and is reached through instance. Its inventory, row
/// cache and texture cache live as long as that one object does.
/// </summary>
public class ItemManager : MonoBehaviour
{
    public enum ITEM_TYPE
    {
        NONE = 0,
        WEAPON = 1,
        HEAD = 2,
        ARMOR = 3,
        FOOTWEAR = 4,
        ASSIST = 5,
        SPEND = 6,
    }

    /// <summary>
    /// Chooses which of a drop item's two option column groups (iOptionFirst with its params, or
    /// iOptionSecond with its params) is read, and which growth bonus count goes with it.
    /// </summary>
    public enum ITEM_OPTION_TYPE
    {
        FIRSTOPTION = 0,
        SECONDOPTION = 1,
    }

    /// <summary>
    /// Inventory payload taken by SetItemInfoReceiveOnServer. iItemSlotNumber becomes the slot
    /// limit that ItemMaxCheck compares against, and item_list is copied into m_AllItemInfoList.
    /// </summary>
    public class ItemInventoryDto
    {
        public int iItemSlotNumber = 0;
        public List<ItemDto> item_list = new List<ItemDto>();
    }

    /// <summary>
    /// One owned item. iItemId identifies the instance, and lock info, equipping and deleting all
    /// match on it. iStaticItemId selects the table row: ids above the cut number go to the drop
    /// table and the others to the use item table.
    /// </summary>
    public class ItemDto
    {
        public int iItemId = 0;
        public int iStaticItemId = 0; //drop_item_table
        public int iItemNumber = 0; //item 개수
        public int iItemMastery = 0; //item 숙련도
        public bool bItemEquip = false;
        public bool bLock = false; //false = xlock , true = lock
        /// <summary>
        /// An entry of zero or less counts as an empty jewel slot in GetJewelOptionCount.
        /// </summary>
        public List<int> iEnchantStaticItemIdList = new List<int>(); //보석의 static id
        /// <summary>
        /// Same empty-slot rule. Any entry above zero turns on the rare icon.
        /// </summary>
        public List<int> iHiddenEnchantStaticItemIdList = new List<int>(); //소비의 static id
    }


    /// <summary>
    /// One row of the drop item CSV, filled column by column in ReadDropItemCSVTable. A row that is
    /// not found comes back with every field at its default, zero or null.
    /// </summary>
    public class DropItemTable
    {
        public int iID;
        public string szName;
        public int iLevel;
        public int iItemRank;
        public int iItemExp;
        public int iCategory; //장비종류
        public string szType;
        public int iType; //장비종류
        public int iParam;
        public int iStack;
        public int iHonorPointPrice;
        public int iPossibleClass;
        public int iBuyCoin;
        public int iSellCoin;

        public int iAttack;
        public int iSpell;
        public int iDefense;
        public int iFirstStrike;
        public int iMagicRes;
        public int iCritical;
        public int iAccuracy;
        public int iHP;
        public int iAvoid;
        public int iElasticity;

        public int iBasicupType;
        /// <summary>
        /// iMasteryMax feeds the rare icon in SetItemCaseImage. iSetType links the pieces of one
        /// set for AddItemSetOptionEffect, and zero or less means no set.
        /// </summary>
        public int iMasteryMax;
        public int iSetType;

        /// <summary>
        /// Each option is an id into the option effect table plus two params. An id of zero or less
        /// means there is no option, as GetTotalItemState checks.
        /// </summary>
        public int iOptionFirst;
        public int iFirstParam01;
        public int iFirstParam02;

        public int iOptionSecond;
        public int iSecondParam01;
        public int iSecondParam02;

        public string szItemIcon;
        public string szTooltip;
        /// <summary>
        /// A value above zero marks the item as having jewel slots, which switches on the case's
        /// jewel slot icon.
        /// </summary>
        public int iJewelSlotCnt;
        public int iRelease;
    }

    /// <summary>
    /// Number of rank case prefabs that Awake loads, one for each rank from 1 to 6.
    /// </summary>
    private const int m_ItemCaseMaxCount = 6;

    /// <summary>
    /// Live inventory. After a server load, items at or above the cut number come first, sorted by
    /// static id, and the rest follow in server order. Later adds go to the end without re-sorting.
    /// </summary>
    public List<ItemDto> m_AllItemInfoList = new List<ItemDto>();

    /// <summary>
    /// Textures by icon name. Only textures that were actually found are stored, so a missing name
    /// is looked up again on every call.
    /// </summary>
    Dictionary<string, Texture2D> m_DropItemImage = new Dictionary<string, Texture2D>();
    /// <summary>
    /// Drop item rows by static id. Ids that are missing from their CSV page are cached too, as
    /// default-filled objects.
    /// </summary>
    Dictionary<int, DropItemTable> m_DropItemCacheMap = new Dictionary<int, DropItemTable>();
    /// <summary>
    /// Index 0 to 5 holds the rank 1 to 6 case prefabs.
    /// </summary>
    List<GameObject> m_ItemCaseObjList = new List<GameObject>();

    Texture2D m_ImgDefault = null;

    GameObject m_objItemDummy = null;

    /// <summary>
    /// Holds at most one entry per item id, because AddItemLockInfo replaces before it appends.
    /// </summary>
    List<ItemLockPacket.LockInfoDto> m_ListItemLockInfo = new List<ItemLockPacket.LockInfoDto>();

    static ItemManager s_Instance = null;
    /// <summary>
    /// Lazy singleton. An ItemManager already in the scene is reused; otherwise a new GameObject
    /// named ItemManager is created and given the component.
    /// </summary>
    public static ItemManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(ItemManager)) as ItemManager;
                if (s_Instance == null)
                {
                    GameObject go = new GameObject("ItemManager");
                    s_Instance = go.AddComponent(typeof(ItemManager)) as ItemManager;
                }
            }
            return s_Instance;
        }

    }

    /// <summary>
    /// Drops the static reference, so the getter stops returning this component once the
    /// application is quitting.
    /// </summary>
    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    /// <summary>
    /// Linear search by instance id. An id with no entry reads as unlocked (false).
    /// </summary>
    public bool GetLockInfo(long _iItemId)
    {
        for (int i = 0; i < m_ListItemLockInfo.Count; i++)
        {
            if (m_ListItemLockInfo[i].iObjectId == _iItemId)
            {
                return m_ListItemLockInfo[i].bLock;
            }
        }
        return false;
    }
    /// <summary>
    /// For an existing id the entry is replaced with a fresh object rather than edited; otherwise a
    /// new one is appended, so the list never holds two entries for one id. iObjType is always set
    /// to 1 here.
    /// </summary>
    public void AddItemLockInfo(long _iItemId, bool _bLock)
    {

        ItemLockPacket.LockInfoDto TempLockInfo = new ItemLockPacket.LockInfoDto();
        TempLockInfo.iObjType = 1;
        TempLockInfo.iObjectId = _iItemId;
        TempLockInfo.bLock = _bLock;
        for (int i = 0; i < m_ListItemLockInfo.Count; i++)
        {
            if (m_ListItemLockInfo[i].iObjectId == _iItemId)
            {
                m_ListItemLockInfo[i] = TempLockInfo;
                return;
            }
        }
        m_ListItemLockInfo.Add(TempLockInfo);
    }
    public void ClearItemLockInfo()
    {
        m_ListItemLockInfo.Clear();
    }
    /// <summary>
    /// Returns the list itself, so callers see later changes and can modify it.
    /// </summary>
    public List<ItemLockPacket.LockInfoDto> GetItemLockInfo()
    {
        return m_ListItemLockInfo;
    }

    /// <summary>
    /// Loads the shared assets once. The methods that build item pieces rely on m_objItemDummy and
    /// m_ItemCaseObjList being filled here, and DontDestroyOnLoad keeps the manager and its caches
    /// across scene loads.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(this);

        m_ImgDefault = Resources.Load("Prefab/UI_Card_(Balloon)/Card_Item/default") as Texture2D;
        m_objItemDummy = Resources.Load("Prefab/UI_Card_(Balloon)/Card_Item/ItemDummy") as GameObject;

        // Runs for i = 1 to 6 and loads 1_Item_case through 6_Item_case, so list index = rank - 1.
        // A prefab that fails to load is still added, as null, and GetItemCaseObj then returns
        // null for that rank.
        for (int i = 1; i < m_ItemCaseMaxCount + 1; i++)
        {
            m_ItemCaseObjList.Add(Resources.Load("Prefab/UI/ItemRank/" + i.ToString() + "_Item_case") as GameObject);
        }

    }

    //사용형 아이템의 이미지를 로드한다
    public void SetUseItemImage(Transform transObject, int iStaticId, float Pos_z = -10.0f)
    {
        // Looks up the use item row for the static id, then shows its icon on transObject's
        // UITexture through a new material.
        UseItemTable useItemTable = TableManager.instance.GetUseItemTableOnStaticId(iStaticId);

        Texture2D imgDropItem = FindDropItemImage(useItemTable.szItemIcon);

        // Each call builds its own material, so different targets never share one. The material is
        // assigned only when a texture came back.
        Material temp = new Material(Shader.Find("Unlit/Transparent Colored"));

        if (imgDropItem)
        {
            temp.SetTexture("_MainTex", imgDropItem);
            transObject.GetComponent<UITexture>().material = temp;
        }
    }

    //드랍 아이템을 obj 의 indexNum 번째 아이템 슬롯에 iStaticId 값에서 얻은 이미지 세팅
    GameObject SetDropItemImage(Transform transObject, int iStaticId, float Pos_z = -15)
    {
        GameObject obj;

        // Both branches instantiate the dummy icon prefab under transObject. Ids below the cut
        // number take their icon from the use item table and the rest from the drop item table.
        // The new object is returned, and the caller owns it and destroys it later.
        if (iStaticId < SettingManager.instance.m_ItemCutNumber)
        {
            obj = Instantiate(m_objItemDummy, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
            // Setting transform.parent keeps the world position, so the local position and scale
            // are set again afterwards. This places the icon Pos_z in front of the parent at the
            // prefab's own scale.
            obj.transform.parent = transObject.transform;

            obj.transform.localPosition = new Vector3(0, 0, Pos_z);
            obj.transform.localScale = m_objItemDummy.transform.localScale;

            SetUseItemImage(obj.transform, iStaticId);

            return obj;
        }
        else
        {
            obj = Instantiate(m_objItemDummy, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
            obj.transform.parent = transObject.transform;
            obj.transform.localPosition = new Vector3(0, 0, Pos_z);
            obj.transform.localScale = m_objItemDummy.transform.localScale;

            // For drop items the icon name comes from the cached CSV row.
            DropItemTable itemTable = FindDropItemCacheInfo(iStaticId);
            Texture2D imgDropItem = FindDropItemImage(itemTable.szItemIcon);

            Material temp = new Material(Shader.Find("Unlit/Transparent Colored"));
            if (imgDropItem)
            {
                temp.SetTexture("_MainTex", imgDropItem);
                obj.GetComponent<UITexture>().material = temp;
            }

            return obj;
        }

    }

    /// <summary>
    /// Turns an icon name into a texture. It checks the cache first, then loads from Resources or
    /// from the "item" asset bundle depending on the CDN setting, and falls back to m_ImgDefault
    /// when nothing loads.
    /// </summary>
    Texture2D FindDropItemImage(string strImageName)
    {
        if (m_DropItemImage.ContainsKey(strImageName))
            return m_DropItemImage[strImageName];

        Texture2D texture;

        // With the CDN off, icons are loaded from Resources under AssetBundle/item. Otherwise the
        // "item" bundle must already be loaded in AssetManager.
        if (SettingManager.instance.m_eAllowCDN == SettingManager.CURRENT_CDN_TYPE.NONE)
        {
            texture = Resources.Load("AssetBundle/item/" + strImageName, typeof(Texture2D)) as Texture2D;
        }
        else
        {
            texture = AssetManager.instance.GetAssetBundle("item").Load(strImageName, typeof(Texture2D)) as Texture2D;
        }

        // Only real hits are cached. The default texture is returned without being cached.
        if (texture)
        {
            m_DropItemImage.Add(strImageName, texture);
            return texture;
        }
        return m_ImgDefault;

    }

    //itemBasic obj에 돌가 2개와 drop item Image SetImage 하기
    public List<GameObject> SetItemCaseImage(GameObject obj, ItemDto _Item, int z = 0, bool _HaveItem = false, int Case_z = 0)
    {
        // These defaults hold when a table gives nothing more: the rank 1 case, level 0, no repeat
        // time, no jewel slot and a mastery cap of 0.
        int iItemRank = 1;
        int iItemLevel = 0;
        int iRepeatTime = 0;
        bool bJewelSlot = false;
        int iMaxMasteryCount = 0;

        List<GameObject> TempList = new List<GameObject>();

        // Drop items supply rank, level, mastery cap and jewel slots. Use items supply rank and,
        // for type 20, a repeat time taken from iFirstParam01.
        if (_Item.iStaticItemId > SettingManager.instance.m_ItemCutNumber)
        {
            DropItemTable ItemTemp = ItemManager.instance.FindDropItemCacheInfo(_Item.iStaticItemId);
            iItemRank = ItemTemp.iItemRank;
            iItemLevel = ItemTemp.iLevel;
            iMaxMasteryCount = ItemTemp.iMasteryMax;
            if (ItemTemp.iJewelSlotCnt > 0)
            {
                bJewelSlot = true;
            }
        }
        else
        {
            UseItemTable UseTemp = TableManager.instance.GetUseItemTableOnStaticId(_Item.iStaticItemId);
            iItemRank = UseTemp.iItemRank;
            if (UseTemp.iType == 20)
            {
                iRepeatTime = UseTemp.iFirstParam01;
            }
        }

        // Ranks 1 to 6 map to case index 0 to 5. Any other rank yields null, and the method then
        // returns an empty list.
        GameObject objRankCase = GetItemCaseObj(iItemRank - 1);

        if (objRankCase != null)
        {
            GameObject objCase = Instantiate(objRankCase, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
            if (objCase != null)
            {
                objCase.transform.parent = obj.gameObject.transform;

                // A Case_z of 0 keeps the prefab's own local position; any other value replaces
                // only its z.
                if (Case_z != 0)
                    objCase.transform.localPosition = new Vector3(objRankCase.gameObject.transform.localPosition.x, objRankCase.gameObject.transform.localPosition.y, Case_z);
                else 
                    objCase.transform.localPosition = objRankCase.gameObject.transform.localPosition;
                
                objCase.transform.localScale = objRankCase.gameObject.transform.localScale;
                // This picks which SetItemInfo overload runs. Owned items show their count;
                // otherwise a positive repeat time is shown; otherwise only the id and level are
                // passed.
                if(_HaveItem)
                {
                    objCase.GetComponent<ItemCase_Info>().SetItemInfo(_Item.iStaticItemId, iItemLevel, _Item.iItemNumber);
                }
                else if (iRepeatTime > 0)
                {
                    objCase.GetComponent<ItemCase_Info>().SetItemInfo(_Item.iStaticItemId, iItemLevel, 0, iRepeatTime);
                }
                else
                {
                    objCase.GetComponent<ItemCase_Info>().SetItemInfo(_Item.iStaticItemId, iItemLevel);
                }
                SetRareIcon(objCase, _Item, iMaxMasteryCount);
                SetJewelIcon(bJewelSlot, objCase, _Item);

                // The icon is parented to obj, not to the case, and then moved to local z.
                GameObject objImage = instance.SetDropItemImage(obj.GetComponent<Transform>(), _Item.iStaticItemId);
                objImage.transform.localPosition = new Vector3(0, 0, z);
                // Returned as [case, icon]. Pass this list to ClearItemCaseImage to destroy both.
                TempList.Add(objCase);
                TempList.Add(objImage);
            }

        }

        return TempList;
    }

    /// <summary>
    /// The rare icon is on when any hidden enchant id is above zero. Mastery and its cap are passed
    /// either way.
    /// </summary>
    public void SetRareIcon(GameObject _ItemCase, ItemDto _Item, int _MaxMastery = 0)
    {
        if (GetHidenOptionCount(_Item) > 0)
        {
            _ItemCase.GetComponent<ItemCase_Info>().SetRareIcon(true, _Item.iItemMastery, _MaxMastery);
        }
        else
        {
            _ItemCase.GetComponent<ItemCase_Info>().SetRareIcon(false, _Item.iItemMastery, _MaxMastery);
        }
    }

    /// <summary>
    /// The first flag says whether the item has jewel slots at all; the second says whether any
    /// slot holds a jewel.
    /// </summary>
    public void SetJewelIcon(bool _JewelSlot, GameObject _ItemCase, ItemDto _Item)
    {
        if (GetJewelOptionCount(_Item) > 0)
        {
            _ItemCase.GetComponent<ItemCase_Info>().SetJewelIcon(_JewelSlot, true);
        }
        else
        {
            _ItemCase.GetComponent<ItemCase_Info>().SetJewelIcon(_JewelSlot, false);
        }
    }
    /// <summary>
    /// Counts the filled jewel slots, meaning entries above zero. An empty list gives 0.
    /// </summary>
    public int GetJewelOptionCount(ItemDto _Item)
    {
        int count = 0;
        for (int i = 0; i < _Item.iEnchantStaticItemIdList.Count; i++)
        {
            if (_Item.iEnchantStaticItemIdList[i] > 0)
            {
                count++;
            }
        }
        return count;
    }
    /// <summary>
    /// Same count, taken over the hidden enchant ids.
    /// </summary>
    public int GetHidenOptionCount(ItemDto _Item)
    {
        int count = 0;
        for (int i = 0; i < _Item.iHiddenEnchantStaticItemIdList.Count; i++)
        {
            if (_Item.iHiddenEnchantStaticItemIdList[i] > 0)
            {
                count++;
            }
        }
        return count;
    }
    /// <summary>
    /// Destroys every object and then empties the list, so the same list can be filled again by
    /// SetItemCaseImage.
    /// </summary>
    public void ClearItemCaseImage(List<GameObject> _TempList)
    {
        for (int i = 0; i < _TempList.Count; i++)
        {
            Destroy(_TempList[i]);
        }
        _TempList.Clear();
    }

    /// <summary>
    /// Loads one page of the localized drop item CSV, named
    /// tb_item_csv_&lt;language&gt;_&lt;page&gt;, and scans it for iStaticId. Each call parses the
    /// whole page text again. The grid is indexed [column, row]: column 0 holds the id, and columns
    /// 1 to 35 map in order onto the DropItemTable fields.
    /// </summary>
    DropItemTable ReadDropItemCSVTable(int iPageIndex, int iStaticId)
    {

        string TableAssetName = "tb_item_csv_" + ValrefenModuleManager.instance.CallDRATADEXGetLanguage() + "_" + iPageIndex.ToString();

        TextAsset tableAsset_Search = TableManager.instance.TextAssetLoader(TableAssetName);

        string[,] sTemp = CSVManager.instance.SplitCsvGrid(tableAsset_Search.text);
        tableAsset_Search = null;

        DropItemTable stDropItemTable = new DropItemTable();

        // Each row's column 0 is converted and compared with the wanted id, and the first matching
        // row is returned.
        for (int i = 0; i < sTemp.GetUpperBound(1) - 1; i++)
        {
            if (System.Convert.ToInt32(sTemp[0, i]) == iStaticId)
            {
                stDropItemTable.iID = System.Convert.ToInt32(sTemp[0, i]);
                stDropItemTable.szName = sTemp[1, i];
                stDropItemTable.iLevel = System.Convert.ToInt32(sTemp[2, i]);
                stDropItemTable.iItemRank = System.Convert.ToInt32(sTemp[3, i]);
                stDropItemTable.iItemExp = System.Convert.ToInt32(sTemp[4, i]);
                stDropItemTable.iCategory = System.Convert.ToInt32(sTemp[5, i]);
                stDropItemTable.szType = sTemp[6, i];
                stDropItemTable.iType = System.Convert.ToInt32(sTemp[7, i]);
                stDropItemTable.iParam = System.Convert.ToInt32(sTemp[8, i]);
                stDropItemTable.iStack = System.Convert.ToInt32(sTemp[9, i]);
                stDropItemTable.iPossibleClass = System.Convert.ToInt32(sTemp[10, i]);
                stDropItemTable.iBuyCoin = System.Convert.ToInt32(sTemp[11, i]);
                stDropItemTable.iSellCoin = System.Convert.ToInt32(sTemp[12, i]);

                stDropItemTable.iAttack = System.Convert.ToInt32(sTemp[13, i]);
                stDropItemTable.iSpell = System.Convert.ToInt32(sTemp[14, i]);
                stDropItemTable.iDefense = System.Convert.ToInt32(sTemp[15, i]);
                stDropItemTable.iFirstStrike = System.Convert.ToInt32(sTemp[16, i]);
                stDropItemTable.iMagicRes = System.Convert.ToInt32(sTemp[17, i]);
                stDropItemTable.iCritical = System.Convert.ToInt32(sTemp[18, i]);
                stDropItemTable.iAccuracy = System.Convert.ToInt32(sTemp[19, i]);
                stDropItemTable.iHP = System.Convert.ToInt32(sTemp[20, i]);
                stDropItemTable.iAvoid = System.Convert.ToInt32(sTemp[21, i]);
                stDropItemTable.iElasticity = System.Convert.ToInt32(sTemp[22, i]);

                stDropItemTable.iBasicupType = System.Convert.ToInt32(sTemp[23, i]);
                stDropItemTable.iMasteryMax = System.Convert.ToInt32(sTemp[24, i]);
                stDropItemTable.iSetType = System.Convert.ToInt32(sTemp[25, i]);

                stDropItemTable.iOptionFirst = System.Convert.ToInt32(sTemp[26, i]);
                stDropItemTable.iFirstParam01 = System.Convert.ToInt32(sTemp[27, i]);
                stDropItemTable.iFirstParam02 = System.Convert.ToInt32(sTemp[28, i]);

                stDropItemTable.iOptionSecond = System.Convert.ToInt32(sTemp[29, i]);
                stDropItemTable.iSecondParam01 = System.Convert.ToInt32(sTemp[30, i]);
                stDropItemTable.iSecondParam02 = System.Convert.ToInt32(sTemp[31, i]);

                stDropItemTable.szItemIcon = sTemp[32, i];
                stDropItemTable.szTooltip = sTemp[33, i];
                stDropItemTable.iJewelSlotCnt = System.Convert.ToInt32(sTemp[34, i]);
                stDropItemTable.iRelease = System.Convert.ToInt32(sTemp[35, i]);

                sTemp = null;

                return stDropItemTable;
            }
        }
        // No row matched, so the default-filled object is returned, and FindDropItemCacheInfo
        // caches it.
        sTemp = null;

        return stDropItemTable;
    }

    // 템정보가 있으면 받아온다 
    public DropItemTable FindDropItemCacheInfo(int iStaticId)
    {

        // 찾는 서버에서 받은 아이템정보가 C캐시에 있는지 확인 
        if (m_DropItemCacheMap.ContainsKey(iStaticId))
        {
            return m_DropItemCacheMap[iStaticId];
        }

        // Ids below 4000000 are outside the paged drop table. Null is returned and nothing is
        // cached.
        if (4000000 > iStaticId)
        {
            return null;
        }

        // Each page covers 10000 ids starting at 4000000, and pages are numbered from 1. Example:
        // id 4025000 gives 25000 / 10000 = 2, plus 1 = page 3, and id 4009999 gives page 1.
        int iSearchPageIndex = (iStaticId - 4000000) / 10000;

        iSearchPageIndex += 1;

        // 없으면 인덱스를 계산해서 1만개 단위로 테이블을 읽어서 캐시에 추가 
        DropItemTable stDropItem = ReadDropItemCSVTable(iSearchPageIndex, iStaticId);

        // Caches whatever came back, including an empty row for an id missing from its page, so
        // that page is not read again for the same id.
        m_DropItemCacheMap.Add(iStaticId, stDropItem);

        return stDropItem;
    }

    // 아이템 정보가 있으면 캐시에 넣어둔다 
    public void AddDropItemCache(int iStaticId, DropItemTable stDropItem)
    {
        // Dictionary.Add throws if the id is already cached, so call this only for ids that have
        // not been looked up yet.
        m_DropItemCacheMap.Add(iStaticId, stDropItem);
    }

    // 캐시 데이터 비우기 
    public void ClearDropItemTable()
    {
        // Empties the row cache. The next lookup of each id reads its CSV page again.
        m_DropItemCacheMap.Clear();
    }

    void AllItemListClear()
    {
        m_AllItemInfoList.Clear();
    }

    /// <summary>
    /// Returns a new list of the inventory items whose equip flag is set. The item objects
    /// themselves are shared with the inventory.
    /// </summary>
    public List<ItemDto> GetInstallItemInfo()
    {
        List<ItemDto> list = new List<ItemDto>();
        foreach (ItemDto item in m_AllItemInfoList)
        {
            if (item.bItemEquip == true)
            {
                list.Add(item);
            }
        }
        return list;
    }

    //최초 아이템 정보를 서버에 받아옴
    public void SetItemInfoReceiveOnServer(ItemInventoryDto arrayItemInvenInfo)
    {
        // The slot limit is stored in SettingManager, where ItemMaxCheck reads it.
        SettingManager.instance.m_iNowMaxItemSlot = arrayItemInvenInfo.iItemSlotNumber;

        // The inventory and the battle user info are reset before refilling, so a server load
        // replaces the inventory rather than merging into it.
        AllItemListClear();

        BattleUserManager.instance.ClearBattleUserInfo();


        // Works in two passes. Items at or above the cut number are added and sorted by static id,
        // ascending. Items below it are appended afterwards in server order, so they always follow
        // the sorted block. List.Sort is not stable, so items that share a static id may swap
        // places.
        foreach (ItemDto item in arrayItemInvenInfo.item_list)
        {
            if (item.iStaticItemId >= SettingManager.instance.m_ItemCutNumber)
            {
                m_AllItemInfoList.Add(item);
            }
        }

        m_AllItemInfoList.Sort(delegate(ItemDto m1, ItemDto m2)
        {
            return m1.iStaticItemId.CompareTo(m2.iStaticItemId); // 오름차순 sort
        });

        foreach (ItemDto item in arrayItemInvenInfo.item_list)
        {
            if (item.iStaticItemId < SettingManager.instance.m_ItemCutNumber)
            {
                m_AllItemInfoList.Add(item);
            }
        }
        // Runs last, so the buffer is built from the equip flags of the fully rebuilt list.
        BattleUserManager.instance.InstallItemBuffer(BattleManager.FORCE_STATE.ME, ItemManager.instance.GetInstallItemInfo());
    }

    //아이템 삭제시 인벤토리 내용 갱신 함수
    public void DeleteItemInven(long ItemID)
    {
        // Matches on instance id; if several items match, the last index wins.
        int delstate = 0;
        for (int i = 0; i < m_AllItemInfoList.Count; i++)
        {
            if (m_AllItemInfoList[i].iItemId == ItemID)
            {
                delstate = i;
            }
        }
        m_AllItemInfoList.RemoveAt(delstate);
    }

    /// <summary>
    /// Null is ignored. The item is appended without re-sorting.
    /// </summary>
    public void AddItemInven(ItemDto _item)
    {
        if (_item != null)
        {
            m_AllItemInfoList.Add(_item);
        }
    }
    //아이템 획득시 인벤토리 내용 추가함수
    void AddItemInven(List<ItemDto> listItemIven, List<ItemDto> listReciecveItemInfo)
    {
        // Appends every received item to the given list in order, without checking for duplicates.
        for (int i = 0; i < listReciecveItemInfo.Count; i++)
        {
            listItemIven.Add(listReciecveItemInfo[i]);
        }
    }

    /// <summary>
    /// Bounds-checked access that returns null for any index outside the loaded prefab list.
    /// </summary>
    GameObject GetItemCaseObj(int _Idx)
    {
        if (_Idx >= 0 && _Idx < m_ItemCaseObjList.Count)
            return m_ItemCaseObjList[_Idx];

        return null;
    }

    /// <summary>
    /// Maps ranks 2 to 6 to an opening color tag. Every other rank, rank 1 included, gets an empty
    /// string and so keeps the default text color.
    /// </summary>
    public string ItemRankColor(int ItemRank)
    {
        string returnString = string.Empty;
        if (ItemRank == 2)
        {
            returnString = "[09B600]";
        }
        else if (ItemRank == 3)
        {
            returnString = "[0084FF]";
        }
        else if (ItemRank == 4)
        {
            returnString = "[9B26FE]";
        }
        else if (ItemRank == 5)
        {
            returnString = "[FF00D8]";
        }
        else if (ItemRank == 6)
        {
            returnString = "[FF7800]";
        }

        return returnString;
    }

    /// <summary>
    /// Drop items with mastery above zero get a +mastery prefix. Example: a static id above the cut
    /// number with mastery 2, rank 3 and name Sword gives "[0084FF]+2 Sword[-]"; with mastery 0 it
    /// gives "[0084FF]Sword[-]".
    /// </summary>
    public string GetItemName(int _iStaticNumber, int _iItemMastery, int _iItemRank, string _szItemName)
    {
        if (_iStaticNumber > SettingManager.instance.m_ItemCutNumber && _iItemMastery > 0)
        {
            return ItemRankColor(_iItemRank) + "+" + _iItemMastery + " " + _szItemName + "[-]";
        }
        else
        {
            return ItemRankColor(_iItemRank) + _szItemName + "[-]";
        }
    }

    /// <summary>
    /// Takes rank and name from the drop table or the use item table, chosen by the cut number. An
    /// item whose row is missing gets an empty string.
    /// </summary>
    public string GetItemName(ItemDto _Item)
    {
        if (_Item.iStaticItemId > SettingManager.instance.m_ItemCutNumber)
        {
            DropItemTable TempItemTable = ItemManager.instance.FindDropItemCacheInfo(_Item.iStaticItemId);

            if(TempItemTable != null)
            {
                return GetItemName(_Item.iStaticItemId, _Item.iItemMastery, TempItemTable.iItemRank, TempItemTable.szName);
            }
        }
        else
        {
            UseItemTable UseItemTemp = TableManager.instance.GetUseItemTableOnStaticId(_Item.iStaticItemId);
            if (UseItemTemp != null)
            {
                return GetItemName(_Item.iStaticItemId, _Item.iItemMastery, UseItemTemp.iItemRank, UseItemTemp.szName);
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Builds a labelled main stat line for categories 31 to 35, which use the attack, magic power,
    /// defense, speed and magic defense labels; any other category returns an empty string. The
    /// numbers come from GetUserItemTotalState, so growth scaling is included.
    /// </summary>
    public string GetItemMainStatue(ItemDto _Item, int _iCategory, string _Seprate = ": ")
    {
        BattleUserManager.BattleUserInfo TempInfo = ItemManager.instance.GetUserItemTotalState(_Item);
        string returnString = string.Empty;

        switch (_iCategory)
        {
            case 31:
                returnString = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_ATTACK) + " " + _Seprate + ((int)TempInfo.fAttack).ToString();
                break;
            case 32:
                returnString = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_MAGIC_POWER) + " " + _Seprate + ((int)TempInfo.fSpell).ToString();
                break;
            case 33:
                // Defense and magic resistance are shown as a percent by dividing by 100. Then
                // 0.005 is subtracted before formatting to two decimals, and any result not above
                // 0.005 shows as 0. Example: a raw 1 gives 0.01 - 0.005 = 0.005, which prints
                // "0.00%".
                returnString = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_DEFENSE) + " " + _Seprate + (((TempInfo.fDefense) / 100) - 0.005f > 0.005 ? (((TempInfo.fDefense) / 100) - 0.005f) : 0).ToString("N2") + "%";
                break;
            case 34:
                returnString = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_SPEED) + " " + _Seprate + ((int)TempInfo.fFirstStrike).ToString();
                break;
            case 35:
                returnString = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_MAGIC_DEFENSE) + " " + _Seprate + (((TempInfo.fMagicRes) / 100) - 0.005f > 0.005f ? (((TempInfo.fMagicRes) / 100) - 0.005f) : 0).ToString("N2") + "%";
                break;
        }
        return returnString;
    }

    /// <summary>
    /// Shows the bare value at a chosen mastery level without touching the caller's item. A
    /// temporary ItemDto takes the id, the static id and the two enchant lists (the same list
    /// objects, not copies) with mastery replaced. Percent stats use one decimal and no 0.005
    /// offset.
    /// </summary>
    public string GetItemMainStatue(ItemDto _Item, int _iCategory, int _ForcediMasteryLevel)
    {
        ItemDto item = new ItemDto();
        item.iStaticItemId = _Item.iStaticItemId;
        item.iItemMastery = _ForcediMasteryLevel;
        item.iEnchantStaticItemIdList = _Item.iEnchantStaticItemIdList;
        item.iHiddenEnchantStaticItemIdList = _Item.iHiddenEnchantStaticItemIdList;
        item.iItemId = _Item.iItemId;
        BattleUserManager.BattleUserInfo TempInfo = ItemManager.instance.GetUserItemTotalState(item);
        string returnString = string.Empty;

        switch (_iCategory)
        {
            case 31:
                returnString = ((int)TempInfo.fAttack).ToString();
                break;
            case 32:
                returnString = ((int)TempInfo.fSpell).ToString();
                break;
            case 33:
                returnString = (((TempInfo.fDefense) / 100)).ToString("N1") + "%";
                break;
            case 34:
                returnString = ((int)TempInfo.fFirstStrike).ToString();
                break;
            case 35:
                returnString = (((TempInfo.fMagicRes) / 100)).ToString("N1") + "%";
                break;
        }
        return returnString;
    }

    /// <summary>
    /// Shows, in green, how much the main stat grows at the next mastery level.
    /// </summary>
    public string GetItemNextMainStatue(ItemDto _Item, int _iCategory)
    {
        BattleUserManager.BattleUserInfo TempNowInfo = ItemManager.instance.GetUserItemTotalState(_Item); //현재
        // Mastery is raised on the caller's own object for the second lookup and lowered right
        // after, so the item ends with its original value. Both lookups must stay on either side
        // of the raise, in this order.
        _Item.iItemMastery++;
        BattleUserManager.BattleUserInfo TempNextInfo = ItemManager.instance.GetUserItemTotalState(_Item); //다음단계
        _Item.iItemMastery--;
        string returnString = string.Empty;

        switch (_iCategory)
        {
            case 31:
                // Both values are truncated to int before subtracting. Example: attack 52.5 now
                // and 55.1 next gives 55 - 52 = 3.
                returnString = " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_POPUP_INFO_UP) + (((int)TempNextInfo.fAttack) - ((int)TempNowInfo.fAttack)).ToString();
                break;
            case 32:
                returnString = " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_POPUP_INFO_UP) + (((int)TempNextInfo.fSpell) - ((int)TempNowInfo.fSpell)).ToString();
                break;
            case 33:
                // Uses the same 0.005 offset and zero floor as the labelled version, applied to
                // the difference of the truncated raw values divided by 100.
                returnString = " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_POPUP_INFO_UP) + ((((((int)TempNextInfo.fDefense) - ((int)TempNowInfo.fDefense))) / 100f - 0.005f) > 0.005f ? (((((int)TempNextInfo.fDefense) - ((int)TempNowInfo.fDefense))) / 100f - 0.005f) : 0).ToString("N2") + "%";
                break;
            case 34:
                returnString = " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_POPUP_INFO_UP) + (((int)TempNextInfo.fFirstStrike) - ((int)TempNowInfo.fFirstStrike)).ToString();
                break;
            case 35:
                returnString = " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_POPUP_INFO_UP) + ((((((int)TempNextInfo.fMagicRes) - ((int)TempNowInfo.fMagicRes))) / 100f - 0.005f) > 0.005f ? (((((int)TempNextInfo.fMagicRes) - ((int)TempNowInfo.fMagicRes))) / 100f - 0.005f) : 0).ToString("N2") + "%";
                break;
        }
        return "[ADFF2F]" + returnString + "[-]";
    }

    //세팅창 초기화
    public void SetItemEquipSetting(int iStaticID, long ItemID, ItemInvenFuncPacket.INSTALL_STATE install_State)
    {
        // On install, every inventory item at or above the cut number in the installed item's
        // category is unequipped except the one with ItemID, so within that category only ItemID
        // stays equipped. On uninstall, only ItemID is cleared.
        DropItemTable TempDropItemtable = ItemManager.instance.FindDropItemCacheInfo(iStaticID);

        if (install_State == ItemInvenFuncPacket.INSTALL_STATE.INSTALL)
        {
            foreach (ItemDto temp in m_AllItemInfoList)
            {
                int TempStaticID = temp.iStaticItemId;

                if (TempStaticID >= SettingManager.instance.m_ItemCutNumber)
                {
                    ItemManager.DropItemTable TempItemtable = ItemManager.instance.FindDropItemCacheInfo(TempStaticID);
                    // The comparison uses the drop table's iCategory, so rows for both static ids
                    // must exist here.
                    if (TempDropItemtable.iCategory == TempItemtable.iCategory)
                    {
                        if (temp.iItemId == ItemID)
                        {
                            temp.bItemEquip = true;
                        }
                        else
                        {
                            temp.bItemEquip = false;
                        }
                    }
                }
            }
        }
        if (install_State == ItemInvenFuncPacket.INSTALL_STATE.UNISTALL)
        {
            foreach (ItemDto temp2 in m_AllItemInfoList)
            {
                if (temp2.iItemId == ItemID)
                {
                    temp2.bItemEquip = false;
                }
            }
        }
    }

    //세트효과 생성
    void AddItemSetOptionEffect(BattleUserManager.BattleUserInfo stBattleUserInfo, int iItemSetType, List<ItemDto> listItemInfo)
    {
        // A set type of zero or less means the item belongs to no set.
        if (iItemSetType > 0)
        {
            // If an effect for this set index was already added, the method stops here. A set with
            // several equipped pieces therefore adds its bonus once, even though GetTotalItemState
            // calls this for each item.
            foreach (ArmyBufferManager.OptionEffectInfo optionInfo in stBattleUserInfo.listOptionEffect)
            {
                if (optionInfo.iSetOptionIndex == iItemSetType)
                    return;
            }

            int iItemSetTypeCount = 0;

            SetOptionTable TempSetOption = TableManager.instance.GetSetOptionTableStaticID(iItemSetType);

            // Counts the pieces of this set across the whole equipped list. Example: a set needing
            // 3 with four pieces equipped gives a count of 4, which is at least 3, so the effect
            // is added on the first piece and the later pieces return early.
            foreach (ItemDto checkItem in listItemInfo)
            {
                if (checkItem.iStaticItemId > 0)
                {
                    DropItemTable itemTable = ItemManager.instance.FindDropItemCacheInfo(checkItem.iStaticItemId);

                    if (itemTable.iSetType == iItemSetType)
                    {
                        iItemSetTypeCount++;
                    }
                }
            }
            if (iItemSetTypeCount >= TempSetOption.iSetNeedNum)
            {
                AddOptionEffect(stBattleUserInfo, TempSetOption.iSetOption, TempSetOption.iSetParam01, TempSetOption.iSetParam02, iItemSetType);
            }
        }
    }

    /// <summary>
    /// Appends one option effect. iSetOptionIndex holds the set type for set bonuses and 0 for
    /// item, jewel and hidden options; this is the field the duplicate check in
    /// AddItemSetOptionEffect looks at.
    /// </summary>
    void AddOptionEffect(BattleUserManager.BattleUserInfo stBattleUserInfo, int iOptionType, int iParam01, int iParam02, int iSetOptionIndex)
    {
        ArmyBufferManager.OptionEffectInfo _iOptionType = new ArmyBufferManager.OptionEffectInfo();
        _iOptionType.eOptionType = (ArmyBufferManager.OPTION_EFFECT_TYPE)iOptionType;
        _iOptionType.iParam01 = iParam01;
        _iOptionType.iParam02 = iParam02;
        _iOptionType.iSetOptionIndex = iSetOptionIndex;

        // GREAT_WARRIER effects apply per unit; every other type applies to all.
        if (iOptionType == (int)ArmyBufferManager.OPTION_EFFECT_TYPE.GREAT_WARRIER)
        {
            _iOptionType.eApplyType = ArmyBufferManager.OPTION_APPLY_TYPE.UNIT;
        }
        else
        {
            _iOptionType.eApplyType = ArmyBufferManager.OPTION_APPLY_TYPE.ALL;
        }

        stBattleUserInfo.listOptionEffect.Add(_iOptionType);
    }

    /// <summary>
    /// Formats an option's text with its first param raised by growth. Example: first param 5,
    /// growth rate 2 and growth up 3 give 5 + 6 = 11 for {0}, with the second param as {1}.
    /// </summary>
    public string GetOptionEffect(int _iOptionNumber, int _iFirstParam, int _iSecendParam, int _iGrowthUp)
    {
        OptionEffectTable TempOptionEffectTemp = TableManager.instance.GetOptionEffectTableStaticID(_iOptionNumber);
        int iParam = _iFirstParam + GetNormalEnchantOptionParamInfo(TempOptionEffectTemp.iOptionNum, TempOptionEffectTemp.iGrowthRate, _iGrowthUp);
        return string.Format(TempOptionEffectTemp.szOptionString, iParam, _iSecendParam);
    }

    //아이템 강화시 옵션값에 강화수치 적용
    public string GetOptionEffect(ItemDto _Item, ITEM_OPTION_TYPE _Type)
    {
        // Returns empty when the item has no enchant key, no growth row or no drop row.
        int iEnchant = GetItemEnchantKey(_Item);
        if (iEnchant > 0)
        {
            ItemGrowthTable TempItemGrowth = TableManager.instance.GetItemGrowTableStaticID(iEnchant);
            if (TempItemGrowth != null)
            {
                ItemManager.DropItemTable TempItemTable = ItemManager.instance.FindDropItemCacheInfo(_Item.iStaticItemId);
                if (TempItemTable != null)
                {
                    return GetOptionEffectType(TempItemGrowth, TempItemTable, _Type);
                }
            }
            else
            {
                return string.Empty;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Picks the first or second option columns and the matching bonus count from the growth row.
    /// </summary>
    public string GetOptionEffectType(ItemGrowthTable _ItemGrwothTable, DropItemTable _DropItemTable, ITEM_OPTION_TYPE _Type)
    {
        string returnString = string.Empty;
        switch (_Type)
        {
            case ITEM_OPTION_TYPE.FIRSTOPTION:
                returnString = GetOptionEffect(_DropItemTable.iOptionFirst, _DropItemTable.iFirstParam01, _DropItemTable.iFirstParam02, _ItemGrwothTable.iBonusFirstOption);
                break;
            case ITEM_OPTION_TYPE.SECONDOPTION:
                returnString = GetOptionEffect(_DropItemTable.iOptionSecond, _DropItemTable.iSecondParam01, _DropItemTable.iSecondParam02, _ItemGrwothTable.iBonusSececondOption);
                break;
        }
        return returnString;
    }


    /// <summary>
    /// Gives the bonus added to an option param: growth rate × growth up for the percentage,
    /// ten-thousand and integer types, and 0 for any other option type. Example: rate 4 and growth
    /// up 2 give 8.
    /// </summary>
    public int GetNormalEnchantOptionParamInfo(int _iOptionNumber, int _iGrowthRate, int _iGrowthUp)
    {
        int iParam = 0;

        switch ((ItemEnchantManager.OPTION_TYPE)_iOptionNumber)
        {
            case ItemEnchantManager.OPTION_TYPE.PERCENTAGE:
                iParam = _iGrowthRate * _iGrowthUp;
                break;
            case ItemEnchantManager.OPTION_TYPE.TENTHOUSAND:
                iParam = _iGrowthRate * _iGrowthUp;
                break;
            case ItemEnchantManager.OPTION_TYPE.INTEGER:
                iParam = _iGrowthRate * _iGrowthUp;
                break;
        }

        return iParam;
    }

    //다음 강화 수치를 함께 표시한다
    public string GetNextOptionEffect(ItemDto _Item, int _iOptionNumber, int _iFirstParam, int _iSecendParam, int _iGrowthUp, ITEM_OPTION_TYPE _Type)
    {
        // The current value is built as in GetOptionEffect, and the next-level increase from
        // GetNormalEnchantOptionNextParamInfo is appended. When the second param is above zero,
        // the current value is wrapped in green.
        OptionEffectTable TempOptionEffectTemp = TableManager.instance.GetOptionEffectTableStaticID(_iOptionNumber);
        int iParam = _iFirstParam + GetNormalEnchantOptionParamInfo(TempOptionEffectTemp.iOptionNum, TempOptionEffectTemp.iGrowthRate, _iGrowthUp);
        string TempNext = GetNormalEnchantOptionNextParamInfo(_Item, _iOptionNumber, _Type);
        if (_iSecendParam > 0)
        {
            return string.Format(TempOptionEffectTemp.szOptionString, "[ADFF2F]" + iParam + "[-]", _iSecendParam) + TempNext;
        }
        else
        {
            return string.Format(TempOptionEffectTemp.szOptionString, iParam, _iSecendParam) + TempNext;
        }
    }

    /// <summary>
    /// Finds how much an option's bonus rises from the current mastery level to the next. It uses
    /// ItemEnchantManager's key and, like GetItemNextMainStatue, raises mastery on the caller's
    /// item and restores it between the two lookups.
    /// </summary>
    string GetNormalEnchantOptionNextParamInfo(ItemDto _Item, int _iOptionType, ITEM_OPTION_TYPE _Type)
    {
        int iEnchant = ItemEnchantManager.instance.GetItemEnchantKey(_Item);
        ItemGrowthTable TempNowItemGrowth = TableManager.instance.GetItemGrowTableStaticID(iEnchant);
        _Item.iItemMastery++;
        int iNextEnchant = ItemEnchantManager.instance.GetItemEnchantKey(_Item);
        ItemGrowthTable TempNextItemGrowth = TableManager.instance.GetItemGrowTableStaticID(iNextEnchant);
        _Item.iItemMastery += -1;
        OptionEffectTable TempOptionEffectTemp = TableManager.instance.GetOptionEffectTableStaticID(_iOptionType);

        int iGrowthUp = 0;
        switch (_Type)
        {
            case ITEM_OPTION_TYPE.FIRSTOPTION:
                // Example: a bonus of 2 now and 3 next gives a growth up of 1, which becomes an
                // increase of 5 with growth rate 5.
                iGrowthUp = TempNextItemGrowth.iBonusFirstOption - TempNowItemGrowth.iBonusFirstOption;
                break;
            case ITEM_OPTION_TYPE.SECONDOPTION:
                iGrowthUp = TempNextItemGrowth.iBonusSececondOption - TempNowItemGrowth.iBonusSececondOption;
                break;
        }

        iGrowthUp = GetNormalEnchantOptionParamInfo(TempOptionEffectTemp.iOptionNum, TempOptionEffectTemp.iGrowthRate, iGrowthUp);

        string returnGrowth = string.Empty;
        // No increase, or a drop, shows nothing. Percentage and ten-thousand types get a % sign
        // and integers do not.
        if (iGrowthUp > 0)
        {
            switch ((ItemEnchantManager.OPTION_TYPE)TempOptionEffectTemp.iOptionNum)
            {
                case ItemEnchantManager.OPTION_TYPE.PERCENTAGE:
                    returnGrowth = iGrowthUp.ToString() + "%";
                    break;
                case ItemEnchantManager.OPTION_TYPE.TENTHOUSAND:
                    returnGrowth = iGrowthUp.ToString() + "%";
                    break;
                case ItemEnchantManager.OPTION_TYPE.INTEGER:
                    returnGrowth = iGrowthUp.ToString();
                    break;
            }

            return " [ADFF2F]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_POPUP_INFO_UP) + returnGrowth + "[-]";
        }
        return string.Empty;
    }

    /// <summary>
    /// Builds the growth table key as rank × 10000 + level × 10 + mastery. Example: rank 3, level
    /// 12, mastery 4 gives 30000 + 120 + 4 = 30124. The three parts stay apart only while mastery
    /// is below 10 and level × 10 + mastery is below 10000. A null item or a missing row gives 0,
    /// which callers treat as no growth.
    /// </summary>
    public int GetItemEnchantKey(ItemDto _Item)
    {
        if (_Item != null)
        {
            if (_Item.iStaticItemId > SettingManager.instance.m_ItemCutNumber)
            {
                DropItemTable itemTableTemp = ItemManager.instance.FindDropItemCacheInfo(_Item.iStaticItemId);
                if (itemTableTemp != null)
                    return (itemTableTemp.iItemRank * 10000) + (itemTableTemp.iLevel * 10) + (_Item.iItemMastery * 1);
                else return 0;
            }
            else
            {
                UseItemTable UserItemTemp = TableManager.instance.GetUseItemTableOnStaticId(_Item.iStaticItemId);
                if (UserItemTemp != null)
                    return (UserItemTemp.iItemRank * 10000) + (UserItemTemp.iLevel * 10) + (_Item.iItemMastery * 1);
                else return 0;
            }

        }
        return 0;
    }

    //슬롯창에 있는 아이템 옵션들의 정보를 표시(보석 + 소비아이템) - 이미지, 텍스트 표시
    public string GetJewelAndHidenOptionInfo(List<int> _iJewelList)
    {
        // Joins the option text of each jewel or hidden id, one per line, with no leading newline
        // before the first. Ids without a use item row or an option row are skipped.
        string returnString = string.Empty;
        for (int i = 0; i < _iJewelList.Count; i++)
        {
            UseItemTable UseItemTemp = TableManager.instance.GetUseItemTableOnStaticId(_iJewelList[i]);
            if (UseItemTemp != null)
            {
                OptionEffectTable TempOption = TableManager.instance.GetOptionEffectTableStaticID(UseItemTemp.iJewelOption);
                if (TempOption != null)
                    if (i == 0)
                    {
                        returnString += string.Format(TempOption.szOptionString, UseItemTemp.iFirstParam01, UseItemTemp.iFirstparam02);
                    }
                    else
                    {
                        returnString += "\n" + string.Format(TempOption.szOptionString, UseItemTemp.iFirstParam01, UseItemTemp.iFirstparam02);
                    }
            }
        }
        return returnString;
    }

    /// <summary>
    /// Option text for a single use item, found by its own static id. Returns empty for a null item
    /// or an id with no use item row.
    /// </summary>
    public string GetJewelAndHidenOption(ItemDto _Item)
    {
        string returnString = string.Empty;
        if (_Item != null)
        {
            UseItemTable UseItemTemp = TableManager.instance.GetUseItemTableOnStaticId(_Item.iStaticItemId);
            if (UseItemTemp != null)
            {
                OptionEffectTable TempOption = TableManager.instance.GetOptionEffectTableStaticID(UseItemTemp.iJewelOption);
                returnString += string.Format(TempOption.szOptionString, UseItemTemp.iFirstParam01, UseItemTemp.iFirstparam02);
            }
        }
        return returnString;
    }

    //보석 장착에 대한 옵션 표시 (display)
    //장착아이템의 정보 (인덱스, 옵션)을 통해서 해당하는 아이템의 정보 표시 (테이블 읽어서)
    public BattleUserManager.BattleUserInfo GetTotalItemState(List<ItemDto> _listItemInfo = null)
    {
        // Sums the equipped items into one BattleUserInfo: first the base and growth-scaled stats,
        // then the option effects. With no list, the inventory's equipped items are used; a given
        // list is also stored as listEquipItem.
        BattleUserManager.BattleUserInfo BattleInfoReturn = new BattleUserManager.BattleUserInfo();

        List<ItemDto> InstallItemInfo = null;

        if (_listItemInfo == null)
        {
            InstallItemInfo = ItemManager.instance.GetInstallItemInfo();
        }
        else
        {
            InstallItemInfo = _listItemInfo;
            BattleInfoReturn.listEquipItem = _listItemInfo;
        }

        if (InstallItemInfo != null)
        {
            for (int i = 0; i < InstallItemInfo.Count; i++)
            {
                ItemDto TempInstallItem = InstallItemInfo[i];
                if (TempInstallItem != null)
                {
                    // Empty entries (null, or static id zero or less) and ids with no drop row are
                    // skipped.
                    if (TempInstallItem.iStaticItemId > 0)
                    {
                        BattleUserManager.BattleUserInfo TempBattleInfo = ItemManager.instance.GetUserItemTotalState(TempInstallItem);

                        DropItemTable TempItemTable = ItemManager.instance.FindDropItemCacheInfo(TempInstallItem.iStaticItemId);
                        if (TempItemTable != null)
                        {
                            // The growth row for the item's ItemEnchantManager key gives the bonus
                            // counts that raise the first and second option params.
                            int iEnchantKey = ItemEnchantManager.instance.GetItemEnchantKey(TempInstallItem);
                            ItemGrowthTable TempItemGrowth = TableManager.instance.GetItemGrowTableStaticID(iEnchantKey);

                            if (TempBattleInfo != null)
                            {
                                BattleInfoReturn.fAttack += TempBattleInfo.fAttack;
                                BattleInfoReturn.fFirstStrike += TempBattleInfo.fFirstStrike;
                                BattleInfoReturn.fDefense += TempBattleInfo.fDefense;
                                BattleInfoReturn.fHP += TempBattleInfo.fHP;
                                BattleInfoReturn.fSpell += TempBattleInfo.fSpell;
                                BattleInfoReturn.fMagicRes += TempBattleInfo.fMagicRes;
                                BattleInfoReturn.fAvoid += TempBattleInfo.fAvoid;
                                BattleInfoReturn.fAttackCrit += TempBattleInfo.fAttackCrit;
                                BattleInfoReturn.fAccuracy += TempBattleInfo.fAccuracy;
                                BattleInfoReturn.fElasticity += TempBattleInfo.fElasticity;
                            }

                            // Option params are raised the same way as in GetOptionEffect, and
                            // these effects carry set index 0.
                            if (TempItemTable.iOptionFirst > 0)
                            {
                                OptionEffectTable TempOptionEffectTemp = TableManager.instance.GetOptionEffectTableStaticID(TempItemTable.iOptionFirst);
                                AddOptionEffect(BattleInfoReturn, TempItemTable.iOptionFirst, TempItemTable.iFirstParam01 + GetNormalEnchantOptionParamInfo(TempOptionEffectTemp.iOptionNum, TempOptionEffectTemp.iGrowthRate, TempItemGrowth.iBonusFirstOption), TempItemTable.iFirstParam02, 0);
                            }

                            if (TempItemTable.iOptionSecond > 0)
                            {
                                OptionEffectTable TempOptionEffectTemp = TableManager.instance.GetOptionEffectTableStaticID(TempItemTable.iOptionSecond);
                                AddOptionEffect(BattleInfoReturn, TempItemTable.iOptionSecond, TempItemTable.iSecondParam01 + GetNormalEnchantOptionParamInfo(TempOptionEffectTemp.iOptionNum, TempOptionEffectTemp.iGrowthRate, TempItemGrowth.iBonusSececondOption), TempItemTable.iSecondParam02, 0);
                            }

                            // Every jewel slot is read, and empty slots (id zero or less) are
                            // skipped.
                            if (GetJewelOptionCount(TempInstallItem) > 0)
                            {
                                for (int j = 0; j < TempInstallItem.iEnchantStaticItemIdList.Count; j++)
                                {
                                    if (TempInstallItem.iEnchantStaticItemIdList[j] <= 0)
                                        continue;
                                    // Each filled jewel adds the option named by its use item
                                    // row's iJewelOption, with that row's two params.
                                    UseItemTable UseItemTemp = TableManager.instance.GetUseItemTableOnStaticId(TempInstallItem.iEnchantStaticItemIdList[j]);
                                    AddOptionEffect(BattleInfoReturn, UseItemTemp.iJewelOption, UseItemTemp.iFirstParam01, UseItemTemp.iFirstparam02, 0);
                                }
                            }

                            // Hidden enchants are read by position 0..count-1, which assumes
                            // filled slots come before any empty slot in the list.
                            if (GetHidenOptionCount(TempInstallItem) > 0)
                            {
                                for (int j = 0; j < GetHidenOptionCount(TempInstallItem); j++)
                                {
                                    UseItemTable UseItemTemp = TableManager.instance.GetUseItemTableOnStaticId(TempInstallItem.iHiddenEnchantStaticItemIdList[j]);
                                    AddOptionEffect(BattleInfoReturn, UseItemTemp.iJewelOption, UseItemTemp.iFirstParam01, UseItemTemp.iFirstparam02, 0);
                                }
                            }

                            // The set bonus check runs for each item but adds at most one effect
                            // per set.
                            AddItemSetOptionEffect(BattleInfoReturn, TempItemTable.iSetType, InstallItemInfo);
                        }
                    }
                }
            }
        }
        return BattleInfoReturn;
    }

    /// <summary>
    /// Returns one item's base stats from its drop row, with the stat that matches its category
    /// scaled by growth. A key of 0 gives a zeroed BattleUserInfo.
    /// </summary>
    public BattleUserManager.BattleUserInfo GetUserItemTotalState(ItemDto _Item)
    {
        BattleUserManager.BattleUserInfo BattleInfoReturn = new BattleUserManager.BattleUserInfo();

        int iEnchantKey = GetItemEnchantKey(_Item);
        if (iEnchantKey > 0)
        {
            ItemGrowthTable TempItemGrowth = TableManager.instance.GetItemGrowTableStaticID(iEnchantKey);
            DropItemTable TempDropItemInfotable = ItemManager.instance.FindDropItemCacheInfo(_Item.iStaticItemId);

            BattleInfoReturn.fAttack = TempDropItemInfotable.iAttack;
            BattleInfoReturn.fFirstStrike = TempDropItemInfotable.iFirstStrike;
            BattleInfoReturn.fDefense = TempDropItemInfotable.iDefense;
            BattleInfoReturn.fHP = TempDropItemInfotable.iHP;
            BattleInfoReturn.fSpell = TempDropItemInfotable.iSpell;
            BattleInfoReturn.fMagicRes = TempDropItemInfotable.iMagicRes;
            BattleInfoReturn.fAvoid = TempDropItemInfotable.iAvoid;
            BattleInfoReturn.fAttackCrit = TempDropItemInfotable.iCritical;
            BattleInfoReturn.fAccuracy = TempDropItemInfotable.iAccuracy;
            BattleInfoReturn.fElasticity = TempDropItemInfotable.iElasticity;

            float fCategotyBasicupTyp = 1;

            // The multiplier is 1 + iBasicupParam / 100, computed as a float. Example:
            // iBasicupParam 25 gives 1.25, so a category 31 item with attack 40 shows 50, while
            // its other stats stay at base.
            fCategotyBasicupTyp += (float)TempItemGrowth.iBasicupParam / 100;

            switch (TempDropItemInfotable.iCategory)
            {
                case 31:
                    {
                        BattleInfoReturn.fAttack *= fCategotyBasicupTyp;
                    }
                    break;
                case 32:
                    {
                        BattleInfoReturn.fSpell *= fCategotyBasicupTyp;
                    }
                    break;
                case 33:
                    {
                        BattleInfoReturn.fDefense *= fCategotyBasicupTyp;
                    }
                    break;
                case 34:
                    {
                        BattleInfoReturn.fFirstStrike *= fCategotyBasicupTyp;
                    }
                    break;
                case 35:
                    {
                        BattleInfoReturn.fMagicRes *= fCategotyBasicupTyp;
                    }
                    break;
            }
        }
        return BattleInfoReturn;
    }

    public bool ItemMaxCheck()
    {
        bool bMax = false;
        // True when the inventory count reaches the slot limit from the last server load. Items
        // from both tables count toward it.
        int iItemNowNumber = SettingManager.instance.m_iNowMaxItemSlot;
        if (m_AllItemInfoList.Count >= iItemNowNumber)
        {
            bMax = true;
        }
        return bMax;
    }

    //스테이지 및 music 창 에서 사용 (정해진 transForm)
    public void SetItemImage(Transform transObject, int iStaticId, float Pos_z = -10)
    {

        // Works like SetUseItemImage but reads the drop row. The row is used without a null check,
        // so the id must be one the drop table covers (4000000 or above).
        ItemManager.DropItemTable itemTable = ItemManager.instance.FindDropItemCacheInfo(iStaticId);

        Texture2D imgDropItem = FindDropItemImage(itemTable.szItemIcon);

        Material temp = new Material(Shader.Find("Unlit/Transparent Colored"));
        if (imgDropItem)
        {
            temp.SetTexture("_MainTex", imgDropItem);
            transObject.GetComponent<UITexture>().material = temp;
        }
    }
}

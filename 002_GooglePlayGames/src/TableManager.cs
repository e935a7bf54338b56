/*
 * Loads the game's CSV data tables into dictionaries and lists held by one persistent Unity
 * component, and answers lookups on them for the rest of the game. Each loader gets a TextAsset
 * through TextAssetLoader, splits it with CSVManager.SplitCsvGrid into a string grid indexed
 * [column, row], turns each row into a table object and adds it to a field collection. Start loads
 * only the system messages; LoadGameTable must then run once to fill every other table and raise
 * the completion flag, and ReLoadGameTable empties and refills a subset. Most file names end with
 * the language code from CallDRATADEXGetLanguage. Hero exp tables are read lazily, one file per
 * exp type, on the first lookup for that type, and then cached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Singleton component: instance returns the scene's TableManager or creates one, and Awake keeps
/// it across scene loads, so every table loaded into it stays in memory for the whole run.
/// </summary>
public class TableManager : MonoBehaviour {
    /// <summary>
    /// Cached reference handed out by instance; set lazily on first access and reset to null in
    /// OnApplicationQuit.
    /// </summary>
    private static TableManager s_Instance = null;
    
    public static TableManager instance
    {
        get 
        {
            // The scene search and creation below run only while the cache is empty; every later
            // access returns the cached object straight away.
            if( s_Instance == null )
            {
                // FindObjectOfType lets a TableManager already placed in a scene be reused, so the
                // getter does not add a second one next to it.
                s_Instance = FindObjectOfType(typeof(TableManager)) as TableManager;

                if (s_Instance == null) 
                {
                    // Only reached when no TableManager exists. AddComponent runs Awake
                    // immediately on the new active GameObject, so the returned instance is
                    // already kept across scene loads and its completion flag is false.
                    GameObject obj = new GameObject("TableManager");
                    s_Instance = obj.AddComponent(typeof(TableManager)) as TableManager;
                }
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Dropping the cached reference on quit means any access of instance after this point searches
    /// or creates again instead of returning a destroyed object.
    /// </summary>
    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    void Awake()
    {
        // 씬이 바껴도 파괴되지 않음.
        DontDestroyOnLoad(this);
        // Stays false until the last loader in LoadGameTable has returned, so callers polling
        // GetGameTableLoadComplete wait for the full set.
        m_bGameTableLoadComplete = false;
    }

    void Start()
    {
        // Only the system messages load here, at the component's first frame; they read straight
        // from Resources, so they do not wait for the asset bundle setting that TextAssetLoader
        // follows. All other tables wait for LoadGameTable.
        LoadSystemMessageCSVTable();
    }

    /// <summary>
    /// True only after LoadGameTable ran to its end. If any loader throws, for example on a
    /// non-numeric cell, the flag stays false.
    /// </summary>
    public bool GetGameTableLoadComplete()
    {
        return m_bGameTableLoadComplete;
    }
    
    /// <summary>
    /// Must be called once. Nothing is cleared here, so a second call throws ArgumentException at
    /// the first dictionary row whose key is already present; ReLoadGameTable is the path for
    /// reloading. The manage table is read first and its loader calls
    /// SettingManager.ModifyManageSetting before any other table loads.
    /// </summary>
    public void LoadGameTable()
    {
        // 사용하는 테이블이 추가 될 경우 넣으면 ReLoad할때 적용됨.
        LoadManageCSVTable();
        LoadDropListCSVTable();
        LoadDropListEventCSVTable();
        LoadDropGaChaListCSVTable();
        LoadSetOptionCSVTable();
        LoadOptionEffectTable();
        LoadArenaTable();
        LoadBuildCSVTable();

        LoadUnitCSVTable();
        LoadGrainCSVTable();
        LoadLevelUpCSVTable();

        LoadMapCostCSVTable();
        LoadQuestMainCSVTable();
        LoadQuestLevelCSVTable();
        LoadStoryStageCSVTable();
        // Besides filling the node map, this loader sets SettingManager.MaxNodeIndexValue from the
        // first unreleased node row.
        LoadStoryNodeCSVTable();
        LoadEventCSVTable();
        LoadHeroSkillCSVTable();
        LoadBirthStoneSCVTable();
        LoadTutorialSCVTable();
        LoadHeroGrowthSCVTable();
        LoadUseItemSCVTable();
        LoadUpgradeCenterSlotSCVTable();
        LoadUserSkillSCVTable();
        LoadUserSkillAddSCVTable();
        LoadLogStringSCVTable();
        LoadClassSCVTable();
        LoadGameTipSCVTable();
        LoadSocialPosSCVTable();
        LoadStageTowerSCVTable();
        LoadCollectionCSVTable();
        LoadItemGrowthSCVTable();
        LoadTutorialQuickTable();
        LoadTutorialRewardTable();
        // 로드 완료!
        m_bGameTableLoadComplete = true;
    }

    /// <summary>
    /// Only the tables listed here are reloaded. The three drop lists, manage, class, map cost,
    /// hero growth, birthstone, tutorial, item growth, user skill add, upgrade slot, tutorial
    /// reward and the cached hero exp tables keep their first-loaded rows. Each collection is
    /// cleared just before its loader because the loaders only append: Dictionary.Add throws on a
    /// key already present, and a list would hold each row twice. Clear works in place, so
    /// collections handed out earlier by the Get methods show the new rows. Per-language files are
    /// chosen by what CallDRATADEXGetLanguage returns at the moment of the reload.
    /// </summary>
    public void ReLoadGameTable()
    {
        // 게임 테이블 다시 로드를 추가할 경우에 넣으면 됨.
        m_BuildTableMap.Clear();
        // The released building list is cleared together with the map because LoadBuildCSVTable
        // appends to both; clearing only the map would leave each released building twice in the
        // list.
        m_BuildTable.Clear();
        LoadBuildCSVTable();

        m_GrainTableMap.Clear();
        LoadGrainCSVTable();
        m_HeroSkillTableMap.Clear();
        LoadHeroSkillCSVTable();
        m_LogStringTableMap.Clear();
        LoadLogStringSCVTable();
        m_StoryNodeTableMap.Clear();
        LoadStoryNodeCSVTable();
        m_EventTableMap.Clear();
        LoadEventCSVTable();
        m_OptionEffectMap.Clear();
        LoadOptionEffectTable();
        m_StageTowerTableMap.Clear();
        LoadStageTowerSCVTable();
        m_UnitTableMap.Clear();
        LoadUnitCSVTable();
        m_QuestMainTableMap.Clear();
        LoadQuestMainCSVTable();
        m_QuestLevelTableMap.Clear();
        LoadQuestLevelCSVTable();
        m_UseItemTableMap.Clear();
        LoadUseItemSCVTable();
        m_UserSkillTableMap.Clear();
        LoadUserSkillSCVTable();
        m_SetOptionMap.Clear();
        LoadSetOptionCSVTable();
        m_StoryStageTableMap.Clear();
        LoadStoryStageCSVTable();
        m_GameTipTableMap.Clear();
        LoadGameTipSCVTable();
        m_ArenaTableMap.Clear();
        LoadArenaTable();
        m_SocialPostTableList.Clear();
        LoadSocialPosSCVTable();
        m_UserLevelTableList.Clear();
        LoadLevelUpCSVTable();
        m_CollectionTableMap.Clear();
        LoadCollectionCSVTable();
        m_SystemMessageTableMap.Clear();
        // System messages come back with the language current at reload time, the same way as the
        // game tables above.
        LoadSystemMessageCSVTable();
        m_TutorialQuickTableList.Clear();
        LoadTutorialQuickTable();
        // Runs after every refill above, once all reloaded tables hold their new rows.
        ItemManager.instance.ClearDropItemTable();
    }

    // Table Load Function
    public TextAsset TextAssetLoader(string strCSVName)
    {
        // Stays null if the asset can't be found, and callers receive that null.
        TextAsset resTextAsset = null;

        // With m_eAllowCDN equal to NONE the file comes from the project's Resources folder under
        // AssetBundle/script/; any other setting reads the same name from the bundle AssetManager
        // returns for script.
        if (SettingManager.CURRENT_CDN_TYPE.NONE == SettingManager.instance.m_eAllowCDN)
        {
            // Resources.Load returns null when no asset sits at that path, and the as cast gives
            // null when the asset is not a TextAsset.
            resTextAsset = Resources.Load("AssetBundle/script/" + strCSVName) as TextAsset;
        }
        else
        {
            // The bundle returned by GetAssetBundle is used directly; Load with typeof(TextAsset)
            // picks the text asset of that name inside it.
            resTextAsset = AssetManager.instance.GetAssetBundle("script").Load(strCSVName, typeof(TextAsset)) as TextAsset;
        }

        return resTextAsset;
    }

    /// <summary>
    /// Tutorial rewards use one file for every language and are keyed by their ID.
    /// </summary>
    public void LoadTutorialRewardTable()
    {        
        string _strFileName = "tb_tutorial_reward_csv";
        TextAsset csv = TextAssetLoader(_strFileName);
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;
             
        // GetUpperBound(1) is the last row index of the grid, so the loop visits rows 0 to upper
        // bound minus 2. Example: a grid with 12 rows has upper bound 11 and rows 0 to 9 are read,
        // the last two never. Row 0 is converted like any other row. Every loader in this class
        // uses the same bound.
        for (int _index = 0; _index < grid.GetUpperBound(1) - 1; _index++)
        {
            TutorialRewardTable table = new TutorialRewardTable();
            // Convert.ToInt32 throws FormatException on text that is not a whole number, which
            // aborts the whole loader; a null cell converts to 0.
            table.iID = Convert.ToInt32(grid[0, _index]);
            table.szRewardID = grid[1, _index];                       

            // Dictionary.Add throws ArgumentException on an ID that is already present, so IDs in
            // this file must be unique.
            m_TutorialRewardTableMap.Add(table.iID, table);
        }
        grid = null;
    }

    public void LoadTutorialQuickTable()
    {
        // The language suffix comes from CallDRATADEXGetLanguage at load time, so each language needs
        // its own file.
        string _strFileName = "tb_tutorial_quick_csv_" + ValrefenModuleManager.instance.CallDRATADEXGetLanguage();
        TextAsset csv = TextAssetLoader(_strFileName);
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;
             
        for (int _index = 0; _index < grid.GetUpperBound(1) - 1; _index++)
        {
            TutorialQuickTable table = new TutorialQuickTable();
            table.iID = Convert.ToInt32(grid[0, _index]);
            table.iCommand = Convert.ToInt32(grid[1, _index]);
            table.szNPCFile = grid[2, _index];
            table.szNPCName = grid[3, _index];
            table.iTutorialStep = Convert.ToInt32(grid[4, _index]);
            table.iGuidePosition = Convert.ToInt32(grid[5, _index]);            
            table.iNPCPosition = Convert.ToInt32(grid[6, _index]);
            table.iPositionDown = Convert.ToInt32(grid[7, _index]);
            table.iDelay = Convert.ToInt32(grid[8, _index]);
            table.iTouchPosition = Convert.ToInt32(grid[9, _index]);
            table.szTipText = grid[10, _index];
            
            // Kept as a list in file order, with no key, so rows with equal IDs are all kept.
            m_TutorialQuickTableList.Add(table);
        }
        grid = null;
    }

    /// <summary>
    /// Returns the field itself, not a copy; callers that change it change the table every other
    /// caller sees.
    /// </summary>
    public List<TutorialQuickTable> GetTutorialQuickList()
    {
        return m_TutorialQuickTableList;
    }

    public void LoadSystemMessageCSVTable()
    {
        // Reads from Resources under SysTable/ directly instead of going through TextAssetLoader,
        // so the CDN setting never changes where system messages come from.
        TextAsset csv = Resources.Load("SysTable/tb_system_message_csv_" + ValrefenModuleManager.instance.CallDRATADEXGetLanguage()) as TextAsset;
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            SysteMessageTable table = new SysteMessageTable();
            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.szErrorMessage = grid[1, iGridIndex];                        

            // Keyed by message ID; a repeated ID throws ArgumentException and stops the load.
            m_SystemMessageTableMap.Add(table.iID, table);
        }

        grid = null;
    }

    public string GetSystemMessageTableOnStaticId(int _iStaticId)
    {
        // A missing ID gives string.Empty, never null.
        if (m_SystemMessageTableMap.ContainsKey(_iStaticId))
        {
            return m_SystemMessageTableMap[_iStaticId].szErrorMessage;
        }        

        return string.Empty;
    }

    private void LoadSocialPosSCVTable()
    {
        TextAsset csv;
        // Per-language file: the language code is appended at load time.
        csv = TextAssetLoader("tb_socialpost_csv_" + ValrefenModuleManager.instance.CallDRATADEXGetLanguage());
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            SocialPostTable table = new SocialPostTable();

            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.iShareType = Convert.ToInt32(grid[1, iGridIndex]);
            table.iShareStage = Convert.ToInt32(grid[2, iGridIndex]);
            table.uLinkiOS = grid[3, iGridIndex];
            table.uLinkAndroid = grid[4, iGridIndex];
            table.uLinkTstore = grid[5, iGridIndex];
            table.uLinkOlleh = grid[6, iGridIndex];
            table.uLinkUplus = grid[7, iGridIndex];
            table.uLinkPicture = grid[8, iGridIndex];
            table.szDescription = grid[9, iGridIndex];
            table.szCaption = grid[10, iGridIndex];
            table.iRelease = Convert.ToInt32(grid[11, iGridIndex]);
            // Stored in file order; GetSocialPostTable hands out this list.
            m_SocialPostTableList.Add(table);
        }
        grid = null;
    }

    private void LoadStageTowerSCVTable()
    {
        TextAsset csv;
        // Tower stages are per-language and keyed by their ID; each row links to the next stage by
        // iNextID.
        csv = TextAssetLoader("tb_stage_tower_csv_" + ValrefenModuleManager.instance.CallDRATADEXGetLanguage());
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            StageTowerTable table = new StageTowerTable();

            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.iNextID = Convert.ToInt32(grid[1, iGridIndex]);            
            table.szName = grid[2, iGridIndex];
            table.iStartScene = Convert.ToInt32(grid[3, iGridIndex]);
            table.iLoseScene = Convert.ToInt32(grid[4, iGridIndex]);
            table.iWinScene = Convert.ToInt32(grid[5, iGridIndex]);
            table.iEnemyTip = grid[6, iGridIndex];
            table.szVSname = grid[7, iGridIndex];
            table.iWaveNum = Convert.ToInt32(grid[8, iGridIndex]);
            table.iDroplistFirst = Convert.ToInt32(grid[9, iGridIndex]);
            table.iDroplistSecond = Convert.ToInt32(grid[10, iGridIndex]);
            table.iDroplistThird = Convert.ToInt32(grid[11, iGridIndex]);
            table.szStageImage = grid[12, iGridIndex];
            table.szBgImage = grid[13, iGridIndex];            
            // Columns 14 and 15 are kept as raw strings, unlike the numeric columns around them;
            // whatever format they hold is parsed elsewhere.
            table.iClearRewardID = grid[14, iGridIndex];//reward
            table.iShowDroplist = grid[15, iGridIndex];            
            table.iStageOption1 = Convert.ToInt32(grid[16, iGridIndex]);//Optionlist
            table.iOptionParam1 = Convert.ToInt32(grid[17, iGridIndex]);
            table.iStageOption2 = Convert.ToInt32(grid[18, iGridIndex]);
            table.iOptionParam2 = Convert.ToInt32(grid[19, iGridIndex]);
            table.iStageOption3 = Convert.ToInt32(grid[20, iGridIndex]);
            table.iOptionParam3 = Convert.ToInt32(grid[21, iGridIndex]);
            table.iStageLevel = Convert.ToInt32(grid[22, iGridIndex]);
            table.szStageString1 = grid[23, iGridIndex];
            table.szStageString2 = grid[24, iGridIndex];
            table.szStageString3 = grid[25, iGridIndex];
            // The release flag is read as an int; all tower rows are stored whatever its value.
            table.bRelease = Convert.ToInt32(grid[26, iGridIndex]);
            
            // Dictionary.Add throws on a repeated stage ID.
            m_StageTowerTableMap.Add(table.iID, table);
        }
        grid = null;
    }

    private void LoadGameTipSCVTable()
    {
        // Tips are per-language and keyed by ID; GetGameTipString picks keys by number, so the IDs
        // it can draw must all be present.
        string filePath = "tb_gametip_csv_" + ValrefenModuleManager.instance.CallDRATADEXGetLanguage();        
        TextAsset csv = TextAssetLoader(filePath);
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            GameTipTable table = new GameTipTable();
            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.szTip = grid[1, iGridIndex];
            
            // Keyed by tip ID; a repeated ID throws ArgumentException.
            m_GameTipTableMap.Add(table.iID, table);
        }
        grid = null;
    }

    private void LoadClassSCVTable()
    {
        TextAsset csv;
        csv = TextAssetLoader("tb_class_csv");

        // Application.Quit is ignored in the Unity editor, so the return is what actually stops
        // this loader there; the class list then stays empty.
        if (csv == null)
        {
            UnityEngine.Application.Quit();
            return;
        }
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            ClassTable table = new ClassTable();
            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.szFilname = grid[1, iGridIndex];
            table.szClassName = grid[2, iGridIndex];
            table.iCalssNum = Convert.ToInt32(grid[3, iGridIndex]);
            // Parsed with Convert.ToSingle, so the cell may hold a decimal value.
            table.fClassRate = Convert.ToSingle(grid[4, iGridIndex]);
                            
            // List in file order; GetClassFileNameStaticId scans it and returns the first row with
            // a matching ID.
            m_ClassTable.Add(table);
        }
        grid = null;
    }

    private void LoadUserSkillSCVTable()
    {
        // user skill table load 
        TextAsset csv = TextAssetLoader("tb_userskill_csv_" + ValrefenModuleManager.instance.CallDRATADEXGetLanguage());
        // Same quit-and-return pattern: without the file the map stays empty and every lookup in
        // it returns null or finds nothing.
        if (csv == null)
        {
            UnityEngine.Application.Quit();
            return;
        }
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            UserSkillTable table = new UserSkillTable();
            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.szFilename = grid[1, iGridIndex];
            table.szEffectname = grid[2, iGridIndex];
            // Column 3 is kept as the raw string.
            table.iNamekor = grid[3, iGridIndex];
            table.iUICategory = Convert.ToInt32(grid[4, iGridIndex]);
            table.iSkillType = Convert.ToInt32(grid[5, iGridIndex]);
            table.iSkillTypeOptionlist = Convert.ToInt32(grid[6, iGridIndex]);
            table.iObjectType = Convert.ToInt32(grid[7, iGridIndex]);
            table.iBaseSpell = Convert.ToInt32(grid[8, iGridIndex]);
            table.iParam1 = Convert.ToInt32(grid[9, iGridIndex]);
            table.iTargetType = Convert.ToInt32(grid[10, iGridIndex]);
            
            table.iOpenConditionPoint = Convert.ToInt32(grid[11, iGridIndex]);
            table.iOpenConditionSkillID = Convert.ToInt32(grid[12, iGridIndex]);
            table.iAddType = Convert.ToInt32(grid[13, iGridIndex]);
            table.iCostFP = Convert.ToInt32(grid[14, iGridIndex]);
            table.iCostGem = Convert.ToInt32(grid[15, iGridIndex]);

            table.iAddIntType = Convert.ToInt32(grid[16, iGridIndex]);
            table.iAddMax = Convert.ToInt32(grid[17, iGridIndex]);
            table.bRelease = Convert.ToInt32(grid[18, iGridIndex]);
            
            // Keyed by skill ID; GetUserSkillTableOnCategoryList later filters these values by
            // iUICategory.
            m_UserSkillTableMap.Add(table.iID, table);
        }
        grid = null;
    }

    private void LoadUpgradeCenterSlotSCVTable()
    {
        // Upgrade center slots use one file for all languages.
        TextAsset csv = TextAssetLoader("tb_upgradecenterslot_csv");
        if (csv == null)
        {
            UnityEngine.Application.Quit();
            return;
        }
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            UpgradeCenterSlotTable table = new UpgradeCenterSlotTable();
            table.iSlotID = Convert.ToInt32(grid[0, iGridIndex]);
            table.iOpenSlotLv = Convert.ToInt32(grid[1, iGridIndex]);
            // The two exp columns are parsed with Convert.ToSingle, so they may hold fractional
            // values.
            table.iSlotExp = Convert.ToSingle(grid[2, iGridIndex]);
            table.iSlotExpSum = Convert.ToSingle(grid[3, iGridIndex]);
            table.iOpenSlotGem = Convert.ToInt32(grid[4, iGridIndex]);
            table.iSlotNum = Convert.ToInt32(grid[5, iGridIndex]);            

            // Keyed by iSlotID, the first column; a repeated slot ID throws ArgumentException.
            m_UpgradeCenterSlotTableMap.Add(table.iSlotID, table);
        }
        grid = null;
    }

    private void LoadUseItemSCVTable()
    {
        // store item table load         
        string _strFileName = "tb_useitem_csv_" + ValrefenModuleManager.instance.CallDRATADEXGetLanguage();
        TextAsset csv = TextAssetLoader(_strFileName);
        // A missing file ends the app; in the editor, where Quit has no effect, the return leaves
        // the item map empty.
        if (csv == null)
        {
            UnityEngine.Application.Quit();
            return;
        }
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            UseItemTable table = new UseItemTable();
            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.szName = grid[1, iGridIndex];
            table.iItemRank = Convert.ToInt32(grid[2, iGridIndex]);
            table.iLevel = Convert.ToInt32(grid[3, iGridIndex]);
            table.iEventLevel = Convert.ToInt32(grid[4, iGridIndex]);
            table.iCategory = Convert.ToInt32(grid[5, iGridIndex]);
            table.szType = grid[6, iGridIndex];
            table.iType = Convert.ToInt32(grid[7, iGridIndex]);
            // Columns 6 and 8 stay strings; only their numeric neighbours are converted.
            table.szParam = grid[8, iGridIndex];
            table.iStack = Convert.ToInt32(grid[9, iGridIndex]);
            table.bSellable = Convert.ToInt32(grid[10, iGridIndex]);
            table.iSellCoin = Convert.ToInt32(grid[11, iGridIndex]);
            table.szItemIcon = grid[12, iGridIndex];
            table.iRelease = Convert.ToInt32(grid[13, iGridIndex]);
            table.szCashID = grid[14, iGridIndex];
            table.iJewelOption = Convert.ToInt32(grid[15, iGridIndex]);
            table.iFirstParam01 = Convert.ToInt32(grid[16, iGridIndex]);
            table.iFirstparam02 = Convert.ToInt32(grid[17, iGridIndex]);
            table.szContent = grid[18, iGridIndex];

            // Keyed by item ID; duplicates throw ArgumentException.
            m_UseItemTableMap.Add(table.iID, table);
        }
        grid = null;
    }

    private void LoadDropListCSVTable()
    {
        // Drop list data uses one file for every language.
        TextAsset csv = TextAssetLoader("tb_droplist_csv");
        if (csv == null)
        {
            UnityEngine.Application.Quit();
            return;
        }
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            DropListTable table = new DropListTable();
            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.iMaxRate = Convert.ToInt32(grid[1, iGridIndex]);
            // The drop entry column is stored as the raw string.
            table.iDropID = grid[2, iGridIndex];            

            // Keyed by the row index, not by iID, so rows sharing an iID are all kept. Example:
            // three rows with iID 7, 7 and 8 become keys 0, 1 and 2.
            m_DropListMap.Add(iGridIndex, table);
        }

        grid = null;
    }

    private void LoadDropListEventCSVTable()
    {
        TextAsset csv = TextAssetLoader("tb_droplist_event_csv");
        if (csv == null)
        {
            UnityEngine.Application.Quit();
            return;
        }
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            DropListEventTable table = new DropListEventTable();
            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.iMaxRate = Convert.ToInt32(grid[1, iGridIndex]);
            table.iDropID = grid[2, iGridIndex];            

            // Also keyed by row index, so keys run 0 to n-1 in file order and repeated IDs don't
            // collide.
            m_DropListEventMap.Add(iGridIndex, table);
        }

        grid = null;
    }

    private void LoadDropGaChaListCSVTable()
    {
        TextAsset csv = TextAssetLoader("tb_droplist_gacha_csv");
        if (csv == null)
        {
            UnityEngine.Application.Quit();
            return;
        }
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            DropListGaChaTable table = new DropListGaChaTable();
            // Gacha rows have no ID column; the first two columns are the level and the gacha
            // type.
            table.iLV = Convert.ToInt32(grid[0, iGridIndex]);
            table.iGachaType = Convert.ToInt32(grid[1, iGridIndex]);
            table.iMaxRate = Convert.ToInt32(grid[2, iGridIndex]);
            table.iDropID = grid[3, iGridIndex];            

            // Keyed by row index like the other drop lists, so several rows may share the same
            // level and gacha type.
            m_DropListGaChaMap.Add(iGridIndex, table);
        }

        grid = null;
    }

    private void LoadSetOptionCSVTable()
    {
        // Set options are per-language; a missing file ends the app as in the other checked
        // loaders.
        string _strFileName = "tb_setoption_csv_" + ValrefenModuleManager.instance.CallDRATADEXGetLanguage();
        TextAsset csv = TextAssetLoader(_strFileName);
        if (csv == null)
        {
            UnityEngine.Application.Quit();
            return;
        }
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            SetOptionTable table = new SetOptionTable();
            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.szSetName = grid[1, iGridIndex];
            table.iSetNeedNum = Convert.ToInt32(grid[2, iGridIndex]);
            table.iSetOption = Convert.ToInt32(grid[3, iGridIndex]);
            table.iSetParam01 = Convert.ToInt32(grid[4, iGridIndex]);
            table.iSetParam02 = Convert.ToInt32(grid[5, iGridIndex]);

            // Keyed by set ID; a repeated ID throws ArgumentException.
            m_SetOptionMap.Add(table.iID, table);
        }
        
        grid = null;
        csv = null;
    }

    private void LoadOptionEffectTable()
    {
        // Option effects are per-language and keyed by their ID.
        string _strFileName = "tb_optionlist_csv_" + ValrefenModuleManager.instance.CallDRATADEXGetLanguage();
        TextAsset csv = TextAssetLoader(_strFileName);
        if (csv == null)
        {
            UnityEngine.Application.Quit();
            return;
        }
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            OptionEffectTable table = new OptionEffectTable();
            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.szOtionkind = grid[1, iGridIndex];
            table.szOptionString = grid[2, iGridIndex];
            table.iOptionNum = Convert.ToInt32(grid[3, iGridIndex]);
            table.iGrowthRate = Convert.ToInt32(grid[4, iGridIndex]);

            // Keyed by option ID; GetOptionEffectTableStaticID returns null for IDs not in the
            // file.
            m_OptionEffectMap.Add(table.iID, table);
        }

        grid = null;
        csv = null;
    }

    private void LoadArenaTable()
    {        
        // Arena rows are per-language; GetArenaTableOnStaticID falls back to the row with ID 0, so
        // the file needs a row with that ID.
        string _strFileName = "tb_arena_csv_" + ValrefenModuleManager.instance.CallDRATADEXGetLanguage();
        TextAsset csv = TextAssetLoader(_strFileName);
        if (csv == null)
        {
            UnityEngine.Application.Quit();
            return;
        }
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            ArenaTable table = new ArenaTable();
            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.szArenaName = grid[1, iGridIndex];
            table.iLv = Convert.ToInt32(grid[2, iGridIndex]);
            table.szWarType = grid[3, iGridIndex];
            table.iWarType = Convert.ToInt32(grid[4, iGridIndex]);
            table.iManaCost = Convert.ToInt32(grid[5, iGridIndex]);
            table.szArenaImageMain = grid[6, iGridIndex];
            table.szArenaImageSub = grid[7, iGridIndex];
            table.szArenaBgImage = grid[8, iGridIndex];
            table.iTrophyWin = Convert.ToInt32(grid[9, iGridIndex]);
            table.iTrophyLose = Convert.ToInt32(grid[10, iGridIndex]);
            table.iTrophyStreak = Convert.ToInt32(grid[11, iGridIndex]);
            table.iDownMatchPoint_Win = Convert.ToInt32(grid[12, iGridIndex]);
            table.iTopMatchPoint_Win = Convert.ToInt32(grid[13, iGridIndex]);
            table.iDownMatchPoint_Lose = Convert.ToInt32(grid[14, iGridIndex]);
            table.iTopMatchPoint_Lose = Convert.ToInt32(grid[15, iGridIndex]);
            table.iMatchPointStreak = Convert.ToInt32(grid[16, iGridIndex]);
            table.iDownRankPointWin = Convert.ToInt32(grid[17, iGridIndex]);
            table.iTopRankPointWin = Convert.ToInt32(grid[18, iGridIndex]);
            table.iDownRankPointLose = Convert.ToInt32(grid[19, iGridIndex]);
            table.iTopRankPointLose = Convert.ToInt32(grid[20, iGridIndex]);
            table.iRankPointStreak = Convert.ToInt32(grid[21, iGridIndex]);
            table.iOrderValue = Convert.ToInt32(grid[22, iGridIndex]);
            table.bRelease = Convert.ToInt32(grid[23, iGridIndex]);

            // Keyed by arena ID; a repeated ID throws ArgumentException.
            m_ArenaTableMap.Add(table.iID, table);
        }

        grid = null;
        csv = null;
    }

    private void LoadStoryStageCSVTable()
    {
        // Story stages are per-language; each row's iNode ties it to a node table row, and
        // GetStoryStageNodeValue counts stages per node.
        TextAsset csv = TextAssetLoader("tb_stage_csv_" + ValrefenModuleManager.instance.CallDRATADEXGetLanguage());
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            StoryStageTable table = new StoryStageTable();
            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.iNextID = Convert.ToInt32(grid[1, iGridIndex]);
            table.iZone = Convert.ToInt32(grid[2, iGridIndex]);
            table.szTitle = grid[3, iGridIndex];
            table.iNode = Convert.ToInt32(grid[4, iGridIndex]);
            table.iStartScene = Convert.ToInt32(grid[5, iGridIndex]);
            table.iLoseScene = Convert.ToInt32(grid[6, iGridIndex]);
            table.iWinScene = Convert.ToInt32(grid[7, iGridIndex]);
            table.iEnemyTip = grid[8, iGridIndex];
            table.szVSname = grid[9, iGridIndex];
            table.iWaveNum = Convert.ToInt32(grid[10, iGridIndex]);
            // The drop list ID and count columns stay strings, so one cell can hold text that is
            // not a single number.
            table.iDroplistID = grid[11, iGridIndex];
            table.iDroplistNum = grid[12, iGridIndex];
            table.szStageImage = grid[13, iGridIndex];
            table.szBgImage = grid[14, iGridIndex];
            table.iRewardExp = Convert.ToInt32(grid[15, iGridIndex]);
            table.iManaCost = Convert.ToInt32(grid[16, iGridIndex]);
            table.bRelease = Convert.ToInt32(grid[17, iGridIndex]);
            // Keyed by stage ID; a repeated ID throws ArgumentException.
            m_StoryStageTableMap.Add(table.iID, table);
        }
        grid = null;
    }

    private void LoadEventCSVTable()
    {
        // Event stages are per-language and keyed by ID; the start and end months and days are
        // numbers, while the two time columns stay strings.
        TextAsset csv = TextAssetLoader("tb_stage_event_csv_" + ValrefenModuleManager.instance.CallDRATADEXGetLanguage());
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            EventTable table = new EventTable();

            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.szTitle = grid[1, iGridIndex];
            table.iCategory = Convert.ToInt32(grid[2, iGridIndex]);
            table.iEventType = Convert.ToInt32(grid[3, iGridIndex]);
            table.iDay = Convert.ToInt32(grid[4, iGridIndex]);
            table.iStartMonth = Convert.ToInt32(grid[5, iGridIndex]);
            table.iStartDate = Convert.ToInt32(grid[6, iGridIndex]);
            // The start time is stored as text, not converted.
            table.iStartTime = grid[7, iGridIndex];
            table.iEndMonth = Convert.ToInt32(grid[8, iGridIndex]);
            table.iEndDate = Convert.ToInt32(grid[9, iGridIndex]);
            table.iEndTime = grid[10, iGridIndex];
            table.iStartScene = Convert.ToInt32(grid[11, iGridIndex]);
            table.iWinScene = Convert.ToInt32(grid[12, iGridIndex]);
            table.iEnemyTip = grid[13, iGridIndex];
            table.szVSname = grid[14, iGridIndex];
            table.iWaveNum = Convert.ToInt32(grid[15, iGridIndex]);
            table.iDroplistID = grid[16, iGridIndex];
            table.iDroplistNum = grid[17, iGridIndex];
            table.szStageImage = grid[18, iGridIndex];
            table.szBgImage = grid[19, iGridIndex];
            table.iRewardExp = Convert.ToInt32(grid[20, iGridIndex]);
            table.iManaCost = Convert.ToInt32(grid[21, iGridIndex]);
            table.iStageLevel = Convert.ToInt32(grid[22, iGridIndex]);
            table.bRelease = Convert.ToInt32(grid[23, iGridIndex]);

            // Keyed by event ID; GetEventNameString and GetEventVsNameString read from this map.
            m_EventTableMap.Add(table.iID, table);
        }
        grid = null;
    }

    private void LoadQuestMainCSVTable()
    {
        // Main quests are per-language and keyed by quest ID; iNextQuest links each row to the
        // next quest.
        string _strFileName = "tb_questmain_csv_" + ValrefenModuleManager.instance.CallDRATADEXGetLanguage();
        TextAsset csv = TextAssetLoader(_strFileName);
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            QuestMainTable table = new QuestMainTable();
            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.szTitle = grid[1, iGridIndex];
            table.iLevel = Convert.ToInt32(grid[2, iGridIndex]);
            table.iNextQuest = Convert.ToInt32(grid[3, iGridIndex]);
            table.iType = Convert.ToInt32(grid[4, iGridIndex]);
            table.szType = grid[5, iGridIndex];
            table.iCount = Convert.ToInt32(grid[6, iGridIndex]);
            table.iBuilding = Convert.ToInt32(grid[7, iGridIndex]);
            table.iGrain = Convert.ToInt32(grid[8, iGridIndex]);
            table.iUnit = Convert.ToInt32(grid[9, iGridIndex]);
            table.iMagic = Convert.ToInt32(grid[10, iGridIndex]);
            table.iOpenMagicTower = Convert.ToInt32(grid[11, iGridIndex]);
			// Column 12 is the stage ID; the reward in column 13 stays a string.
			table.iStageID = Convert.ToInt32(grid[12, iGridIndex]);
            table.iReward = grid[13, iGridIndex];
            table.szQuestIcon = grid[14, iGridIndex];
            table.iNpc = Convert.ToInt32(grid[15, iGridIndex]);
            table.szNpcSay = grid[16, iGridIndex];
            table.szQuestContent = grid[17, iGridIndex];
            table.iNextScene = Convert.ToInt32(grid[18, iGridIndex]);
            table.bRelease = Convert.ToInt32(grid[19, iGridIndex]);
            
            // A repeated quest ID throws ArgumentException.
            m_QuestMainTableMap.Add(table.iID, table);
        }

        grid = null;
    }

    private void LoadQuestLevelCSVTable()
    {
        // Level quests have no magic tower column, so from column 11 on their indexes sit one
        // lower than in the main quest file.
        string _strFileName = "tb_questlevel_csv_" + ValrefenModuleManager.instance.CallDRATADEXGetLanguage();
        TextAsset csv = TextAssetLoader(_strFileName);
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            QuestLevelTable table = new QuestLevelTable();
            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.szTitle = grid[1, iGridIndex];
            table.iLevel = Convert.ToInt32(grid[2, iGridIndex]);
            table.iNextQuest = Convert.ToInt32(grid[3, iGridIndex]);

            table.iType = Convert.ToInt32(grid[4, iGridIndex]);
            table.szType = grid[5, iGridIndex];
            table.iCount = Convert.ToInt32(grid[6, iGridIndex]);
            table.iBuilding = Convert.ToInt32(grid[7, iGridIndex]);
            table.iGrain = Convert.ToInt32(grid[8, iGridIndex]);
            table.iUnit = Convert.ToInt32(grid[9, iGridIndex]);
            table.iMagic = Convert.ToInt32(grid[10, iGridIndex]);
			table.iStageID = Convert.ToInt32(grid[11, iGridIndex]);
			table.iReward = grid[12, iGridIndex];
            table.szQuestIcon = grid[13, iGridIndex];
			table.iNpc = Convert.ToInt32(grid[14, iGridIndex]);
            table.szNpcSay = grid[15, iGridIndex];
            table.szQuestContent = grid[16, iGridIndex];
            table.bRelease = Convert.ToInt32(grid[17, iGridIndex]);
                        
            // Keyed by quest ID; duplicates throw ArgumentException.
            m_QuestLevelTableMap.Add(table.iID, table);
        }

        grid = null;
    }

    private void LoadLogStringSCVTable()
    {
        // Log strings are per-language.
        string _strFileName = "tb_Logstring_csv_" + ValrefenModuleManager.instance.CallDRATADEXGetLanguage();
        TextAsset csv = TextAssetLoader(_strFileName);
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            LogStringTable table = new LogStringTable();
            table.iLogType = Convert.ToInt32(grid[0, iGridIndex]);
            table.iMsgType = Convert.ToInt32(grid[1, iGridIndex]);
            table.iRewardTitle = grid[2, iGridIndex];            
            table.iLogText = grid[3, iGridIndex];
            table.iRelease = Convert.ToInt32(grid[4, iGridIndex]);
            // Keyed by iLogType, so the file may hold only one row per log type; a second row with
            // the same type throws ArgumentException.
            m_LogStringTableMap.Add(table.iLogType, table);
        }
        grid = null;
    }

    void LoadMapCostCSVTable()
    {
        // Map expansion costs use one file for every language and are kept as a list in file
        // order.
        TextAsset csv = TextAssetLoader("tb_mapcost_csv");
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            MapCostTable table = new MapCostTable();
            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.iExpansion = Convert.ToInt32(grid[1, iGridIndex]);
            table.iMinimumUserLevel = Convert.ToInt32(grid[2, iGridIndex]);
            table.iCoinCost = Convert.ToInt32(grid[3, iGridIndex]);
            table.iGemCost = Convert.ToInt32(grid[4, iGridIndex]);
            table.iSize = Convert.ToInt32(grid[5, iGridIndex]);
            table.szImageFile = grid[6, iGridIndex];
            
            // No key: GetMapTableOnStaticID scans this list and returns the first row with the
            // requested ID.
            m_MapCostTableList.Add(table);
        }

        grid = null;
    }

    void LoadHeroGrowthSCVTable()
    {
        TextAsset csv = TextAssetLoader("tb_herogrowth_csv");
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            HeroGrowthTable table = new HeroGrowthTable();
            table.iUnitID = Convert.ToInt32(grid[0, iGridIndex]);
            table.szUnitName = grid[1, iGridIndex];            
            // The slot and count columns stay strings.
            table.iSlot = grid[2, iGridIndex];
            table.iNum = grid[3, iGridIndex];
            table.iGrowthUnitID = Convert.ToInt32(grid[4, iGridIndex]);
            table.iCost = Convert.ToInt32(grid[5, iGridIndex]);

            // List in file order; GetHeroGrowthTableStaticID scans it by iUnitID.
            m_HeroGrowthTableList.Add(table);
        }

        grid = null;
    }

    void LoadManageCSVTable()
    {
        // Manage settings use one file for every language.
        TextAsset csv = TextAssetLoader("tb_manage_csv");
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            ManageTable table = new ManageTable();
            table.iFriendshipPoint = Convert.ToInt32(grid[0, iGridIndex]);
            table.iGiveHonorPointAlliance = Convert.ToInt32(grid[1, iGridIndex]);
            table.iFriendshipGachaCost = Convert.ToInt32(grid[2, iGridIndex]);
            table.iGemGachaCost = Convert.ToInt32(grid[3, iGridIndex]);
            table.iStraightGachaCost = Convert.ToInt32(grid[4, iGridIndex]);
            table.iCombineMultiple = grid[5, iGridIndex];
            table.iFriendGift = grid[6, iGridIndex];
            table.FriendHirePt = Convert.ToInt32(grid[7, iGridIndex]);
            table.RandomHirePt = Convert.ToInt32(grid[8, iGridIndex]);
            table.iSlotResetGem = Convert.ToInt32(grid[9, iGridIndex]);
            table.iJewelOpenLevel = Convert.ToInt32(grid[10, iGridIndex]);
            table.iMasteryDownLevel = Convert.ToInt32(grid[11, iGridIndex]);
            table.iDownPercent = Convert.ToInt32(grid[12, iGridIndex]);
            table.iScoreMagic = Convert.ToInt32(grid[13, iGridIndex]);
            table.iScoreRound = Convert.ToInt32(grid[14, iGridIndex]);
            table.iScoreLife = Convert.ToInt32(grid[15, iGridIndex]);
            table.iScoreAlive = Convert.ToInt32(grid[16, iGridIndex]);
            table.fScoreHeroCost = Convert.ToSingle(grid[17, iGridIndex]);
            table.iStarScore1 = Convert.ToInt32(grid[18, iGridIndex]);
            table.iStarScore2 = Convert.ToInt32(grid[19, iGridIndex]);
            table.iStarScore3 = Convert.ToInt32(grid[20, iGridIndex]);
            table.fFirstDraw = grid[21, iGridIndex];
            table.fSecondDraw = grid[22, iGridIndex];
            table.iBonusDrawCost = Convert.ToInt32(grid[23, iGridIndex]);
            // Each row replaces m_ManageTable, so only the last row read is kept; with a single
            // data row that row is the settings.
            m_ManageTable = table;
            
        }
        grid = null;

        // Runs after the loop, once m_ManageTable holds its final row.
        SettingManager.instance.ModifyManageSetting();
    }

    void LoadMagicUpCSVTable()
    {
        // Magic upgrade rows use one file for every language and are keyed by their ID.
        TextAsset csv = TextAssetLoader("tb_magicup_csv");
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            MagicUpTable table = new MagicUpTable();
            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.iMasteryType = Convert.ToInt32(grid[1, iGridIndex]);
            table.iMagicMastery = Convert.ToInt32(grid[2, iGridIndex]);
            table.iCost = Convert.ToInt32(grid[3, iGridIndex]);
            table.iGem = Convert.ToInt32(grid[4, iGridIndex]);
            table.iTime = Convert.ToInt32(grid[5, iGridIndex]);
                        
            m_MagicUpTableMap.Add(table.iID, table);
        }

        grid = null;
    }

    void LoadCollectionCSVTable()
    {
        // Collections are per-language.
        string _strFileName = "tb_collection_csv_" + ValrefenModuleManager.instance.CallDRATADEXGetLanguage();
        TextAsset csv = TextAssetLoader(_strFileName);
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            CollectionTable table = new CollectionTable();

            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.szName = grid[1, iGridIndex];
            table.iMenu = Convert.ToInt32(grid[2, iGridIndex]);
            table.szType = grid[3, iGridIndex];
            table.iUnitID = grid[4, iGridIndex];            
            table.iUnitCountMax = Convert.ToInt32(grid[5, iGridIndex]);
            table.iReward = grid[6, iGridIndex];
            table.iComplete = Convert.ToInt32(grid[7, iGridIndex]);
            table.iRelease = Convert.ToInt32(grid[8, iGridIndex]);                        

            // Only rows whose release flag is exactly 1 are stored; GetCollectionMaxSlot looks
            // entries up by ID 1 to Count, so the stored IDs must run 1, 2, 3 without gaps.
            if (table.iRelease == 1)
            {
                m_CollectionTableMap.Add(table.iID, table);
            }
        }

        grid = null;
    }

    void LoadMagicCSVTable()
    {
        // Magic rows use one file for every language and are keyed by magic ID.
        TextAsset csv = TextAssetLoader("tb_magic_csv");
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            MagicTable table = new MagicTable();

            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.szFileName = grid[1, iGridIndex];
            table.szName = grid[2, iGridIndex];
            table.szMagicCategory = grid[3, iGridIndex];
            table.iMagicCategory = Convert.ToInt32(grid[4, iGridIndex]);
            table.iType = Convert.ToInt32(grid[5, iGridIndex]);
            table.iTypeParam = Convert.ToInt32(grid[6, iGridIndex]);
            table.iLevel = Convert.ToInt32(grid[7, iGridIndex]);
            table.iAffectRange = Convert.ToInt32(grid[8, iGridIndex]);
            table.iAttackDmg = Convert.ToInt32(grid[9, iGridIndex]);
            table.fHealPower = Convert.ToSingle(grid[10, iGridIndex]);
            table.szSummonName = grid[11, iGridIndex];
            table.iSummonID = Convert.ToInt32(grid[12, iGridIndex]);
            table.iSummonNum = Convert.ToInt32(grid[13, iGridIndex]);
            table.iAttr_Attack = Convert.ToInt32(grid[14, iGridIndex]);
            table.iAttr_FirstStrike = Convert.ToInt32(grid[15, iGridIndex]);
            table.iAttr_Defense = Convert.ToInt32(grid[16, iGridIndex]);
            table.iAttr_HP = Convert.ToInt32(grid[17, iGridIndex]);
            table.iAttr_MagicRes = Convert.ToInt32(grid[18, iGridIndex]);
            table.iAttr_Avoid = Convert.ToInt32(grid[19, iGridIndex]);
            table.iAttr_AttackCrit = Convert.ToInt32(grid[20, iGridIndex]);
            table.iUseCirclePower = Convert.ToInt32(grid[21, iGridIndex]);
            table.iResearchCoin = Convert.ToInt32(grid[22, iGridIndex]);
            table.iResearchTime = Convert.ToInt32(grid[23, iGridIndex]);
            table.iMagicTargetType = Convert.ToInt32(grid[24, iGridIndex]);
            table.iMagicTrainID = Convert.ToInt32(grid[25, iGridIndex]);
            table.iMagicEffectID = Convert.ToInt32(grid[26, iGridIndex]);
            table.iEffectCharID = Convert.ToInt32(grid[27, iGridIndex]);
            table.szContent = grid[28, iGridIndex];
            table.szTooltip = grid[29, iGridIndex];
            table.bRelease = Convert.ToInt32(grid[30, iGridIndex]);
            
            m_MagicTableMap.Add(table.iID, table);
        }
        grid = null;
    }

    void LoadUnitCSVTable()
    {        
        // Units are per-language and keyed by unit ID; GetUnitTableOnStaticId returns a
        // placeholder instead of null when an ID is absent.
        string _strFileName = "tb_unit_csv_" + ValrefenModuleManager.instance.CallDRATADEXGetLanguage();
        TextAsset csv = TextAssetLoader(_strFileName);
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            UnitTable table = new UnitTable();

            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.szFileName = grid[1, iGridIndex];
            table.szName = grid[2, iGridIndex];
            table.iLevel = Convert.ToInt32(grid[3, iGridIndex]);
            table.iMaxLv = Convert.ToInt32(grid[4, iGridIndex]);
            table.iHeroGrade = Convert.ToInt32(grid[5, iGridIndex]);
            table.iHeroGradeMax = Convert.ToInt32(grid[6, iGridIndex]);
            table.iHeroGrowth = Convert.ToInt32(grid[7, iGridIndex]);
            table.iHeroExpType = Convert.ToInt32(grid[8, iGridIndex]);
            table.iCategory = Convert.ToInt32(grid[9, iGridIndex]);
            table.iSpeciesType = Convert.ToInt32(grid[10, iGridIndex]);
            table.szSpeciesType = grid[11, iGridIndex];
            table.iBattleType = Convert.ToInt32(grid[12, iGridIndex]);
            table.fAttHero = Convert.ToSingle(grid[13, iGridIndex]);
            table.iAttack = Convert.ToInt32(grid[14, iGridIndex]);
            table.iSpell = Convert.ToInt32(grid[15, iGridIndex]);
            table.iDefense = Convert.ToInt32(grid[16, iGridIndex]);
            table.iFirstStrike = Convert.ToInt32(grid[17, iGridIndex]);
            table.iMagicRes = Convert.ToInt32(grid[18, iGridIndex]);
            table.iAttackCrit = Convert.ToInt32(grid[19, iGridIndex]);
            table.iAccuracy = Convert.ToInt32(grid[20, iGridIndex]);
            table.iHP = Convert.ToInt32(grid[21, iGridIndex]);
            table.iAvoid = Convert.ToInt32(grid[22, iGridIndex]);
            table.iElasticity = Convert.ToInt32(grid[23, iGridIndex]);
            table.iPower = Convert.ToInt32(grid[24, iGridIndex]);
            table.iPowerMaxCount = Convert.ToInt32(grid[25, iGridIndex]);
            table.iProduceCoin = Convert.ToInt32(grid[26, iGridIndex]);
            table.iProduceTime = Convert.ToInt32(grid[27, iGridIndex]);
            table.iSellCoin = Convert.ToInt32(grid[28, iGridIndex]);
            table.iUnitExp = Convert.ToInt32(grid[29, iGridIndex]);
            table.bHero = Convert.ToInt32(grid[30, iGridIndex]);
            table.iPercent = Convert.ToInt32(grid[31, iGridIndex]);
            table.iActiveSkill = Convert.ToInt32(grid[32, iGridIndex]);
            table.iHeroSkill = Convert.ToInt32(grid[33, iGridIndex]);
            table.iObjectType = Convert.ToInt32(grid[34, iGridIndex]);
            table.iHeroSkillParam1 = Convert.ToInt32(grid[35, iGridIndex]);
            table.iHeroSkillParam2 = Convert.ToInt32(grid[36, iGridIndex]);
            table.iFrameColor = Convert.ToInt32(grid[37, iGridIndex]);
            // Column 38 is converted to an int.
            table.szUnitMap = Convert.ToInt32(grid[38, iGridIndex]);
            table.szTooltip = grid[39, iGridIndex];
            table.bRelease = Convert.ToInt32(grid[40, iGridIndex]);            
            
            // A repeated unit ID throws ArgumentException and stops the load.
            m_UnitTableMap.Add(table.iID, table);
        }
        grid = null;
    }

    void LoadBuildCSVTable()
    {
        // Buildings are per-language; each row goes to the map, and released rows of tap type 15
        // also go to the list.
        string strFileWord = "tb_building_csv_" + ValrefenModuleManager.instance.CallDRATADEXGetLanguage();
        TextAsset csv = TextAssetLoader(strFileWord);
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            BuildTable table = new BuildTable();

            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.szFileName = grid[1, iGridIndex];
            table.szName = grid[2, iGridIndex];
            table.bMovable = Convert.ToInt32(grid[3, iGridIndex]);
            table.iSize = Convert.ToInt32(grid[4, iGridIndex]);
            table.iTapType = Convert.ToInt32(grid[5, iGridIndex]);
            table.iBuildingType = Convert.ToInt32(grid[6, iGridIndex]);
            table.szBuildingTypeName = grid[7, iGridIndex];
            table.iBuildLevel = Convert.ToInt32(grid[8, iGridIndex]);
            table.iBuildMaxCount = Convert.ToInt32(grid[9, iGridIndex]);
            table.iBuildCompleteStep = Convert.ToInt32(grid[10, iGridIndex]);
            table.iBuildCoin = Convert.ToInt32(grid[11, iGridIndex]);
            table.iBuildGem = Convert.ToInt32(grid[12, iGridIndex]);
            table.iUpgradeLevel = Convert.ToInt32(grid[13, iGridIndex]);
            table.iUpgradeBuildingID = Convert.ToInt32(grid[14, iGridIndex]);
            table.iUpgradeCost = Convert.ToInt32(grid[15, iGridIndex]);
            table.iUpgradeSecond = Convert.ToInt32(grid[16, iGridIndex]);
            table.iUpgradeGem = Convert.ToInt32(grid[17, iGridIndex]);
            table.bSellable = Convert.ToInt32(grid[18, iGridIndex]);
            table.iSellCost = Convert.ToInt32(grid[19, iGridIndex]);
            table.iGetCoin = Convert.ToInt32(grid[20, iGridIndex]);
            table.iGetMana = Convert.ToInt32(grid[21, iGridIndex]);
            table.iProduceTime = Convert.ToInt32(grid[22, iGridIndex]);
            table.iCoolTime = Convert.ToInt32(grid[23, iGridIndex]);
            table.iCoolCleanGem = Convert.ToInt32(grid[24, iGridIndex]);
            // Column 25 is parsed by SetBuildGenUnitList into a sorted map; text that is not None
            // or well-formed pairs throws here and aborts the load.
            table.listGenUnitInfo = SetBuildGenUnitList(grid[25, iGridIndex]);
            table.iPH_Popul = Convert.ToInt32(grid[26, iGridIndex]);
            table.iTC_UnitMinlevel = Convert.ToInt32(grid[27, iGridIndex]);
            table.iTC_UnitMaxlevel = Convert.ToInt32(grid[28, iGridIndex]);
            table.iDecoBonusExp = Convert.ToInt32(grid[29, iGridIndex]);
            table.iOpenUnitID = Convert.ToInt32(grid[30, iGridIndex]);
            table.iEvent = Convert.ToInt32(grid[31, iGridIndex]);
            table.iSaleCost = Convert.ToInt32(grid[32, iGridIndex]);
            table.bRelease = Convert.ToInt32(grid[33, iGridIndex]);
            table.szContent = grid[34, iGridIndex];
            
            // 빌드를 리스트에 추가함 강화소기지:0 , 전룡장:1
            if (table.iTapType == 15 && table.bRelease == 1)
            {
                // The list and the map hold the same BuildTable object, so a change made through
                // either is seen through both.
                m_BuildTable.Add(table);
            }
            // Every building row is stored in the map whatever its tap type or release flag.
            m_BuildTableMap.Add(table.iID, table);
        }

        grid = null;
    }

    /// <summary>
    /// Returns null for an ID not in the reward file.
    /// </summary>
    public TutorialRewardTable GetTutorialRewardOnStaticID(int _iStaticID)
    {
        if (m_TutorialRewardTableMap.ContainsKey(_iStaticID))
        {
            return m_TutorialRewardTableMap[_iStaticID];
        }

        return null;
    }

    /// <summary>
    /// Parses the unit generation cell into a SortedList of unit ID to count. Example:
    /// "101;3/102;5" yields {101: 3, 102: 5}, ordered by unit ID whatever the order in the text.
    /// </summary>
    System.Collections.Generic.SortedList<int, int> SetBuildGenUnitList(string strParser)
    {
        System.Collections.Generic.SortedList<int, int> list = new System.Collections.Generic.SortedList<int, int>();

        // Only the exact text None yields an empty list; the comparison is case-sensitive.
        if ("None" == strParser)
        {
            return list;
        }
        // Pairs are separated by slashes; each pair holds a unit ID and a count separated by a
        // semicolon.
        string[] _genUnitInfoList = strParser.Split('/');

        foreach (string str in _genUnitInfoList)
        {
            string[] strs = str.Split(';');
            // A pair without a semicolon throws IndexOutOfRangeException, and a unit ID given
            // twice throws ArgumentException from SortedList.Add.
            list.Add(Convert.ToInt32(strs[0]), Convert.ToInt32(strs[1]));
        }

        return list;
    }

    /// <summary>
    /// 건물 테이블에서 해당 건물이 생산할 수 있는 유닛 번호(정적아이디)를 리스트로 반환한다
    /// </summary>
    public int GetBuildTableOnStaticId_AllowUnitNum(int iStaticBuildId, int iStaticUnitId)
    {
        // Returns 0 for an unknown building. For a known building whose list lacks the unit, the
        // SortedList indexer throws KeyNotFoundException. With the example list {101: 3, 102: 5},
        // unit 102 gives 5.
        if (m_BuildTableMap.ContainsKey(iStaticBuildId))
        {
            int _retVal = m_BuildTableMap[iStaticBuildId].listGenUnitInfo[iStaticUnitId];
            return _retVal;
        }

        return 0;
    }


    public int GetBuildTableOnStaticId_GenUnitFrom(int iStaticId)
    {
        if (m_BuildTableMap.ContainsKey(iStaticId))
        {
            // Keys of a SortedList are in ascending order, so index 0 is the smallest unit ID;
            // with {101: 3, 102: 5} this is 101. A building whose cell was None has an empty list
            // and throws ArgumentOutOfRangeException.
            return m_BuildTableMap[iStaticId].listGenUnitInfo.Keys[0];
        }

        return 0;
    }

    public int GetBuildTableOnStaticId_GenUnitTo(int iStaticId)
    {
        if (m_BuildTableMap.ContainsKey(iStaticId))
        {
            BuildTable _buildTable = m_BuildTableMap[iStaticId];
            int _UnitCount = _buildTable.listGenUnitInfo.Count;
            // The key at Count - 1 is the largest unit ID; with {101: 3, 102: 5} the count is 2
            // and the result is 102. An empty list gives index -1 and throws.
            return _buildTable.listGenUnitInfo.Keys[_UnitCount - 1];
        }

        return 0;
    }

    void LoadGrainCSVTable()
    {
        // Grain rows are per-language and keyed by their ID.
        string strFileName = "tb_grain_csv_" + ValrefenModuleManager.instance.CallDRATADEXGetLanguage();
        TextAsset csv = TextAssetLoader(strFileName);
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            GrainTable table = new GrainTable();

            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.ImageIndex = Convert.ToInt32(grid[1, iGridIndex]);
            table.szFileName = grid[2, iGridIndex];
            table.szName = grid[3, iGridIndex];
            table.iLevel = Convert.ToInt32(grid[4, iGridIndex]);
            table.iProduceTime = Convert.ToInt32(grid[5, iGridIndex]);
            table.iInvestCoin = Convert.ToInt32(grid[6, iGridIndex]);
            table.iGetCoin = Convert.ToInt32(grid[7, iGridIndex]);
            table.iNetIncome = Convert.ToInt32(grid[8, iGridIndex]);
            table.ImageFile = grid[9, iGridIndex];
            table.szContent = grid[10, iGridIndex];
            table.iRelease = Convert.ToInt32(grid[11, iGridIndex]);
            
            // A repeated grain ID throws ArgumentException.
            m_GrainTableMap.Add(table.iID, table);
        }
        grid = null;
    }

    void LoadLevelUpCSVTable()
    {
        // Level rows are per-language and kept as a list in file order, with no key.
        TextAsset csv = TextAssetLoader("tb_levelup_csv_" + ValrefenModuleManager.instance.CallDRATADEXGetLanguage());
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            UserLevelTable table = new UserLevelTable();

            table.iLevel = Convert.ToInt32(grid[0, iGridIndex]);
            table.iNeedExp = Convert.ToInt32(grid[1, iGridIndex]);
            table.iGiftGemNum = Convert.ToInt32(grid[2, iGridIndex]);
            table.iMaxEnergy = Convert.ToInt32(grid[3, iGridIndex]);
            table.iComBDMax = Convert.ToInt32(grid[4, iGridIndex]);
            table.iFarmMax = Convert.ToInt32(grid[5, iGridIndex]);
            table.iManaCrystalMax = Convert.ToInt32(grid[6, iGridIndex]);
            table.iUserskillPoint = Convert.ToInt32(grid[7, iGridIndex]);
            table.iPopupMax = Convert.ToInt32(grid[8, iGridIndex]);
            table.iShortCutType = Convert.ToInt32(grid[9, iGridIndex]);
            table.szNoticeIconFile = grid[10, iGridIndex];
            table.szTip = grid[11, iGridIndex];
            table.iRelease = Convert.ToInt32(grid[12, iGridIndex]);            

            // GetUserLevelTableList returns this list; row order follows the file.
            m_UserLevelTableList.Add(table);
        }

        grid = null;
    }

    void LoadStoryNodeCSVTable()
    {
        string strFileName = "tb_node_csv_" + ValrefenModuleManager.instance.CallDRATADEXGetLanguage();
        TextAsset csv = TextAssetLoader(strFileName);
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        // Ensures only the first unreleased node sets the maximum; later unreleased nodes leave it
        // alone.
        bool setFirstLock = false;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            StoryNodeTable table = new StoryNodeTable();

            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.szNodeName = grid[1, iGridIndex];
            table.iStartScene = Convert.ToInt32(grid[2, iGridIndex]);
            table.iNodeImage = Convert.ToInt32(grid[3, iGridIndex]);
            table.iStageNumber = Convert.ToInt32(grid[4, iGridIndex]);
            table.bRelease = Convert.ToInt32(grid[5, iGridIndex]);

            // Uses the row index, not the node ID. Example: release flags 1, 1, 0, 0 set
            // MaxNodeIndexValue to 2. If every row is released, this loader never sets it and
            // SettingManager keeps its earlier value.
            if (table.bRelease == 0 && setFirstLock == false)
            {
                SettingManager.instance.MaxNodeIndexValue = iGridIndex;
                setFirstLock = true;
            }
            
            m_StoryNodeTableMap.Add(table.iID, table);
        }
        grid = null;
    }

    void LoadHeroSkillCSVTable()
    {
        // Hero skills are per-language and keyed by skill ID.
        string strFileName = "tb_heroskill_csv_" + ValrefenModuleManager.instance.CallDRATADEXGetLanguage();
        TextAsset csv = TextAssetLoader(strFileName);

        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            HeroSkillTable table = new HeroSkillTable();

            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.szFileName = grid[1, iGridIndex];
            table.szName = grid[2, iGridIndex];
            table.iSkillType = Convert.ToInt32(grid[3, iGridIndex]);
            table.fParamFirst = Convert.ToSingle(grid[4, iGridIndex]);
            table.fParamSecond = Convert.ToSingle(grid[5, iGridIndex]);
            table.iTargetType = Convert.ToInt32(grid[6, iGridIndex]);
            table.szReadyEffect = grid[7, iGridIndex];
            table.szOffenseMotion = grid[8, iGridIndex];
            table.szDefenseMotion = grid[9, iGridIndex];
            table.szDefenseEffect = grid[10, iGridIndex];
            table.szTooltip = grid[11, iGridIndex];
            table.bRelease = Convert.ToInt32(grid[12, iGridIndex]);

            // Unreleased skills are not stored, so GetHeroSkillTableStaticID returns null for them
            // just as for unknown IDs.
            if (table.bRelease == 1)
            {
                m_HeroSkillTableMap.Add(table.iID, table);
            }
        }
        grid = null;
    }

    void LoadBirthStoneSCVTable()
    {
        TextAsset csv = TextAssetLoader("tb_birthstone_csv");
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            BirthStoneTable table = new BirthStoneTable();

            // Birthstone rows are keyed by month in the file but kept as a list in file order.
            table.iMonth = Convert.ToInt32(grid[0, iGridIndex]);
            table.szFileName = grid[1, iGridIndex];
            table.szName = grid[2, iGridIndex];
            table.iGetNum = Convert.ToInt32(grid[3, iGridIndex]);
            table.iRewardType = Convert.ToInt32(grid[4, iGridIndex]);
            table.iRewardParam = Convert.ToInt32(grid[5, iGridIndex]);
            table.iRelease = Convert.ToInt32(grid[6, iGridIndex]);

            m_BirthStoneList.Add(table);
        }
    }

    void LoadTutorialSCVTable()
    {
        // Tutorial steps use one file for every language and are kept as a list in file order.
        TextAsset csv = TextAssetLoader("tb_tutorial_csv");
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            TutorialTable table = new TutorialTable();

            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.szButtonName = grid[1, iGridIndex];
            table.iQuestStep = Convert.ToInt32(grid[2, iGridIndex]);
            table.iState = Convert.ToInt32(grid[3, iGridIndex]);
            table.iBuildingID = Convert.ToInt32(grid[4, iGridIndex]);
            table.iBuildingType = Convert.ToInt32(grid[5, iGridIndex]);
            
            m_TutorialList.Add(table);
        }
    }

    void LoadItemGrowthSCVTable()
    {
        // Item growth rows use one file for every language and are keyed by their ID.
        TextAsset csv = TextAssetLoader("tb_itemgrowth_csv");
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            ItemGrowthTable table = new ItemGrowthTable();

            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.iEnchantCost = Convert.ToInt32(grid[1, iGridIndex]);
            table.iJewelEnchantCost = Convert.ToInt32(grid[2, iGridIndex]);
            // Columns 3 to 8 are appended in order, so index 0 of iMaterialSuccessRate holds
            // column 3 and index 5 holds column 8, six values per row.
            table.iMaterialSuccessRate.Add(Convert.ToInt32(grid[3, iGridIndex]));
            table.iMaterialSuccessRate.Add(Convert.ToInt32(grid[4, iGridIndex]));
            table.iMaterialSuccessRate.Add(Convert.ToInt32(grid[5, iGridIndex]));
            table.iMaterialSuccessRate.Add(Convert.ToInt32(grid[6, iGridIndex]));
            table.iMaterialSuccessRate.Add(Convert.ToInt32(grid[7, iGridIndex]));
            table.iMaterialSuccessRate.Add(Convert.ToInt32(grid[8, iGridIndex]));
            table.iBasicupParam = Convert.ToInt32(grid[9, iGridIndex]);
            table.iBonusFirstOption = Convert.ToInt32(grid[10, iGridIndex]);
            table.iBonusSececondOption = Convert.ToInt32(grid[11, iGridIndex]);
            table.iDoubleupGem = Convert.ToInt32(grid[12, iGridIndex]);

            // A repeated ID throws ArgumentException.
            m_ItemGrowTableMap.Add(table.iID, table);
        }
    }

    void LoadUserSkillAddSCVTable()
    {
        // User skill add rows are kept as a list, so several rows may share an ID;
        // GetUserSkillAddTableResultList gathers all of them.
        TextAsset csv = TextAssetLoader("tb_userskilladd_csv");
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            UserSkillAddTable table = new UserSkillAddTable();

            table.iID = Convert.ToInt32(grid[0, iGridIndex]);
            table.iMinRate = Convert.ToInt32(grid[1, iGridIndex]);
            table.iMaxRate = Convert.ToInt32(grid[2, iGridIndex]);
            table.iResult = Convert.ToInt32(grid[3, iGridIndex]);
            
            m_UserSkillAddList.Add(table);
        }
    }

    public string GetGameTipString()
    {
        // Random.Range with int bounds excludes the maximum, so the key drawn lies between 1 and
        // Count - 1. Example: with five tips the keys tried are 1 to 4. A drawn key absent from
        // the map throws KeyNotFoundException.
        int _ramdomIndex = UnityEngine.Random.Range(1, m_GameTipTableMap.Count);
        string strGameTip = m_GameTipTableMap[_ramdomIndex].szTip;
        return strGameTip;
    }

    public string GetEventNameString(int iStaticId)
    {
        // Returns string.Empty for an unknown event, never null.
        if (m_EventTableMap.ContainsKey(iStaticId))
        {
            return m_EventTableMap[iStaticId].szTitle;
        }
        return string.Empty;
    }

    public string GetEventVsNameString(int iStaticId)
    {
        if (m_EventTableMap.ContainsKey(iStaticId))
        {
            return m_EventTableMap[iStaticId].szVSname;
        }
        return string.Empty;
    }

    /// <summary>
    /// tb_node_csv_*의 값을 가진 데이터 테이블을 반환
    /// </summary>
    /// <param name="iStaticId">tb_stage_csv_*의 iNode값</param>
    public StoryNodeTable GetStoryNodeTableOnStaticId(int iStaticId)
    {
        // Returns null when the node ID is not in the map.
        if (m_StoryNodeTableMap.ContainsKey(iStaticId))
        {
            return m_StoryNodeTableMap[iStaticId];
        }

        return null;
    }

    public UserSkillTable GetUserSkillTableOnStaticId(int iStaticId)
    {
        if (m_UserSkillTableMap.ContainsKey(iStaticId))
        {
            return m_UserSkillTableMap[iStaticId];
        }
        return null;
    }

    public List<UserSkillTable> GetUserSkillTableOnCategoryList(int iCategory)
    {
        // A new list per call, filled in the map's enumeration order; an unknown category gives an
        // empty list.
        List<UserSkillTable> list = new List<UserSkillTable>();

        foreach (UserSkillTable table in m_UserSkillTableMap.Values)
        {
            if (table.iUICategory == iCategory)
            {
                list.Add(table);
            }
        }

        return list;
    }

    /// <summary>
    /// tb_stage_csv_*의 값을 가진 데이터 테이블을 반환
    /// </summary>
    public StoryStageTable GetStoryStageTableOnStaticId(int iStaticId)
    {
        if (m_StoryStageTableMap.ContainsKey(iStaticId))
        {
            return m_StoryStageTableMap[iStaticId];
        }
        return null;
    }

    /// <summary>
    /// tb_node_csv_*의 iNodeValue의 값을 tb_stage_csv_*에서 노드에 해당하는 자식 인덱스의 수 반환
    /// </summary>
    public int GetStoryStageNodeValue(int iNode)
    {
        // Counts every stage whose iNode equals the argument, with a full pass over the stage map.
        // Example: stages with nodes 1, 1, 2 give 2 for node 1 and 0 for node 3.
        int iValue = 0;
        foreach (KeyValuePair<int, StoryStageTable> keyValue in m_StoryStageTableMap)
        {
            if (keyValue.Value.iNode == iNode)
            {
                ++iValue;
            }
        }
        return iValue;
    }

    public LogStringTable GetLogStringTableOnStaticId(int iStaticId)
    {
        // Looked up by log type, the key LoadLogStringSCVTable used; unknown types give null.
        if (m_LogStringTableMap.ContainsKey(iStaticId))
        {
            return m_LogStringTableMap[iStaticId];
        }
        return null;
    }

    /// <summary>
    /// tb_useitem_csv_* 에 해당하는 값 반환
    /// </summary>
    public UseItemTable GetUseItemTableOnStaticId(int iStaticId)
    {
        // Returns null for item IDs not in the file.
        if (m_UseItemTableMap.ContainsKey(iStaticId))
        {
            return m_UseItemTableMap[iStaticId];
        }
        return null;
    }

    public BuildTable GetBuildTableOnStaticId(int iStaticId)
    {
        if (m_BuildTableMap.ContainsKey(iStaticId))
        {
            return m_BuildTableMap[iStaticId];
        }
        return null;
    }

    public GrainTable GetGrainTableOnStaticId(int iStaticId)
    {
        if (m_GrainTableMap.ContainsKey(iStaticId))
        {
            return m_GrainTableMap[iStaticId];
        }
        return null;
    }

    /// <summary>
    /// Never returns null: an unknown ID gives a fresh UnitTable with iID -1 and the name Not
    /// Regist ID, so callers test iID rather than null.
    /// </summary>
    public UnitTable GetUnitTableOnStaticId(int iStaticId, string strCallFunc = null)
    {
        if (m_UnitTableMap.ContainsKey(iStaticId))
        {
            return m_UnitTableMap[iStaticId];
        }

        return new UnitTable() { iID = -1, szName = "Not Regist ID" };
    }

    public QuestMainTable GetQuestMainTableOnStaticID(int iStaticId)
    {
        if (m_QuestMainTableMap.ContainsKey(iStaticId))
        {
            return m_QuestMainTableMap[iStaticId];
        }

        return null;
    }

    public QuestLevelTable GetQuestLevelTableOnStaticID(int iStaticId)
    {
        if (m_QuestLevelTableMap.ContainsKey(iStaticId))
        {
            return m_QuestLevelTableMap[iStaticId];
        }

        return null;
    }

    public MapCostTable GetMapTableOnStaticID(int iStaticId)
    {
        // Linear scan in file order; the first row with the requested ID wins, and no match gives
        // null.
        foreach (MapCostTable maptable in m_MapCostTableList)
        {
            if (maptable.iID == iStaticId)
            {
                return maptable;
            }
        }

        return null;
    }

    public ArenaTable GetArenaTableOnStaticID(int iStaticId)
    {
        if (m_ArenaTableMap.ContainsKey(iStaticId))
        {
            return m_ArenaTableMap[iStaticId];
        }

        // An unknown ID falls back to the arena with ID 0; if that row is absent too, the indexer
        // throws KeyNotFoundException.
        return m_ArenaTableMap[0];
    }

    public UpgradeCenterSlotTable GetUpgradeCenterSlotTableStaticID(int iStaticId)
    {
        if (m_UpgradeCenterSlotTableMap.ContainsKey(iStaticId))
        {
            return m_UpgradeCenterSlotTableMap[iStaticId];
        }

        return null;
    }

    public OptionEffectTable GetOptionEffectTableStaticID(int iStaticId)
    {
        if (m_OptionEffectMap.ContainsKey(iStaticId))
        {
            return m_OptionEffectMap[iStaticId];
        }

        return null;
    }

    public SetOptionTable GetSetOptionTableStaticID(int iStaticId)
    {
        if (m_SetOptionMap.ContainsKey(iStaticId))
        {
            return m_SetOptionMap[iStaticId];
        }

        return null;
    }

    public HeroSkillTable GetHeroSkillTableStaticID(int iStaticId)
    {
        if (m_HeroSkillTableMap.ContainsKey(iStaticId))
        {
            return m_HeroSkillTableMap[iStaticId];
        }

        return null;
    }

    public List<ClassTable> GetClassTable()
    {
        return m_ClassTable;
    }

    public ClassTable GetClassFileNameStaticId(int ClassId)
    {
        // Linear scan; the first class with the requested ID is returned, and no match gives null.
        for (int i = 0; i < m_ClassTable.Count; i++)
        {
            if (m_ClassTable[i].iID == ClassId)
            {
                return m_ClassTable[i];
            }
        }
        return null;
    }

    public StageTowerTable GetStageTowerTableStaticID(int iStaticId)
    {
        if (m_StageTowerTableMap.ContainsKey(iStaticId))
        {
            return m_StageTowerTableMap[iStaticId];
        }

        return null;
    }

    public HeroGrowthTable GetHeroGrowthTableStaticID(int StaticID)
    {
        int _index = 0;

        // The loop goes on after a match, so the last row with the unit ID wins.
        for (int i = 0; i < m_HeroGrowthTableList.Count; i++)
        {
            if (m_HeroGrowthTableList[i].iUnitID == StaticID)
            {
                _index = i;
            }
        }

        // With no match the index stays 0 and the first row is returned; an empty list throws
        // ArgumentOutOfRangeException.
        return m_HeroGrowthTableList[_index];
    }

    /// <summary>
    /// 드롭 리스트CSV
    /// </summary>
    public Dictionary<int, DropListTable> GetDropListTableMap()
    {
        // Keys are row indexes from the loader, not drop IDs.
        return m_DropListMap;
    }

    public Dictionary<int, DropListEventTable> GetDropListEventTableMap()
    {
        return m_DropListEventMap;
    }

    public Dictionary<int, DropListGaChaTable> GetDropListGaChaTableMap()
    {
        return m_DropListGaChaMap;
    }

    public Dictionary<int, ArenaTable> GetArenaTableMap()
    {
        return m_ArenaTableMap;
    }

    public ManageTable GetManageTable()
    {
        // Before LoadGameTable this returns the default ManageTable created with the field.
        return m_ManageTable;
    }

    public Dictionary<int, UserSkillTable> GetUserSkillTableMap()
    {
        return m_UserSkillTableMap;
    }

    public Dictionary<int, BuildTable> GetBuildTableMap()
    {
        return m_BuildTableMap;
    }

    public Dictionary<int, StoryNodeTable> GetStoryNodeTableMap()
    {
        return m_StoryNodeTableMap;
    }

    public Dictionary<int, StoryStageTable> GetStroyStageTableMap()
    {
        return m_StoryStageTableMap;
    }

    public Dictionary<int, StageTowerTable> GetStageTowerTableMap()
    {
        return m_StageTowerTableMap;
    }

    public List<UserLevelTable> GetUserLevelTableList()
    {
        return m_UserLevelTableList;
    }

    public Dictionary<int, GrainTable> GetGrainTableMap()
    {
        return m_GrainTableMap;
    }

    public Dictionary<int, CollectionTable> GetCollectionTableMap()
    {
        return m_CollectionTableMap;
    }

    public int GetCollectionMaxSlot()
    {
        int _MaxSlotCount = 0;

        // Reads keys 1 through Count; the indexer throws KeyNotFoundException if any of those IDs
        // is not stored.
        for (int i = 1; i < m_CollectionTableMap.Count + 1; i++)
        {
            if (_MaxSlotCount < m_CollectionTableMap[i].iUnitCountMax)
            {
                _MaxSlotCount = m_CollectionTableMap[i].iUnitCountMax;
            }
        }

        // Integer division by 7 plus one gives the page count. Example: a maximum of 13 gives 2, a
        // maximum of 14 gives 3; with no collections the result is 1.
        int _MaxPageIndex = (_MaxSlotCount / 7) + 1;

        return _MaxPageIndex;
    }

    /// <summary>
    /// 유닛CSV filePath와 필요파일을 가진 Table 정보
    /// </summary>
    public Dictionary<int, UnitTable> GetUnitTableMap()
    {
        return m_UnitTableMap;
    }

    /// <summary>
    /// 맵확장비용 CSV
    /// </summary>
    public List<MapCostTable> GetMapCostTableList()
    {
        return m_MapCostTableList;
    }

    public List<BirthStoneTable> GetBirthStoneTableMap()
    {
        return m_BirthStoneList;
    }

    public List<TutorialTable> GetTutorialTableMap()
    {
        return m_TutorialList;
    }

    public System.Collections.ArrayList GetUserSkillAddTableResultList(int ID)
    {
        // An ArrayList of boxed iResult values for every row with the given ID, in file order; no
        // match gives an empty list.
        System.Collections.ArrayList list = new System.Collections.ArrayList();

        for (int i = 0; i < m_UserSkillAddList.Count; i++)
        {
            if (m_UserSkillAddList[i].iID == ID)
            {
                list.Add(m_UserSkillAddList[i].iResult);
            }
        }

        return list;
    }
    
    public Dictionary<int, UseItemTable> GetUseItemTableMap()
    {
        return m_UseItemTableMap;
    }

    public List<BuildTable> GetBuildListTable()
    {
        return m_BuildTable;
    }

    public List<SocialPostTable> GetSocialPostTable()
    {
        return m_SocialPostTableList;
    }

    /// <summary>
    /// 영웅 경험치 타입 CSV 해당 대표영웅레벨에 따른 Lv스텟
    /// </summary>
    /// <param name="iHeroExpType">영웅 경험치 타입</param>
    /// <param name="iHeroLevel">대표 영웅 레벨</param>
    public HeroExpTable FindHeroExpCSVTable(int iHeroExpType, int iHeroLevel)
    {
        HeroExpTable table = new HeroExpTable();

        // The first lookup for an exp type reads its whole file and caches every level; later
        // lookups of that type use only the cache.
        if (m_HeroExpTableMap.ContainsKey(iHeroExpType))
        {
            // On the cached path a level not in the file throws KeyNotFoundException.
            table = m_HeroExpTableMap[iHeroExpType][iHeroLevel];            
        }
        else
        {
            // On the first lookup a level not in the file gives an empty HeroExpTable, since the
            // loader returns its default object.
            table = LoadHeroExpTable(iHeroExpType, iHeroLevel);
        }

        return table;
    }

    HeroExpTable LoadHeroExpTable(int iHeroExpType, int iHeroLevel)
    {
        string strFileName = "tb_heroexp_csv_" + iHeroExpType;
        // Goes through the singleton instance rather than this object to load the file.
        TextAsset csv = instance.TextAssetLoader(strFileName);
        string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
        csv = null;

        Dictionary<int, HeroExpTable> levelMap = new Dictionary<int, HeroExpTable>();
        HeroExpTable _retVal_table = new HeroExpTable();
        // Reads the whole file once and keeps the row for the requested level while filling the
        // level map.
        for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
        {
            HeroExpTable table = new HeroExpTable();
            table.iType = Convert.ToInt32(grid[0, iGridIndex]);
            table.iLV = Convert.ToInt32(grid[1, iGridIndex]);
            table.iLVupEXP = Convert.ToInt32(grid[2, iGridIndex]);
            table.iLVupEXPSum = Convert.ToInt32(grid[3, iGridIndex]);
            table.iCost = Convert.ToInt32(grid[4, iGridIndex]);
            table.iAddATT = Convert.ToInt32(grid[5, iGridIndex]);
            table.iAddSpell = Convert.ToInt32(grid[6, iGridIndex]);
            table.iAddHP = Convert.ToInt32(grid[7, iGridIndex]);
            table.iAddSPD = Convert.ToInt32(grid[8, iGridIndex]);

            // Keyed by level within this exp type; a repeated level throws ArgumentException and
            // nothing is cached.
            levelMap.Add(table.iLV, table);

            if (table.iLV == iHeroLevel)
            {
                _retVal_table = table;
            }
        }

        // Cached only after the whole file was read. ReLoadGameTable never clears this cache.
        m_HeroExpTableMap.Add(iHeroExpType, levelMap);
        grid = null;

        // Either the row for the requested level or, if none matched, the empty table made above.
        return _retVal_table;
    }

    public ItemGrowthTable GetItemGrowTableStaticID(int _iKey)
    {
        if (m_ItemGrowTableMap.ContainsKey(_iKey))
        {
            return m_ItemGrowTableMap[_iKey];
        }

        return null;
    }

    /// <summary>
    /// Set false in Awake and true at the end of LoadGameTable; ReLoadGameTable leaves it
    /// unchanged.
    /// </summary>
    private bool m_bGameTableLoadComplete;

    /// <summary>
    /// Holds every building row by ID, while m_BuildTable below holds only released tap type 15
    /// buildings; both are filled by LoadBuildCSVTable.
    /// </summary>
    private Dictionary<int, BuildTable> m_BuildTableMap = new Dictionary<int, BuildTable>();
    private Dictionary<int, GrainTable> m_GrainTableMap = new Dictionary<int, GrainTable>();
    private Dictionary<int, UnitTable> m_UnitTableMap = new Dictionary<int, UnitTable>();
    private Dictionary<int, MagicTable> m_MagicTableMap = new Dictionary<int, MagicTable>();
    private Dictionary<int, MagicUpTable> m_MagicUpTableMap = new Dictionary<int, MagicUpTable>();


    private Dictionary<int, QuestMainTable> m_QuestMainTableMap = new Dictionary<int, QuestMainTable>();
    private Dictionary<int, QuestLevelTable> m_QuestLevelTableMap = new Dictionary<int, QuestLevelTable>();
    private Dictionary<int, StoryNodeTable> m_StoryNodeTableMap = new Dictionary<int, StoryNodeTable>();
    private Dictionary<int, StoryStageTable> m_StoryStageTableMap = new Dictionary<int, StoryStageTable>();
    private Dictionary<int, EventTable> m_EventTableMap = new Dictionary<int, EventTable>();
    private Dictionary<int, ArenaTable> m_ArenaTableMap = new Dictionary<int, ArenaTable>();
    private Dictionary<int, OptionEffectTable> m_OptionEffectMap = new Dictionary<int, OptionEffectTable>();
    private Dictionary<int, SetOptionTable> m_SetOptionMap = new Dictionary<int, SetOptionTable>();
    /// <summary>
    /// The three drop list maps are keyed by row index, not by any ID column.
    /// </summary>
    private Dictionary<int, DropListTable> m_DropListMap = new Dictionary<int, DropListTable>();
    private Dictionary<int, DropListEventTable> m_DropListEventMap = new Dictionary<int, DropListEventTable>();
    private Dictionary<int, DropListGaChaTable> m_DropListGaChaMap = new Dictionary<int, DropListGaChaTable>();
    private Dictionary<int, HeroSkillTable> m_HeroSkillTableMap = new Dictionary<int, HeroSkillTable>();
    private Dictionary<int, UseItemTable> m_UseItemTableMap = new Dictionary<int, UseItemTable>();    
    private Dictionary<int, UpgradeCenterSlotTable> m_UpgradeCenterSlotTableMap = new Dictionary<int, UpgradeCenterSlotTable>();
    private Dictionary<int, UserSkillTable> m_UserSkillTableMap = new Dictionary<int, UserSkillTable>();

    private Dictionary<int, LogStringTable> m_LogStringTableMap = new Dictionary<int, LogStringTable>();
    private Dictionary<int, GameTipTable> m_GameTipTableMap = new Dictionary<int, GameTipTable>();
    private Dictionary<int, CollectionTable> m_CollectionTableMap = new Dictionary<int, CollectionTable>();
    /// <summary>
    /// Two levels: exp type, then level, then row. Filled lazily by LoadHeroExpTable, one exp type
    /// per file.
    /// </summary>
    private Dictionary<int, Dictionary<int, HeroExpTable>> m_HeroExpTableMap = new Dictionary<int, Dictionary<int, HeroExpTable>>();
    private Dictionary<int, ItemGrowthTable> m_ItemGrowTableMap = new Dictionary<int, ItemGrowthTable>();
    private Dictionary<int, StageTowerTable> m_StageTowerTableMap = new Dictionary<int, StageTowerTable>();

    /// <summary>
    /// The only collection filled in Start, and ReLoadGameTable reloads it too.
    /// </summary>
    private Dictionary<int, SysteMessageTable> m_SystemMessageTableMap = new Dictionary<int, SysteMessageTable>();
    
    /// <summary>
    /// Filled once by LoadGameTable and read by GetTutorialRewardOnStaticID.
    /// </summary>
    private Dictionary<int, TutorialRewardTable> m_TutorialRewardTableMap = new Dictionary<int, TutorialRewardTable>();

	/// <summary>
	/// Searched by iUnitID in GetHeroGrowthTableStaticID, where the last match wins.
	/// </summary>
	private List<HeroGrowthTable> m_HeroGrowthTableList = new List<HeroGrowthTable>();

    /// <summary>
    /// Level rows in file order, with no key.
    /// </summary>
    private List<UserLevelTable> m_UserLevelTableList = new List<UserLevelTable>();

    private List<MapCostTable> m_MapCostTableList = new List<MapCostTable>();

    private List<BirthStoneTable> m_BirthStoneList = new List<BirthStoneTable>();

    private List<TutorialTable> m_TutorialList = new List<TutorialTable>();

    private List<UserSkillAddTable> m_UserSkillAddList = new List<UserSkillAddTable>();

    /// <summary>
    /// Only buildings with tap type 15 and release flag 1 are added.
    /// </summary>
    private List<BuildTable> m_BuildTable = new List<BuildTable>(); // 현재 건물에서 강화소바위:0, 전룡단:1을 위한 리스트
    private List<ClassTable> m_ClassTable = new List<ClassTable>(); // Story stage 에서 진영별 $$타입마법사, 전투사, 은신사, 거신사 등 $$종족 을 표현하기 위함

    private List<SocialPostTable> m_SocialPostTableList = new List<SocialPostTable>();
    /// <summary>
    /// Tutorial quick rows in file order, loaded from the language-specific file.
    /// </summary>
    private List<TutorialQuickTable> m_TutorialQuickTableList = new List<TutorialQuickTable>();

    /// <summary>
    /// Starts as an empty ManageTable so GetManageTable never returns null, then is replaced by the
    /// last row of the manage file.
    /// </summary>
    private ManageTable m_ManageTable = new ManageTable();
}

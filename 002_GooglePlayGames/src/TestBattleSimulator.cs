/*
 * Runs automated battle simulations over a stage's enemy waves and writes one comma-separated
 * result line per run to a text file. BattleSimulator drives everything: for each run it builds
 * own cards with CreateSlotMeCore, carries surviving HP between waves through SaveMyArmyWaveInfo
 * and RestoreLastWaveUnitCard, and appends enemy cards from CreateSlotEnemyCore. It then asks
 * BattleCreateManager to resolve the wave. After the last wave it pushes the result into
 * BattleManager, reads the score back through GetBattleStageStoryInfo and GetSimulInfoToStr, and
 * writeToFile saves all lines at once. Most state lives in the BattleManager, ArmyManager and
 * BattleUserManager singletons, so the order of calls into them matters.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class TestBattleSimulator : MonoBehaviour 
{
    /// <summary>
    /// Snapshot of own cards between waves; listCardInfo keeps the component references, which
    /// RestoreLastWaveUnitCard later reads HP and slot IDs from.
    /// </summary>
    public class UnitBattleInfo
    {
        public List<CardAniObject> listCardInfo = new List<CardAniObject>();
        public int iLastWave;
    }


    /// <summary>
    /// One unit column pair of the output line; both values are kept as strings so they can be
    /// concatenated directly.
    /// </summary>
    public class SIMULUNITINFO
    {
        public string UnitId = "0";
        public string UnitLv = "0";
    }

    /// <summary>
    /// Filled by CreateSlotMeCore from the second entry of the army list whenever that list has at
    /// least two units; otherwise it keeps its earlier values.
    /// </summary>
    ArmyManager.AlliesUnitDto m_AlliesUnitInfo = new ArmyManager.AlliesUnitDto();

    /// <summary>
    /// All fields of one output line, stored as strings; each defaults to "0" so a value that is
    /// never filled still prints as 0 rather than an empty column.
    /// </summary>
    private class SIMULATORINFO
    {
        public string iStageId = "0";
        public string iBattleResult = "0";
        public string iMagicRunCount = "0";
        public string iClearRound = "0";
        public string iLiveUnitHP = "0";
        public string iLiveUnitCount = "0";
        public string iTotalHeroGrade = "0";
        public string iScoreMagic = "0";
        public string iScoreRound = "0";
        public string iScoreLife = "0";
        public string iScoreAlive = "0";
        public string fScoreHeroCost = "0";

        public List<SIMULUNITINFO> _SimulUnit = new List<SIMULUNITINFO>();

        public string Weapon_id = "0";
        public string Weapon_mastery = "0";
        public List<int> Weapon_Jewel_List = new List<int>();
        public List<int> Weapon_Hidden_List = new List<int>();

        public string Head_id = "0";
        public string Head_mastery = "0";
        public List<int> Head_Jewel_List = new List<int>();
        public List<int> Head_Hidden_List = new List<int>();

        public string Armor_id = "0";
        public string Armor_mastery = "0";
        public List<int> Armor_Jewel_List = new List<int>();
        public List<int> Armor_Hidden_List = new List<int>();

        public string boots_id = "0";
        public string boots_mastery = "0";
        public List<int> boots_Jewel_List = new List<int>();
        public List<int> boots_Hidden_List = new List<int>();

        public string Ring_id = "0";
        public string Ring_mastery = "0";
        public List<int> Ring_Jewel_List = new List<int>();
        public List<int> Ring_Hidden_List = new List<int>();

        /// <summary>
        /// Pre-fills exactly five unit slots, so the output always carries ten unit columns;
        /// GetBattleStageStoryInfo writes into these by index rather than adding entries.
        /// </summary>
        public SIMULATORINFO()
        {
            for (int i = 0; i < 5; i++)
            {
                SIMULUNITINFO _TempSimulUnitInfo = new SIMULUNITINFO();
                _TempSimulUnitInfo.UnitId = "0";
                _TempSimulUnitInfo.UnitLv = "0";
                _SimulUnit.Add(_TempSimulUnitInfo);
            }
        }

    }

    private static TestBattleSimulator s_Instance = null;
    
    /// <summary>
    /// Lazy singleton: it first looks for an existing component in the scene and only creates a new
    /// GameObject named TestBattleSimulator when none is found.
    /// </summary>
    public static TestBattleSimulator instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(TestBattleSimulator)) as TestBattleSimulator;
				if(s_Instance == null)
				{
					GameObject go = new GameObject("TestBattleSimulator");
					s_Instance = go.AddComponent(typeof(TestBattleSimulator)) as TestBattleSimulator;
				}
			}
			return s_Instance;
		}
	}

	/// <summary>
	/// Clears the cached reference on quit so the getter does not keep returning a component from
	/// the closing session.
	/// </summary>
	void OnApplicationQuit()
	{
		s_Instance = null;
	}

	/// <summary>
	/// Keeps this object alive across scene loads so the singleton reference stays valid.
	/// </summary>
	void Awake()
	{
        DontDestroyOnLoad(this);
	}

    /// <summary>
    /// Collects the CardAniObject of every card whose force is ME; enemy cards in the same list are
    /// skipped.
    /// </summary>
    private UnitBattleInfo SaveMyArmyWaveInfo(List<GameObject> objMyArmyList)
    {
        UnitBattleInfo _TempBattleInfo = new UnitBattleInfo();
        foreach (GameObject go in objMyArmyList)
        {
            // GetComponent is called on every object, so each entry must carry a CardAniObject.
            if (go.GetComponent<CardAniObject>().GetCardForce() == BattleManager.FORCE_STATE.ME)
                _TempBattleInfo.listCardInfo.Add(go.GetComponent<CardAniObject>());
        }

        return _TempBattleInfo;
    }

    /// <summary>
    /// Despite the parameter name, BattleSimulator passes the freshly created own cards here. The
    /// list is changed in place and also returned, but the caller ignores the return value.
    /// </summary>
    private List<GameObject> RestoreLastWaveUnitCard(List<GameObject> listEnemyCard, UnitBattleInfo stUnitBattleInfo)
    {
        foreach (GameObject go in listEnemyCard)
        {
            foreach (CardAniObject _TempCardInfo in stUnitBattleInfo.listCardInfo)
            {
                // Cards are matched by static slot ID, so a new card takes over the HP of
                // whichever old card sat in the same slot; a slot with no match keeps its newly
                // created state.
                if (go.GetComponent<CardAniObject>().GetCardStaticSlotID() == _TempCardInfo.GetCardStaticSlotID())
                {
                    // Example: a unit in slot 2 that ended wave 0 with 340 HP is reset to 340 HP
                    // before wave 1 starts.
                    go.GetComponent<CardAniObject>().ResetWaveCardInfoCreater(_TempCardInfo.NowHPValue);
                }
            }
        }

        return listEnemyCard;
    }

    /// <summary>
    /// Each run resets magic and stage score info, plays waves until the result is decided, and
    /// then adds one line to szFile. A count of zero still writes a file, with only an empty line.
    /// </summary>
    public void BattleSimulator(List<GameObject> listBattleCardObject)
    {
        string szFile = string.Empty;
        // The run count comes from SettingManager; every run reuses the same singletons, so each
        // run depends on the resets at the top of the loop.
        for (int i = 0; i < SettingManager.instance.m_iBattleSimulatorCount; i++)
        {
            List<RoundInfo> listRoundStoryInfo = new List<RoundInfo>();
            //모든 마법 소한
            BattleManager.instance.SetMeMagicOnBattle();
            BattleManager.instance.InitStageScoreInfo();

            // Copies the wave count into the play info so later scoring sees how many waves the
            // stage has.
            BattleManager.instance.GetStagePlayInfo().iTotalWave = BattleManager.instance.GetBattleEnemyInfo().iTotalWave;
            //한 스테이지
            bool bLastWave = false;
            int iWaveCount = 0;
            // One pass per wave. The loop ends on the first WIN or LOSE, or when the wave cap is
            // reached. With iTotalWave 3, a run that never resolves goes through wave indexes 0 to
            // 2 and is then recorded as a loss.
            while (!bLastWave)
            {
                //처음
                if (iWaveCount == 0)
                {
                    // Only the first wave passes bFirstCreate, so total HP and hero grade are
                    // added once per run.
                    listBattleCardObject = CreateSlotMeCore(iWaveCount, true);
                }
                //처음외
                else
                {
                    // The snapshot must be taken before Clear and rebuild, because the old card
                    // components are the only source of the surviving HP.
                    UnitBattleInfo stAfterBattleResult = SaveMyArmyWaveInfo(listBattleCardObject);
                    listBattleCardObject.Clear();
                    listBattleCardObject = CreateSlotMeCore(iWaveCount);
                    // Only own cards exist in the list at this point, so HP restoration never
                    // touches enemy cards.
                    RestoreLastWaveUnitCard(listBattleCardObject, stAfterBattleResult);
                }

                ////i 마법 소한
                BattleManager.instance.SetEnemyMagicOnBattle(iWaveCount);

                // The current list count is the first enemy slot index, so enemy slots follow own
                // slots; with four own units the enemies take slots 4, 5 and onward.
                List<GameObject> listEnemyCardCreater = CreateSlotEnemyCore(listBattleCardObject.Count, iWaveCount);
                //여러 카드 정보 추가
                for (int j = 0; j < listEnemyCardCreater.Count; j++)
                    listBattleCardObject.Add(listEnemyCardCreater[j]);

                // The combined list of own and enemy cards is resolved as one wave, and the
                // returned RoundInfo carries the outcome.
                RoundInfo _TempRoundInfo = BattleCreateManager.instance.CreateBattleStory(listBattleCardObject, iWaveCount);

                if (_TempRoundInfo.eResult == BattleCreateManager.RESULT.WIN ||
                    _TempRoundInfo.eResult == BattleCreateManager.RESULT.LOSE)
                {
                    bLastWave = true;
                }
                else if (iWaveCount >= BattleManager.instance.GetBattleEnemyInfo().iTotalWave - 1)
                {
                    bLastWave = true;
                    // A run that reaches the last wave without a WIN or LOSE is forced to LOSE, so
                    // the final entry always holds a decided result.
                    _TempRoundInfo.eResult = BattleCreateManager.RESULT.LOSE;
                }

                // Every wave is recorded, but only the last entry's result is used below.
                listRoundStoryInfo.Add(_TempRoundInfo);
                iWaveCount++;
            }
            // The result is set first, then scoring, then the line is built;
            // GetBattleStageStoryInfo reads the score fields that these two calls leave in
            // BattleManager.
            BattleManager.instance.SetBattleResult(listBattleCardObject, listRoundStoryInfo[listRoundStoryInfo.Count - 1].eResult);
            
            BattleManager.instance.SetBattleScoreResult();
            
            // One line per run, newline-terminated, so the file holds one row per simulation.
            szFile = szFile + GetBattleStageStoryInfo(listRoundStoryInfo[listRoundStoryInfo.Count - 1].eResult) + "\n";
        }
        // The stage index is used as the file name prefix.
        writeToFile(BattleManager.instance.GetStageStoryInfo().iStageIndex.ToString(), szFile);
    }

    /// <summary>
    /// Writes the whole batch to a new file named stageIndex_counter.txt in the current working
    /// directory, UTF-8 encoded.
    /// </summary>
    void writeToFile(string szFileName, string szContents)
    {
        // The counter is persisted in PlayerPrefs under "battleSimulator", so each call gets a new
        // suffix across sessions instead of overwriting; FileMode.Create would replace a file with
        // the same name.
        int iCount = PlayerPrefs.GetInt("battleSimulator", 0);

        FileStream fs = new FileStream(szFileName +"_" + iCount.ToString() + ".txt", FileMode.Create);
        StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8);

        sw.WriteLine(szContents);

        sw.Flush();
        sw.Close();

        // The counter is stored only after a successful write, so an exception while writing
        // leaves it unchanged.
        iCount++;
        PlayerPrefs.SetInt("battleSimulator", iCount);
    }

    /// <summary>
    /// Gathers stage, score, unit and equipment data from the singletons into a SIMULATORINFO and
    /// formats it. It must run after SetBattleScoreResult so the last score is current.
    /// </summary>
    private string GetBattleStageStoryInfo(BattleCreateManager.RESULT eResult)
    {
        // A new instance per line, so slots not filled below keep their "0" defaults.
        SIMULATORINFO _TempSimulInfo = new SIMULATORINFO();

        _TempSimulInfo.iStageId = BattleManager.instance.GetStageStoryInfo().iStageIndex.ToString();
        _TempSimulInfo.iBattleResult = eResult.ToString();
        _TempSimulInfo.iMagicRunCount = BattleManager.instance.GetStagePlayInfo().iMagicRunCount.ToString();
        _TempSimulInfo.iClearRound = BattleManager.instance.GetStagePlayInfo().iClearRound.ToString();
        _TempSimulInfo.iLiveUnitHP = BattleManager.instance.GetStagePlayInfo().iLiveUnitHP.ToString();
        _TempSimulInfo.iLiveUnitCount = BattleManager.instance.GetStagePlayInfo().iLiveUnitCount.ToString();
        _TempSimulInfo.iTotalHeroGrade = BattleManager.instance.GetStagePlayInfo().iTotalHeroGrade.ToString();
        _TempSimulInfo.iScoreMagic = BattleManager.instance.GetLastTowerStageScroe().iScoreMagic.ToString();
        _TempSimulInfo.iScoreRound = BattleManager.instance.GetLastTowerStageScroe().iScoreRound.ToString();
        _TempSimulInfo.iScoreLife = BattleManager.instance.GetLastTowerStageScroe().iScoreLife.ToString();
        _TempSimulInfo.iScoreAlive = BattleManager.instance.GetLastTowerStageScroe().iScoreAlive.ToString();
        _TempSimulInfo.fScoreHeroCost = BattleManager.instance.GetLastTowerStageScroe().fScoreHeroCost.ToString();

        List<ArmyManager.SendBattleUnitInfo> listUnitInfo = new List<ArmyManager.SendBattleUnitInfo>();
        listUnitInfo = ArmyManager.instance.GetArmyUnitListOnBattlePlay();

        // Unit IDs and mastery are written by position into the five pre-created slots; units are
        // listed in army list order.
        for (int i = 0; i < listUnitInfo.Count; i++)
        {
            _TempSimulInfo._SimulUnit[i].UnitId = listUnitInfo[i].unitInfo.iStaticUnitId.ToString();
            _TempSimulInfo._SimulUnit[i].UnitLv = listUnitInfo[i].unitInfo.iUnitMastery.ToString();
        }

        // Each equipped item is placed into a column group by its drop-table category. An item
        // whose lookup returns null, or whose category is none of the five cases, adds nothing to
        // the line.
        BattleUserManager.BattleUserInfo stItemInfo = BattleUserManager.instance.GetItemBufferMeInfo();
        for (int i = 0; i < stItemInfo.listEquipItem.Count; i++)
        {
            ItemManager.DropItemTable _TempDropItemInfo = ItemManager.instance.FindDropItemCacheInfo(stItemInfo.listEquipItem[i].iStaticItemId);
            if (_TempDropItemInfo != null)
            {
                // Two items of the same category would overwrite each other, so only the later one
                // appears in the output.
                switch ((Game_Ui_Controller.ITEM_TAB)_TempDropItemInfo.iCategory)
                {
                    case Game_Ui_Controller.ITEM_TAB.ITEM_TAB_WEAPON:
                        _TempSimulInfo.Weapon_id = stItemInfo.listEquipItem[i].iStaticItemId.ToString();
                        _TempSimulInfo.Weapon_mastery = stItemInfo.listEquipItem[i].iItemMastery.ToString();
                        // The jewel and hidden lists are assigned by reference, not copied, so the
                        // record shares the equipped item's lists.
                        _TempSimulInfo.Weapon_Jewel_List = stItemInfo.listEquipItem[i].iEnchantStaticItemIdList;
                        _TempSimulInfo.Weapon_Hidden_List = stItemInfo.listEquipItem[i].iHiddenEnchantStaticItemIdList;
                        break;
                    case Game_Ui_Controller.ITEM_TAB.ITEM_TAB_HEAD:
                        _TempSimulInfo.Head_id = stItemInfo.listEquipItem[i].iStaticItemId.ToString();
                        _TempSimulInfo.Head_mastery = stItemInfo.listEquipItem[i].iItemMastery.ToString();
                        _TempSimulInfo.Head_Jewel_List = stItemInfo.listEquipItem[i].iEnchantStaticItemIdList;
                        _TempSimulInfo.Head_Hidden_List = stItemInfo.listEquipItem[i].iHiddenEnchantStaticItemIdList;
                        break;
                    case Game_Ui_Controller.ITEM_TAB.ITEM_TAB_ARMOR:
                        _TempSimulInfo.Armor_id = stItemInfo.listEquipItem[i].iStaticItemId.ToString();
                        _TempSimulInfo.Armor_mastery = stItemInfo.listEquipItem[i].iItemMastery.ToString();
                        _TempSimulInfo.Armor_Jewel_List = stItemInfo.listEquipItem[i].iEnchantStaticItemIdList;
                        _TempSimulInfo.Armor_Hidden_List = stItemInfo.listEquipItem[i].iHiddenEnchantStaticItemIdList;
                        break;
                    case Game_Ui_Controller.ITEM_TAB.ITEM_TAB_FOOTWEAR:
                        _TempSimulInfo.boots_id = stItemInfo.listEquipItem[i].iStaticItemId.ToString();
                        _TempSimulInfo.boots_mastery = stItemInfo.listEquipItem[i].iItemMastery.ToString();
                        _TempSimulInfo.boots_Jewel_List = stItemInfo.listEquipItem[i].iEnchantStaticItemIdList;
                        _TempSimulInfo.boots_Hidden_List = stItemInfo.listEquipItem[i].iHiddenEnchantStaticItemIdList;
                        break;
                    case Game_Ui_Controller.ITEM_TAB.ITEM_TAB_RING:
                        _TempSimulInfo.Ring_id = stItemInfo.listEquipItem[i].iStaticItemId.ToString();
                        _TempSimulInfo.Ring_mastery = stItemInfo.listEquipItem[i].iItemMastery.ToString();
                        _TempSimulInfo.Ring_Jewel_List = stItemInfo.listEquipItem[i].iEnchantStaticItemIdList;
                        _TempSimulInfo.Ring_Hidden_List = stItemInfo.listEquipItem[i].iHiddenEnchantStaticItemIdList;
                        break;
                }
            }
        }

        // The record is turned into a string right away, so the shared lists are read before
        // anything else can change them.
        return GetSimulInfoToStr(_TempSimulInfo);
    }

    /// <summary>
    /// Builds a comma-separated row in a fixed order: 12 stat columns, then ID and level for each
    /// unit slot, then for each of weapon, head, armor, boots and ring the ID, mastery, jewel IDs
    /// and hidden IDs.
    /// </summary>
    private string GetSimulInfoToStr(SIMULATORINFO _TempSimulInfo)
    {
        string szSimulInfo = string.Empty;

        szSimulInfo += _TempSimulInfo.iStageId;
        szSimulInfo += "," + _TempSimulInfo.iBattleResult;
        szSimulInfo += "," + _TempSimulInfo.iMagicRunCount;
        szSimulInfo += "," + _TempSimulInfo.iClearRound;
        szSimulInfo += "," + _TempSimulInfo.iLiveUnitHP;
        szSimulInfo += "," + _TempSimulInfo.iLiveUnitCount;
        szSimulInfo += "," + _TempSimulInfo.iTotalHeroGrade;
        szSimulInfo += "," + _TempSimulInfo.iScoreMagic;
        szSimulInfo += "," + _TempSimulInfo.iScoreRound;
        szSimulInfo += "," + _TempSimulInfo.iScoreLife;
        szSimulInfo += "," + _TempSimulInfo.iScoreAlive;
        szSimulInfo += "," + _TempSimulInfo.fScoreHeroCost;
        // With the five default unit slots, this adds ten columns.
        for (int i = 0; i < _TempSimulInfo._SimulUnit.Count; i++)
        {
            szSimulInfo += "," + _TempSimulInfo._SimulUnit[i].UnitId;
            szSimulInfo += "," + _TempSimulInfo._SimulUnit[i].UnitLv;
        }
        szSimulInfo += "," + _TempSimulInfo.Weapon_id;
        szSimulInfo += "," + _TempSimulInfo.Weapon_mastery;
        // Jewel and hidden lists have no count column, so later columns shift with their length.
        // With every list empty a row has 12 + 10 + 10 = 32 fields; one weapon jewel makes it 33.
        for (int i = 0; i < _TempSimulInfo.Weapon_Jewel_List.Count; i++)
        {
            szSimulInfo += "," + _TempSimulInfo.Weapon_Jewel_List[i];
        }
        for (int i = 0; i < _TempSimulInfo.Weapon_Hidden_List.Count; i++)
        {
            szSimulInfo += "," + _TempSimulInfo.Weapon_Hidden_List[i];
        }
        szSimulInfo += "," + _TempSimulInfo.Head_id;
        szSimulInfo += "," + _TempSimulInfo.Head_mastery;
        for (int i = 0; i < _TempSimulInfo.Head_Jewel_List.Count; i++)
        {
            szSimulInfo += "," + _TempSimulInfo.Head_Jewel_List[i];
        }
        for (int i = 0; i < _TempSimulInfo.Head_Hidden_List.Count; i++)
        {
            szSimulInfo += "," + _TempSimulInfo.Head_Hidden_List[i];
        }
        szSimulInfo += "," + _TempSimulInfo.Armor_id;
        szSimulInfo += "," + _TempSimulInfo.Armor_mastery;
        for (int i = 0; i < _TempSimulInfo.Armor_Jewel_List.Count; i++)
        {
            szSimulInfo += "," + _TempSimulInfo.Armor_Jewel_List[i];
        }
        for (int i = 0; i < _TempSimulInfo.Armor_Hidden_List.Count; i++)
        {
            szSimulInfo += "," + _TempSimulInfo.Armor_Hidden_List[i];
        }
        szSimulInfo += "," + _TempSimulInfo.boots_id;
        szSimulInfo += "," + _TempSimulInfo.boots_mastery;
        for (int i = 0; i < _TempSimulInfo.boots_Jewel_List.Count; i++)
        {
            szSimulInfo += "," + _TempSimulInfo.boots_Jewel_List[i];
        }
        for (int i = 0; i < _TempSimulInfo.boots_Hidden_List.Count; i++)
        {
            szSimulInfo += "," + _TempSimulInfo.boots_Hidden_List[i];
        }
        szSimulInfo += "," + _TempSimulInfo.Ring_id;
        szSimulInfo += "," + _TempSimulInfo.Ring_mastery;
        for (int i = 0; i < _TempSimulInfo.Ring_Jewel_List.Count; i++)
        {
            szSimulInfo += "," + _TempSimulInfo.Ring_Jewel_List[i];
        }
        for (int i = 0; i < _TempSimulInfo.Ring_Hidden_List.Count; i++)
        {
            szSimulInfo += "," + _TempSimulInfo.Ring_Hidden_List[i];
        }
        return szSimulInfo;
    }

    /// <summary>
    /// Turns the enemy units of one wave into SendBattleUnitInfo entries that carry only unitInfo.
    /// It is used online, where enemies come from the wave data.
    /// </summary>
    private List<ArmyManager.SendBattleUnitInfo> GetEnemyUnitList(int iWaveCount)
    {
        //적군 정보
        List<ArmyManager.SendBattleUnitInfo> listSendBattleUnitInfo = new List<ArmyManager.SendBattleUnitInfo>();
        // iWaveCount must be a valid index into listEnemyWave, otherwise the indexer throws.
        foreach (ArmyManager.EnemyUnitDto unit in BattleManager.instance.GetBattleEnemyInfo().listEnemyWave[iWaveCount].enemyUnit_list)
        {
            ArmyManager.SendBattleUnitInfo stUnitInfo = new ArmyManager.SendBattleUnitInfo();
            stUnitInfo.unitInfo = unit.unit;
            listSendBattleUnitInfo.Add(stUnitInfo);
        }
        return listSendBattleUnitInfo;
    }

    /////////////////////////////////////////////////////////////////////////////////////////
    /// 카드 클래스를 만든다.
    //////////////////////////////////////////////////////////////////////////////////////////

    // [0][1][2][3] 1열
    // [ ][ ][ ][ ] 2열
    private List<GameObject> CreateSlotEnemyCore(int iStartSlotIdx, int iWaveCount)
    {
        // Slot numbering starts at iStartSlotIdx so enemy slot IDs do not overlap own slots, while
        // SetSlotType still gets the local position i. Offline, the enemy side is built from the
        // player's own army, so the battle is a mirror match.
        int iCout = iStartSlotIdx;
        List<GameObject> listBattleCardObject = new List<GameObject>();
        //내군 (오프라인 적군 = 내군)
        List<ArmyManager.SendBattleUnitInfo> listArmyUnitInfo = new List<ArmyManager.SendBattleUnitInfo>();

        if (SettingManager.instance.m_eSetNetState == SettingManager.NETWORK.OFF_LINE)
        {
            listArmyUnitInfo = ArmyManager.instance.GetArmyUnitListOnBattlePlay();
        }
        else
        {
            listArmyUnitInfo = GetEnemyUnitList(iWaveCount);
        }

        for (int i = 0; i < listArmyUnitInfo.Count; i++)
        {
            GameObject objCardObject = new GameObject();
            objCardObject.AddComponent("CardAniObject");
            objCardObject.GetComponent<CardAniObject>().SetBattleStoryCreateMode();
            objCardObject.GetComponent<CardAniObject>().InitUnitInfoCreate(iCout, listArmyUnitInfo[i], BattleManager.FORCE_STATE.ENEMY, 
                BattleUserManager.instance.GetItemBufferEnemyInfo());
            objCardObject.GetComponent<CardAniObject>().SetSlotType(i);

            listBattleCardObject.Add(objCardObject);
            Destroy(objCardObject);
            //카드 소환 끝
            
            iCout += 1;
        }
        return listBattleCardObject;
    }

    /////////////////////////////////////////////////////////////////////////////////////////
    /// 카드 클래스를 만든다.
    //////////////////////////////////////////////////////////////////////////////////////////

    // [0][1][2][3] 1열
    // [ ][ ][ ][ ] 2열
    private List<GameObject> CreateSlotMeCore(int iWaveCount, bool bFirstCreate = false)
    {
        // Builds own cards for one wave and first sets option effects for both sides. Offline, the
        // own army list is reused as the enemy list for those effects; online, the wave's enemy
        // items and units are used.
        List<GameObject> listBattleCardObject = new List<GameObject>();
        //내군
        List<ArmyManager.SendBattleUnitInfo> listArmyUnitInfo = new List<ArmyManager.SendBattleUnitInfo>();
        listArmyUnitInfo = ArmyManager.instance.GetArmyUnitListOnBattlePlay();

        if (listArmyUnitInfo.Count >= 2)
        {
            m_AlliesUnitInfo.iStaticUnitId = listArmyUnitInfo[1].unitInfo.iStaticUnitId;
            m_AlliesUnitInfo.iFriendUserId = listArmyUnitInfo[1].lUserID;
        }
        
        // Own option effects are applied to the units before any card is created from them.
        ArmyBufferManager.instance.SetAllOptionEffectMe(BattleUserManager.instance.GetItemBufferMeInfo().listOptionEffect, listArmyUnitInfo);

        bool bOffLine = SettingManager.instance.m_eSetNetState == SettingManager.NETWORK.OFF_LINE;
        if (!bOffLine)
            AddEnemyItemBuffer(iWaveCount);
        // AddEnemyItemBuffer runs before this line, so the enemy item buffer read here already
        // holds this wave's items.
        ArmyBufferManager.instance.SetAllOptionEffectEnemy(BattleUserManager.instance.GetItemBufferEnemyInfo().listOptionEffect, bOffLine ? listArmyUnitInfo : GetEnemyUnitList(iWaveCount), iWaveCount);
        
        for (int i = 0; i < listArmyUnitInfo.Count; i++)
        {
            GameObject objCardObject = new GameObject();
            objCardObject.AddComponent("CardAniObject");
            objCardObject.GetComponent<CardAniObject>().SetBattleStoryCreateMode();
            objCardObject.GetComponent<CardAniObject>().InitUnitInfoCreate(i, listArmyUnitInfo[i], BattleManager.FORCE_STATE.ME,
                BattleUserManager.instance.GetItemBufferMeInfo());
            objCardObject.GetComponent<CardAniObject>().SetSlotType(i);

            if (bFirstCreate)
            {
                // Only on the first creation of a run, so later waves do not add to the totals
                // again.
                BattleManager.instance.GetStagePlayInfo().iTotalUnitHP += objCardObject.GetComponent<CardAniObject>().GetMaxHPValue;
                BattleManager.instance.GetStagePlayInfo().iTotalHeroGrade += objCardObject.GetComponent<CardAniObject>().GetUnitInfo().iHeroGrade;
            }

            //카드 소환
            listBattleCardObject.Add(objCardObject);
            Destroy(objCardObject);
        }
        return listBattleCardObject;
    }

    /// <summary>
    /// 각 웨이브 적군 아이템 버퍼
    /// </summary>
    void AddEnemyItemBuffer(int iWaveCount)
    {
        // Builds the item list for the enemy buffer from one wave. A null entry becomes an item
        // with ID 0 and mastery 0, so the list length always matches the wave's item list.
        List<ItemManager.ItemDto> listEnemyItemInfo = new List<ItemManager.ItemDto>();
        
        foreach (BattleManager.EnemyItemDto iteminfo in BattleManager.instance.GetBattleEnemyInfo().listEnemyWave[iWaveCount].enemyItem_list)
        {
            ItemManager.ItemDto stItemDto = new ItemManager.ItemDto();
            if (iteminfo == null)
            {
                stItemDto.iStaticItemId = 0;
                stItemDto.iItemMastery = 0;
            }
            else
            {
                stItemDto.iStaticItemId = iteminfo.iStaticItemId;
                stItemDto.iItemMastery = iteminfo.iItemMastery;
            }
            
            listEnemyItemInfo.Add(stItemDto);
        }
        // Installs the list as the ENEMY force's item buffer; CreateSlotMeCore and
        // CreateSlotEnemyCore read that buffer later.
        BattleUserManager.instance.InstallItemBuffer(BattleManager.FORCE_STATE.ENEMY, listEnemyItemInfo);
    }
}

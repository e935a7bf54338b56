using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Singleton keeping the player's quests (main, level and bought sub quests) as the server sends
/// them, the sub quests offered for sale, and the sub quest sheet read on demand. A quest slot
/// whose iStaticQuestId is -1 is empty.
/// </summary>
public class QuestManager : MonoBehaviour
{
	public enum QuestCategory
	{
		QUEST_CATEGORY_MAIN		= 0,
		QUEST_CATEGORY_SUB_01	= 1,
		QUEST_CATEGORY_LEVEL	= 2,
	}

	/// <summary>
	/// iQuestStep: 0 new (not started), 1 running, 2 done with the reward waiting, 3 finished.
	/// </summary>
	public enum QuestStep
	{
		QUEST_STEP_NEW		= 0,
		QUEST_STEP_FINISH	= 3,
	}

	/// <summary>
	/// One quest of the player; iCount is the progress toward the table's iCount. A special sub
	/// quest carries its own reward (iRewardCoin, iRewardStaticItemId).
	/// </summary>
	public class QuestDto
	{
		public int iStaticQuestId;
		public int iQuestCategory;
		public int iQuestStep;
		public int iCount;
		public bool bSpecial;
		public int iRewardCoin;
		public int iRewardStaticItemId;
	}

	/// <summary>
	/// A sub quest offered for sale.
	/// </summary>
	public class QuestProductDto
	{
		public int iStaticQuestId;
		public bool bSpecial;
		public int iRewardCoin;
		public int iRewardStaticItemId;
	}

	const int EMPTY_QUEST_ID = -1;
	const int SUB_QUEST_MAX = 3;

	List<QuestDto> m_listQuest = new List<QuestDto>();
	List<QuestProductDto> m_listQuestProduct = new List<QuestProductDto>();
	Dictionary<int, QuestSubTable> m_QuestSubCacheList = null;

	#region Singleton:QuestManager
	private static QuestManager s_Instance=null;
	public static QuestManager instance{get{
			if(QuestManager.s_Instance==null){
				QuestManager.s_Instance=FindObjectOfType(typeof(QuestManager)) as QuestManager;
				if (QuestManager.s_Instance==null)
				{
					GameObject obj = new GameObject("QuestManager");
					QuestManager.s_Instance=obj.AddComponent(typeof(QuestManager)) as QuestManager;
				}
			}
			return QuestManager.s_Instance;
		}}
	void OnApplicationQuit(){
		QuestManager.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	//------------------------------------------------------------------
	// the player's quests
	//------------------------------------------------------------------

	/// <summary>
	/// Replaces the quest list with the server's.
	/// </summary>
	public void Setting_AllQuest(List<QuestDto> listQuest)
	{
		m_listQuest = new List<QuestDto>(listQuest);
	}

	/// <summary>
	/// The live list, not a copy.
	/// </summary>
	public List<QuestDto> GetQuestInfo()
	{
		return m_listQuest;
	}

	QuestDto FindQuest(QuestCategory eCategory, int iStaticQuestId, bool bAnyId)
	{
		foreach (QuestDto quest in m_listQuest)
		{
			if (quest.iQuestCategory == (int)eCategory && (bAnyId || quest.iStaticQuestId == iStaticQuestId))
				return quest;
		}
		return null;
	}

	/// <summary>
	/// The main quest slot, or null without one.
	/// </summary>
	public QuestDto GetMainQuestInfo()
	{
		return FindQuest(QuestCategory.QUEST_CATEGORY_MAIN, 0, true);
	}

	public QuestDto GetMainQuestInfoStaticId(int iStaticQuestId)
	{
		return FindQuest(QuestCategory.QUEST_CATEGORY_MAIN, iStaticQuestId, false);
	}

	/// <summary>
	/// The player's sub quest of this id; else a product on sale of this id, as a sub quest not yet
	/// begun (zero progress), which the buy popup shows; else null.
	/// </summary>
	public QuestDto GetSubQuestInfoStaticId(int iStaticQuestId)
	{
		QuestDto quest = FindQuest(QuestCategory.QUEST_CATEGORY_SUB_01, iStaticQuestId, false);
		if (quest == null && m_listQuestProduct.Exists(delegate(QuestProductDto product) { return product.iStaticQuestId == iStaticQuestId; }))
		{
			quest = new QuestDto();
			quest.iStaticQuestId = iStaticQuestId;
			quest.iQuestCategory = (int)QuestCategory.QUEST_CATEGORY_SUB_01;
		}
		return quest;
	}

	public QuestDto GetLevelQusetInfoStaticId(int iStaticQuestId)
	{
		return FindQuest(QuestCategory.QUEST_CATEGORY_LEVEL, iStaticQuestId, false);
	}

	/// <summary>
	/// Empties the main quest slot once it is finished.
	/// </summary>
	public void DeleteMainQuest()
	{
		EmptyQuestSlot(QuestCategory.QUEST_CATEGORY_MAIN);
	}

	public void DeleteLevelQuest()
	{
		EmptyQuestSlot(QuestCategory.QUEST_CATEGORY_LEVEL);
	}

	void EmptyQuestSlot(QuestCategory eCategory)
	{
		foreach (QuestDto quest in m_listQuest)
		{
			if (quest.iQuestCategory == (int)eCategory)
				quest.iStaticQuestId = EMPTY_QUEST_ID;
		}
	}

	int GetSubQuestCount()
	{
		int iCount = 0;
		foreach (QuestDto quest in m_listQuest)
		{
			if (quest.iQuestCategory == (int)QuestCategory.QUEST_CATEGORY_SUB_01 && quest.iStaticQuestId > EMPTY_QUEST_ID)
				iCount++;
		}
		return iCount;
	}

	/// <summary>
	/// Whether another sub quest can be taken: fewer than three are running.
	/// </summary>
	public bool CheckQuestSub()
	{
		return GetSubQuestCount() < SUB_QUEST_MAX;
	}

	/// <summary>
	/// Puts a bought sub quest, not started, into an empty sub quest slot, or adds one.
	/// </summary>
	public void AddSubQuest(int iStaticQuestId, bool bSpecial, int iRewardCoin, int iRewardStaticItemId)
	{
		QuestDto quest = null;
		foreach (QuestDto slot in m_listQuest)
		{
			if (slot.iQuestCategory == (int)QuestCategory.QUEST_CATEGORY_SUB_01 && slot.iStaticQuestId <= EMPTY_QUEST_ID)
			{
				quest = slot;
				break;
			}
		}
		if (quest == null)
		{
			quest = new QuestDto();
			quest.iQuestCategory = (int)QuestCategory.QUEST_CATEGORY_SUB_01;
			m_listQuest.Add(quest);
		}

		quest.iStaticQuestId = iStaticQuestId;
		quest.iQuestStep = (int)QuestStep.QUEST_STEP_NEW;
		quest.iCount = 0;
		quest.bSpecial = bSpecial;
		quest.iRewardCoin = iRewardCoin;
		quest.iRewardStaticItemId = iRewardStaticItemId;
	}

	//------------------------------------------------------------------
	// sub quests for sale
	//------------------------------------------------------------------

	public void Sub_Quest_Setting(List<QuestProductDto> listQuestProduct)
	{
		m_listQuestProduct = new List<QuestProductDto>(listQuestProduct);
	}

	public List<QuestProductDto> GetSubQuestInfo()
	{
		return m_listQuestProduct;
	}

	/// <summary>
	/// Takes a bought sub quest off the sale list.
	/// </summary>
	public void Delete_Sub_Quest_List(int iStaticQuestId)
	{
		m_listQuestProduct.RemoveAll(delegate(QuestProductDto product) { return product.iStaticQuestId == iStaticQuestId; });
	}

	//------------------------------------------------------------------
	// sub quest sheet
	//------------------------------------------------------------------

	/// <summary>
	/// The sub quest row of this id, or null; the sheet is read on the first call.
	/// </summary>
	public QuestSubTable FindQuestSubCacheInfo(int iStaticQuestId)
	{
		if (m_QuestSubCacheList == null)
			ReadQuestSubCSVTable();

		if (m_QuestSubCacheList.ContainsKey(iStaticQuestId))
			return m_QuestSubCacheList[iStaticQuestId];
		return null;
	}

	void ReadQuestSubCSVTable()
	{
		m_QuestSubCacheList = new Dictionary<int, QuestSubTable>();

		TextAsset csv = TableManager.instance.TextAssetLoader("tb_questsub_csv_" + ValrefenModuleManager.instance.CallDRATADEXGetLanguage());
		string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
		csv = null;

		for (int i = 0; i < grid.GetUpperBound(1) - 1; i++)
		{
			QuestSubTable table = new QuestSubTable();
			table.iID = System.Convert.ToInt32(grid[0, i]);
			table.szTitle = grid[1, i];
			table.iLevel = System.Convert.ToInt32(grid[2, i]);
			table.iType = System.Convert.ToInt32(grid[3, i]);
			table.szType = grid[4, i];
			table.iCount = System.Convert.ToInt32(grid[5, i]);
			table.iBuilding = System.Convert.ToInt32(grid[6, i]);
			table.iGrain = System.Convert.ToInt32(grid[7, i]);
			table.iUnit = System.Convert.ToInt32(grid[8, i]);
			table.iMagic = System.Convert.ToInt32(grid[9, i]);
			table.iStageID = System.Convert.ToInt32(grid[10, i]);
			table.iReward = grid[11, i];
			table.szQuestIcon = grid[12, i];
			table.iQuestPrice = System.Convert.ToInt32(grid[13, i]);
			table.szQuestContent = grid[14, i];
			table.bRelease = System.Convert.ToInt32(grid[15, i]);

			m_QuestSubCacheList[table.iID] = table;
		}
		grid = null;
	}
}

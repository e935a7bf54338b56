using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the item buffer of both battle sides: the stat totals and option effects of the equipped
/// items, as ItemManager.GetTotalItemState sums them.
/// </summary>
public class BattleUserManager : MonoBehaviour
{
	#region Singleton:BattleUserManager
	private static BattleUserManager s_Instance=null;
	public static BattleUserManager instance{get{
			if(BattleUserManager.s_Instance==null){
				BattleUserManager.s_Instance=FindObjectOfType(typeof(BattleUserManager)) as BattleUserManager;
				if (BattleUserManager.s_Instance==null)
				{
					GameObject obj = new GameObject("BattleUserManager");
					BattleUserManager.s_Instance=obj.AddComponent(typeof(BattleUserManager)) as BattleUserManager;
				}
			}
			return BattleUserManager.s_Instance;
		}}
	void OnApplicationQuit(){
		BattleUserManager.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Item stat totals of one side. Defense and magic resistance are in hundredths of a percent.
	/// </summary>
	public class BattleUserInfo
	{
		public float fAttack;
		public float fSpell;
		public float fDefense;
		public float fFirstStrike;
		public float fMagicRes;
		public float fHP;
		public float fAvoid;
		public float fAttackCrit;
		public float fAccuracy;
		public float fElasticity;
		public List<ArmyBufferManager.OptionEffectInfo> listOptionEffect = new List<ArmyBufferManager.OptionEffectInfo>();
		public List<ItemManager.ItemDto> listEquipItem = new List<ItemManager.ItemDto>();
	}

	BattleUserInfo m_stItemBufferMe = new BattleUserInfo();
	BattleUserInfo m_stItemBufferEnemy = new BattleUserInfo();

	/// <summary>
	/// Sums the given equipped items for one side; the list is kept as that side's listEquipItem.
	/// </summary>
	public void InstallItemBuffer(BattleManager.FORCE_STATE eForce, List<ItemManager.ItemDto> listEquipItem)
	{
		BattleUserInfo stInfo = ItemManager.instance.GetTotalItemState(listEquipItem);

		if(eForce == BattleManager.FORCE_STATE.ME)
			m_stItemBufferMe = stInfo;
		else
			m_stItemBufferEnemy = stInfo;
	}

	public BattleUserInfo GetItemBufferMeInfo()
	{
		return m_stItemBufferMe;
	}

	public BattleUserInfo GetItemBufferEnemyInfo()
	{
		return m_stItemBufferEnemy;
	}

	public void ClearBattleUserInfo()
	{
		m_stItemBufferMe = new BattleUserInfo();
		m_stItemBufferEnemy = new BattleUserInfo();
	}
}

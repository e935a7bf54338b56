/*
 * Holds game-wide settings as public mutable fields with no logic or validation; until something
 * assigns them, every int and float reads as zero and every string as null.
 */
using UnityEngine;

public class GlobalTable {	
	public int MaxCoin;
	public int MaxGem;
	public int CurrentMaxLevel;
	public int SellQuestMax;
	public int GetAngryBase;
	public int InitCoin;
	public int InitGem;
	public int InitItem;
	/// <summary>
	/// Kept as strings, unlike the numeric starting values above, so any parsing falls to the code
	/// that reads them.
	/// </summary>
	public string InitTroopID;
	public string InitTroopCount;
	public int RecoveryEnergyTime;
	public int SubQuestRefreshGem;
	public float PresentCoolingtime;
	public float BattleAttackDiePercent;
	public int FriendBattleReturn;
	public string MasteryPossibleLv;
	public int MaxFriendCnt;
	public int MaxPostCnt;
	public int GetEnergyBack;
	public int MaxInviteCnt;
	public int InitHeroSlot;
	public int InitItemSlot;
	public int MaxHeroSlot;
	public int MaxItemSlot;
	public int AddSlotCnt;
	public int AddSlotGem;
	public int iSaveTimeGem;
	public int iOpenUserCoin;
	public int iReviveGem;
	public int iSkillPointResetCost;
	public int iHubLoginBonus;
	public int iFacebookLoginBonus;
	public int iReviewGift;
	public int iHireCooltime;
	public int iHubLoginOpen;
	public int iReviewOpen;
	public string szMercuryOpen;
	public int iGateOpen;
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Answers which social posts (tb_socialpost) are released, and gives their texts and the store
/// link to the hub and facebook sharing code.
/// </summary>
public class SocialPostManager : MonoBehaviour
{
	#region Singleton:SocialPostManager
	private static SocialPostManager s_Instance=null;
	public static SocialPostManager instance{get{
			if(SocialPostManager.s_Instance==null){
				SocialPostManager.s_Instance=FindObjectOfType(typeof(SocialPostManager)) as SocialPostManager;
				if (SocialPostManager.s_Instance==null)
				{
					GameObject obj = new GameObject("SocialPostManager");
					SocialPostManager.s_Instance=obj.AddComponent(typeof(SocialPostManager)) as SocialPostManager;
				}
			}
			return SocialPostManager.s_Instance;
		}}
	void OnApplicationQuit(){
		SocialPostManager.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// The iShareType column of tb_socialpost.
	/// </summary>
	public enum SOCIALSHARETYPE
	{
		FRIENDINVITE = 1,
		HONORSHOP = 2,
		BOSSSTAGE = 3,
	}

	/// <summary>
	/// The first released post of the type, or null. Boss stage posts also need their stage;
	/// iStageIndex below 0 takes any stage.
	/// </summary>
	SocialPostTable FindReleasedPost(SOCIALSHARETYPE eShareType, int iStageIndex = -1)
	{
		foreach(SocialPostTable table in TableManager.instance.GetSocialPostTable())
		{
			if(table.iRelease != 1 || table.iShareType != (int)eShareType)
				continue;
			if(iStageIndex >= 0 && table.iShareStage != iStageIndex)
				continue;
			return table;
		}
		return null;
	}

	/// <summary>
	/// The post used for the hub and facebook friend invitations, or null when none is released.
	/// </summary>
	public SocialPostTable GetHubAndFacebookSocialPostTable()
	{
		return FindReleasedPost(SOCIALSHARETYPE.FRIENDINVITE);
	}

	public bool HonorShopAndFriendInvitePostActive(SOCIALSHARETYPE eShareType)
	{
		return FindReleasedPost(eShareType) != null;
	}

	public bool BattleStagePostActive(SOCIALSHARETYPE eShareType, int iStageIndex)
	{
		return FindReleasedPost(eShareType, iStageIndex) != null;
	}

	/// <summary>
	/// The store page of this (Android) build, as the released posts carry it.
	/// </summary>
	public string GetMarketLink()
	{
		foreach(SocialPostTable table in TableManager.instance.GetSocialPostTable())
		{
			if(table.iRelease == 1)
				return table.uLinkAndroid;
		}
		return string.Empty;
	}
}

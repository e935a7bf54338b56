using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The hero collection scene: the book of the collections, asked for on entering, and its info
/// popup: a tapped hero of the book is shown with its picture, grade, name and table tooltip.
/// </summary>
public class HeroCollectionManager : MonoBehaviour
{
	#region Singleton:HeroCollectionManager
	private static HeroCollectionManager s_Instance=null;
	public static HeroCollectionManager instance{get{
			if(HeroCollectionManager.s_Instance==null){
				HeroCollectionManager.s_Instance=FindObjectOfType(typeof(HeroCollectionManager)) as HeroCollectionManager;
				if (HeroCollectionManager.s_Instance==null)
				{
					GameObject obj = new GameObject("HeroCollectionManager");
					HeroCollectionManager.s_Instance=obj.AddComponent(typeof(HeroCollectionManager)) as HeroCollectionManager;
				}
			}
			return HeroCollectionManager.s_Instance;
		}}
	void OnApplicationQuit(){
		HeroCollectionManager.s_Instance=null;
	}
	#endregion

	const int MAX_HERO_GRADE = 5;

	GameObject r_objHeroInfo = null;
	GameObject m_objHeroInfo = null;

	/// <summary>
	/// The book's rows go under m_objCollection_Grid: a row (m_objCollection) a collection of
	/// tb_collection, with its name in "_name", the units of it owned out of the count that
	/// completes it in "_count", a slot (m_objHero_Slot) a unit under "_Hero_Grid" and the reward
	/// button "bt_Reward", shown while the collection is complete and its reward not taken.
	/// </summary>
	public GameObject m_objCollection_Grid;
	public GameObject m_objCollection;
	public GameObject m_objHero_Slot;

	/// <summary>
	/// The collection id of each reward button.
	/// </summary>
	Dictionary<GameObject, int> m_dicRewardButton = new Dictionary<GameObject, int>();

	void Awake(){
		r_objHeroInfo = Resources.Load("Prefab/UI/Collection/Collection_Hero_Info") as GameObject;
	}

	void Start(){
		StartCoroutine(Create_Collection_Book());
	}

	/// <summary>
	/// Asks the server which units of each collection the account has owned, then builds the book
	/// and takes away the delay view that the entry showed.
	/// </summary>
	IEnumerator Create_Collection_Book()
	{
		ComeInCollectionPacket.instance.ComeInCollectionPacketSendMessage();
		while(!ComeInCollectionPacket.instance.GetReceiveSuccessFlag())
			yield return null;

		foreach(CollectionTable table in TableManager.instance.GetCollectionTableMap().Values)
		{
			List<int> listOwned = new List<int>();
			bool bTakeReward = false;
			foreach(ComeInCollectionPacket.CollectionDto stCollection in ComeInCollectionPacket.instance.GetCollectionList())
			{
				if(stCollection.iStaticCollectionId == table.iID)
				{
					listOwned = stCollection.iStaticUnitId_list;
					bTakeReward = stCollection.bTakeReward;
				}
			}

			GameObject objCollection = AddChild(m_objCollection, m_objCollection_Grid);
			foreach(Transform child in objCollection.GetComponentsInChildren<Transform>(true))
			{
				if(child.name == "_name")
				{
					child.GetComponent<UILabel>().text = table.szName;
					LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
				}
				if(child.name == "_count")
					child.GetComponent<UILabel>().text = listOwned.Count.ToString() + "/" + table.iUnitCountMax.ToString();
				if(child.name == "_Hero_Grid")
				{
					foreach(string szUnitId in table.iUnitID.Split(';'))
					{
						int iUnitId = System.Convert.ToInt32(szUnitId);
						Create_Hero_Slot(child.gameObject, iUnitId, listOwned.Contains(iUnitId));
					}
					child.GetComponent<UIGrid>().Reposition();
				}
				if(child.name == "bt_Reward")
				{
					child.GetComponent<UIButtonMessage>().target = gameObject;
					m_dicRewardButton[child.gameObject] = table.iID;
					child.gameObject.SetActive(listOwned.Count >= table.iUnitCountMax && !bTakeReward);
				}
			}
		}
		m_objCollection_Grid.GetComponent<UIGrid>().Reposition();

		SysComManager.instance.HideDelayFrame("HeroCollectionManager.Create_Collection_Book()");
	}

	/// <summary>
	/// A unit's slot of the book: its picture, grey while the account has never owned it, and its
	/// name once owned; a tap opens its info.
	/// </summary>
	void Create_Hero_Slot(GameObject objGrid, int iUnitStaticId, bool bOwned)
	{
		GameObject objSlot = AddChild(m_objHero_Slot, objGrid);
		objSlot.GetComponent<Collection_Hero_Info_Button>().SetHeroStaticID(iUnitStaticId);

		foreach(Transform child in objSlot.GetComponentsInChildren<Transform>(true))
		{
			if(child.name == "_img")
			{
				GameObject objImage = ArmyManager.instance.AddDummyPrefab(child);
				ArmyManager.instance.SetUnitImage(objImage.transform, iUnitStaticId);
				if(!bOwned)
					objImage.GetComponent<UITexture>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
			}
			if(child.name == "_name")
			{
				child.GetComponent<UILabel>().text = bOwned ? TableManager.instance.GetUnitTableOnStaticId(iUnitStaticId).szName : string.Empty;
				LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
			}
		}
	}

	GameObject AddChild(GameObject objSource, GameObject objParent)
	{
		GameObject obj = Instantiate(objSource, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
		obj.transform.parent = objParent.transform;
		obj.transform.localPosition = objSource.transform.localPosition;
		obj.transform.localScale = objSource.transform.localScale;
		return obj;
	}

	/// <summary>
	/// The reward button of a complete collection, which NGUI's UIButtonMessage hands on: the
	/// reward is asked for once and the button goes.
	/// </summary>
	void Take_Collection_Reward(GameObject objButton)
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONOK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		objButton.SetActive(false);
		TakeCollectionRewardPacket.instance.TakeCollectionRewardPacketSendMessage(m_dicRewardButton[objButton]);
	}

	/// <summary>
	/// Opens the info popup of the hero, replacing one already open. The popup shows the picture
	/// in "_img", the name in "_name", the tooltip in "_text_(temp)" and the grade mark
	/// "_grade_1" to "_grade_5".
	/// </summary>
	public void Create_Hero_Info(int iHeroStaticId)
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		Destroy_Hero_Info();

		UnitTable table = TableManager.instance.GetUnitTableOnStaticId(iHeroStaticId, "HeroCollectionManager.Create_Hero_Info");

		m_objHeroInfo = Instantiate(r_objHeroInfo, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
		m_objHeroInfo.transform.parent = transform;
		m_objHeroInfo.transform.localPosition = r_objHeroInfo.transform.localPosition;
		m_objHeroInfo.transform.localScale = r_objHeroInfo.transform.localScale;

		foreach(Transform child in m_objHeroInfo.GetComponentsInChildren<Transform>(true))
		{
			if(child.name == "_img")
			{
				GameObject objImage = ArmyManager.instance.AddDummyPrefab(child);
				ArmyManager.instance.SetUnitImage(objImage.transform, iHeroStaticId);
			}
			if(child.name == "_name")
			{
				child.GetComponent<UILabel>().text = table.szName;
				LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
			}
			if(child.name == "_text_(temp)")
			{
				child.GetComponent<UILabel>().text = table.szTooltip;
				LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
			}
			for(int i = 1; i <= MAX_HERO_GRADE; i++)
			{
				if(child.name == "_grade_" + i.ToString())
					child.gameObject.SetActive(table.iHeroGrade == i);
			}
		}
	}

	/// <summary>
	/// Closes the info popup, if one is open.
	/// </summary>
	public void Destroy_Hero_Info()
	{
		if(m_objHeroInfo != null)
			Destroy(m_objHeroInfo);
		m_objHeroInfo = null;
	}
}

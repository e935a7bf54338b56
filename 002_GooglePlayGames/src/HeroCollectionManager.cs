using UnityEngine;

/// <summary>
/// The hero collection scene's info popup: a tapped hero of the book is shown with its picture,
/// grade, name and table tooltip.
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

	void Awake(){
		r_objHeroInfo = Resources.Load("Prefab/UI/Collection/Collection_Hero_Info") as GameObject;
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

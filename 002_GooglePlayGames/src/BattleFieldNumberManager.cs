using UnityEngine;

/// <summary>
/// Shows the coin, gem and mana of a picked-up drop box as numbers rising from the box; each
/// number goes after 2.5 seconds.
/// </summary>
public class BattleFieldNumberManager : MonoBehaviour
{
	#region Singleton:BattleFieldNumberManager
	private static BattleFieldNumberManager s_Instance = null;
	public static BattleFieldNumberManager instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(BattleFieldNumberManager)) as BattleFieldNumberManager;
				if(s_Instance == null)
				{
					GameObject obj = new GameObject("BattleFieldNumberManager");
					s_Instance = obj.AddComponent(typeof(BattleFieldNumberManager)) as BattleFieldNumberManager;
				}
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion

	const float NUMBER_LIFE_TIME	= 2.5f;
	const float NUMBER_LINE_HEIGHT	= 0.1f;

	public void Box_Drop_Up(GameObject objBox)
	{
		BattleAniController	scAni	= objBox.GetComponent<BattleAniController>();
		int					iLine	= 0;

		if(scAni.GetCoin() > 0)	AddNumber(objBox, "Coin", scAni.GetCoin(), iLine++);
		if(scAni.GetGem() > 0)	AddNumber(objBox, "Gem", scAni.GetGem(), iLine++);
		if(scAni.GetMana() > 0)	AddNumber(objBox, "Mana", scAni.GetMana(), iLine++);
	}

	/// <summary>
	/// One "Prefab/Battle/Box_Drop_Number" under the box: its child named after the kind is shown
	/// and every label reads "+N".
	/// </summary>
	private void AddNumber(GameObject objBox, string strKind, int iValue, int iLine)
	{
		GameObject objNumber	= Resources.Load("Prefab/Battle/Box_Drop_Number") as GameObject;
		GameObject objInstance	= Instantiate(objNumber, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;

		objInstance.transform.parent		= objBox.transform;
		objInstance.transform.localPosition	= new Vector3(0.0f, NUMBER_LINE_HEIGHT * iLine, 0.0f);
		objInstance.transform.localScale	= objNumber.transform.localScale;

		foreach(Transform transChild in objInstance.GetComponentsInChildren<Transform>(true))
		{
			if(transChild.name == "Coin" || transChild.name == "Gem" || transChild.name == "Mana")
			{
				transChild.gameObject.SetActive(transChild.name == strKind);
			}
		}
		foreach(UILabel label in objInstance.GetComponentsInChildren<UILabel>(true))
		{
			label.text = "+" + iValue;
		}

		Destroy(objInstance, NUMBER_LIFE_TIME);
	}
}

using UnityEngine;

/// <summary>
/// Town actions started from popups: finishing production with gems, opening the item enchant
/// center, and finding the mage tower.
/// </summary>
public class NormalGameManager : MonoBehaviour
{
	#region Singleton:NormalGameManager
	private static NormalGameManager s_Instance = null;
	public static NormalGameManager instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(NormalGameManager)) as NormalGameManager;
				if(s_Instance == null)
				{
					GameObject obj = new GameObject("NormalGameManager");
					s_Instance = obj.AddComponent(typeof(NormalGameManager)) as NormalGameManager;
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

	public void AccelArmyHarvest(GameObject objBuild)	{ objBuild.GetComponent<ArmyObject>().AccelProduce();	}
	public void AccelCropHarvest(GameObject objBuild)	{ objBuild.GetComponent<FarmObject>().AccelProduce();	}
	public void AccelBizHarvest(GameObject objBuild)	{ objBuild.GetComponent<BizObject>().AccelProduce();	}

	/// <summary>
	/// After the enchant center's come-in reply: the town bars go down and the enchant screen opens
	/// and loads its lists (and the tutorial popup the reply asked for), as a re-entry does.
	/// </summary>
	public void ProcessItemEnchantCetner(GameObject objBuild)
	{
		Game_Ui_Controller.instance.MainBar_Down_Button();
		Game_Ui_Controller.instance.LMainBar_Hide();
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ITEMENCHANT);

		ItemEnchantManager.instance.OpenItemEnchantFrame();
		ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_LOADING);
	}

	public GameObject GetMageTower()
	{
		return WorldManager.instance.GetBuildObjectOnType(WorldManager.BUILD_TYPE_MAGE_TOWER);
	}
}

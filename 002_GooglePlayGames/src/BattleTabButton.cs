/*
 * Tab button that switches the battle lobby between PvP and arena. It sets the battle type and
 * tab, activates this tab's highlight, and dims the other tab's text to 0.15 alpha. It then walks
 * every child of the main menu and relabels the info texts by object name for the current tab. On
 * the PvP tab it also writes the user's birth stone name into the point label and adds a jewel
 * icon that shows only that month's jewel.
 */
using UnityEngine;

public class BattleTabButton : MonoBehaviour 
{
    public BattleManager.BATTLE_TAB m_BattleTab;
	public GameObject m_PVP_TabButton;
	public GameObject m_PVP_TextButton;
	public GameObject m_PVP_HERO_TabButton;
	public GameObject m_PVP_HERO_TextButton;
	void OnClick()
    {
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, 
			Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
        Ui_Link.instance.Destroy_Popup_Card();
        Game_Ui_Controller.instance.In_ScrollReset();

		// A tab value other than these two leaves the type, tab and highlights unchanged, but the
		// relabel pass below still runs for whatever tab BattleManager already holds.
		if( m_BattleTab == BattleManager.BATTLE_TAB.PVP_BATTLE )
		{
			BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP;
			BattleManager.instance.SetBattleTab( BattleManager.BATTLE_TAB.PVP_BATTLE );
			m_PVP_TabButton.SetActive(true);
			m_PVP_HERO_TabButton.SetActive(false);
			// Only the alpha changes; red, green and blue are copied from the label's current
			// color.
			m_PVP_TextButton.GetComponent<UILabel>().color = new Color(m_PVP_TextButton.GetComponent<UILabel>().color.r, m_PVP_TextButton.GetComponent<UILabel>().color.g, m_PVP_TextButton.GetComponent<UILabel>().color.b, 1f);
			m_PVP_HERO_TextButton.GetComponent<UILabel>().color = new Color(m_PVP_HERO_TextButton.GetComponent<UILabel>().color.r, m_PVP_HERO_TextButton.GetComponent<UILabel>().color.g, m_PVP_HERO_TextButton.GetComponent<UILabel>().color.b, 0.15f);
			
		}
		else if( m_BattleTab == BattleManager.BATTLE_TAB.ARNEA_BATTLE )
		{
				BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA;
				BattleManager.instance.SetBattleTab( BattleManager.BATTLE_TAB.ARNEA_BATTLE );
				m_PVP_TabButton.SetActive(false);
				m_PVP_HERO_TabButton.SetActive(true);
				m_PVP_TextButton.GetComponent<UILabel>().color = new Color(m_PVP_TextButton.GetComponent<UILabel>().color.r, m_PVP_TextButton.GetComponent<UILabel>().color.g, m_PVP_TextButton.GetComponent<UILabel>().color.b, 0.15f);
				m_PVP_HERO_TextButton.GetComponent<UILabel>().color = new Color(m_PVP_HERO_TextButton.GetComponent<UILabel>().color.r, m_PVP_HERO_TextButton.GetComponent<UILabel>().color.g, m_PVP_HERO_TextButton.GetComponent<UILabel>().color.b, 1f);
		}
		
		
		GameObject mainUi = Game_Ui_Controller.instance.m_N_In_Main_Menu;
		// Includes the main menu object itself. Inactive children are not returned, so labels
		// under hidden objects are not relabeled.
		Transform[] tfParticle = mainUi.GetComponentsInChildren<Transform>();
		
		foreach(Transform tf in tfParticle)
		{
			// The tab is read back from BattleManager rather than from m_BattleTab, which matters
			// when neither branch above ran.
			if( BattleManager.instance.GetBattleTab() == BattleManager.BATTLE_TAB.ARNEA_BATTLE )
			{
				if( tf.name == "_Text_(grade)")
				{
					LocalizeManager.instance.SetLocalTextKey(tf.gameObject, String_Define.T_String.TB_USER_BATTLE_CLASS);
				}
				if( tf.name == "_Text_(WinPoint)")
				{
					LocalizeManager.instance.SetLocalTextKey(tf.gameObject, String_Define.T_String.TB_ARENAPOINT);
				}
				if( tf.name == "_Text_(Rank)")
				{
					LocalizeManager.instance.SetLocalTextKey(tf.gameObject, String_Define.T_String.TB_WORLD_RANK);
				}
				if( tf.name == "_Text_(point)")
				{
					LocalizeManager.instance.SetLocalTextKey(tf.gameObject, String_Define.T_String.TB_HONOR_POINT);
				}
			}
			else
			{
				if( tf.name == "_Text_(grade)")
				{
					LocalizeManager.instance.SetLocalTextKey(tf.gameObject, String_Define.T_String.TB_ARMY_ATTACK);
				}
				if( tf.name == "_Text_(WinPoint)")
				{
					LocalizeManager.instance.SetLocalTextKey(tf.gameObject, String_Define.T_String.TB_ITEM_OPTION_HP);
				}
				if( tf.name == "_Text_(Rank)")
				{
					LocalizeManager.instance.SetLocalTextKey(tf.gameObject, String_Define.T_String.TB_BATTLE_WIN_LOSE_COUNT);
				}
				if( tf.name == "_Text_(point)")
				{
					BirthStoneTable tempTableDto = null;
		
					// Scans the whole birth stone table. If several rows match the user's month,
					// the last one's name is kept. With no match the label keeps its old text.
					for( int ii = 0; ii  <TableManager.instance.GetBirthStoneTableMap().Count; ii++ )
					{
						tempTableDto = TableManager.instance.GetBirthStoneTableMap()[ii];
						if( tempTableDto.iMonth == UserManager.instance.UserInfoValue.iBirthStoneMonth )
						{
							tf.GetComponent<UILabel>().text = tempTableDto.szName;
							LocalizeManager.instance.SetLaocalizeFont(tf.gameObject);
						}
					}
				}
		
				if( tf.name == "jewel" )
				{
					// Each click that reaches a jewel object instantiates a fresh icon from this
					// resource and registers it with Ui_Link as a popup card.
					GameObject jewelImage =  Resources.Load("Prefab/UI/Icon_jewel")as GameObject;
					GameObject tempTextActorObj = Instantiate( jewelImage , new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
					tempTextActorObj.transform.parent = tf.transform;
					// Local position, rotation and scale are copied from the prefab after
					// parenting, so the icon keeps its prefab offsets under the jewel object.
					tempTextActorObj.transform.localPosition = jewelImage.transform.localPosition;
					tempTextActorObj.transform.localRotation = jewelImage.transform.localRotation;
					tempTextActorObj.transform.localScale = jewelImage.transform.localScale;

					// For months 1 to 12 it hides children named jewel_ plus the two-digit month,
					// except the user's month. For a birth stone month of 3, jewel_03 stays
					// visible and the other eleven are hidden.
					for (int i = 0; i < 12; i++)
					{
						Transform[] tfParticle2 = tempTextActorObj.GetComponentsInChildren<Transform>();

						foreach (Transform tf2 in tfParticle2)
						{
							if (tf2.name == "jewel_" + (i + 1).ToString("d2") && (i + 1) != UserManager.instance.UserInfoValue.iBirthStoneMonth)
							{
								tf2.gameObject.SetActive(false);
							}
						}   
					}
					Ui_Link.instance.Set_Popup_Card(tempTextActorObj);
				}
			}
		}
    }
}

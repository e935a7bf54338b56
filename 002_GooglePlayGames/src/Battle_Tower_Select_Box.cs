/*
 * Handles OnClick on a reward box and locks in that one choice. It shows the selection marker,
 * turns off the BoxColliders of every assigned box so no second box can be picked, and hides the
 * arrows. It then blocks the back key, plays the cancel sound and resets the back-button index. In
 * unlimited-tower battles only, it also starts a WinLose_Controller reward coroutine with the box
 * index.
 */
using UnityEngine;

public class Battle_Tower_Select_Box : MonoBehaviour {

	/// <summary>
	/// Chooses the branch OnClick runs: the three-box layout uses SetRewardResult, and the two-box
	/// layout uses SetReward2ndResult.
	/// </summary>
	public enum OpenType
	{
		OPEN_BOX_3_1,	// 3자리 선택 상자
		OPEN_BOX_2_1,	// 2자리 선택 상자
	}

	/// <summary>
	/// The integer value (BOX_01 = 0, BOX_02 = 1, BOX_03 = 2) is passed as the reward index, so
	/// reordering members changes the reward.
	/// </summary>
	public enum SelectBoxType
	{
		BOX_01,
		BOX_02,
		BOX_03,	// Only Open Type (3_1)
	}

	public OpenType m_OpenType;
	public SelectBoxType m_BoxType;
	public GameObject m_Select_Box;

	public GameObject m_Box_01;
	public GameObject m_Box_02;
	public GameObject m_Box_03;

	public GameObject m_Arrow_01;
	public GameObject m_Arrow_02;
	public GameObject m_Arrow_03;


	void OnClick()
	{
		if(m_OpenType == OpenType.OPEN_BOX_3_1) 
		{
			m_Select_Box.gameObject.SetActive(true);

			// Unassigned boxes are skipped, but each assigned box must carry a BoxCollider.
			if(m_Box_01 != null)
			{
				m_Box_01.GetComponent<BoxCollider> ().enabled = false;
			}

			if(m_Box_02 != null)
			{
				m_Box_02.GetComponent<BoxCollider> ().enabled = false;
			}

			if(m_Box_03 != null)
			{
				m_Box_03.GetComponent<BoxCollider> ().enabled = false;
			}

			if(m_Arrow_01 != null)
			{
				m_Arrow_01.gameObject.SetActive(false);
			}

			if(m_Arrow_02 != null)
			{
				m_Arrow_02.gameObject.SetActive(false);
			}

			if(m_Arrow_03 != null)
			{
				m_Arrow_03.gameObject.SetActive(false);
			}

			// Back Key 사용 불가.
			AndroidBackBtnManager.instance.SetBattleFlag (true);

			// Sound.
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

			// 상자 눌리면 초기화....무한의탑.
			if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
				StartCoroutine( WinLose_Controller.instance.SetRewardResult( (int)m_BoxType ) );

			// Stage Button 순번 초기화.
			AndroidBackBtnManager.instance.SetBtnIdxInit ();
		}
		else
		{
			// This branch leaves m_Box_03 and m_Arrow_03 untouched even if they are assigned.
			m_Select_Box.gameObject.SetActive(true);

			if(m_Box_01 != null)
			{
				m_Box_01.GetComponent<BoxCollider> ().enabled = false;
			}

			if(m_Box_02 != null)
			{
				m_Box_02.GetComponent<BoxCollider> ().enabled = false;
			}

			if(m_Arrow_01 != null)
			{
				m_Arrow_01.gameObject.SetActive(false);
			}

			if(m_Arrow_02 != null)
			{
				m_Arrow_02.gameObject.SetActive(false);
			}

			// Back Key 사용 불가.
			AndroidBackBtnManager.instance.SetBattleFlag (true);

			// Sound.
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

			// 상자 눌리면 초기화....무한의탑.
			if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
				StartCoroutine( WinLose_Controller.instance.SetReward2ndResult( (int)m_BoxType ) );

			// Stage Button 순번 초기화.
			AndroidBackBtnManager.instance.SetBtnIdxInit ();
		}
	}
}

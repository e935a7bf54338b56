/*
 * A click runs BattlePlayerManager.BattleEndNOBtnProcess and changes nothing else.
 */
using UnityEngine;

public class Battle_NoReset_Button : MonoBehaviour 
{
	void OnClick()
	{
		BattlePlayerManager.instance.BattleEndNOBtnProcess();
	}
}

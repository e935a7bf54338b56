/*
 * A click on this object passes to BattlePlayerManager's battle-end NO handler.
 */
using UnityEngine;

public class Test_NO_Button : MonoBehaviour
{
	private void OnClick()
	{
		BattlePlayerManager.instance.BattleEndNOBtnProcess();
	}
}

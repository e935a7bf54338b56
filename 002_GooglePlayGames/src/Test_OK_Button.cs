/*
 * A click on this object passes to BattlePlayerManager's battle-end OK handler.
 */
using UnityEngine;

public class Test_OK_Button : MonoBehaviour
{
	private void OnClick()
	{
		BattlePlayerManager.instance.BattleEndOKBtnProcess();
	}
}

using UnityEngine;

/// <summary>
/// Closes the option popup and goes back to the town.
/// </summary>
public class Option_Out_Button : MonoBehaviour
{
	/// <summary>
	/// The option popup to close when this button is not inside one; the back key sets it.
	/// </summary>
	public GameObject OptionFrame;

	public void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		ResetOptionOut();
	}

	/// <summary>
	/// The close without the sound; a failed account reset closes the option popup this way before
	/// its notice shows.
	/// </summary>
	public void ResetOptionOut()
	{
		GameObject objFrame = GetOptionFrame();
		if (objFrame != null)
			Destroy(objFrame);

		Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);
		AndroidBackBtnManager.instance.SetParentObj(null);
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
	}

	/// <summary>
	/// The option popup this button sits in, else OptionFrame.
	/// </summary>
	GameObject GetOptionFrame()
	{
		for (Transform trans = transform; trans != null; trans = trans.parent)
		{
			if (trans.GetComponent<OptionManager>() != null)
				return trans.gameObject;
		}
		return OptionFrame;
	}
}

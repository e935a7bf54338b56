/*
 * Button shown after a jewel enchant succeeds. A click plays a menu sound, turns off the effect,
 * destroys the controller's jewel enchant effect when a controller exists, and advances to
 * JEWEL_ENCHANT_SUCCESS with the stored item.
 */
using UnityEngine;

public class JewelEnchantSuccess_Btn : MonoBehaviour {
	
	#region Field
	private ItemManager.ItemDto _Item;
	#endregion
	
	#region UI Event
	private void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT,
			Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		ItemEnchantManager.instance.SetEffect(false);
		if (ItemEnchantManager.instance.GetController() != null)
			ItemEnchantManager.instance.GetController().DestroyJewelEnchantEffect();
		ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_ENCHANT_SUCCESS, _Item,
			Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
	}
	#endregion
	
	#region Function
	/// <summary>
	/// Should be called before a click; otherwise a null item is passed on.
	/// </summary>
	public void SetItemInfo(ItemManager.ItemDto _ItemInfo)
	{
		_Item = _ItemInfo;
	}
	#endregion
}

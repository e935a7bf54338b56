using UnityEngine;

/// <summary>
/// Sell button of an item card: the pending lock changes go to the server first, and its answer
/// opens the sell popup for this item with a copy of the card (ItemLockPacket SELL_TYPE).
/// </summary>
public class Item_Delete_Button : MonoBehaviour
{
	private ItemManager.ItemDto m_ItemInfo = null;

	void OnClick()
	{
		if (m_ItemInfo == null)
			return;

		Transform transCard = transform;
		while (transCard != null && transCard.GetComponent<Item_Card>() == null)
			transCard = transCard.parent;
		if (transCard == null)
			return;

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		ItemLockPacket.instance.ItemLockPacketSendMessage(ItemLockPacket.LOCKFUNCTION_TYPE.SELL_TYPE, m_ItemInfo, transCard.gameObject);
	}

	public void Set_Item_Info(ItemManager.ItemDto ItemInfo)
	{
		m_ItemInfo = ItemInfo;
	}
}

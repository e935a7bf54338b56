using UnityEngine;

/// <summary>
/// Lock button of an item card: toggles the item's lock on the card; the change is kept in
/// ItemManager and sent with the next lock packet.
/// </summary>
public class Item_Lock_Button : MonoBehaviour
{
	private ItemManager.ItemDto m_ItemInfo = null;
	private Item_Card m_ItemCard = null;

	void OnClick()
	{
		if (m_ItemInfo == null)
			return;

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		bool bLock = !m_ItemInfo.bLock;
		m_ItemCard.SetItemLock(bLock);
		ItemManager.instance.AddItemLockInfo(m_ItemInfo.iItemId, bLock);
	}

	public void SetItemInfo(ItemManager.ItemDto ItemInfo, Item_Card ItemCard)
	{
		m_ItemInfo = ItemInfo;
		m_ItemCard = ItemCard;
	}
}

using System.Linq;
using UnityEngine.StandIn;
using Xunit;

public class ItemTests
{
	/// <summary>The nth item card of the list (from 1) as the screen shows it.</summary>
	static string Card(int n)
	{
		string[] cards = Player.Screen.Render().Split("r_Item_Scroll_Item(Clone)");
		return n < cards.Length ? cards[n] : string.Empty;
	}

	/// <summary>The idle town, then the item menu: a card for each item and the slot card.</summary>
	static void OpenItems(GameHost host)
	{
		host.StartToIdleTown();
		host.Click("MenuTouch");
		host.Click("Item_Button");
		Assert.True(host.RunUntil(() => Card(1).Contains("m_Item_Name")));
	}

	[Fact]
	public void TheItemMenuEquipsAnItemInPlaceOfTheWornOneOfItsKindAndTakesOneOff()
	{
		using (GameHost host = new GameHost())
		{
			OpenItems(host);
			Assert.Contains("Plain Sword", Card(1));
			Assert.Contains("m_Item_Equip: Equipped", Card(1));
			Assert.Contains("Rare Sword", Card(2));
			Assert.DoesNotContain("Equipped", Card(2));

			host.Click("r_Item_Scroll_Item", 2);
			Assert.Contains("_OK_text: Equip", Player.Screen.Render());
			host.Click("bt_OK");
			Assert.True(host.RunUntil(() => Card(2).Contains("Equipped") && !Card(1).Contains("Equipped")));

			host.Click("r_Item_Scroll_Item", 4);
			Assert.Contains("_OK_text: Unequip", Player.Screen.Render());
			host.Click("bt_OK");
			Assert.True(host.RunUntil(() => Card(4).Contains("Plain Helm") && !Card(4).Contains("Equipped")));

			host.Click("Menu_Bar_Back_Button");
			Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL && ItemsInfoPacket.instance.GetReceiveSuccessFlag()));
			Assert.Equal(new long[] { 5 }, host.Account.items.Where(i => i.bItemEquip).Select(i => (long)i.iItemId).ToArray());
			Assert.Empty(Engine.Exceptions);
		}
	}
}

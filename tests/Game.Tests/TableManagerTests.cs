/*
 * Boots the client without a server, loads the game tables and checks that loading completes, that
 * unit 1001 has the expected name and that the first user-level row needs 50 exp.
 */
using Xunit;

[Collection("Engine")]
public class TableManagerTests
{
	[Fact]
	public void LoadGameTableReadsTheShippedSheets()
	{
		Player.Boot.Start(null, false);
		TableManager.instance.LoadGameTable();

		Assert.True(TableManager.instance.GetGameTableLoadComplete());
		UnitTable hero = TableManager.instance.GetUnitTableOnStaticId(1001);
		Assert.Equal("Alden the Squire", hero.szName);
		Assert.Equal(50, TableManager.instance.GetUserLevelTableList()[0].iNeedExp);
	}
}

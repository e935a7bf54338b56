/*
 * Logs in and runs a full sync with the packet classes alone, once for each value of the host's
 * post flag. It then checks that the client's managers hold the server account's login key, coins,
 * level and unit count.
 */
using Xunit;

public class NetworkTests
{
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void LoginAndFullSyncThroughThePacketClasses(bool post)
	{
		using (GameHost host = new GameHost(post))
		{
			TableManager.instance.LoadGameTable();
			EmulatorLoginPacket.instance.EmulatorLoginPacketSendMessage("700001");
			// Each send waits on that packet's success flag, so the sync goes out only after the
			// login reply.
			Assert.True(host.RunUntil(() => EmulatorLoginPacket.instance.GetReceiveSuccessFlag()));
			FullSyncPacket.instance.FullSyncPacketSendMessage(true);
			Assert.True(host.RunUntil(() => FullSyncPacket.instance.GetReceiveSuccessFlag()));

			Assert.Empty(UnityEngine.StandIn.Engine.Exceptions);
			GameServer.Account account = host.Account;
			Assert.Equal("700001", account.szUDID);
			Assert.Equal(account.szLoginKey, UserManager.instance.GetLoginKey());
			Assert.Equal(account.user.iUserCoin, UserManager.instance.UserInfoValue.iUserCoin);
			Assert.Equal(account.user.iUserLevel, UserManager.instance.UserInfoValue.iUserLevel);
			Assert.Equal(account.units.Count, ArmyManager.instance.GetArmyUnitList().Count);
		}
	}
}

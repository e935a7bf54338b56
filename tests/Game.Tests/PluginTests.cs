/*
 * Checks the offer wall plugin's point bookkeeping through a notifier object, and checks that the
 * device language and MAC address come through the Android plugins.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class PluginTests
{
	/// <summary>The offer wall's notifier, as the example's: the plugin sends "code|points".</summary>
	public class Notifier : MonoBehaviour
	{
		/// <summary>
		/// The list is static so that the test can read what the component received; it is cleared
		/// at the start of the test.
		/// </summary>
		public static readonly List<string> s_Messages = new List<string>();

		void OnTapjoyNotify(string strMessage) { s_Messages.Add(strMessage); }
	}

	[Fact]
	public void TheOfferWallsPointsFollowAwardAndSpendAndASpendBeforeAnyPointsFails()
	{
		Engine.Reset();
		Android.JavaClasses.Register();
		Notifier.s_Messages.Clear();
		// setNotifier names the receiving object and method by string, so the object must be
		// called "Notifier" and exist before the calls.
		new GameObject("Notifier").AddComponent<Notifier>();
		DRATADEXTapjoyPluginInterface tapjoy = new DRATADEXTapjoyPlugin();
		tapjoy.setNotifier("Notifier", "OnTapjoyNotify");
		tapjoy.tapjoyConnect();

		// A spend before any points fails and reports 0; the award brings 25, the next spend of 10
		// leaves 15, and getPoints reports 15.
		tapjoy.spendPoints(10);
		tapjoy.awardPoints(25);
		tapjoy.spendPoints(10);
		tapjoy.getPoints();
		// One engine step runs before the messages are checked.
		Engine.Step(1f / 30);

		Assert.Equal(new[] {
			DRATADEXTapjoyPluginInterface.TAPJOY_SPENDPOINTS_FAILED + "|0",
			DRATADEXTapjoyPluginInterface.TAPJOY_AWARDPOINTS + "|25",
			DRATADEXTapjoyPluginInterface.TAPJOY_SPENDPOINTS + "|15",
			DRATADEXTapjoyPluginInterface.TAPJOY_GETPOINTS + "|15" }, Notifier.s_Messages);
		// Engine is reset before and after this test, which builds its own objects instead of
		// using a GameHost.
		Engine.Reset();
	}

	[Fact]
	public void TheDevicesLanguagePicksTheSheetsAndItsAddressComesWithoutColons()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToTown();
			// The English sheet's text (tb_string_csv_en) on the start-up summary.
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("_title: Welcome back")));

			string szMac = new Android.ValrefenPlugin(null).CS_GetMacAddress();
			// The MAC address from the Android plugin, with its colons removed, must equal what
			// getMacAddress returns.
			Assert.Equal(szMac.Replace(":", ""), new DRATADEXValrefenPugin().getMacAddress());
		}
	}
}

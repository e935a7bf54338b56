// Example host of the offer-wall bridge, which the game itself does not use: it plays the game's
// part, making a DRATADEXTapjoyPlugin with a notifier object, and calls connect, get, spend and
// award points against the Tapjoy stand-in, printing each notification as it arrives (one frame
// after the call).
using System;
using UnityEngine;
using UnityEngine.StandIn;

namespace TapjoyExample
{
	/// <summary>The notifier: the plugin sends it "&lt;code&gt;|&lt;points&gt;".</summary>
	public class TapjoyNotifier : MonoBehaviour
	{
		void OnTapjoyNotify(string strMessage)
		{
			string[] arrPart = strMessage.Split('|');
			Console.WriteLine("  notified: " + CodeName(int.Parse(arrPart[0])) + ", points " + arrPart[1]);
		}

		static string CodeName(int iCode)
		{
			switch (iCode)
			{
				case DRATADEXTapjoyPluginInterface.TAPJOY_GETPOINTS: return "TAPJOY_GETPOINTS";
				case DRATADEXTapjoyPluginInterface.TAPJOY_FEATUREDAPP: return "TAPJOY_FEATUREDAPP";
				case DRATADEXTapjoyPluginInterface.TAPJOY_SPENDPOINTS: return "TAPJOY_SPENDPOINTS";
				case DRATADEXTapjoyPluginInterface.TAPJOY_AWARDPOINTS: return "TAPJOY_AWARDPOINTS";
				case DRATADEXTapjoyPluginInterface.TAPJOY_CLOSE: return "TAPJOY_CLOSE";
				case DRATADEXTapjoyPluginInterface.TAPJOY_GETPOINTS_FAILED: return "TAPJOY_GETPOINTS_FAILED";
				case DRATADEXTapjoyPluginInterface.TAPJOY_FEATUREDAPP_FAILED: return "TAPJOY_FEATUREDAPP_FAILED";
				case DRATADEXTapjoyPluginInterface.TAPJOY_SPENDPOINTS_FAILED: return "TAPJOY_SPENDPOINTS_FAILED";
				case DRATADEXTapjoyPluginInterface.TAPJOY_AWARDPOINTS_FAILED: return "TAPJOY_AWARDPOINTS_FAILED";
			}
			return iCode.ToString();
		}
	}

	public static class Program
	{
		public static int Main()
		{
			Android.JavaClasses.Register();
			new GameObject("TapjoyNotifier").AddComponent<TapjoyNotifier>();

			DRATADEXTapjoyPluginInterface tapjoy = new DRATADEXTapjoyPlugin();
			tapjoy.setNotifier("TapjoyNotifier", "OnTapjoyNotify");

			Run("getPoints() before connecting", tapjoy.getPoints);
			Run("tapjoyConnect()", tapjoy.tapjoyConnect);
			Run("getPoints()", tapjoy.getPoints);
			Run("spendPoints(10)", () => tapjoy.spendPoints(10));
			Run("awardPoints(25)", () => tapjoy.awardPoints(25));
			Run("spendPoints(10)", () => tapjoy.spendPoints(10));
			Run("getPoints()", tapjoy.getPoints);
			Run("showOffers()", tapjoy.showOffers);
			return Engine.Exceptions.Count == 0 ? 0 : 1;
		}

		/// <summary>Makes the call, then runs one frame, in which the plugin's notification arrives.</summary>
		static void Run(string strCall, Action call)
		{
			Console.WriteLine(strCall);
			call();
			Engine.Step(1f / 30);
		}
	}
}

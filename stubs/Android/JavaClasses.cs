// Stand-in for the Android Java side as a whole: registers each stand-in class under the Java class
// name the game's bridges give AndroidJavaClass/AndroidJavaObject.
using UnityEngine.StandIn;

namespace Android
{
	public static class JavaClasses
	{
		public static void Register()
		{
			AndroidJava.Register("com.unity3d.player.UnityPlayer", typeof(UnityPlayer));
			AndroidJava.Register("com.galrarex.activeuser.ActiveUserPlugin", typeof(ActiveUserPlugin));
			AndroidJava.Register("com.galrarex.Valrefen.ValrefenPlugin", typeof(ValrefenPlugin));
			AndroidJava.Register("com.galrarex.Valrefen.ValrefenPushPlugin", typeof(ValrefenPushPlugin));
			AndroidJava.Register("com.galrarex.Valrefen.ValrefenGameCenterPlugin", typeof(ValrefenGameCenterPlugin));
			AndroidJava.Register("com.galrarex.tapjoy.plugin.TapjoyUnityPlugin", typeof(TapjoyUnityPlugin));
			AndroidJava.Register("com.galrarex.hub2.Hub2Plugin", typeof(Hub2Plugin));
			AndroidJava.Register("com.galrarex.inapp.InAppPlugin", typeof(InAppPlugin));
			AndroidJava.Register("com.galrarex.mopub.MopubPlugin", typeof(MopubPlugin));
			AndroidJava.Register("com.galrarex.mercury.MercuryPlugin", typeof(MercuryPlugin));
			AndroidJava.Register("com.galrarex.review.ReviewPlugin", typeof(ReviewPlugin));
			AndroidJava.Register("com.galrarex.eventpopup.EventPopUpPlugin", typeof(EventPopUpPlugin));
		}
	}
}

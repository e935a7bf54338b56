// Stand-in for the Java class com.unity3d.player.UnityPlayer of the Unity Android player: the
// current activity the plugins are built around, and UnitySendMessage, by which a plugin calls a
// method of a GameObject by its name (delivered on the next frame).
using UnityEngine.StandIn;

namespace Android
{
	public class UnityPlayer
	{
		public static Activity currentActivity = new Activity();

		public static void UnitySendMessage(string gameObjectName, string methodName, string message)
		{
			Engine.UnitySendMessage(gameObjectName, methodName, message);
		}
	}
}

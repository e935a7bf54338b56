// Stand-in for the Java class android.app.Activity: the Unity player's activity, which every
// plugin takes in its constructor.
namespace Android
{
	public class Activity
	{
	}
}

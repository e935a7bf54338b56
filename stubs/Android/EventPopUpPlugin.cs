// Stand-in for the Java class com.galrarex.eventpopup.EventPopUpPlugin, the event popup plugin:
// no event is running, so no popup is shown at any level and no level asks guests to sign in.
namespace Android
{
	public class EventPopUpPlugin
	{
		public EventPopUpPlugin(Activity activity) { }

		public bool CS_EventPopUpCall(int userLevel) { return false; }

		public bool CS_GuestHubLoginLevel(int userLevel) { return false; }

		public void CS_DestroyEventPopUp() { }
	}
}

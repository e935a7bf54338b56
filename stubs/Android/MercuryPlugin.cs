// Stand-in for the Java class com.galrarex.mercury.MercuryPlugin, the notice plugin: there are no
// notices, so nothing is shown.
namespace Android
{
	public class MercuryPlugin
	{
		public string m_strUID;

		public MercuryPlugin(Activity activity) { }

		public void CS_SetUID(string uid) { m_strUID = uid; }

		public void CS_ShowForNotice() { }
	}
}

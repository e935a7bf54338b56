// Stand-in for the Java class com.galrarex.Valrefen.ValrefenPushPlugin, the local notification
// plugin: it keeps whether local pushes are on and the ranking end time to notify at, and shows
// nothing.
namespace Android
{
	public class ValrefenPushPlugin
	{
		public bool m_bLocalPush;
		public long m_lRankingDateTo;

		public ValrefenPushPlugin(Activity activity) { }

		public void CS_SetLocalPushCheck(bool enable) { m_bLocalPush = enable; }

		public void CS_SetRankingTimer(long rankingDateTo) { m_lRankingDateTo = rankingDateTo; }
	}
}

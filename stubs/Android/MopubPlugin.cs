// Stand-in for the Java class com.galrarex.mopub.MopubPlugin, the banner ad plugin: it keeps the
// banner's place and whether it is up, and shows nothing.
namespace Android
{
	public class MopubPlugin
	{
		public bool m_bShown;
		public float m_fScreenWidth, m_fScreenHeight, m_fScalePercent, m_fUIHeight;

		public MopubPlugin(Activity activity) { }

		public void CS_SetPosition(float screenWidth, float screenHeight, float scalePercent, float uiHeight)
		{
			m_fScreenWidth = screenWidth;
			m_fScreenHeight = screenHeight;
			m_fScalePercent = scalePercent;
			m_fUIHeight = uiHeight;
		}

		public void CS_ShowBanner() { m_bShown = true; }

		public void CS_HideBanner() { m_bShown = false; }
	}
}

// Stand-in for the Java class com.galrarex.Valrefen.ValrefenGameCenterPlugin, the achievements
// plugin: it keeps the highest level and hero count reported, and shows nothing.
namespace Android
{
	public class ValrefenGameCenterPlugin
	{
		public int m_iLevel;
		public int m_iHeroCount;

		public ValrefenGameCenterPlugin(Activity activity) { }

		public void CS_CompleteLVAchievement(int userLevel) { if (userLevel > m_iLevel) m_iLevel = userLevel; }

		public void CS_SoilderMasterAchievement(int heroCount) { if (heroCount > m_iHeroCount) m_iHeroCount = heroCount; }
	}
}

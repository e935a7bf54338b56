/// <summary>
/// One hero skill: its two parameters, target and the effect and motion names.
/// </summary>
public class HeroSkillTable
{
	public int iID;
	public string szFileName;
	public string szName;
	public int iSkillType;
	public float fParamFirst;
	public float fParamSecond;
	public int iTargetType;
	public string szReadyEffect;
	public string szOffenseMotion;
	public string szDefenseMotion;
	public string szDefenseEffect;
	public string szTooltip;
	public int bRelease;
};

/*
 * Assigns a localization key through LocalizeManager to each of ten popup objects when the
 * component awakes. Five objects get their own power-up text keys, and the five go buttons share a
 * single key.
 */
using UnityEngine;

public class Popup_Power_Info : MonoBehaviour 
{
	public GameObject ObjPowerTitle;
	public GameObject ObjCallHero;
	public GameObject ObjEvolveHero;
	public GameObject ObjLearnSkill;
	public GameObject ObjCallArmy;
	
	public GameObject ObjHeroGo;
	public GameObject ObjHeroEvolveGo;
	public GameObject ObjLearnGo;
	public GameObject ObjLearnHideGo;
	public GameObject ObjArmyGo;
	
	/// <summary>
	/// Every field must be assigned in the Inspector, because each one is dereferenced through
	/// .gameObject and a missing one stops Awake partway through.
	/// </summary>
	void Awake()
	{
		LocalizeManager.instance.SetLocalTextKey(ObjPowerTitle.gameObject, String_Define.T_String.TB_POWERUP_TITLE);
		LocalizeManager.instance.SetLocalTextKey(ObjCallHero.gameObject, String_Define.T_String.TB_POWERUP_HERO);
		LocalizeManager.instance.SetLocalTextKey(ObjEvolveHero.gameObject, String_Define.T_String.TB_POWERUP_EVOLVE);
		LocalizeManager.instance.SetLocalTextKey(ObjLearnSkill.gameObject, String_Define.T_String.TB_POWERUP_LEARN);
		LocalizeManager.instance.SetLocalTextKey(ObjCallArmy.gameObject, String_Define.T_String.TB_POWERUP_ARMY);
		
		// The same TB_POWERUP_GO key goes to all five button labels, so they show identical text.
		LocalizeManager.instance.SetLocalTextKey(ObjHeroGo.gameObject, String_Define.T_String.TB_POWERUP_GO);
		LocalizeManager.instance.SetLocalTextKey(ObjHeroEvolveGo.gameObject, String_Define.T_String.TB_POWERUP_GO);
		LocalizeManager.instance.SetLocalTextKey(ObjLearnGo.gameObject, String_Define.T_String.TB_POWERUP_GO);
		LocalizeManager.instance.SetLocalTextKey(ObjLearnHideGo.gameObject, String_Define.T_String.TB_POWERUP_GO);
		LocalizeManager.instance.SetLocalTextKey(ObjArmyGo.gameObject, String_Define.T_String.TB_POWERUP_GO);
	}
}

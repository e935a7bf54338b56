/*
 * Fills the item help panel with localized text as soon as the component wakes. Each public
 * GameObject is a label wired in the Unity inspector. Awake hands every one of them to
 * LocalizeManager.instance.SetLocalTextKey together with a String_Define.T_String key, so the text
 * shown comes from the localization keys rather than from anything typed into the scene. The calls
 * run in three sections: item grades, set items, then per-slot options and their stat
 * explanations. Nothing is read back after Awake, and the class holds no state besides these label
 * references.
 */
using UnityEngine;

public class Help_Item_Info : MonoBehaviour {

	/// <summary>
	/// Grade section labels: a heading and a subheading, then one to three labels for each of the
	/// SS, S, A, B, C and D field groups, each later given a shared ability, option or set-option
	/// key.
	/// </summary>
	public GameObject objHelpItemGradeTitle;
	public GameObject objHelpItrmGradeSub;
	public GameObject objHelpItemSSSetOption;
	public GameObject objHelpItemSSAbility;
	public GameObject objHelpItemSSOption;
	public GameObject objHelpItemSSetOption;
	public GameObject objHelpItemSAbility;
    public GameObject objHelpItemSOption;
    public GameObject objHelpItemASetOption;
    public GameObject objHelpItemAAbility;
    public GameObject objHelpItemAOption;
    public GameObject objHelpItemBAbility;
    public GameObject objHelpItemBOption;
    public GameObject objHelpItemCAbility;
    public GameObject objHelpItemDAbility;
    /// <summary>
    /// Set section labels, each filled from one of the TB_HELPITEM_INFO_SET_* keys.
    /// </summary>
    public GameObject objHelpItemSetTitle;
    public GameObject objHelpItemSetSub;
    public GameObject objHelpItemSetOption;
    public GameObject objHelpItemSetSummary;
    public GameObject objHelpItemSetName;
    /// <summary>
    /// Option section: a heading and a summary, then a name label and a summary label for each of
    /// the five equipment slots.
    /// </summary>
    public GameObject objHelpItemOptionTitle;
    public GameObject objHelpItemOptionSummary;
    public GameObject objHelpItemOptionWeapon;
    public GameObject objHelpItemOptionWeaponSummary;
    public GameObject objHelpItemOptionHelmet;
    public GameObject objHelpItemOptionnHelmetSummary;
    public GameObject objHelpItemOptionArmer;
    public GameObject objHelpItemOptionArmerSummary;
    public GameObject objHelpItemOptionBoots;
    public GameObject objHelpItemOptionBootsSummary;
    public GameObject objHelpItemOptionAcce;
    public GameObject objHelpItemOptionAcceSummary;
    /// <summary>
    /// Five stat explanation labels, each given its own *_INFO key at the end of Awake.
    /// </summary>
    public GameObject objHelpItemOptionAttackSummary;
    public GameObject objHelpItemOptionDeffenceSummary;
    public GameObject objHelpItemOptionMagicSummary;
    public GameObject objHelpItemOptionSpeedummary;
    public GameObject objHelpItemOptionImmunSummary;

    /// <summary>
    /// Unity calls Awake once when the object is loaded, so the labels are keyed before the panel's
    /// first frame is drawn. Every field must be assigned in the inspector: a null one throws at
    /// its call, and the keys after it are never set.
    /// </summary>
    void Awake() {
		LocalizeManager.instance.SetLocalTextKey(objHelpItemGradeTitle.gameObject, 
			String_Define.T_String.TB_HELPITEM_INFO_GRADE_TITLE);
		LocalizeManager.instance.SetLocalTextKey(objHelpItrmGradeSub.gameObject,
			String_Define.T_String.TB_HELPITEM_INFO_GRADE_INFO);

		// 天급 아이템
		LocalizeManager.instance.SetLocalTextKey(objHelpItemSSOption.gameObject,
			String_Define.T_String.TB_HELPITEM_INFO_GRADE_ADD_ABILITY);
		// The grade groups reuse the same three keys (ADD_ABILITY, ADD_OPTION and SETOPTION_TEXT),
		// so editing one of those strings changes every grade row that uses it. Which key a row
		// shows is decided only by the field it is paired with here.
		LocalizeManager.instance.SetLocalTextKey(objHelpItemSSAbility.gameObject,
			String_Define.T_String.TB_HELPITEM_INFO_GRADE_ADD_OPTION);
		LocalizeManager.instance.SetLocalTextKey(objHelpItemSSSetOption.gameObject,
			String_Define.T_String.TB_HELPTIME_SETOPTION_TEXT);

        // 신급 아이템
        LocalizeManager.instance.SetLocalTextKey(objHelpItemSSetOption.gameObject,
            String_Define.T_String.TB_HELPTIME_SETOPTION_TEXT);

        // 영웅급 아이템
        LocalizeManager.instance.SetLocalTextKey(objHelpItemSOption.gameObject,
            String_Define.T_String.TB_HELPITEM_INFO_GRADE_ADD_ABILITY);
        LocalizeManager.instance.SetLocalTextKey(objHelpItemSAbility.gameObject,
            String_Define.T_String.TB_HELPITEM_INFO_GRADE_ADD_OPTION);

        // 전설급 아이템
        LocalizeManager.instance.SetLocalTextKey(objHelpItemAOption.gameObject,
            String_Define.T_String.TB_HELPITEM_INFO_GRADE_ADD_OPTION);
        LocalizeManager.instance.SetLocalTextKey(objHelpItemAAbility.gameObject,
            String_Define.T_String.TB_HELPITEM_INFO_GRADE_ADD_ABILITY);
        LocalizeManager.instance.SetLocalTextKey(objHelpItemASetOption.gameObject,
            String_Define.T_String.TB_HELPTIME_SETOPTION_TEXT);

        // 희귀급 아이템
        LocalizeManager.instance.SetLocalTextKey(objHelpItemBOption.gameObject,
            String_Define.T_String.TB_HELPITEM_INFO_GRADE_ADD_OPTION);
        LocalizeManager.instance.SetLocalTextKey(objHelpItemBAbility.gameObject,
            String_Define.T_String.TB_HELPITEM_INFO_GRADE_ADD_ABILITY);

        // 상급 아이템
        LocalizeManager.instance.SetLocalTextKey(objHelpItemCAbility.gameObject,
            String_Define.T_String.TB_HELPITEM_INFO_GRADE_ADD_ABILITY);

        // 일반급 아이템
        LocalizeManager.instance.SetLocalTextKey(objHelpItemDAbility.gameObject,
            String_Define.T_String.TB_HELPITEM_INFO_GRADE_ADD_ABILITY);

		// From here on, each set and option label gets a key of its own instead of a shared one.
		LocalizeManager.instance.SetLocalTextKey(objHelpItemSetTitle.gameObject,
			String_Define.T_String.TB_HELPITEM_INFO_SET_TITLE);
		LocalizeManager.instance.SetLocalTextKey(objHelpItemSetSub.gameObject,
			String_Define.T_String.TB_HELPITEM_INFO_SET_INFO);
		LocalizeManager.instance.SetLocalTextKey(objHelpItemSetOption.gameObject,
			String_Define.T_String.TB_HELPITEM_INFO_SET_SUMMARY);
        LocalizeManager.instance.SetLocalTextKey(objHelpItemSetSummary.gameObject,
            String_Define.T_String.TB_HELPITEM_INFO_SET_OPTION);
        LocalizeManager.instance.SetLocalTextKey(objHelpItemSetName.gameObject,
            String_Define.T_String.TB_HELPITEM_INFO_SET_NAME);
        LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionTitle.gameObject,
            String_Define.T_String.TB_HELPITEM_INFO_ITEM_ABLITY);
        LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionSummary.gameObject,
            String_Define.T_String.TB_HELPITEM_INFO_ITEM_OPTION);
        LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionWeapon.gameObject,
            String_Define.T_String.TB_HELPITEM_INFO_ITEM_WEAPON);
        // Each slot summary is paired with one stat key: weapon with attack, helmet with magic,
        // armor with defence, boots with speed and accessory with immunity.
        LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionWeaponSummary.gameObject,
            String_Define.T_String.TB_HELPITEM_INFO_OPTION_ATTACK);
        LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionHelmet.gameObject,
            String_Define.T_String.TB_HELPITEM_INFO_ITEM_HELMET);
        // The field is passed without .gameObject. It is already a GameObject, and
        // GameObject.gameObject returns the same object, so the target is the same as in the other
        // calls.
        LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionnHelmetSummary,
            String_Define.T_String.TB_HELPITEM_INFO_OPTION_MAGIC);
        LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionArmer.gameObject,
            String_Define.T_String.TB_HELPITEM_INFO_ITEM_ARMOR);
        LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionArmerSummary.gameObject,
            String_Define.T_String.TB_HELPITEM_INFO_OPTION_DEFFENCE);
        LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionBoots.gameObject,
            String_Define.T_String.TB_HELPITEM_INFO_TIEM_BOOTS);
        LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionBootsSummary.gameObject,
            String_Define.T_String.TB_HELPITEM_INFO_OPTION_SPEED);
        LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionAcce.gameObject,
            String_Define.T_String.TB_HELPITEM_INFO_ITEM_ACCES);
        LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionAcceSummary.gameObject,
            String_Define.T_String.TB_HELPITEM_INFO_OPTION_IMMUN);
        // These five labels explain the stats named in the slot summaries above, one *_INFO key
        // each.
        LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionAttackSummary.gameObject,
            String_Define.T_String.TB_HELPITEM_INFO_ATTACK_INFO);
        LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionDeffenceSummary.gameObject,
            String_Define.T_String.TB_HELPITEM_INFO_DEFENCE_INFO);
        LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionMagicSummary.gameObject,
            String_Define.T_String.TB_HELPITEM_INFO_MAGIC_INFO);
        LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionSpeedummary.gameObject,
            String_Define.T_String.TB_HELPITEM_INFO_SPPED_INFO);
        LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionImmunSummary.gameObject,
            String_Define.T_String.TB_HELPITEM_INFO_IMMUN_INFO);
	}
}

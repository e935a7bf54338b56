/*
 * Localizes the skill help panel once on Awake, giving three title labels and five body labels
 * wired in the inspector a TB_SKILL_HELP key each.
 */
using UnityEngine;

public class Help_Skill_Info : MonoBehaviour {

    //제목
    public GameObject objInfo1Title;
    public GameObject objInfo1;
    public GameObject objInfo2Title;
    public GameObject objInfo2;
    public GameObject objInfo3;
    public GameObject objInfo4;
    public GameObject objInfo5Title;
    public GameObject objInfo5;

    /// <summary>
    /// Title keys 01 to 03 go to objInfo1Title, objInfo2Title and objInfo5Title, while info keys 01
    /// to 05 follow objInfo1 to objInfo5 in order, so bodies 3 and 4 sit under no title field of
    /// their own.
    /// </summary>
    void Awake() {
        LocalizeManager.instance.SetLocalTextKey(objInfo1Title.gameObject,
            String_Define.T_String.TB_SKILL_HELP_TITLE_01);
        LocalizeManager.instance.SetLocalTextKey(objInfo2Title.gameObject,
            String_Define.T_String.TB_SKILL_HELP_TITLE_02);
        LocalizeManager.instance.SetLocalTextKey(objInfo5Title.gameObject,
            String_Define.T_String.TB_SKILL_HELP_TITLE_03);

        LocalizeManager.instance.SetLocalTextKey(objInfo1.gameObject,
            String_Define.T_String.TB_SKILL_HELP_INFO_01);
        LocalizeManager.instance.SetLocalTextKey(objInfo2.gameObject,
            String_Define.T_String.TB_SKILL_HELP_INFO_02);
        LocalizeManager.instance.SetLocalTextKey(objInfo3.gameObject,
            String_Define.T_String.TB_SKILL_HELP_INFO_03);
        LocalizeManager.instance.SetLocalTextKey(objInfo4.gameObject,
            String_Define.T_String.TB_SKILL_HELP_INFO_04);
        LocalizeManager.instance.SetLocalTextKey(objInfo5.gameObject,
            String_Define.T_String.TB_SKILL_HELP_INFO_05);
    }
}

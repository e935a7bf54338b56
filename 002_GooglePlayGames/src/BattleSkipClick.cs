/*
 * Battle button that uses a boost item when one is available and otherwise shows a tip for 2.5
 * seconds. Clicks do nothing while a story is playing.
 */
using UnityEngine;
using System.Collections;

public class BattleSkipClick : MonoBehaviour 
{
    public GameObject objBlackOnOff;
    public GameObject objTip;
    public GameObject objTipText;
    /// <summary>
    /// Set while the tip is visible so repeated clicks do not restart it. The hide coroutine clears
    /// it.
    /// </summary>
    private bool m_bBtnCheck = false;

    const float HideTime = 2.5f;

    void Awake()
    {
        objTip.SetActive(false);
    }

    void OnClick()
    {
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, 
			Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
        {
            if (!StoryManager.instance.GetStoryPlay())
            {
                // Using the boost hides any tip that is still showing, switches the boost item and
                // reapplies the battle boost settings.
                if (Boost_Item_Manager.instance.GetUseBoostCheck())
                {
                    objTip.SetActive(false);
                    Boost_Item_Manager.instance.UseBoostItemSwitch();
                    BattlePlayerManager.instance.SetBattleBoostSetting();
                }
                else
                {
                    if (!m_bBtnCheck)
                    {
                        m_bBtnCheck = true;
                        objTip.SetActive(true);

                        LocalizeManager.instance.SetLocalTextKey(objTipText.gameObject, String_Define.T_String.TB_BATTLE_BOOST_ITEM_TIP);

                        // The coroutine is started by its name string, so HideBattleBoostTip must
                        // keep that exact name.
                        StartCoroutine("HideBattleBoostTip");
                    }
                }
            }
        }
    }
    
    IEnumerator HideBattleBoostTip()
    {
        yield return new WaitForSeconds(HideTime);
        objTip.SetActive(false);
        m_bBtnCheck = false;
    }

    
}

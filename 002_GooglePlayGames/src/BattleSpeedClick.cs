/*
 * Speed button that raises the battle game speed and refreshes the button's look, but only once
 * SpeedButton_ClickFlag(true) has enabled it.
 */
using UnityEngine;

public class BattleSpeedClick : MonoBehaviour 
{
    /// <summary>
    /// False by default, so clicks are ignored until enabled.
    /// </summary>
    private bool m_bClickFlag = false;

    void OnClick()
    {
        if (m_bClickFlag)
        {
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, 
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
            BattlePlayerManager.instance.IncreaseGameSpeed();
            BattlePlayerManager.instance.SpeedButtonSetting();
        }
    }
    
    public void SpeedButton_ClickFlag(bool Flag)
    {
        m_bClickFlag = Flag;
    }
}

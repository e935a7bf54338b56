/*
 * Holds the town-screen part of the main UI controller. It keeps per-category building counters
 * and unit totals in UserManager.instance.UserInfoValue, checks them against caps, and, when a
 * placement breaks a cap, cancels build mode and brings the menu bars back. Update refreshes the
 * HUD every frame: mail and gacha badges, mana, experience, unit and currency labels, and the
 * energy regeneration countdown. It also triggers LevelUp once experience reaches m_iMax_Exp. The
 * bar and button helpers at the end play named animation clips, or send "OnClick" to NGUI buttons,
 * so other code can drive the same transitions a tap would.
 */
using UnityEngine;

public partial class Game_Ui_Controller : MonoBehaviour
{
	/// <summary>
	/// Cancels a military building placement when GetMilitaryTypeCheck fails. Passing true counts
	/// the building being placed toward the per-type limit. The restore calls afterwards bring back
	/// the main bar, top bar and left main bar that build mode had moved away.
	/// </summary>
	public void CheckMilitary(int BuildingID)
    {
        if (!GetMilitaryTypeCheck(BuildingID, true))
        {
            BuildingManager.instance.SetBuildCancleNoCorsor();
            Build_Mode_Cancel();

            MainBar_Up_Button();
            TopBar_Down_Button();
            LMainBar_View();
        }
    }
	
	
    //상업건물리소스
    public int GetBusiness()
    {
        int Count;

        Count = UserManager.instance.UserInfoValue.iBusinessBuildingCount;

        return Count;
    }
    /// <summary>
    /// Overwrites the stored business building count. The increment and decrement helpers below
    /// change it by one with no lower or upper bound, so callers must keep it in step with
    /// buildings actually added or removed.
    /// </summary>
    public void SetBusiness(int BusinessCount)
    {
        UserManager.instance.UserInfoValue.iBusinessBuildingCount = BusinessCount;
    }
    public void SetMinuteBusiness()
    {
        UserManager.instance.UserInfoValue.iBusinessBuildingCount--;
    }
    public void SetPlusBusiness()
    {
        UserManager.instance.UserInfoValue.iBusinessBuildingCount++;
    }

    /// <summary>
    /// Returns false once the business building count has reached m_iMax_BusinessBuilding, so a
    /// count equal to the cap already blocks another building.
    /// </summary>
    public bool GetBusinessCheck()
    {

        if (UserManager.instance.UserInfoValue.iBusinessBuildingCount >= m_iMax_BusinessBuilding)
        {
			
            return false;
        }

        return true;
    }

	/// <summary>
	/// Counts placed buildings of building type 3 whose table ID equals BuildingID, and returns
	/// false when that count reaches the table's iBuildMaxCount. With bWorld true, the building now
	/// being placed is counted too. For example, with iBuildMaxCount 2 and one already placed, 1 +
	/// 1 = 2 &gt;= 2 gives false.
	/// </summary>
	public bool GetBusinessTypeCheck(int BuildingID, bool bWorld = false)
    {
        BuildTable PTable = TableManager.instance.GetBuildTableOnStaticId(BuildingID);
		
        int CurBuildCount = 0;
        int ResMaxCount = PTable.iBuildMaxCount;
		
		
        GameObject Temp = BuildResourceManager.instance.m_objWorldBuild;

        // GetComponentsInChildren without an argument returns the root and only active
        // descendants, so inactive buildings are not counted. Only objects named
        // "BaseBuild(Clone)" are treated as placed buildings.
        Transform[] target = Temp.GetComponentsInChildren<Transform>();
		
        foreach (Transform child in target)
        {
            if (child.name == "BaseBuild(Clone)" && child.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType == 3 && child.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID == BuildingID)
            {
                CurBuildCount++;
	
            }
        }
		if (bWorld)
            CurBuildCount++;
        if (CurBuildCount >= ResMaxCount)
        {
			
            return false;
        }

        return true;
    }

	public void CheckBusiness(int BuildingID)
    {
        // The || short-circuits, so when the global business cap is already hit the per-type scan
        // of the world is skipped. Either failure cancels placement and restores the bars.
        if (!GetBusinessCheck() || !GetBusinessTypeCheck(BuildingID,true))
        {
            BuildingManager.instance.SetBuildCancleNoCorsor();
            Build_Mode_Cancel();

            MainBar_Up_Button();
            TopBar_Down_Button();
            LMainBar_View();
        }

    }

    //주거건물리소스
    public int GetPopul()
    {
        int Count;

        Count = UserManager.instance.UserInfoValue.iPopulBuildingCount;

        return Count;
    }
    /// <summary>
    /// Overwrites the stored residential building count. The one-step helpers below do no range
    /// checks.
    /// </summary>
    public void SetPopul(int PopulCount)
    {
        UserManager.instance.UserInfoValue.iPopulBuildingCount = PopulCount;
    }
    public void SetMinutePopul()
    {
        UserManager.instance.UserInfoValue.iPopulBuildingCount--;
    }
    public void SetPlusPopul()
    {
        UserManager.instance.UserInfoValue.iPopulBuildingCount++;
    }

    /// <summary>
    /// Returns false when the residential building count has reached m_iMax_Popul.
    /// </summary>
    public bool GetPopulCheck()
    {
        if (UserManager.instance.UserInfoValue.iPopulBuildingCount >= m_iMax_Popul)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Works like GetBusinessTypeCheck, but only buildings with iBuildingType 2 are counted against
    /// the table's iBuildMaxCount.
    /// </summary>
    public bool GetPopulTypeCheck(int BuildingID, bool bWorld = false)
    {
        BuildTable PTable = TableManager.instance.GetBuildTableOnStaticId(BuildingID);

        int CurBuildCount = 0;
        int ResMaxCount = PTable.iBuildMaxCount;

        GameObject Temp = BuildResourceManager.instance.m_objWorldBuild;

        Transform[] target = Temp.GetComponentsInChildren<Transform>();

        foreach (Transform child in target)
        {
            if (child.name == "BaseBuild(Clone)" && child.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType == 2 && child.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID == BuildingID)
            {
                CurBuildCount++;

            }
        }
        if (bWorld)
            CurBuildCount++;
        if (CurBuildCount >= ResMaxCount)
        {
            return false;
        }

        return true;

    }

	public void CheckPopul(int BuildingID)
    {
        // Placement is cancelled if either the residential total cap or the per-type cap is
        // reached. The bars are then restored as in CheckBusiness.
        if (!GetPopulCheck() || !GetPopulTypeCheck(BuildingID, true))
        {
            BuildingManager.instance.SetBuildCancleNoCorsor();
            Build_Mode_Cancel();

            MainBar_Up_Button();
            TopBar_Down_Button();
            LMainBar_View();
        }
    }

    //생산성
    public int GetHuman()
    {
        int Count;

        Count = UserManager.instance.UserInfoValue.iTotalUnitsNumber;

        return Count;
    }
    public int GetMaxHuman()
    {
        int Count;

        Count = UserManager.instance.UserInfoValue.iMaxUnitsNumber;

        return Count;
    }
    public void SetHuman(int HumanCount)
    {
        UserManager.instance.UserInfoValue.iTotalUnitsNumber = HumanCount;
    }
    public void SetMaxHuman(int MaxHumanCount)
    {
        UserManager.instance.UserInfoValue.iMaxUnitsNumber = MaxHumanCount;
    }

    /// <summary>
    /// Adds iPower to the unit capacity. SetMinuteMaxHuman takes it away, and the pair on the
    /// current total below works the same way. No clamping is done, so the total can exceed or fall
    /// under the maximum.
    /// </summary>
    public void SetPlusMaxHuman(int iPower)
    {
        UserManager.instance.UserInfoValue.iMaxUnitsNumber += iPower;
    }
    public void SetMinuteMaxHuman(int iPower)
    {
        UserManager.instance.UserInfoValue.iMaxUnitsNumber -= iPower;
    }
    public void SetMinuteHuman(int iPower)
    {
        UserManager.instance.UserInfoValue.iTotalUnitsNumber -= iPower;
    }

    public void SetPlusHuman(int iPower)
    {
        UserManager.instance.UserInfoValue.iTotalUnitsNumber += iPower;
    }

    /// <summary>
    /// Cancels build mode once units reach capacity. This path calls SetBuildCancle rather than
    /// SetBuildCancleNoCorsor and does not restore the menu bars.
    /// </summary>
    public void CheckHuman()
    {
        if (UserManager.instance.UserInfoValue.iTotalUnitsNumber >= UserManager.instance.UserInfoValue.iMaxUnitsNumber)
        {
            BuildingManager.instance.SetBuildCancle();
            Build_Mode_Cancel();
        }
    }

    //농사짓기
    public int GetFarm()
    {
        int Count;

        Count = UserManager.instance.UserInfoValue.iFarmBuildingCount;

        return Count;
    }
    public void SetFarm(int FarmCount)
    {
        UserManager.instance.UserInfoValue.iFarmBuildingCount = FarmCount;
    }
    public void SetMinuteFarm()
    {
        UserManager.instance.UserInfoValue.iFarmBuildingCount--;
    }
    public void SetPlusFarm()
    {
        UserManager.instance.UserInfoValue.iFarmBuildingCount++;
    }
    /// <summary>
    /// Returns false once the farm count has reached m_iMax_Farm.
    /// </summary>
    public bool GetFarmCheck()
    {

        if (UserManager.instance.UserInfoValue.iFarmBuildingCount >= m_iMax_Farm)
        {

            return false;
        }

        return true;
    }

    /// <summary>
    /// Repeats the cap comparison in GetFarmCheck inline. Unlike the business and residential
    /// checks, there is no per-type world scan here.
    /// </summary>
    public void CheckFarm()
    {
        if (UserManager.instance.UserInfoValue.iFarmBuildingCount >= m_iMax_Farm)
        {
            BuildingManager.instance.SetBuildCancleNoCorsor();
            Build_Mode_Cancel();

            MainBar_Up_Button();
            TopBar_Down_Button();
            LMainBar_View();
        }

    }

    /// <summary>
    /// Simulates a tap on the build cancel button through SendMessage("OnClick"), so the button's
    /// own click handler runs. RefreshQuest follows so quest state reflects the cancelled build.
    /// </summary>
    public void Build_Mode_Cancel()
    {

        m_N_Build_Cancel_Button.gameObject.SendMessage("OnClick");
        RefreshQuest();
    }

    /// <summary>
    /// Formats a second count as mm:ss for both energy timer labels. For example, 125.7 gives Min
    /// 2.095, which truncates to 2. The seconds are then 125.7 - 120 = 5.7, which truncates to 5,
    /// so the label reads "02:05".
    /// </summary>
    void SecToMinConvert(float Sec_Time)
    {
        float Min = (Sec_Time / 60);

        float MinBySec = Sec_Time - ((int)Min * 60);


        m_N_Energy_Time_Text.text = ((int)Min).ToString("d2") + ":" + ((int)MinBySec).ToString("d2");
        m_N_Menu_Scenario_Time_Text.text = ((int)Min).ToString("d2") + ":" + ((int)MinBySec).ToString("d2");
    }

    /// <summary>
    /// Takes the countdown from UserManager so the timer shown matches the time left until the next
    /// energy point.
    /// </summary>
    public void ResetEnergyTime()
    {
        m_f_Energy_Time = UserManager.instance.GetNextToAddTurnTimeValue();
    }
		

    /// <summary>
    /// Runs every frame. Badge and bar refreshes happen only in the NORMAL state. Currency, level,
    /// experience and energy-timer updates run in every state, and the level-up check is made last.
    /// </summary>
    void Update()
    {

        if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)
        {
            // In the NORMAL state any cards left in the scroll manager are destroyed.
            if (Total_Scroll_Manager.instance.m_Card_Array.Count > 0)
                Total_Scroll_Manager.instance.Destroy_Card();

			
            int MailCnt = UserManager.instance.GetUserMailCount();

            // The badge shows at most m_iMaxPostCnt, even when more mail is waiting.
            if(MailCnt > SettingManager.instance.m_iMaxPostCnt)
                MailCnt = SettingManager.instance.m_iMaxPostCnt;
            
            if (MailCnt > 0)
            {
                m_Mail_Icon_Frame.animation.Play();
                m_Mail_Count_Frame.gameObject.SetActive(true);
                m_Mail_Count_Text.GetComponent<UILabel>().text = MailCnt.ToString();

			}
            else
            {
                m_Mail_Icon_Frame.animation.Stop();
                m_Mail_Count_Frame.gameObject.SetActive(false);
            }

            // Each gacha pull can be paid with a coupon or with m_iFriendshipGachaCost friendship
            // points, and the badge shows their sum capped at 99. For example, 3 coupons and 250
            // points at a cost of 100 give 3 + 250 / 100 = 5.
            int GachaCnt = UserManager.instance.UserInfoValue.iCoupon;

            if (UserManager.instance.UserInfoValue.iFriendshipPoint > 0)
            {
                GachaCnt += UserManager.instance.UserInfoValue.iFriendshipPoint / SettingManager.instance.m_iFriendshipGachaCost;
            }

            if (GachaCnt > 99)
                GachaCnt = 99;

            if (GachaCnt > 0)
            {
                m_GaCha_Icon_Frame.animation.Play();
                m_GaCha_Count_Frame.gameObject.SetActive(true);
                m_GaCha_Count_Text.GetComponent<UILabel>().text = GachaCnt.ToString();
            }
            else
            {
                m_GaCha_Icon_Frame.animation.Stop();
                m_GaCha_Count_Frame.gameObject.SetActive(false);
            }
			
			// A completed collection shows the count frame, and otherwise a new unit shows the new
			// frame. Both frames are hidden only when neither is true.
			if (UserManager.instance.GetCollectionComplete())
			{
				m_Collection_Count_Frame.gameObject.SetActive(true);
				
				
			}
			else if (UserManager.instance.GetNewCollectionUnit())
			{
				m_Collection_New_Frame.gameObject.SetActive(true);
			}
			else
			{
				m_Collection_New_Frame.gameObject.SetActive(false);
				m_Collection_Count_Frame.gameObject.SetActive(false);
			}

           
            //Mana_Control
            m_N_Mana_Text.text = UserManager.instance.UserInfoValue.iUserEnergy.ToString() + "/" + m_iMax_Turn.ToString();

            // The slider takes a 0 to 1 fill. For example, energy 3 of 5 gives 0.6.
            float Mana_Bar = ((float)UserManager.instance.UserInfoValue.iUserEnergy / (float)m_iMax_Turn);
            m_N_Mana_Slider.sliderValue = Mana_Bar;

            //EXP Control
            if (GetLevel() >= SettingManager.instance.m_iCurrentMaxLevel)
                m_N_Exp_Text.text = "MAX";
            else
                m_N_Exp_Text.text = UserManager.instance.UserInfoValue.iUserExp.ToString() + "/" + m_iMax_Exp.ToString();


            //Human_Control
            m_N_Human_Text.text = UserManager.instance.UserInfoValue.iTotalUnitsNumber.ToString() + "/" + UserManager.instance.UserInfoValue.iMaxUnitsNumber.ToString();

            // Unit fill ratio. The same value drives both the plain slider and the flashing
            // overlay.
            float UnitPower_Bar = ((float)UserManager.instance.UserInfoValue.iTotalUnitsNumber / (float)UserManager.instance.UserInfoValue.iMaxUnitsNumber);
            m_N_Human_Slider.sliderValue = UnitPower_Bar;
            m_N_Human_Flash_Slider.sliderValue = UnitPower_Bar;


            // Below 35% the bar turns red and flashes quickly, with a 0.8 s alpha tween. From 35%
            // to 70% it turns yellow and flashes every 1.5 s. Above 70% it is blue with no flash.
            // For example, 3/10 = 0.3 falls in the red band.
            if (UnitPower_Bar < 0.35f)
            {
                m_N_Human_Flash_Slider.gameObject.SetActive(true);
                m_N_Human_SliderBar.GetComponent<UISprite>().color = new Color(1.0f, 0.0f, 0.0f);
                m_N_Human_Flash_Bar.GetComponent<TweenAlpha>().duration = 0.8f;
            }
            else if ( UnitPower_Bar >= 0.35f && UnitPower_Bar <= 0.7f)
            {
                m_N_Human_Flash_Slider.gameObject.SetActive(true);
                m_N_Human_SliderBar.GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 0.0f);
                m_N_Human_Flash_Bar.GetComponent<TweenAlpha>().duration = 1.5f;
            }
            else
            {
                m_N_Human_Flash_Slider.gameObject.SetActive(false);
                m_N_Human_SliderBar.GetComponent<UISprite>().color = new Color(0.0f, 0.62f, 1.0f);
            }
        }

        // Set_Continus_Flag starts this window, and it clears itself after 1.5 seconds of
        // accumulated frame time.
        if (m_Continue_Flag)
        {
            m_Continue_Time += Time.deltaTime;

            if (m_Continue_Time >= 1.5f)
            {
                m_Continue_Flag = false;
                m_Continue_Time = 0.0f;
            }
        }

        // Labels that exist only in the story map menus are refreshed only while one of those
        // states is active.
        if ((GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE
            || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE)
            )
        {

            m_N_Menu_Scenario_Human_Text.text = UserManager.instance.UserInfoValue.iTotalUnitsNumber.ToString() + "/" + UserManager.instance.UserInfoValue.iMaxUnitsNumber.ToString();
            m_N_Menu_Scenario_Mana_Text.text = UserManager.instance.UserInfoValue.iUserEnergy.ToString();
        }


        if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_SKILL_PRODUCE_SELECT)
        {

            m_N_Menu_Skill_FP_Text.text = UserManager.instance.UserInfoValue.iFriendshipPoint.ToString();
            m_N_Menu_Skill_Gem_Text.text = UserManager.instance.UserInfoValue.iUserGem.ToString();
        }

        // While the honor shop is open, a true result from UpdateTimerChecking tells the ranking
        // shop to refresh its state. Otherwise the timer display is only redrawn.
        if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HONOR_SHOP)
        {

            if (TimerManager.instance.UpdateTimerChecking(Time.deltaTime))
            {
                RankingShopManager.instance.RankingShopUpdateState();
            }
            else
            {
                TimerManager.instance.DisplayTempTimerObj();
            }
        }
        // Only the displayed coin value is clamped to the range 0 to m_iMaxCoin. The stored
        // iUserCoin is left as it is. Gems below are handled the same way against m_iMaxGem.
        if (UserManager.instance.UserInfoValue.iUserCoin < 0)
        {

            m_N_Coin_Text.text = "0";
            m_N_Menu_In_Coin_Text.text = "0";
        }
        else if (UserManager.instance.UserInfoValue.iUserCoin > SettingManager.instance.m_iMaxCoin)
        {

            m_N_Coin_Text.text = SettingManager.instance.m_iMaxCoin.ToString();
            m_N_Menu_In_Coin_Text.text = SettingManager.instance.m_iMaxCoin.ToString();
        }
        else
        {

            m_N_Coin_Text.text = UserManager.instance.UserInfoValue.iUserCoin.ToString();
            m_N_Menu_In_Coin_Text.text = UserManager.instance.UserInfoValue.iUserCoin.ToString();
        }

        if (UserManager.instance.UserInfoValue.iUserGem < 0)
        {

            m_N_Gem_Text.text = "0";
            m_N_Menu_In_Gem_Text.text = "0";
        }
        else if (UserManager.instance.UserInfoValue.iUserGem > SettingManager.instance.m_iMaxGem)
        {

            m_N_Gem_Text.text = SettingManager.instance.m_iMaxGem.ToString();
            m_N_Menu_In_Gem_Text.text = SettingManager.instance.m_iMaxGem.ToString();
        }
        else
        {

            m_N_Gem_Text.text = UserManager.instance.UserInfoValue.iUserGem.ToString();
            m_N_Menu_In_Gem_Text.text = UserManager.instance.UserInfoValue.iUserGem.ToString();
        }

        m_N_Level_Text.text = UserManager.instance.UserInfoValue.iUserLevel.ToString();
        m_N_Menu_In_Mana_Text.text = UserManager.instance.UserInfoValue.iUserEnergy.ToString();

  
        // Experience fill is iUserExp / m_iMax_Exp, for example 40 / 200 = 0.2. A ratio of exactly
        // zero is replaced by 0.001, so the slider never gets a zero value.
        float Exp_Vv = (1.0f / (float)m_iMax_Exp) * (float)UserManager.instance.UserInfoValue.iUserExp;

        if (Exp_Vv == 0.0f)
            Exp_Vv = 0.001f;

        m_N_Exp_ProgressBar.sliderValue = Exp_Vv;


        // m_iSafeMode caches the last status seen, so SetSafeMode runs only on frames where
        // iUserStatus changes.
        if (m_iSafeMode != UserManager.instance.UserInfoValue.iUserStatus)
        {
            m_iSafeMode = UserManager.instance.UserInfoValue.iUserStatus;
            SetSafeMode(m_iSafeMode);
        }

        // While energy is below m_iMax_Turn, the countdown runs and stays visible. Each time it
        // reaches zero it restarts at m_iRecoveryEnergyTime, energy rises by one and the server is
        // told through AddTurnPacket. At full energy the timer is held at the full recovery time
        // and hidden.
        if (UserManager.instance.UserInfoValue.iUserEnergy < m_iMax_Turn)
        {
            m_f_Energy_Time -= Time.deltaTime;
            SecToMinConvert(m_f_Energy_Time);
            if (m_f_Energy_Time <= 0)
            {
                m_f_Energy_Time = SettingManager.instance.m_iRecoveryEnergyTime;
                UserManager.instance.UserInfoValue.iUserEnergy++;

                AddTurnPacket.instance.AddTurnPacketSendMessage();
            }



            m_N_Menu_Scenario_Time_Text.gameObject.SetActive(true);
            m_N_Energy_Time_Text.gameObject.SetActive(true);



        }
        else
        {
            m_f_Energy_Time = SettingManager.instance.m_iRecoveryEnergyTime;
            m_N_Menu_Scenario_Time_Text.gameObject.SetActive(false);
            m_N_Energy_Time_Text.gameObject.SetActive(false);


        }

        // Leveling up needs the NORMAL state, a positive level, experience at or above m_iMax_Exp
        // and no story playing. LevelUp sets the state to LEVEL_UP, so this check does not fire
        // again until the state returns to NORMAL.
        if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)
        {

            if (UserManager.instance.UserInfoValue.iUserLevel > 0 && UserManager.instance.UserInfoValue.iUserExp >= m_iMax_Exp &&
                !StoryManager.instance.GetStoryPlay())
            {
                LevelUp();

            }
        }
    }

    /// <summary>
    /// Shows the level-up popup, carries over surplus experience, refills mana, grants the level's
    /// gem reward, raises the level by one and then reports the new level. The values are read
    /// before iUserLevel is incremented, so the popup and reward both use the old level's row.
    /// </summary>
    void LevelUp()
    {
        GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.LEVEL_UP);

        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_LEVELUPOPEN,
                                                            Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

        int UserOldLevel = GetLevel();

        int UserOldExp = GetExp();

        int UserOldMana = GetMana();

        // The old level is capped at 99 before it is used as an index into the user level table.
        // The same index gives the gift count shown in the popup and the gems actually granted.
        if (UserOldLevel >= 99)
            UserOldLevel = 99;

        if (UserOldLevel > 0)
        {
            GameObject newMain = Ui_Link.instance.m_Game_Ui_Frame;
            GameObject newPopUp = Ui_Link.instance.m_Level_Up_Frame;

  
            // The popup is cloned from the prefab held by Ui_Link. It is registered for Android
            // back handling and shortcuts, then parented under the main UI frame, with the
            // prefab's local position and scale copied onto it.
            GameObject LevelUp_Frame = Instantiate(newPopUp, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;

            AndroidBackBtnManager.instance.SetParentObj(LevelUp_Frame);
            ShortCut_Controller.instance.SetLevelUpPopup(LevelUp_Frame);
            instance.LMainBar_Hide();
            instance.MainBar_Down_Button();

            LevelUp_Frame.transform.parent = newMain.transform;

            LevelUp_Frame.transform.localPosition = newPopUp.transform.localPosition;
            LevelUp_Frame.transform.localScale = newPopUp.transform.localScale;

            int GiftCount = TableManager.instance.GetUserLevelTableList()[UserOldLevel].iGiftGemNum;

            // Fills the popup's labels by child name. "congratulation" shows the max-level text
            // when this step reaches the level just below m_iCurrentMaxLevel, and "_num" shows the
            // new level, old + 1.
            foreach (Transform child in LevelUp_Frame.GetComponentsInChildren<Transform>())
            {

				if (child.name == "Label(info)")
				{
					LocalizeManager.instance.SetLocalTextKey (child.gameObject, String_Define.T_String.TB_QUEST_REWARD);
				}

				if( child.name == "congratulation" )
				{
					if(GetLevel() == SettingManager.instance.m_iCurrentMaxLevel - 1)
					{
						LocalizeManager.instance.SetLocalTextKey (child.gameObject, String_Define.T_String.TB_POPUP_MAX_LEVLE_UP);
					}
					else
					{
						LocalizeManager.instance.SetLocalTextKey (child.gameObject, String_Define.T_String.TB_POPUP_LEVEL_UP);
					}
				
				}


				if (child.name == "text_gem")
				{
					child.GetComponent<UILabel> ().text = "+" + GiftCount.ToString();
				}
                

                if (child.name == "_num")
                {
                    child.GetComponent<UILabel>().text = (UserOldLevel + 1).ToString();
                }
            }

            Ui_Link.instance.Set_Popup_Card(LevelUp_Frame);

            ShortCut_Controller.instance.ShowShortCutLevelUp(UserOldLevel);
        }

        // Surplus experience carries over. For example, 130 with m_iMax_Exp 100 leaves 30. A value
        // below the maximum is reset to 0.
        if (UserOldExp >= m_iMax_Exp)
        {

            UserOldExp -= m_iMax_Exp;
        }
        else
        {

            UserOldExp = 0;
        }

        SetExp(UserOldExp);

        // Mana above m_iMax_Turn is kept. Anything at or below it is refilled to m_iMax_Turn.
        if (UserOldMana > m_iMax_Turn)
        {

            SetMana(UserOldMana);
        }
        else
        {

            SetMana(m_iMax_Turn);
        }

        int GiftGemCount = TableManager.instance.GetUserLevelTableList()[UserOldLevel].iGiftGemNum;

        SetPlusGem(GiftGemCount);

        UserManager.instance.UserInfoValue.iUserLevel++;

        // UserMaxSetting runs only after the level increment, so it works from the new level.
        UserMaxSetting();
		
		// The new battle button is shown on reaching level 10.
		if(GetLevel() == 10 &&m_Battle_New_Button != null)
		{
			m_Battle_New_Button.SetActive(true);
		}

        //1레벨씩 오를때
        ValrefenGameCenterManager.instance.CallDRATADEXCompleteLVAchievement(UserManager.instance.UserInfoValue.iUserLevel);

        LevelUpPacket.instance.LevelUpPacketSendMessage(UserManager.instance.UserInfoValue.iUserLevel);
    }
	/// <summary>
	/// Destroys the safe mode image if it still exists. The Mode argument is not read.
	/// </summary>
	public void SetSafeMode(int Mode)
    {
        if (m_N_SafeMode_Img)
            Destroy(m_N_SafeMode_Img);
    }



    public void Alpha_BackGround_Button(bool flag)
    {
        m_N_Alpha_BackGround.gameObject.SetActive(flag);
    }

   
    /// <summary>
    /// Activates the top frame first, because a button on an inactive object would not receive the
    /// simulated OnClick.
    /// </summary>
    public void TopBar_Up_Button()
    {
        Ui_Link.instance.m_Top_Frame.gameObject.SetActive(true);
        m_N_TopBar_Up_Button.gameObject.SendMessage("OnClick");
    }

    public void TopBar_Down_Button()
    {
        Ui_Link.instance.m_Top_Frame.gameObject.SetActive(true);
        m_N_TopBar_Down_Button.gameObject.SendMessage("OnClick");
    }

    /// <summary>
    /// The left main bar slides in or out through the "MM_all_UP" or "MM_all_Down" clips. The
    /// underbar frame is activated first so the animation runs on an active object.
    /// </summary>
    public void LMainBar_View()
    {
        Ui_Link.instance.m_UnderBar_Frame.gameObject.SetActive(true);
        m_LMain_Bar.gameObject.animation.Play("MM_all_UP");
    }

    public void LMainBar_Hide()
    {
        Ui_Link.instance.m_UnderBar_Frame.gameObject.SetActive(true);
        m_LMain_Bar.gameObject.animation.Play("MM_all_Down");
    }

    public void MainBar_Up_Button()
    {
        Ui_Link.instance.m_UnderBar_Frame.gameObject.SetActive(true);
        // Passing true includes inactive children, so any of Menu_1 to Menu_4 that were hidden are
        // switched back on before the bar slides up.
        Transform[] targets = m_Main_Bar.GetComponentsInChildren<Transform>(true);
        foreach (Transform child in targets)
        {
            if (child.name == "Menu_1" ||
                child.name == "Menu_2" ||
                child.name == "Menu_3" ||
                child.name == "Menu_4")
            {
                child.gameObject.SetActive(true);
            }
        }
        m_Main_Bar.gameObject.animation.Play("MM_all_UP");
    }

    public void MainBar_Down_Button()
    {
        Ui_Link.instance.m_UnderBar_Frame.gameObject.SetActive(true);
        m_Main_Bar.gameObject.animation.Play("MM_all_Down");
    }

    public void Main_Move_Bar_Up_Button()
    {
        m_Main_Move_Bar.gameObject.animation.Play("MM_moving_R");
    }

    public void Main_Move_Bar_Down_Button()
    {
        m_Main_Move_Bar.gameObject.animation.Play("MM_moving_D");
    }

    public void SubBar_Up_Button()
    {
        Ui_Link.instance.m_UnderBar_Frame.gameObject.SetActive(true);
        m_Sub_Bar.animation.Play("SM_UP");
    }

    public void SubBar_Down_Button()
    {
        Ui_Link.instance.m_UnderBar_Frame.gameObject.SetActive(true);
        m_Sub_Bar.animation.Play("SM_Down");
    }
    public void SubBar_Right_Up_Button()
    {
        Ui_Link.instance.m_UnderBar_Frame.gameObject.SetActive(true);
        m_Sub_R_Bar.animation.Play("SM_UP");
    }
    public void SubBar_Right_Down_Button()
    {
        Ui_Link.instance.m_UnderBar_Frame.gameObject.SetActive(true);
        m_Sub_R_Bar.animation.Play("SM_Down");
    }

    /// <summary>
    /// Simulates a tap on the move bar's view button. The hide button helper below does the same
    /// for hiding.
    /// </summary>
    public void MoveBar_View_Button()
    {
        m_N_MoveBar_View_Button.gameObject.SendMessage("OnClick");
    }

    public void MoveBar_Hiden_Button()
    {
        m_N_MoveBar_Hiden_Button.gameObject.SendMessage("OnClick");
    }

    /// <summary>
    /// Only sends the field expansion request. Menu_Map_Extend_Process performs the local level
    /// increment and map growth.
    /// </summary>
    public void Menu_Map_Extend()
    {
        ExpansionFieldPacket.instance.ExpansionFieldSendMessage(false);
    }

    /// <summary>
    /// Raises the stored map extension level, then grows the world map by one step. The map cost
    /// table is indexed by the new level, so that level must have a row.
    /// </summary>
    public void Menu_Map_Extend_Process()
    {
        m_iMap_Extend_Level++;

        int MaxGemValue = TableManager.instance.GetMapCostTableList()[m_iMap_Extend_Level].iCoinCost;
        WorldManager.instance.IncreaseMap();

    }

    public int GetMapExtendLevel()
    {
        return m_iMap_Extend_Level;
    }

    public void SetMapExtendLevel(int level)
    {
        m_iMap_Extend_Level = level;
    }

    public bool GetBuildFinishState()
    {
        return m_bBuildFinish;
    }

    public void SetBuildFinish(bool bBuildFinish)
    {
        m_bBuildFinish = bBuildFinish;
    }
    
    //Scroll_Message
    public void Set_Scroll_Pos(Vector3 Pos, float CenterPos)
    {
        m_N_Scroll_Vector3_Pos = Pos;
        m_N_Scroll_Center_Pos = CenterPos;
    }


    /// <summary>
    /// Records which table entry and how many units Scroll_Continue will act on, so it must be
    /// called before Scroll_Continue. MakeCount defaults to 1.
    /// </summary>
    public void Set_Scroll_Static_ID(int Object_ID, int MakeCount = 1)
    {
        m_N_Scroll_Static_ID = Object_ID;
        m_N_Scroll_Make_Count = MakeCount;
    }

    /// <summary>
    /// Confirms a scroll choice using the stored static ID. If coins fall short, a shortage popup
    /// opens and nothing is spent. Otherwise the cost is deducted before production starts, and the
    /// state returns to NORMAL.
    /// </summary>
    public void Scroll_Continue(SCROLL_TYPE type)
    {
        if (type == SCROLL_TYPE.MENU_COPR)
        {
            GrainTable ResGrainTable = TableManager.instance.GetGrainTableOnStaticId(m_N_Scroll_Static_ID);

            int iUserCoin = GetCoin();
            if (iUserCoin < ResGrainTable.iInvestCoin)
            {
                Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE);
                return;
            }

            SetMinusCoin(ResGrainTable.iInvestCoin);

            ProduceManager.instance.StartFarmSeeding(m_N_Scroll_Static_ID);

            GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
        }
        else if (type == SCROLL_TYPE.MENU_MAKESOLDIER)
        {
            UnitTable ResUnitTable = TableManager.instance.GetUnitTableOnStaticId(m_N_Scroll_Static_ID);

            int iUserCoin = GetCoin();
            // Unit cost scales with the requested count. For example, iProduceCoin 50 and count 3
            // need 150 coins.
            if (iUserCoin < ResUnitTable.iProduceCoin * m_N_Scroll_Make_Count)
            {
                Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE);
                return;
            }

            SetMinusCoin(ResUnitTable.iProduceCoin * m_N_Scroll_Make_Count);

            ProduceManager.instance.StartArmySeeding(m_N_Scroll_Static_ID, m_N_Scroll_Make_Count);

            GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
        }
    }

    /// <summary>
    /// Starts or clears the timed window that Update closes after 1.5 seconds. The time argument
    /// sets where the count starts.
    /// </summary>
    public void Set_Continus_Flag(bool flag, float time)
    {
        m_Continue_Flag = flag;
        m_Continue_Time = time;
    }

    /// <summary>
    /// Stores the seconds remaining until safe mode ends, found as the status end time minus the
    /// current command time.
    /// </summary>
    public void Set_Safe_Mode_Start()
    {
        m_Safe_Mode = true;
        m_Safe_End_Time = UserManager.instance.UserInfoValue.iUserStatusEndTime - UserManager.instance.GetCommandTime();
    }

    /// <summary>
    /// Forwards the four option toggles to the popup controller.
    /// </summary>
    public void Set_Open_Option_PopUP(bool Gift, bool Battle, bool Friend, bool Etc)
    {
        Popup_UI_Controller.instance.OptionPopup(Gift, Battle, Friend, Etc);
    }
}

/*
 * Refreshes four tab bars of the game UI: skills, buildings, cash goods and units. Each method
 * collects every descendant Transform of one panel root, including inactive ones, and matches each
 * by its GameObject name. The highlight background for the chosen tab is switched on and its
 * siblings off, and the header labels get their localization keys. The skill method also reads
 * level thresholds from a semicolon-separated setting string and shows or hides lock overlays. The
 * methods share no state beyond the panel fields, so any one can be called alone and calling it
 * again with the same tab gives the same result.
 */
using UnityEngine;

public partial class Game_Ui_Controller : MonoBehaviour
{
    /// <summary>
    /// Redraws the skill menu for the given tab. It renames the top header, moves the selection
    /// highlight in the bottom tab bar, and toggles the two level-lock overlays and their labels.
    /// The overlays and labels are set on every call, whatever the tab.
    /// </summary>
    public void Set_Skill_Button_Setting(SKILL_TAB TapType)
    {
        // Read once before the loops so every lock check in this call compares against the same
        // level.
        int nowLevel = GetLevel();

        // The setting holds fields separated by ';'. Only the fields at index 1 and 2 are used
        // below, so it needs at least three fields. With fewer, indexing checker[1] or checker[2]
        // throws IndexOutOfRangeException, but only when a child with one of the matching names is
        // reached.
        string sDBtext = SettingManager.instance.m_iMasteryPossibleLv;
        // Example: a setting of "0;15;30" gives checker[1] = "15", which gates Skill_Level_03, and
        // checker[2] = "30", which gates Skill_Level_02.
        string[] checker = sDBtext.Split(';');

        // Passing true includes inactive objects. Without it, labels and highlights that are
        // currently hidden would never be found or updated. The array also holds the root
        // Transform itself.
        Transform[] allChildren = m_N_In_Skill_Menu.GetComponentsInChildren<Transform>(true);
        foreach (Transform child in allChildren)
        {
            // The main header text is the same for every tab, so it sits outside the tab branches.
            // Every descendant with this name gets the key, not just the first.
            if (child.name == "Name_01")
            {
                LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_SKILL_MENU);
            }
            // Only Name_02 depends on the tab. If TapType matches none of the four branches,
            // Name_02 keeps whatever text it had before.
            if (TapType == SKILL_TAB.SKILL_TAB_MAGIC)
            {
                if (child.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_SKILL_TAB_MAGIC);
                }
            }
            else if (TapType == SKILL_TAB.SKILL_TAB_UNIT_TEAM)
            {
                if (child.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_SKILL_TAB_UNITS);
                }
            }
            else if (TapType == SKILL_TAB.SKILL_TAB_HERO)
            {
                if (child.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_SKILL_TAB_HEROES);
                }
            }
            else if (TapType == SKILL_TAB.SKILL_TAB_ECONOMY)
            {
                if (child.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_SKILL_TAB_ECONOMY);
                }
            }
        }

        // The highlight backgrounds, lock overlays and threshold labels live under a separate
        // bottom panel, so a second hierarchy walk is needed.
        Transform[] allChildren_2 = m_N_In_Bottom_Skill_Menu.GetComponentsInChildren<Transform>(true);

        foreach (Transform child in allChildren_2)
        {
            // Exactly one Background_Select_0N is switched on per tab: magic turns on 01, unit
            // team 02, hero 03 and economy 04. The others are turned off explicitly, so a
            // highlight left over from an earlier call cannot stay visible.
            if (TapType == SKILL_TAB.SKILL_TAB_MAGIC)
            {
                if (child.name == "Background_Select_01")
                {
                    child.gameObject.SetActive(true);
                }
                if (child.name == "Background_Select_02")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_03")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_04")
                {
                    child.gameObject.SetActive(false);
                }
            }
            else if (TapType == SKILL_TAB.SKILL_TAB_HERO)
            {
                // Hero maps to the third background, not the second. The slot order here differs
                // from the order the branches are written in.
                if (child.name == "Background_Select_01")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_02")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_03")
                {
                    child.gameObject.SetActive(true);
                }
                if (child.name == "Background_Select_04")
                {
                    child.gameObject.SetActive(false);
                }
            }
            else if (TapType == SKILL_TAB.SKILL_TAB_UNIT_TEAM)
            {
                // Unit team uses the second background slot.
                if (child.name == "Background_Select_01")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_02")
                {
                    child.gameObject.SetActive(true);
                }
                if (child.name == "Background_Select_03")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_04")
                {
                    child.gameObject.SetActive(false);
                }
            }
            else if (TapType == SKILL_TAB.SKILL_TAB_ECONOMY)
            {
                // Economy uses the fourth background slot.
                if (child.name == "Background_Select_01")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_02")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_03")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_04")
                {
                    child.gameObject.SetActive(true);
                }
            }




            // The overlay is shown while the level is below the threshold and hidden once the
            // level reaches or passes it. Example: threshold "30" at level 29 keeps the overlay
            // active, and at level 30 it is hidden. Convert.ToInt32 throws FormatException if the
            // field is not an integer.
            if (child.name == "Skill_Level_02")
            {
                // Index 2 of the setting is compared here. Skill_Level_03 below uses index 1, so
                // the pairing between overlays and fields is crossed.
                if (nowLevel >= System.Convert.ToInt32(checker[2].ToString()))
                {
                    child.gameObject.SetActive(false);

                }
                else
                {
                    child.gameObject.SetActive(true);

                }

            }

            // Same rule with checker[1]. Example: threshold "15" with nowLevel 20 hides
            // Skill_Level_03.
            if (child.name == "Skill_Level_03")
            {
                if (nowLevel >= System.Convert.ToInt32(checker[1].ToString()))
                {
                    child.gameObject.SetActive(false);

                }
                else
                {
                    child.gameObject.SetActive(true);
                    
                }

            }
            // Shows the raw field text as written in the setting, without parsing. A value with
            // spaces would appear as-is even though the Convert call above would not read it as a
            // number.
            if (child.name == "_LEVEL_counter_02")
            {
                // GetComponent returns null if this object has no UILabel, and setting text on it
                // would then throw.
                child.GetComponent<UILabel>().text = checker[2].ToString();
            }

            // Matches the threshold used for Skill_Level_03, so the label and the overlay it
            // describes read the same field.
            if (child.name == "_LEVEL_counter_03")
            {
                child.GetComponent<UILabel>().text = checker[1].ToString();
            }
        }

    }
    /// <summary>
    /// Redraws the building bar for the given tab, using six background slots. The Name_02 key is
    /// set inside each branch. Unlike the cash and unit methods, this one does not activate the bar
    /// root. An inactive bar stays hidden but is still updated, because the lookup includes
    /// inactive children.
    /// </summary>
    public void Set_Build_Button_Setting(BUILD_TAB TapType)
    {
        // Includes inactive descendants, so highlights hidden by an earlier call can be turned
        // back on.
        Transform[] allChildren = m_N_In_Building_Bar.GetComponentsInChildren<Transform>(true);

        foreach (Transform child in allChildren)
        {
            // The bar title is set for every tab before the tab-specific branches run.
            if (child.name == "Name_01")
            {
                LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_MENU_MAIN_NAME_BUILDING);
            }



            // Tab-to-slot mapping: house and farm to 01, business to 02, army to 03, magic to 04,
            // decoration to 05 and map expansion to 06. Each branch sets all six slots, so exactly
            // one stays active. An unmatched TapType leaves all six and Name_02 unchanged.
            if (TapType == BUILD_TAB.HOUSE_FARM_BUILDING)
            {
                 if (child.name == "Background_Select_01")
                {
                    child.gameObject.SetActive(true);
                }
                if (child.name == "Background_Select_02")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_03")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_04")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_05")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_06")
                {
                    child.gameObject.SetActive(false);
                }
                // The sub-title key is chosen inside each branch, so it always matches the
                // highlighted slot.
                if (child.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_MENU_BUILDING_NAME_HUMAN);
                }
            }
            else if (TapType == BUILD_TAB.BUSINESS_BUILDING)
            {
                // Business: only the second slot is on.
                if (child.name == "Background_Select_01")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_02")
                {
                    child.gameObject.SetActive(true);
                }
                if (child.name == "Background_Select_03")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_04")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_05")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_06")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_MENU_BUILDING_NAME_BUSINESS);
                }
            }
            else if (TapType == BUILD_TAB.ARMY_BUILDING)
            {
                // Army: only the third slot is on.
                if (child.name == "Background_Select_01")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_02")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_03")
                {
                    child.gameObject.SetActive(true);
                }
                if (child.name == "Background_Select_04")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_05")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_06")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_MENU_BUILDING_NAME_ARMY);
                }
            }
            else if (TapType == BUILD_TAB.MAGIC_BUILDING)
            {
                // Magic: only the fourth slot is on.
                if (child.name == "Background_Select_01")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_02")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_03")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_04")
                {
                    child.gameObject.SetActive(true);
                }
                if (child.name == "Background_Select_05")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_06")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_MENU_BUILDING_NAME_MAGIC);
                }
            }
            else if (TapType == BUILD_TAB.DECORATION_BUILDING)
            {
                // Decoration: only the fifth slot is on.
                if (child.name == "Background_Select_01")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_02")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_03")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_04")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_05")
                {
                    child.gameObject.SetActive(true);
                }
                if (child.name == "Background_Select_06")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_MENU_BUILDING_NAME_DECO);
                }
            }
            else if (TapType == BUILD_TAB.MAP_EXPANSION_BUILDING)
            {
                // Map expansion: only the sixth slot is on.
                if (child.name == "Background_Select_01")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_02")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_03")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_04")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_05")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_06")
                {
                    child.gameObject.SetActive(true);
                }
                if (child.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_MENU_BUILDING_NAME_MAP);
                }
            }
        }

    }
    /// <summary>
    /// Redraws the cash goods bar. It makes the bar visible, highlights one of six background slots
    /// and sets the header keys. Five tab values are handled, so Background_Select_06 is only ever
    /// switched off here.
    /// </summary>
    public void Set_Cash_Button_Setting(CashManager.CASH_TAB TapType)
    {
        // The bar root is activated before its children are read. This call is what makes the bar
        // appear on screen. The lookup below would find the inactive children either way.
        m_N_In_Goods_Bar.gameObject.SetActive(true);
        Transform[] allChildren = m_N_In_Goods_Bar.GetComponentsInChildren<Transform>(true);

        foreach (Transform child in allChildren)
        {
            // The title key is set on every call, whatever the tab.
            if (child.name == "Name_01")
            {
                LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_MENU_CASH);
            }
            // Tab-to-slot mapping: hot item to 01, gem to 02, coin to 03, energy to 04 and boost
            // to 05. Each branch also writes Name_02 with the matching key.
            if (TapType == CashManager.CASH_TAB.HOT_ITEM_PACK)
            {
                if (child.name == "Background_Select_01")
                {
                    child.gameObject.SetActive(true);
                }
                if (child.name == "Background_Select_02")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_03")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_04")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_05")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_06")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_MENU_HOT);
                }
            }
            else if (TapType == CashManager.CASH_TAB.GEM_PACK)
            {
                // Gem pack: only the second slot is on.
                if (child.name == "Background_Select_01")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_02")
                {
                    child.gameObject.SetActive(true);
                }
                if (child.name == "Background_Select_03")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_04")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_05")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_06")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_MENU_GEM);
                }
            }
            else if (TapType == CashManager.CASH_TAB.COIN_PACK)
            {
                // Coin pack: only the third slot is on.
                if (child.name == "Background_Select_01")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_02")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_03")
                {
                    child.gameObject.SetActive(true);
                }
                if (child.name == "Background_Select_04")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_05")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_06")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_MENU_COIN);
                }
            }
            else if (TapType == CashManager.CASH_TAB.ENERGY_PACK)
            {
                // Energy pack: only the fourth slot is on. Its Name_02 text uses the TB_MENU_MANA
                // key.
                if (child.name == "Background_Select_01")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_02")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_03")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_04")
                {
                    child.gameObject.SetActive(true);
                }
                if (child.name == "Background_Select_05")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_06")
                {
                    child.gameObject.SetActive(false);
                }
                // The key named for mana is the one applied for ENERGY_PACK.
                if (child.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_MENU_MANA);
                }
            }
            else if (TapType == CashManager.CASH_TAB.BOOST_PACK)
            {
                // Boost pack: only the fifth slot is on, and the sub-title uses TB_CASH_BOOST_ITEM
                // instead of a TB_MENU key.
                if (child.name == "Background_Select_01")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_02")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_03")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_04")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_05")
                {
                    child.gameObject.SetActive(true);
                }
                if (child.name == "Background_Select_06")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_CASH_BOOST_ITEM);
                }
            }


            // These two buttons are hidden on every call, whatever the tab. Anything that shows
            // them must run after this method, or it will be undone the next time a cash tab is
            // picked.
            if (child.name == "Button_05_Push")
            {
                child.gameObject.SetActive(false);
            }

            if (child.name == "Button_06_Push")
            {
                child.gameObject.SetActive(false);
            }

           
        }

    }

    /// <summary>
    /// Redraws the unit bar. It shows the bar, refreshes both slot counters, and highlights the
    /// chosen hero, unit or race tab. The hero and unit tabs toggle the Hero_Select and Unit_Select
    /// markers and the Name_02 key. The five race tabs leave those markers and Name_02 as they
    /// were.
    /// </summary>
    public void Set_Unit_Button_Setting(UNIT_TAB TapType)
    {        
        // Makes the bar visible before its children are updated, so the counters are current when
        // it appears.
        m_N_In_Solider_Bar.gameObject.SetActive(true);
        // Includes inactive descendants, so hidden markers and backgrounds are still reached.
        Transform[] allChildren = m_N_In_Solider_Bar.GetComponentsInChildren<Transform>(true);

        foreach (Transform child in allChildren)
        {

            // The title key is set on every call.
            if (child.name == "Name_01")
            {
                LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_SUB_UNIT);
            }

            // Shows current heroes over the maximum slot count. Example: GetHeroCount returning 3
            // with m_iNowMaxUnitSlot 5 gives "3/5". Because this runs on every call, switching
            // tabs also refreshes the counter.
            if (child.name == "_slot_count1")
            {
                child.GetComponent<UILabel>().text = ArmyManager.instance.GetHeroCount().ToString() + "/" + SettingManager.instance.m_iNowMaxUnitSlot.ToString();
            }

            // Same "count/max" format for ordinary units, with both numbers from ArmyManager. For
            // example, 12 and 20 give "12/20".
            if (child.name == "_slot_count2")
            {
                child.GetComponent<UILabel>().text = ArmyManager.instance.GetUnitCount().ToString() + "/" + ArmyManager.instance.GetUnitMaxCount().ToString();
            }





            // Hero and unit tabs switch off all five race backgrounds, 02 to 06, and swap the
            // Hero_Select and Unit_Select markers. No branch in this method touches
            // Background_Select_01.
            if (TapType == UNIT_TAB.HERO_6_TAB)
            {
                if (child.name == "Background_Select_02")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_03")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_04")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_05")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_06")
                {
                    child.gameObject.SetActive(false);
                }

                // Hero tab: Hero_Select is on and Unit_Select is off, so only one of the two
                // markers shows.
                if (child.name == "Hero_Select")
                {
                    child.gameObject.SetActive(true);
                }
                if (child.name == "Unit_Select")
                {
                    child.gameObject.SetActive(false);
                }
                // The hero tab reuses the TB_HERO key for the sub-title.
                if (child.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_HERO);
                }
            }
            else if (TapType == UNIT_TAB.UNIT_7_TAB)
            {
                if (child.name == "Background_Select_02")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_03")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_04")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_05")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_06")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Hero_Select")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Unit_Select")
                {
                    child.gameObject.SetActive(true);
                }
                if (child.name == "Name_02")
                {
                    // The unit tab reuses the skill menu's TB_SKILL_TAB_UNITS key for its
                    // sub-title.
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_SKILL_TAB_UNITS);
                }
            }
            else if (TapType == UNIT_TAB.HUMAN_1_TAB)
            {
                if (child.name == "Background_Select_02")
                {
                    child.gameObject.SetActive(true);
                }
                if (child.name == "Background_Select_03")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_04")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_05")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_06")
                {
                    child.gameObject.SetActive(false);
                }
            }
            else if (TapType == UNIT_TAB.ELF_2_TAB)
            {
                // Elf tab: only Background_Select_03 is on.
                if (child.name == "Background_Select_02")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_03")
                {
                    child.gameObject.SetActive(true);
                }
                if (child.name == "Background_Select_04")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_05")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_06")
                {
                    child.gameObject.SetActive(false);
                }
            }
            else if (TapType == UNIT_TAB.BEAST_3_TAB)
            {
                // Beast tab: only Background_Select_04 is on.
                if (child.name == "Background_Select_02")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_03")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_04")
                {
                    child.gameObject.SetActive(true);
                }
                if (child.name == "Background_Select_05")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_06")
                {
                    child.gameObject.SetActive(false);
                }
            }
            else if (TapType == UNIT_TAB.DARK_4_TAB)
            {
                // Dark tab: only Background_Select_05 is on.
                if (child.name == "Background_Select_02")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_03")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_04")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_05")
                {
                    child.gameObject.SetActive(true);
                }
                if (child.name == "Background_Select_06")
                {
                    child.gameObject.SetActive(false);
                }
            }
            else if (TapType == UNIT_TAB.ANGLE_5_TAB)
            {
                // Angle tab: only Background_Select_06 is on. An unmatched TapType changes nothing
                // but the title and the two counters.
                if (child.name == "Background_Select_02")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_03")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_04")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_05")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Background_Select_06")
                {
                    child.gameObject.SetActive(true);
                }
            }
           
        }

    }
}

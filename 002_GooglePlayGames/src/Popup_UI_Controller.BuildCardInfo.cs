/*
 * Builds the text for a building's info card from its static table row: a localized function
 * header with a line chosen by building type, then a localized story header with the row's content
 * text. Unlisted building types drop the function section and show only the story.
 */
using UnityEngine;



public partial class Popup_UI_Controller : MonoBehaviour 
{
	private string Setting_Build_CardInfo(int Statat_Number)
	{
		BuildTable table = TableManager.instance.GetBuildTableOnStaticId (Statat_Number);

		string _str = string.Empty;

		_str = _str + LocalizeManager.instance.GetLocalTextLanguage (String_Define.T_String.TB_BUILD_FUNCTION) + "\n";



		//관련 기능 표시.
		if(table.iBuildingType == 4)
		{
			_str += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_FARM_TITLE);
			_str += "\n\n";

		}else if(table.iBuildingType == 2)
		{
			// The building's population value fills the placeholder in the localized
			// max-population line.
			_str += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_MAX_HUMAN_CONTENTS, new object[] { table.iPH_Popul.ToString() } );
			_str += "\n\n";

		}else if(table.iBuildingType == 6)
		{
			//바뀐 Table은 오픈 유닛이 추가 되어있음. 이걸 참조 하여 처리.
			UnitTable unitTable = TableManager.instance.GetUnitTableOnStaticId(table.iOpenUnitID, null);

			// Species checks are independent, and an unmatched species adds no line, though the
			// blank lines below are still appended.
			if(unitTable.iSpeciesType == 1)
			{
				_str += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_HUMAN_INFO);
			}

			if(unitTable.iSpeciesType == 2)
			{
				_str += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_ELEMENTAL_INFO);
			}

			if(unitTable.iSpeciesType == 3)
			{
				_str += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_BEAST_INFO);
			}

			if(unitTable.iSpeciesType == 5)
			{
				_str += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_DEMON_INFO);
			}

			if(unitTable.iSpeciesType == 4)
			{
				_str += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_DIVINE_INFO);
			}
			_str += "\n\n";

		
		}else if(table.iBuildingType == 3)
		{
			// The two placeholders take the formatted produce time and the coin amount.
			_str += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_DELAY_TIME, 
			                                                      new object[] { Total_Scroll_Manager.instance.SetTime_String_Setting(table.iProduceTime), 
																				 table.iGetCoin.ToString() });
			_str += "\n\n";


		}else if(table.iBuildingType == 8)
		{
			_str += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_HELPITEM_INFO_OPTION_SPEED);
			_str += "\n\n";

		}else if(table.iBuildingType == 9)
		{
			_str += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_HELPITEM_INFO_ATTACK_INFO);
			_str += "\n\n";

		}else if(table.iBuildingType == 11)
		{
			_str += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_HELPITEM_INFO_MAGIC_INFO);
			_str += "\n\n";

		}else
		{
			// Resetting here discards the function header already added, so the result starts at
			// the story header.
			_str = string.Empty; 
		}




		_str = _str + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_STORY) + "\n";


		if(table.iBuildingType == 7)
		{
			// Integer division truncates; for example, iProduceTime 150 gives 2, which
			// string.Format places into szContent's first placeholder.
			int iTemp = ( table.iProduceTime / 60 );
			string szTemp = string.Format( table.szContent, iTemp );

			_str += szTemp;
		}else if(table.iBuildingType == 14)
		{
			// szContent's first placeholder takes the jewel open level from SettingManager rather
			// than a table value.
			string szLevel = string.Format( table.szContent, SettingManager.instance.m_iJewelOpenLevel );

			_str += szLevel;
		}else
		{
			// Other types use szContent unformatted, so any braces in it appear literally.
			_str += table.szContent;
		}


		return _str;
	}
}

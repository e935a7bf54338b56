/*
 * Fills one mailbox card from a MailManager.MailDto. SetPostPresentInfo stores the mail and calls
 * Post_Card_Setting, which first destroys item images spawned by the previous fill, then loads the
 * sender's portrait and flag, then picks a layout. Mail type 1 shows the friend-request frame with
 * accept and reject buttons. Otherwise a log-string row looked up by the mail type decides:
 * message types 1 and 4 show the present frame with one reward icon, a title, a formatted log
 * line, an elapsed-time label and an accept button. GetRewardTitle and GetRewardName turn the
 * short reward codes packed into szParam into display text for that log line.
 */
using UnityEngine;
using System.Collections.Generic;

public class Post_Card : MonoBehaviour {

	public GameObject	m_Post_Frame;
	public GameObject	m_Post_Bt_YES;
	public GameObject	m_Post_Bt_NO;
	public GameObject	m_Post_Bt_Delete;
	public GameObject	m_Post_Img;
	public GameObject	m_Post_Flag;
	public GameObject	m_Post_Flag_Image;
	public GameObject	m_Post_Time;
	public GameObject	m_Post_Log;

	public GameObject	m_Post_Present_Frame;
	public GameObject	m_Post_Present_Gem;
	public GameObject	m_Post_Present_Gem_Text;
	public GameObject	m_Post_Present_Mana;
	public GameObject	m_Post_Present_Mana_Text;
	public GameObject	m_Post_Present_Coin;
	public GameObject	m_Post_Present_Coin_Text;
	public GameObject	m_Post_Present_EXP;
	public GameObject	m_Post_Present_EXP_Text;
	public GameObject	m_Post_Present_FP;
	public GameObject	m_Post_Present_FP_Text;
	public GameObject	m_Post_Present_Coupon;
	public GameObject	m_Post_Present_Coupon_Text;
	public GameObject	m_Post_Present_Honor;
	public GameObject	m_Post_Present_Honor_Text;

	public GameObject	m_Post_Item;
	public GameObject	m_Post_ItemCase;

	public GameObject	m_Post_Unit;

	public GameObject	m_Post_Unit_Case1;
	public GameObject	m_Post_Unit_Case2;
	public GameObject	m_Post_Unit_Case3;
	public GameObject	m_Post_Unit_Case4;
	public GameObject	m_Post_Unit_Case5;

	public GameObject	m_Post_Unit_Grade_Star;
	public GameObject	m_Post_Unit_Grade_Star_Blank;

	public GameObject	m_Post_Unit_Level;
	public GameObject	m_Post_Unit_Attribute;
	public GameObject	m_Post_Unit_Img;
	
	public GameObject	m_Post_Info;

	public GameObject	m_Post_Present_Item;
	public GameObject	m_Post_Present_Unit;

	public GameObject	m_Post_Present_Item_Img;
	public GameObject	m_Post_Present_Unit_Img;

	public GameObject	m_Accept_Button;
	public GameObject	m_Accept_Button_Text;

	public GameObject	m_Accept_Send_Button;

	public	GameObject	m_Title;

	public	GameObject	m_Time;
	public	GameObject	m_Log;

	/// <summary>
	/// Last mail passed to SetPostPresentInfo; it starts as an empty DTO, so the field is not null
	/// before the first fill.
	/// </summary>
	public MailManager.MailDto m_MailInfo = new MailManager.MailDto();


	/// <summary>
	/// Item images created by ItemManager under m_Post_ItemCase during the last fill. They are
	/// tracked here so CleareItemImage can destroy them and they do not pile up when the card is
	/// filled again.
	/// </summary>
	List<GameObject>   m_ItemCaseImage = new List<GameObject>();
	
	/// <summary>
	/// Entry point for showing a mail; the card can be filled again with another mail, and each
	/// fill rebuilds the view through Post_Card_Setting.
	/// </summary>
	public void SetPostPresentInfo(MailManager.MailDto mail_info)
	{
		m_MailInfo = mail_info;
		
		Post_Card_Setting(m_MailInfo);
	}

	
	/// <summary>
	/// Destroys every tracked item image and empties the list, so a refilled card shows only the
	/// current reward's item images.
	/// </summary>
	void	CleareItemImage()
	{
		for(int i = 0; i<m_ItemCaseImage.Count; i++)
		{
			Destroy(m_ItemCaseImage[i]);
		}
		
		m_ItemCaseImage.Clear();
	}
	
	void	Post_Card_Setting(MailManager.MailDto Mail_info)
	{
		// Runs before any new item images are added to m_ItemCaseImage; otherwise the new ones
		// would be destroyed along with the old.
		CleareItemImage();
		
		// The sender portrait is set from the hub uid and inflow type on every fill.
		ImageStreamManager.instance.SetFriendImage(m_Post_Img, Mail_info.iFromUserHubUid, Mail_info.iFromUserInflowType);
		
		// The flag image is only set when a country string exists; with null, the flag image from
		// an earlier fill stays as it was.
		if(Mail_info.szFromUserCountry != null)
			ImageStreamManager.instance.SetFlagImage(m_Post_Flag_Image, Mail_info.szFromUserCountry);

		// The log-string row is keyed by the mail type and supplies the format text, the reward
		// title and the message type that chooses the layout below.
		LogStringTable Log_String = TableManager.instance.GetLogStringTableOnStaticId(Mail_info.iMailType);

		// Mail type 1 is a friend request. Both buttons carry the same mail but different function
		// types, and the info panel is bound to the sender's user id and mail id.
		if(Mail_info.iMailType == 1)
		{
            m_Post_Frame.gameObject.SetActive(true);
			m_Post_Present_Frame.gameObject.SetActive(false);
			
			m_Post_Bt_YES.gameObject.SetActive(true);
			m_Post_Bt_YES.GetComponent<Post_Read_Button>().MailInfoSetting(Mail_info);
			m_Post_Bt_YES.GetComponent<Post_Read_Button>().Mail_Func_Type_Setting(MailFucPacket.MAIL_FUNC_TYPE.FRIEND_ACCEPT);

			m_Post_Bt_NO.gameObject.SetActive(true);
			m_Post_Bt_NO.GetComponent<Post_Read_Button>().MailInfoSetting(Mail_info);
			m_Post_Bt_NO.GetComponent<Post_Read_Button>().Mail_Func_Type_Setting(MailFucPacket.MAIL_FUNC_TYPE.FRIEND_REJECT);

			m_Post_Info.gameObject.SetActive(true);
			m_Post_Info.GetComponent<Friend_Info_Controller>().SetFriendUserID(Mail_info.iFromUserId);
			m_Post_Info.GetComponent<Friend_Info_Controller>().SetViewMode(false);
			m_Post_Info.GetComponent<Friend_Info_Controller>().SetMailID(Mail_info.iMailId);

			// Evaluates to a - 2a = -a, where a is receive time minus command time, so the result
			// is command time minus receive time. For receive 1000 and command 1300, a = -300 and
			// Time = -300 + 600 = 300, the age passed to the before-string formatter.
			int Time = (int)(Mail_info.iReceiveTime - UserManager.instance.GetCommandTime()) - (int)(Mail_info.iReceiveTime - UserManager.instance.GetCommandTime()) * 2;

			m_Post_Time.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.GetTime_BeforeString_Setting(Time);
			LocalizeManager.instance.SetLaocalizeFont(m_Post_Time.gameObject);

			string text = string.Empty;

			if(Mail_info.iMailType == 1)
			{
				// The friend-request log format is filled with szParam.
				text = string.Format(Log_String.iLogText, Mail_info.szParam);
			}

			m_Post_Log.GetComponent<UILabel>().text = text;
			LocalizeManager.instance.SetLaocalizeFont(m_Post_Log.gameObject);
		}
		else if(Log_String.iMsgType == 1 || Log_String.iMsgType == 4)
		{
			// Reached only when the mail is not a friend request and the log row's message type is
			// 1 or 4; any other message type skips both branches and leaves the card's frames
			// untouched.
			m_Post_Frame.gameObject.SetActive(false);
			m_Post_Present_Frame.gameObject.SetActive(true);

			// Hides every reward icon first, because a reused card may still show the previous
			// reward. The checks below turn on only the one matching iRewardType, and an unlisted
			// type leaves all icons hidden.
			m_Post_Present_Gem.gameObject.SetActive(false);
			m_Post_Present_Mana.gameObject.SetActive(false);
			m_Post_Present_Coin.gameObject.SetActive(false);
			m_Post_Present_EXP.gameObject.SetActive(false);
			m_Post_Present_Item.gameObject.SetActive(false);
			m_Post_Present_Unit.gameObject.SetActive(false);
			m_Post_Present_Coupon.gameObject.SetActive(false);
			m_Post_Present_FP.gameObject.SetActive(false);
			m_Post_Present_Honor.gameObject.SetActive(false);
				
			if(Mail_info.reward.iRewardType == 1) // 코인 
			{
				m_Post_Present_Coin.gameObject.SetActive(true);
				m_Post_Present_Coin_Text.GetComponent<UILabel>().text = "+" + Mail_info.reward.iCoin.ToString();

			}

			if(Mail_info.reward.iRewardType == 2) // 젬 
			{
				m_Post_Present_Gem.gameObject.SetActive(true);
				m_Post_Present_Gem_Text.GetComponent<UILabel>().text = "+" + Mail_info.reward.iGem.ToString();
			}

			if(Mail_info.reward.iRewardType == 3) // 마나 
			{
				m_Post_Present_Mana.gameObject.SetActive(true);
				m_Post_Present_Mana_Text.GetComponent<UILabel>().text = "+" + Mail_info.reward.iMana.ToString();

			}

			if(Mail_info.reward.iRewardType == 4) // exp  
			{
				m_Post_Present_EXP.gameObject.SetActive(true);
				m_Post_Present_EXP_Text.GetComponent<UILabel>().text = "+" + Mail_info.reward.iExp.ToString();
			}

			if(Mail_info.reward.iRewardType == 12) // 명예 
			{
				m_Post_Present_Honor.gameObject.SetActive(true);
				m_Post_Present_Honor_Text.GetComponent<UILabel>().text = "+" + Mail_info.reward.iTrophy.ToString();
			}

			if(Mail_info.reward.iRewardType == 20) // item
			{
				m_Post_Present_Item.gameObject.SetActive(true);
				
				// The returned image objects are kept in m_ItemCaseImage so the next fill can
				// destroy them.
				m_ItemCaseImage.AddRange (ItemManager.instance.SetItemCaseImage(m_Post_ItemCase.gameObject, Mail_info.reward.item, -30, false, 0));
			}			

			if(Mail_info.reward.iRewardType == 21) // unit
			{
				m_Post_Present_Unit.gameObject.SetActive(true);

				// The frame cases are reset, then only the one for iFrameColor 1 to 5 is shown;
				// any other color value leaves no frame visible.
				m_Post_Unit_Case1.gameObject.SetActive(false);
				m_Post_Unit_Case2.gameObject.SetActive(false);
				m_Post_Unit_Case3.gameObject.SetActive(false);
				m_Post_Unit_Case4.gameObject.SetActive(false);
				m_Post_Unit_Case5.gameObject.SetActive(false);

				// The static unit row drives the image, frame, attribute icon and star rows below.
				UnitTable findUnitInfo = TableManager.instance.GetUnitTableOnStaticId(Mail_info.reward.unit.iStaticUnitId, null);		

				m_Post_Unit_Level.GetComponent<UILabel>().text = Mail_info.reward.unit.iUnitNumber.ToString() + "&";
				ArmyManager.instance.SetUnitImage(m_Post_Unit_Img.transform, findUnitInfo.iID, false);

				if(findUnitInfo.iFrameColor == 1)
				{
					m_Post_Unit_Case1.gameObject.SetActive(true);
				}
				else if(findUnitInfo.iFrameColor == 2)
				{
					m_Post_Unit_Case2.gameObject.SetActive(true);
				}
				else if(findUnitInfo.iFrameColor == 3)
				{
					m_Post_Unit_Case3.gameObject.SetActive(true);
				}
				else if(findUnitInfo.iFrameColor == 4)
				{
					m_Post_Unit_Case4.gameObject.SetActive(true);
				}
				else if(findUnitInfo.iFrameColor == 5)
				{
					m_Post_Unit_Case5.gameObject.SetActive(true);
				}				

				// The true argument includes inactive children, so icons hidden by an earlier fill
				// can be turned back on. Species type n from 1 to 5 shows icon_attribute(n-1) and
				// hides the other four; for example, species 3 shows only icon_attribute2. Other
				// species values leave the icons unchanged.
				Transform[] AttributeChildList =  m_Post_Unit_Attribute.GetComponentsInChildren<Transform>(true);

				foreach(Transform children in AttributeChildList)
				{
					
					if(findUnitInfo.iSpeciesType == 1)
					{
						if(children.name == "icon_attribute0") 
						{
							children.gameObject.SetActive(true);
						}
						
						if(children.name == "icon_attribute1") 
						{
							children.gameObject.SetActive(false);
						}
						
						if(children.name == "icon_attribute2") 
						{
							children.gameObject.SetActive(false);
						}
						
						if(children.name == "icon_attribute3") 
						{
							children.gameObject.SetActive(false);
						}

						
						if(children.name == "icon_attribute4") 
						{
							children.gameObject.SetActive(false);
						}
											
					}
					
					if(findUnitInfo.iSpeciesType == 2)
					{
						if(children.name == "icon_attribute0") 
						{
							children.gameObject.SetActive(false);
						}
						
						if(children.name == "icon_attribute1") 
						{
							children.gameObject.SetActive(true);
						}
						
						if(children.name == "icon_attribute2") 
						{
							children.gameObject.SetActive(false);
						}
						
						if(children.name == "icon_attribute3") 
						{
							children.gameObject.SetActive(false);
						}

						
						if(children.name == "icon_attribute4") 
						{
							children.gameObject.SetActive(false);
						}
					}
					
					if(findUnitInfo.iSpeciesType == 3)
					{
						if(children.name == "icon_attribute0") 
						{
							children.gameObject.SetActive(false);
						}
						
						if(children.name == "icon_attribute1") 
						{
							children.gameObject.SetActive(false);
						}
						
						if(children.name == "icon_attribute2") 
						{
							children.gameObject.SetActive(true);
						}
						
						if(children.name == "icon_attribute3") 
						{
							children.gameObject.SetActive(false);
						}

						
						if(children.name == "icon_attribute4") 
						{
							children.gameObject.SetActive(false);
						}
					}
					
					if(findUnitInfo.iSpeciesType == 4)
					{
						if(children.name == "icon_attribute0") 
						{
							children.gameObject.SetActive(false);
						}
						
						if(children.name == "icon_attribute1") 
						{
							children.gameObject.SetActive(false);
						}
						
						if(children.name == "icon_attribute2") 
						{
							children.gameObject.SetActive(false);
						}
						
						if(children.name == "icon_attribute3") 
						{
							children.gameObject.SetActive(true);
						}

						
						if(children.name == "icon_attribute4") 
						{
							children.gameObject.SetActive(false);
						}
						
					}

					
					if(findUnitInfo.iSpeciesType == 5)
					{

						if(children.name == "icon_attribute0") 
						{
							children.gameObject.SetActive(false);
						}
						
						if(children.name == "icon_attribute1") 
						{
							children.gameObject.SetActive(false);
						}
						
						if(children.name == "icon_attribute2") 
						{
							children.gameObject.SetActive(false);
						}
						
						if(children.name == "icon_attribute3") 
						{
							children.gameObject.SetActive(false);
						}

						
						if(children.name == "icon_attribute4") 
						{
							children.gameObject.SetActive(true);
						}
					}
				
				}
					

				// Finds the child named Grade_star, then among its descendants grade_star_0 to
				// grade_star_10, and shows only the one whose number equals iHeroGrade; for grade
				// 4, only grade_star_4 stays active. A grade outside 0 to 10 hides them all.
				Transform[] Grade_Star =  m_Post_Unit_Grade_Star.GetComponentsInChildren<Transform>(true);

				foreach(Transform children in Grade_Star)
				{
					if(children.name == "Grade_star")
					{
						Transform[] AddChildList =  children.gameObject.GetComponentsInChildren<Transform>(true);

						foreach(Transform children2 in AddChildList)
						{
							for(int i = 0; i<11; i++)
							{
								if(children2.name == "grade_star_" + i.ToString())
								{
									if(i == findUnitInfo.iHeroGrade)
									{
										children2.gameObject.SetActive(true);
									}
									else
									{
										children2.gameObject.SetActive(false);
									}
								}
							}
						}
					}
				}
				

				// Same scheme for the blank star row, keyed by iHeroGradeMax instead of
				// iHeroGrade.
				Transform[] Grade_Blank_Star =  m_Post_Unit_Grade_Star_Blank.GetComponentsInChildren<Transform>(true);

				foreach(Transform children in Grade_Blank_Star)
				{
					if(children.name == "Grade_star_blank")
					{
						Transform[] AddChildList =  children.gameObject.GetComponentsInChildren<Transform>(true);

						foreach(Transform children2 in AddChildList)
						{
							for(int i = 0; i<11; i++)
							{
								if(children2.name == "grade_star_" + i.ToString())
								{
									if(i == findUnitInfo.iHeroGradeMax)
									{
										children2.gameObject.SetActive(true);
									}
									else
									{
										children2.gameObject.SetActive(false);
									}
								}
							}
						}
					}
				}
			}


			if(Mail_info.reward.iRewardType == 11) // FP
			{
				m_Post_Present_FP.gameObject.SetActive(true);
				m_Post_Present_FP_Text.GetComponent<UILabel>().text = "+" + Mail_info.reward.iFriendshipPoint.ToString();

			}

			if(Mail_info.reward.iRewardType == 10) // Coupon
			{
				m_Post_Present_Coupon.gameObject.SetActive(true);
				m_Post_Present_Coupon_Text.GetComponent<UILabel>().text = "+" + Mail_info.reward.iCoupon.ToString();
			}
			
			// The title defaults to the log row's reward title; mail type 0 overrides it below
			// with the first part of szParam.
			m_Title.GetComponent<UILabel>().text = Log_String.iRewardTitle;
			LocalizeManager.instance.SetLaocalizeFont(m_Title.gameObject);

			string text = string.Empty;

			// Message type 1 formats the log text per mail type; message type 4 falls to the else
			// branch and shows the log text unchanged.
			if(Log_String.iMsgType == 1)
			{
				if(Mail_info.iMailType == 0)
				{
					// For type 0, szParam is title and body separated by ';'. At least two parts
					// are needed, or indexing part 1 throws.
					string[] strMailData = Mail_info.szParam.Split(';');
					m_Title.GetComponent<UILabel>().text = strMailData[0].ToString();
					text = strMailData[1].ToString();
				}

				if(Mail_info.iMailType == 2)
				{
					text = string.Format(Log_String.iLogText, Mail_info.szNickname);
				}

				if(Mail_info.iMailType == 3)
				{
					text = string.Format(Log_String.iLogText, Mail_info.szParam);
				}

				if(Mail_info.iMailType == 4)
				{
					// Types 4, 8 and 9 pack three ';' parts: a format argument, a reward code and
					// an amount or id. For example, X;c;500 yields X, the localized coin name and
					// 500 as format arguments 0, 1 and 2.
					string[] szMailData = Mail_info.szParam.Split(';');
					string Reward_Title = GetRewardTitle(szMailData[1]);
					string Reward_Name = GetRewardName(szMailData[1], szMailData[2]);
					text = string.Format(Log_String.iLogText, szMailData[0], Reward_Title, Reward_Name); 
				}

				if(Mail_info.iMailType == 5)
				{
					text = string.Format(Log_String.iLogText, Mail_info.szParam);
				}

				if(Mail_info.iMailType == 6)
				{
					string[] szMailData = Mail_info.szParam.Split(';');
					// Part 0 is an arena id converted to int; the arena's name and part 1 fill the
					// format.
					ArenaTable findInfo = TableManager.instance.GetArenaTableOnStaticID(System.Convert.ToInt32(szMailData[0]));
					text = string.Format(Log_String.iLogText, findInfo.szArenaName, szMailData[1]); 
				}

				if(Mail_info.iMailType == 7)
				{
					text = string.Format(Log_String.iLogText, Mail_info.szParam);
				}

				if(Mail_info.iMailType == 8)
				{
					string[] szMailData = Mail_info.szParam.Split(';');
					string Reward_Title = GetRewardTitle(szMailData[1]);
					string Reward_Name = GetRewardName(szMailData[1], szMailData[2]);
					text = string.Format(Log_String.iLogText, szMailData[0], Reward_Title, Reward_Name); 
				}

				if(Mail_info.iMailType == 9)
				{
					string[] szMailData = Mail_info.szParam.Split(';');
					string Reward_Title = GetRewardTitle(szMailData[1]);
					string Reward_Name = GetRewardName(szMailData[1], szMailData[2]);
					text = string.Format(Log_String.iLogText, szMailData[0], Reward_Title, Reward_Name); 
				}

				if(Mail_info.iMailType == 10)
				{
					text = string.Format(Log_String.iLogText, Mail_info.szParam);
				}

				if(Mail_info.iMailType == 11)
				{
					text = string.Format(Log_String.iLogText, Mail_info.szParam);
				}

				// Types 12, 13, 15, 16, 17 and 19 use the log text as it is, with no format
				// arguments.
				if(Mail_info.iMailType == 12 || Mail_info.iMailType == 13)
				{
					text = Log_String.iLogText;
				}

				if(Mail_info.iMailType == 14 || Mail_info.iMailType == 18)
				{
					text = string.Format(Log_String.iLogText, Mail_info.szParam);
				}

				if(Mail_info.iMailType == 15 || Mail_info.iMailType == 16 || Mail_info.iMailType == 17 || Mail_info.iMailType == 19)
				{
					text = Log_String.iLogText;
				}

				if(Mail_info.iMailType == 20)
				{
					// For type 20, szParam is the numeric key used to look up the collection row
					// whose type fills the format.
					int		iData = System.Convert.ToInt32(Mail_info.szParam);
					CollectionTable	find_Info = TableManager.instance.GetCollectionTableMap()[iData];


					text = string.Format(Log_String.iLogText, find_Info.szType); 
				}

			}
			else
			{
				text = Log_String.iLogText;
			}
			
			m_Log.GetComponent<UILabel>().text = text;
			LocalizeManager.instance.SetLaocalizeFont(m_Log.gameObject);

			// Same elapsed-time calculation as in the friend-request branch.
			int Time = (int)(Mail_info.iReceiveTime - UserManager.instance.GetCommandTime()) - (int)(Mail_info.iReceiveTime - UserManager.instance.GetCommandTime()) * 2;

			m_Time.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.GetTime_BeforeString_Setting(Time);
			LocalizeManager.instance.SetLaocalizeFont(m_Time.gameObject);

			// The accept button receives the mail so it can act on it; its label is set through a
			// localization key rather than plain text.
			m_Accept_Button.GetComponent<Friend_Present_Get_Button>().SetMailInfo(Mail_info);


			LocalizeManager.instance.SetLocalTextKey(m_Accept_Button_Text.gameObject, String_Define.T_String.TB_SOCIAL_ACCEPT);
		}

	}
	
	/// <summary>
	/// Maps a one-letter reward code to a currency name. The letters c, g, m, e, p, f and h pick
	/// the localized coin, gem, mana, exp, coupon, friend-point and honor-point strings, and b
	/// gives the literal JEWEL. The whole string must match, so an item or unit code such as i1005
	/// returns an empty string.
	/// </summary>
	public	string	GetRewardTitle(string sztext)
	{
		LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_HONORPOINT);
		
		string szData = string.Empty;
		
		if(sztext == "c")
			szData = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_COIN);
		if(sztext == "g")
			szData = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_GEM);
		if(sztext == "m")
			szData = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_MANA);
		if(sztext == "e")
			szData = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_QUEST_REWARD_EXP);
		if(sztext == "p")
			szData = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_COUPON);
		if(sztext == "f")
			szData = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_FRIENDPOINT);
		if(sztext == "h")
			szData = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_HONORPOINT);

		if(sztext == "b")
			szData = "JEWEL";
				
		return szData;
	}


	/// <summary>
	/// Turns a reward code and its second field into display text. For the currency letters the
	/// result is szIndex unchanged. For i and u, the digits after the letter are an id (i1005 gives
	/// 1005), and the name comes from a table instead. szTitle must be non-empty, since
	/// Substring(0,1) throws on an empty string.
	/// </summary>
	public	string	GetRewardName(string szTitle, string szIndex)
	{
		string firstalplabat = szTitle.ToString().Substring(0,1);
		string szData = string.Empty;

		if(firstalplabat == "c")
			szData = szIndex;
		if(firstalplabat == "g")
			szData = szIndex;
		if(firstalplabat == "m")
			szData = szIndex;
		if(firstalplabat == "e")
			szData = szIndex;
		if(firstalplabat == "p")
			szData = szIndex;
		if(firstalplabat == "f")
			szData = szIndex;
		if(firstalplabat == "h")
			szData = szIndex;
		if(firstalplabat == "i")
		{
			int Subject_Length = szTitle.ToString().Length;
			int iItemStaticID = System.Convert.ToInt32(szTitle.ToString().Substring(1,Subject_Length-1));
			int iData = System.Convert.ToInt32(iItemStaticID);
			
			// Ids above SettingManager's m_ItemCutNumber are looked up in the drop-item cache and
			// the rest in the use-item table; both supply the shown name.
			if(iData > SettingManager.instance.m_ItemCutNumber)
			{
				ItemManager.DropItemTable iteminfo = ItemManager.instance.FindDropItemCacheInfo(iData);
				
				szData = iteminfo.szName;
			}
			else
			{
				UseItemTable iteminfo = TableManager.instance.GetUseItemTableOnStaticId(iData);
				
				szData = iteminfo.szName;
			}
			
		}


		if(firstalplabat == "u")
		{
			int Subject_Length = szTitle.ToString().Length;
			int iItemStaticID = System.Convert.ToInt32(szTitle.ToString().Substring(1,Subject_Length-1));
			int iData = System.Convert.ToInt32(iItemStaticID);

			UnitTable iteminfo = TableManager.instance.GetUnitTableOnStaticId(iData, null);
			
			szData = iteminfo.szName;
		}	

		// Only the exact code b yields JEWEL; a longer code starting with b matches no branch and
		// returns an empty string.
		if(szTitle == "b")
			szData = "JEWEL";

		return	szData;
	}
}

/*
 * Fills a friend profile popup from one Friend_Detail_Info. Awake sets the fixed captions through
 * LocalizeManager keys. ViewFriendInfo then writes flag, nickname, level, arena win/loss and
 * portrait, places the friend's equipped items into child slots matched by item type, instantiates
 * a hero card under ObjUnitInfo, shows the delete or the add button depending on friendship, and
 * fills rank and class rows. The friend's ranking list is loaded into the shared RankingManager
 * first, and the rank values shown are then read back from that manager.
 */
using UnityEngine;

public class Friend_Info_Popup : MonoBehaviour {

    public GameObject ObjUserProfile;
    public GameObject ObjConturyText;
    public GameObject ObjFlag;
    public GameObject ObjHubIDText;
    public GameObject ObjHubID;
    public GameObject ObjLevelText;
	public GameObject ObjLevel;
	public GameObject ObjTotalWinLoseText;
    public GameObject ObjTotalWinLose;
    public GameObject ObjItemList;
    public GameObject ObjTarenText;
    public GameObject ObjTarenRank;
    public GameObject ObjTarenClass;
    public GameObject ObjLorensiaText;
    public GameObject ObjLorensiaRank;
    public GameObject ObjLorensiaClass;
    public GameObject ObjTroopsText;
    public GameObject ObjTroopsRank;
    public GameObject ObjTroopsClass;
    public GameObject ObjDeletFriend;
    public GameObject ObjDeleteText;
    public GameObject ObjAddFriend;
    public GameObject ObjAddText;
    public GameObject ObjSelectMark;
    public GameObject ObjUnitInfo;
    public GameObject ObjTip;
    public GameObject ObjRankImg;
    public GameObject z_back;

    void Awake()
    {
        // The level caption is a fixed string, not a localization key like the other captions.
        ObjLevelText.GetComponent<UILabel>().text = "LEVEL";
        LocalizeManager.instance.SetLocalTextKey(ObjConturyText.gameObject, String_Define.T_String.TB_FRIEND_INFO_CONTURY);
        LocalizeManager.instance.SetLocalTextKey(ObjHubIDText.gameObject, String_Define.T_String.TB_FRIEND_INFO_HUBID);
        LocalizeManager.instance.SetLocalTextKey(ObjTotalWinLoseText.gameObject, String_Define.T_String.TB_FRIEND_INFO_TOTALWINLOSE);
        LocalizeManager.instance.SetLocalTextKey(ObjTarenText.gameObject, String_Define.T_String.TB_FREIND_INFO_TAREN);
        LocalizeManager.instance.SetLocalTextKey(ObjLorensiaText.gameObject, String_Define.T_String.TB_FRIEND_INFO_LORENSIA);
        LocalizeManager.instance.SetLocalTextKey(ObjTroopsText.gameObject, String_Define.T_String.TB_FRIEND_INFO_BAREN);
        LocalizeManager.instance.SetLocalTextKey(ObjDeleteText.gameObject, String_Define.T_String.TB_POPUP_FRIEND_DELETE_SUBJECT);
        LocalizeManager.instance.SetLocalTextKey(ObjAddText.gameObject, String_Define.T_String.TB_FRIEND_INFO_ADD);
        LocalizeManager.instance.SetLocalTextKey(ObjTip.gameObject, String_Define.T_String.TB_FREIND_INFO_TIP);
    }

    public void ViewFriendInfo(FriendManager.Friend_Detail_Info friendInfo, bool bViewRank)
    {
        ImageStreamManager.instance.SetFlagImage(ObjFlag.gameObject, friendInfo.szCountry);
        ObjHubID.GetComponent<UILabel>().text = friendInfo.szNickname;
        ObjLevel.GetComponent<UILabel>().text = friendInfo.iUserLevel.ToString();
        LocalizeManager.instance.SetLaocalizeFont(ObjHubID.gameObject);

        // The win/loss label uses a format key filled with the friend's arena win and loss counts.
        LocalizeManager.instance.SetLocalTextKey(ObjTotalWinLose.gameObject, String_Define.T_String.TB_BATTLE_USER_CARD_INFO_WIN_LOSE, friendInfo.iWinCountInArena, friendInfo.iLoseCountInArena);
        LocalizeManager.instance.SetLaocalizeFont(ObjTotalWinLose.gameObject);

        ImageStreamManager.instance.SetFriendImage(ObjUserProfile.gameObject, friendInfo.hub_uid, friendInfo.iInflowType);

        // Each equipped item's drop table entry supplies a type number that picks the child slots,
        // e.g. type 3 targets the child named "Item3" and hides "back3".
        for (int iCount = 0; iCount < friendInfo.enemyItem_list.Count; iCount++)
        {
            ItemManager.DropItemTable Itemtable = ItemManager.instance.FindDropItemCacheInfo(friendInfo.enemyItem_list[iCount].iStaticItemId);

            // The child list is fetched again for each item; every child with a matching name is
            // updated, and inactive children are not included by this overload.
            Transform[] children = transform.GetComponentsInChildren<Transform>();
            foreach (Transform child in children)
            {
                if (child.name == "Item" + Itemtable.iType.ToString())
                {
                    // Only the id, mastery and both enchant lists are copied from the friend's
                    // item into a new ItemDto for the slot image.
                    ItemManager.ItemDto ItemInfo = new ItemManager.ItemDto();
                    ItemInfo.iStaticItemId = friendInfo.enemyItem_list[iCount].iStaticItemId;
                    ItemInfo.iItemMastery = friendInfo.enemyItem_list[iCount].iItemMastery;
                    ItemInfo.iEnchantStaticItemIdList = friendInfo.enemyItem_list[iCount].iEnchantStaticItemIdList;
                    ItemInfo.iHiddenEnchantStaticItemIdList = friendInfo.enemyItem_list[iCount].iHiddenEnchantStaticItemIdList;

                    ItemManager.instance.SetItemCaseImage(child.gameObject, ItemInfo, -30, false, 0);
                }
                // The background child for that type is hidden whenever the friend has an item of
                // that type.
                if (child.name == "back" + Itemtable.iType.ToString())
                {
                    child.gameObject.SetActive(false);
                }
            }
        }

        ObjSelectMark.SetActive(false);
        // A new card is instantiated on each call and parented under ObjUnitInfo; because setting
        // transform.parent keeps world coordinates, the prefab's local position and scale are
        // reapplied afterwards.
        GameObject HeroCard = Resources.Load("Prefab/UI/Card_Prefab/[Card]43_Hero_(fix)") as GameObject;
        GameObject HeroPrefab_Card = Instantiate(HeroCard, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        HeroPrefab_Card.transform.parent = ObjUnitInfo.transform;

        HeroPrefab_Card.transform.localPosition = HeroCard.gameObject.transform.localPosition;
        HeroPrefab_Card.transform.localScale = HeroCard.gameObject.transform.localScale;

        ArmyManager.UnitDto tempUnitInfo = friendInfo.UnitInfo;
        HeroPrefab_Card.GetComponent<Hero_Card>().SetBattleHeroInfo(tempUnitInfo, true);
        // Friends get the delete button and the standard tip; others get the add button and the
        // accept tip. Both buttons receive the whole detail info.
        if(friendInfo.bFriend)
        {
            ObjDeletFriend.SetActive(true);
            ObjDeletFriend.GetComponent<Friend_Alliance_Delete_Button>().SetFriendUserID(friendInfo);
            ObjAddFriend.SetActive(false);
            LocalizeManager.instance.SetLocalTextKey(ObjTip.gameObject, String_Define.T_String.TB_FREIND_INFO_TIP);
        }
        else
        {
            ObjDeletFriend.SetActive(false);
            ObjAddFriend.SetActive(true);
            ObjAddFriend.GetComponent<Friend_Alliance_Add_Button>().SetFriendUserID(friendInfo);
            LocalizeManager.instance.SetLocalTextKey(ObjTip.gameObject, String_Define.T_String.TB_FRIEND_INFO_FRIEND_ACCEPT);
        }

        // The GetMyArenaRank and GetArenaTotalRanker reads below come from RankingManager after
        // this list is set into it.
        RankingManager.instance.SetComeInBattleUserRankList(friendInfo.userRanking_list);
        // Arena 1: a rank of 0 shows "-", any other rank shows its number; the class icon is given
        // the rank and that arena's total ranker count.
        int iRank = RankingManager.instance.GetMyArenaRank(1);
        if (iRank == 0)
        {
            ObjTarenRank.GetComponent<UILabel>().text = "-";
        }
        else
        {
            ObjTarenRank.GetComponent<UILabel>().text = iRank.ToString();
        }
        RankingManager.instance.ViewArenaClass(ObjTarenClass.gameObject, RankingManager.instance.GetMyArenaRank(1), RankingManager.instance.GetArenaTotalRanker(1));

        // Arena 2 follows the same rule for its rank label.
        iRank = RankingManager.instance.GetMyArenaRank(2);
        if (iRank == 0)
        {
            ObjLorensiaRank.GetComponent<UILabel>().text = "-";
        }
        else
        {
            ObjLorensiaRank.GetComponent<UILabel>().text = iRank.ToString();
        }

        // Rank view runs after the friend branch so it overrides it: both friend buttons are
        // hidden and the tip switches to the rank key.
        if (bViewRank)
        {
            ObjAddFriend.gameObject.SetActive(false);
            ObjDeletFriend.gameObject.SetActive(false);

            ObjRankImg.gameObject.SetActive(true);
            LocalizeManager.instance.SetLocalTextKey(ObjTip.gameObject, String_Define.T_String.TB_FRIEND_INFO_RANK);
        }
        else
        {
            ObjRankImg.gameObject.SetActive(false);
        }
        z_back.gameObject.SetActive(true);
        // The third row always shows "-" and a class for rank 0 of 0.
        RankingManager.instance.ViewArenaClass(ObjLorensiaClass.gameObject, RankingManager.instance.GetMyArenaRank(2), RankingManager.instance.GetArenaTotalRanker(2));
        ObjTroopsRank.GetComponent<UILabel>().text = "-";
        RankingManager.instance.ViewArenaClass(ObjTroopsClass.gameObject, 0, 0);
    }
}

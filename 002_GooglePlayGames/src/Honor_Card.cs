/*
 * Builds one trophy-shop product card. SetItemInfo stores the product, copies the player's level,
 * coin, gem and trophy totals, and passes the item id, trophy price and product id to a sibling
 * Honor_Controller. It then calls Honor_Item_Card_Setting, which redraws the icon, name, stat line
 * and price. Static ids above SettingManager's m_ItemCutNumber are drawn as drop items with a stat
 * line; all others get an empty info label. The price turns red when the stored trophy total is
 * below it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Honor_Card : MonoBehaviour
{
    public GameObject m_ObjName;
    public GameObject m_Info;

    public GameObject m_Coin;

    public GameObject m_Icon;

    /// <summary>
    /// The product last given to SetItemInfo. Honor_Item_Card_Setting reads only this field, so
    /// calling it first draws the default empty DTO.
    /// </summary>
    public CashManager.TrophyProductDto m_TrophyShopTable = new CashManager.TrophyProductDto();

    /// <summary>
    /// Icon objects returned by SetItemCaseImage. They are kept so that ClearItemCaseImage can
    /// remove them before the next redraw.
    /// </summary>
    List<GameObject> m_ItemCaseImage = new List<GameObject>();

    private int My_Level;
    private int My_Coin;
    private int My_Gem;

    /// <summary>
    /// Copied from UserManager in SetItemInfo. The price colour uses this copy, so it only changes
    /// when SetItemInfo runs again.
    /// </summary>
    private int UserTrophyPoint = 0;
    private int UserArenaWinPoint = 0;

    /// <summary>
    /// GetComponentsInChildren also returns m_Icon's own transform, so every object under the icon
    /// is destroyed unless it is named "_icon", and so is m_Icon itself. Unity defers Destroy to
    /// the end of the frame. A null item leaves the icon empty.
    /// </summary>
    public void SetMovingCaseInfo(ItemManager.ItemDto Item_Info)
    {
        Transform[] m_Child = m_Icon.GetComponentsInChildren<Transform>();

        foreach (Transform _Child in m_Child)
        {
            if (_Child.name != "_icon")
            {
                Destroy(_Child.gameObject);
            }
        }

        if (Item_Info != null)
        {
            m_ItemCaseImage.AddRange(ItemManager.instance.SetItemCaseImage(m_Icon.gameObject, Item_Info, -10, false));
        }
    }

    public void SetItemInfo(CashManager.TrophyProductDto Item_Info)
    {
        m_TrophyShopTable = Item_Info;

        My_Level = Game_Ui_Controller.instance.GetLevel();
        My_Coin = Game_Ui_Controller.instance.GetCoin();
        My_Gem = Game_Ui_Controller.instance.GetGem();

        UserTrophyPoint = UserManager.instance.UserInfoValue.iTrophy;

        // Each of these calls does its own GetComponent, so an Honor_Controller must sit on the
        // same GameObject.
        GetComponent<Honor_Controller>().Set_Honor_Item_Static_ID(m_TrophyShopTable.iStaticItemId);
        GetComponent<Honor_Controller>().Set_Honor_Buy_Point(m_TrophyShopTable.iTrophyPrice);
        GetComponent<Honor_Controller>().Set_Honor_ID(m_TrophyShopTable.iStaticTrophyProductId);

        Honor_Item_Card_Setting();
    }

    public void Honor_Item_Card_Setting()
    {
        //m_TrophyShopTable.iTrophyPrice 트로피 샵에 들어가는 가격

        int iTrophy_Item_Id = m_TrophyShopTable.iStaticItemId;

        // The test is strict: with a cut of 1000, id 1001 takes the drop-item path and id 1000
        // takes the else path.
        if (m_TrophyShopTable.iStaticItemId > SettingManager.instance.m_ItemCutNumber)
        {
            // Only iCategory is read from this entry, to build the stat line.
            ItemManager.DropItemTable Drop_Item_Table = ItemManager.instance.FindDropItemCacheInfo(m_TrophyShopTable.iStaticItemId);
            ItemManager.instance.ClearItemCaseImage(m_ItemCaseImage);

            // A fresh DTO with only the static id set, so the name and icon describe the base item
            // and not an owned copy.
            ItemManager.ItemDto _CardInfo = new ItemManager.ItemDto();
            _CardInfo.iStaticItemId = m_TrophyShopTable.iStaticItemId;

            m_ItemCaseImage.AddRange(ItemManager.instance.SetItemCaseImage(m_Icon.gameObject, _CardInfo, -10, false));

            // With 500 trophies and a price of 600, the label shows "[FF0000]600", which UILabel
            // draws in red.
            if (UserTrophyPoint >= m_TrophyShopTable.iTrophyPrice)
            {
                m_Coin.GetComponent<UILabel>().text = m_TrophyShopTable.iTrophyPrice.ToString();
            }
            else
            {
                m_Coin.GetComponent<UILabel>().text = "[FF0000]" + m_TrophyShopTable.iTrophyPrice.ToString();
            }

            m_ObjName.GetComponent<UILabel>().text = ItemManager.instance.GetItemName(_CardInfo);
            LocalizeManager.instance.SetLaocalizeFont(m_ObjName);

            m_Info.GetComponent<UILabel>().text = ItemManager.instance.GetItemMainStatue(_CardInfo, Drop_Item_Table.iCategory, "+");
            LocalizeManager.instance.SetLaocalizeFont(m_Info);
        }
        else
        {
            UseItemTable Table = TableManager.instance.GetUseItemTableOnStaticId(iTrophy_Item_Id);
            ItemManager.instance.ClearItemCaseImage(m_ItemCaseImage);

            ItemManager.ItemDto _CardInfo = new ItemManager.ItemDto();
            _CardInfo.iStaticItemId = m_TrophyShopTable.iStaticItemId;

            m_ItemCaseImage.AddRange(ItemManager.instance.SetItemCaseImage(m_Icon.gameObject, _CardInfo, -10, false));

            m_ObjName.GetComponent<UILabel>().text = ItemManager.instance.GetItemName(_CardInfo);
            LocalizeManager.instance.SetLaocalizeFont(m_ObjName);

            // Non-drop items show no stats. The label is blanked so text from a previously shown
            // product doesn't remain.
            m_Info.GetComponent<UILabel>().text = "";

            if (UserTrophyPoint >= m_TrophyShopTable.iTrophyPrice)
            {
                m_Coin.GetComponent<UILabel>().text = m_TrophyShopTable.iTrophyPrice.ToString();
            }
            else
            {
                m_Coin.GetComponent<UILabel>().text = "[FF0000]" + m_TrophyShopTable.iTrophyPrice.ToString();
            }
        }
    }
}

/*
 * Runs the enchant tutorial as a script. Table rows whose id matches the current tutorial type are
 * collected in order and stepped through by index in ProcessTutorial. Depending on its command, a
 * row advances on its own (delays, hiding text, guide and touch markers), waits for a tap routed
 * through NextTutorial (dialogue, narration, user-touch steps), or ends the tutorial and sends the
 * clear reward. User-touch steps are sent by step id to ItemEnchantManager, which drives the
 * actual enchant screen. Popups that the manager opens are closed from NextTutorial by checking
 * the popup mode. m_TouchPossible, m_Narration and m_PopupOpen decide when a tap is accepted.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

public class Tutorial_ItemEnchant : MonoBehaviour {
  //------ Global Class ---------//
#region Global_Class_Instance
  ItemEnchantController ItemEnchantContoller;
  TutorialQuickInfo TutorialController;
#endregion

  //------ Global Values ---------//
#region Global_Values
  int m_TutorialProgress = 0;
  /// <summary>
  /// Command of the current row, copied in ProcessTutorial. NextTutorial uses it to decide what a
  /// tap does; it is set to NONE to ignore taps while an enchant result plays.
  /// </summary>
  int m_TutorialTouchEvent = 0;
  /// <summary>
  /// Set by the first tap on a user-touch row. Button steps act only while it is true; selection
  /// steps clear it before moving on.
  /// </summary>
  bool m_PopupOpen = false;
  /// <summary>
  /// True for half a second after a line or narration appears, so one tap cannot skip text that was
  /// just shown.
  /// </summary>
  bool m_Narration = false;
  /// <summary>
  /// Set from outside through SetJewelEffect. While true, a tap finishes the jewel enchant effect
  /// and continues the tutorial.
  /// </summary>
  bool m_JewelEffect = false;
#endregion

  //------ Global List ---------//
#region Global_List
  List<TutorialQuickTable> TutorialQuickTable = new List<TutorialQuickTable>();
#endregion

  //------ Tutorial enum_process---------//
#region Tutorial_TouchPossible
  bool m_TouchPossible = true;
#endregion

  //------ Tutorial enum_TouchEvent---------//
#region Tutorial_enum_TouchEvent
  public enum ITEMENCHANT_TOUCHSTEP {
    NONE = 0,

    UPGRADEITEM_SELECTED = 100,
    SUCCESSITEM_SELECTED = 200,
    ITEMENCHANT_BTN_SUCCESS = 300,
    FAILITEM_SELECTED = 400,
    ITEMENCHANT_BTN_FAIL = 500,
    GEMITEM_SELECTED = 600,
    GEMIENCHANT_BTN_SUCCESS = 700
  }

  public enum JEWELENCHANT_TOUCHSTEP {
    NONE = 0,

    JEWELITEM_SELECTED = 100,
    JEWELITEM_MATERIAL_ADD = 200,
    JEWELITEM_MATERIAL_COMFIRM = 300,
    JEWELITEM_MATERIAL_ADD2 = 400,
    JEWELITEM_MATERIAL_COMFIRM2 = 500,
    JEWELENCHANT_BTN_SUCCESS = 600,
    JEWELRESET_BTN = 700
  }
#endregion

  //------ Tutorial enum_ItemType---------//
#region Tutorial_enum_ItemType
  public enum TUTORIAL_ITEM {
    SELECTEDITEM = 0,
    SUCCESSITEM = 1,
    FAILITEM = 1,
    GEMITEM = 1
  }

  /// <summary>
  /// Tutorial item indices for the jewel enchant manager: the item being enchanted and two material
  /// slots.
  /// </summary>
  public enum TUTORIAL_ITEM_JEWEL {
    SELECTEDITEM = 0,
    MATERAILSLOT1 = 1,
    MATERAILSLOT2 = 2,
  }
#endregion

#region Local_Default
  // Use this for initialization
  void Awake() {
    SetTutorialController();
  }

  /// <summary>
  /// Both references come from the ItemEnchantController on this object; the TutorialQuickInfo
  /// comes from that controller's m_ObjTutorial. Everything else here depends on them, which is why
  /// Awake calls this method.
  /// </summary>
  void SetTutorialController() {
    TutorialController = GetComponent<ItemEnchantController>().m_ObjTutorial.GetComponent<TutorialQuickInfo>();
    ItemEnchantContoller = GetComponent<ItemEnchantController>();
  }

  public void SetTutotrial(bool _Visible) {
    if (TutorialController != null) {
      TutorialController.SetTutorialView(_Visible);
    }
  }

  /// <summary>
  /// Does nothing for type NONE. Otherwise it appends the rows whose iID equals the type (for
  /// example 2 for JEWELENCHANT) and starts running from the current index.
  /// </summary>
  public void SettingTutorialList() {
    if(TutorialController.GetTutorialType() != TutorialQuickInfo.TUTORIAL_TYPE.NONE) {
      List<TutorialQuickTable> _TutorailListTmp = TableManager.instance.GetTutorialQuickList();

      for (int i = 0; i < _TutorailListTmp.Count; ++i) {
        if (_TutorailListTmp[i].iID == (int)TutorialController.GetTutorialType()) {
          TutorialQuickTable.Add(_TutorailListTmp[i]);
        }
      }

      StartCoroutine(ProcessTutorial());
    }
  }
  #endregion


#region Tutorial_Process
  /// <summary>
  /// Tap handler. On a line or narration row it advances one row, unless the half-second block is
  /// active. On a user-touch row, the first tap consumes the step; later taps close whichever
  /// enchant popup is showing, identified by its popup mode.
  /// </summary>
  public void NextTutorial() {
    if (m_TouchPossible == true && (m_TutorialTouchEvent == (int)TutorialQuickInfo.TUTORIAL_COMMAND.NARRATION || m_TutorialTouchEvent == (int)TutorialQuickInfo.TUTORIAL_COMMAND.LINES)) {
      if (m_Narration == false) {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        m_TutorialProgress++;
        StartCoroutine(ProcessTutorial());
      }
    } else if (m_TouchPossible == true && m_TutorialTouchEvent == (int)TutorialQuickInfo.TUTORIAL_COMMAND.USERTOUCH) {
      // The row is read before the index is incremented, so the step id comes from the user-touch
      // row itself.
      TutorialQuickTable _TutorialTable = TutorialQuickTable[m_TutorialProgress];

      if (_TutorialTable != null) {
        if (m_PopupOpen == false) {
          Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
          // The flag is set before dispatching. Button steps check it before opening a warning;
          // selection steps clear it and go straight to the next row.
          m_PopupOpen = true;
          m_TutorialProgress++;
          ProcessTouchTutorial(_TutorialTable.iTutorialStep);
        } else if (Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.ITEM_ENCHANT_SUCCESS_POPUP) {
          Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
          m_PopupOpen = false;
          Ui_Link.instance.Destroy_Popup_Card();
          Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);
          AndroidBackBtnManager.instance.SetBtnIdxInit();
          Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL);
          m_TutorialTouchEvent = (int)TutorialQuickInfo.TUTORIAL_COMMAND.NONE;
          ItemEnchantManager.instance.GetController().PopupAfterSuccessEffect();
        } else if (Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.ITEM_ENCHANT_FAIL_POPUP) {
          Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
          m_PopupOpen = false;
          Ui_Link.instance.Destroy_Popup_Card();
          Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);
          AndroidBackBtnManager.instance.SetBtnIdxInit();
          Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL);
          m_TutorialTouchEvent = (int)TutorialQuickInfo.TUTORIAL_COMMAND.NONE;
          ItemEnchantManager.instance.GetController().PopupAfterFailEffect();
        } else if (Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.ITEMENCHANT_GEM_WARN) {
          Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
          Ui_Link.instance.Destroy_Popup_Card();
          Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);
          AndroidBackBtnManager.instance.SetBtnIdxInit();
          Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL);
          ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_GEM_POSSIBLE, null, ITEMENCHANT_TOUCHSTEP.GEMIENCHANT_BTN_SUCCESS, JEWELENCHANT_TOUCHSTEP.NONE);
        } else if (Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.ITEMENCHANT_JEWEL_WARN) {
          Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
          Ui_Link.instance.Destroy_Popup_Card();
          Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);
          AndroidBackBtnManager.instance.SetBtnIdxInit();
          Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL);
          ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_ENCHANT_POSSIBLE, null, ITEMENCHANT_TOUCHSTEP.NONE, JEWELENCHANT_TOUCHSTEP.JEWELENCHANT_BTN_SUCCESS);
        } else if(m_JewelEffect == true) {
          Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
          ItemEnchantManager.instance.SetEffect(false);

          if (ItemEnchantManager.instance.GetController() != null) {
            ItemEnchantManager.instance.GetController().DestroyJewelEnchantEffect();
          }
          ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_ENCHANT_SUCCESS, ItemEnchantManager.instance.GetJewelEnchantManager().GetTutorialItem((int)TUTORIAL_ITEM_JEWEL.SELECTEDITEM), ITEMENCHANT_TOUCHSTEP.NONE, JEWELENCHANT_TOUCHSTEP.NONE);
          ItemEnchantManager.instance.GetTutorialController().SetPopupOpen(false);
          m_JewelEffect = false;
          StartCoroutine(ProcessTutorial());
        } else if(Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.ITEMENCHANT_JEWEL_RESET_WARN) {
          Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
          Ui_Link.instance.Destroy_Popup_Card();
          Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);
          AndroidBackBtnManager.instance.SetBtnIdxInit();
          Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL);
          ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_RESET_POSSIBLE, null, ITEMENCHANT_TOUCHSTEP.NONE, JEWELENCHANT_TOUCHSTEP.JEWELRESET_BTN);
        } else if(Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.JEWEL_RESET_SUCCESS_POPUP) {
          Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
          m_PopupOpen = false;
          Ui_Link.instance.Destroy_Popup_Card();
          Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);
          AndroidBackBtnManager.instance.SetBtnIdxInit();
          Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL);
          StartCoroutine(ProcessTutorial());
        }
      }
    }
  }

  /// <summary>
  /// Each row runs in its own coroutine, started here after the index moves on.
  /// </summary>
  void NextAutoTutorial() {
    m_TutorialProgress++;
    StartCoroutine(ProcessTutorial());
  }

  /// <summary>
  /// Reruns the current row without advancing, for callers resuming after a popup, when the index
  /// was already advanced on the tap.
  /// </summary>
  public void NextPopupTutorial() {
    StartCoroutine(ProcessTutorial());
  }

  public void SetPopupOpen(bool _flag) {
    m_PopupOpen = _flag;
  }

  public bool GetPopupOpen() {
    return m_PopupOpen;
  }

  public void SetJewelEffect(bool _flag) {
    m_JewelEffect = _flag;
  }

  /// <summary>
  /// True once the tutorial is past its first row; it returns to false after TUTORIALEND resets the
  /// index.
  /// </summary>
  public bool GetTutorialProcess() {
    if(m_TutorialProgress > 0) {
      return true;
    } else {
      return false;
    }
  }

  /// <summary>
  /// An index outside the list does nothing, so running past the last row just stops.
  /// </summary>
  public IEnumerator ProcessTutorial() {
    if (m_TutorialProgress >= 0 && m_TutorialProgress < TutorialQuickTable.Count) {
      TutorialQuickTable _TutorialTable = TutorialQuickTable[m_TutorialProgress];

      if (_TutorialTable != null) {
        m_TutorialTouchEvent = _TutorialTable.iCommand;

        switch (_TutorialTable.iCommand) {
          case (int)TutorialQuickInfo.TUTORIAL_COMMAND.DELAY:
            m_TouchPossible = false;
            // Example: a row delay of 25 waits 2.5 seconds, with taps blocked, before moving to
            // the next row on its own.
            yield return new WaitForSeconds((float)_TutorialTable.iDelay / (float)TutorialController.GetFixedDelayTime());
            m_TouchPossible = true;
            NextAutoTutorial();
            break;
          // Line and narration rows do not advance on their own; NextTutorial moves on after a
          // tap.
          case (int)TutorialQuickInfo.TUTORIAL_COMMAND.LINES:
            TutorialController.ViewTutorialText(_TutorialTable.szTipText, _TutorialTable.iNPCPosition, _TutorialTable.szNPCName, _TutorialTable.szNPCFile, _TutorialTable.iTutorialStep);
            m_Narration = true;
            yield return new WaitForSeconds(0.5f);
            m_Narration = false;
            break;
          case (int)TutorialQuickInfo.TUTORIAL_COMMAND.NARRATION:
            TutorialController.ViewTutorialText(_TutorialTable.szTipText);
            m_Narration = true;
            yield return new WaitForSeconds(0.5f);
            m_Narration = false;
            break;
          case (int)TutorialQuickInfo.TUTORIAL_COMMAND.POSITIONDOWN:
            TutorialController.HideTutorialText();
            NextAutoTutorial();
            break;
          case (int)TutorialQuickInfo.TUTORIAL_COMMAND.GUIDEON:
            ItemEnchantContoller.ViewTutorialGuide(_TutorialTable.iGuidePosition, true);
            NextAutoTutorial();
            break;
          case (int)TutorialQuickInfo.TUTORIAL_COMMAND.GUIDEOFF:
            ItemEnchantContoller.ViewTutorialGuide(_TutorialTable.iGuidePosition, false);
            NextAutoTutorial();
            break;
          // Stays on this row; NextTutorial handles the tap and its step id.
          case (int)TutorialQuickInfo.TUTORIAL_COMMAND.USERTOUCH:
            break;
          // Resets the index and the list, hides the view and sends the reward with the type id
          // and status CLEAR (1). No further row runs.
          case (int)TutorialQuickInfo.TUTORIAL_COMMAND.TUTORIALEND:
            m_TutorialProgress = 0;
            TutorialQuickTable.Clear();
            TutorialController.SetTutorialView(false);
            TakeTutorialRewardPacket.instance.TakeTutorialRewardSendMessage((int)TutorialController.GetTutorialType(), (int)TutorialQuickInfo.TUTORIAL_STATUS.CLEAR);
            break;
          case (int)TutorialQuickInfo.TUTORIAL_COMMAND.TOUCHON:
            ItemEnchantContoller.ViewTutorialTouchGuide(_TutorialTable.iTouchPosition, true);
            NextAutoTutorial();
            break;
          case (int)TutorialQuickInfo.TUTORIAL_COMMAND.TOUCHOFF:
            ItemEnchantContoller.ViewTutorialTouchGuide(_TutorialTable.iTouchPosition, false);
            NextAutoTutorial();
            break;
        }
      }
    }
  }

  /// <summary>
  /// Touch guides are cleared first. The step is then sent on according to the tutorial type
  /// reported by ItemEnchantManager; any other type does nothing.
  /// </summary>
  void ProcessTouchTutorial(int _TouchEvent) {
    ItemEnchantContoller.InitTutorialTouchGuide();

    if (ItemEnchantManager.instance.GetTutorialType() == TutorialQuickInfo.TUTORIAL_TYPE.ITEMENCHANT) {
      ItemEnchantTutorialTouch(_TouchEvent);
    } else if(ItemEnchantManager.instance.GetTutorialType() == TutorialQuickInfo.TUTORIAL_TYPE.JEWELENCHANT) {
      JewelEnchantTutorialTouch(_TouchEvent);
    }
  }

  /// <summary>
  /// Selection and material steps clear m_PopupOpen, update the enchant screen and go straight to
  /// the next row. Button steps keep the flag and open a warning; the tutorial resumes when
  /// NextTutorial sees that warning's popup mode.
  /// </summary>
  void JewelEnchantTutorialTouch(int _TouchEvent) {
    switch (_TouchEvent) {
      case (int)JEWELENCHANT_TOUCHSTEP.JEWELITEM_SELECTED:
        m_PopupOpen = false;
        ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_ENCHANT_ITEMSELETED, ItemEnchantManager.instance.GetJewelEnchantManager().GetTutorialItem((int)TUTORIAL_ITEM_JEWEL.SELECTEDITEM), ITEMENCHANT_TOUCHSTEP.NONE, JEWELENCHANT_TOUCHSTEP.NONE);
        StartCoroutine(ProcessTutorial());
        break;
      case (int)JEWELENCHANT_TOUCHSTEP.JEWELITEM_MATERIAL_ADD:
        m_PopupOpen = false;
        ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_ADD, ItemEnchantManager.instance.GetJewelEnchantManager().GetTutorialItem((int)TUTORIAL_ITEM_JEWEL.MATERAILSLOT1), ITEMENCHANT_TOUCHSTEP.NONE, JEWELENCHANT_TOUCHSTEP.NONE);
        StartCoroutine(ProcessTutorial());
        break;
      // The confirm steps pass no item; the first and second confirm use the same state.
      case (int)JEWELENCHANT_TOUCHSTEP.JEWELITEM_MATERIAL_COMFIRM:
        m_PopupOpen = false;
        ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_ADD_CONFIRM, null, ITEMENCHANT_TOUCHSTEP.NONE, JEWELENCHANT_TOUCHSTEP.NONE);
        StartCoroutine(ProcessTutorial());
        break;
      case (int)JEWELENCHANT_TOUCHSTEP.JEWELITEM_MATERIAL_ADD2:
        m_PopupOpen = false;
        ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_ADD, ItemEnchantManager.instance.GetJewelEnchantManager().GetTutorialItem((int)TUTORIAL_ITEM_JEWEL.MATERAILSLOT2), ITEMENCHANT_TOUCHSTEP.NONE, JEWELENCHANT_TOUCHSTEP.NONE);
        StartCoroutine(ProcessTutorial());
        break;
      case (int)JEWELENCHANT_TOUCHSTEP.JEWELITEM_MATERIAL_COMFIRM2:
        m_PopupOpen = false;
        ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_ADD_CONFIRM, null, ITEMENCHANT_TOUCHSTEP.NONE, JEWELENCHANT_TOUCHSTEP.NONE);
        StartCoroutine(ProcessTutorial());
        break;
      case (int)JEWELENCHANT_TOUCHSTEP.JEWELENCHANT_BTN_SUCCESS:
        if (m_PopupOpen) {
          ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_ENCHANT_WARN, null, ITEMENCHANT_TOUCHSTEP.NONE, JEWELENCHANT_TOUCHSTEP.NONE);
        }
        break;
      case (int)JEWELENCHANT_TOUCHSTEP.JEWELRESET_BTN:
        if (m_PopupOpen) {
          ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_RESET_WARN, null, ITEMENCHANT_TOUCHSTEP.NONE, JEWELENCHANT_TOUCHSTEP.NONE);
        }
        break;
    }
  }
#endregion

  //------ LocalData Process---------//
#region LocalData_Process
  //enchat progress event funcation
  void ItemEnchantTutorialTouch(int _TouchEvent) {
    switch (_TouchEvent) {
      case (int)ITEMENCHANT_TOUCHSTEP.UPGRADEITEM_SELECTED:
        m_PopupOpen = false;
        ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_ITEM_SELECTED, ItemEnchantManager.instance.GetNormalEnchantManager().GetTutorialItem((int)TUTORIAL_ITEM.SELECTEDITEM), ITEMENCHANT_TOUCHSTEP.NONE, JEWELENCHANT_TOUCHSTEP.NONE);
        StartCoroutine(ProcessTutorial());
        break;
      case (int)ITEMENCHANT_TOUCHSTEP.SUCCESSITEM_SELECTED:
        m_PopupOpen = false;
        ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_METERIAL_ADD, ItemEnchantManager.instance.GetNormalEnchantManager().GetTutorialItem((int)TUTORIAL_ITEM.SUCCESSITEM), ITEMENCHANT_TOUCHSTEP.NONE, JEWELENCHANT_TOUCHSTEP.NONE);
        StartCoroutine(ProcessTutorial());
        break;
      case (int)ITEMENCHANT_TOUCHSTEP.ITEMENCHANT_BTN_SUCCESS:
        if (m_PopupOpen) {
          ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_POSSIBLE, null, ITEMENCHANT_TOUCHSTEP.ITEMENCHANT_BTN_SUCCESS, JEWELENCHANT_TOUCHSTEP.NONE);
        }
        break;
      case (int)ITEMENCHANT_TOUCHSTEP.FAILITEM_SELECTED:
        m_PopupOpen = false;
        ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_METERIAL_ADD, ItemEnchantManager.instance.GetNormalEnchantManager().GetTutorialItem((int)TUTORIAL_ITEM.FAILITEM), ITEMENCHANT_TOUCHSTEP.NONE, JEWELENCHANT_TOUCHSTEP.NONE);
        StartCoroutine(ProcessTutorial());
        break;
      case (int)ITEMENCHANT_TOUCHSTEP.ITEMENCHANT_BTN_FAIL:
        if (m_PopupOpen) {
          ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_POSSIBLE, null, ITEMENCHANT_TOUCHSTEP.ITEMENCHANT_BTN_FAIL, JEWELENCHANT_TOUCHSTEP.NONE);
        }
        break;
      case (int)ITEMENCHANT_TOUCHSTEP.GEMITEM_SELECTED:
        m_PopupOpen = false;
        ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_METERIAL_ADD, ItemEnchantManager.instance.GetNormalEnchantManager().GetTutorialItem((int)TUTORIAL_ITEM.GEMITEM), ITEMENCHANT_TOUCHSTEP.NONE, JEWELENCHANT_TOUCHSTEP.NONE);
        StartCoroutine(ProcessTutorial());
        break;
      case (int)ITEMENCHANT_TOUCHSTEP.GEMIENCHANT_BTN_SUCCESS:
        if (m_PopupOpen) {
          ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_GEM_WARN, null, ITEMENCHANT_TOUCHSTEP.GEMIENCHANT_BTN_SUCCESS, JEWELENCHANT_TOUCHSTEP.NONE);
        }
        break;
    }
  }
#endregion
}

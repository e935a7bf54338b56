/*
 * Shows tutorial dialogue: a center text label and, optionally, a left or right speaker panel with
 * a name label and an illustration prefab loaded from Resources. SetTutorialType shows or hides
 * the whole object. Awake hides the panels and applies localized fonts to the labels.
 * ViewTutorialText fills the text and picks a side, then hands the illustration to CreateNPCImage.
 * CreateNPCImage keeps the last illustration name per side, so asking again for the same speaker
 * reuses the existing instance instead of loading it again. HideTutorialText hides the panels.
 */
using UnityEngine;
using System;
using JsonFx.Json;

public class TutorialQuickInfo : MonoBehaviour {
  //------ define---------//
#region define
  public const int m_iDelayTime = 10;
#endregion

  //------ Unity public Value---------//
#region Unity_Publics
  public GameObject m_ObjTextCenter;
  public GameObject m_ObjTextBackground;

  public GameObject m_ObjText;

  public GameObject m_ObjLeft;
  public GameObject m_ObjLeftImg;
  public GameObject m_ObjLeftText;

  public GameObject m_ObjRight;
  public GameObject m_ObjRightImg;
  public GameObject m_ObjRightText;

  public GameObject m_ObjPush;
#endregion

  //------ Global Value ---------//
#region Global_Values
  TUTORIAL_TYPE m_TutorialType;
  /// <summary>
  /// Illustration instances currently parented under the left and right image anchors; each one is
  /// replaced only when a different name is requested for that side.
  /// </summary>
  GameObject m_ObjNPCLeft;
  GameObject m_ObjNPCRight;

  /// <summary>
  /// Name of the illustration instantiated on each side; it stays empty until a prefab loads.
  /// </summary>
  string m_szNPCLeftStr = string.Empty;
  string m_szNPCRightStr = string.Empty;
#endregion

  //------ Global enum---------//
#region Global_Enum
  public enum TUTOTIAL_FORMAT {
    /// <summary>
    /// When a row's step equals this id, ViewTutorialText uses the text as a format string, with
    /// {0} replaced by the jewel open level.
    /// </summary>
    JEWEL_OPEN = 706,
  }

  public enum TUTORIAL_STATUS {
    CLEAR = 1,
    SKIP,
  }

  /// <summary>
  /// Command codes stored as integers in the tutorial table's iCommand. They are numbered from 1 in
  /// declaration order, so LINES is 2, USERTOUCH is 7 and TOUCHOFF is 10.
  /// </summary>
  public enum TUTORIAL_COMMAND {
    NONE = 0,
    DELAY = 1,
    LINES,
    NARRATION,
    POSITIONDOWN,
    GUIDEON,
    GUIDEOFF,
    USERTOUCH,
    TUTORIALEND,
    TOUCHON,
    TOUCHOFF
  }

  public enum NPCPOSITION {
    NONE = 0,
    LEFT = 1,
    RIGHT
  }

  /// <summary>
  /// Matched against a table row's iID when rows are collected, and sent as the tutorial id with
  /// the clear reward.
  /// </summary>
  public enum TUTORIAL_TYPE {
    NONE = 0,
    ITEMENCHANT = 1,
    JEWELENCHANT,
  }
#endregion

  //------ Global public Defalt---------//
#region Global_Publics_Defalt
  public int GetFixedDelayTime() {
    return m_iDelayTime;
  }

  /// <summary>
  /// NONE hides the tutorial object; any other type shows it.
  /// </summary>
  public void SetTutorialType(TUTORIAL_TYPE _Type) {
    m_TutorialType = _Type;

    if (m_TutorialType == TUTORIAL_TYPE.NONE) {
      gameObject.SetActive(false);
    } else {
      gameObject.SetActive(true);
    }
  }

  public TUTORIAL_TYPE GetTutorialType() {
    return m_TutorialType;
  }
#endregion

  //------ Global Defalt---------//
#region Global_Defalt
  void Awake() {
    m_ObjLeft.SetActive(false);
    m_ObjRight.SetActive(false);
    m_ObjPush.SetActive(false);
    m_ObjTextCenter.SetActive(false);

    LocalizeManager.instance.SetLaocalizeFont(m_ObjText);

    LocalizeManager.instance.SetLaocalizeFont(m_ObjLeftText);
    LocalizeManager.instance.SetLaocalizeFont(m_ObjRightText);

    m_ObjPush.SetActive(true);
  }
#endregion

  //------ Global Process ---------//
#region Global_Process
  void CreateNPCImage(int _iPosition, string _NPCName) {
    switch (_iPosition) {
      case (int)NPCPOSITION.LEFT:
        if (_NPCName.Equals(m_szNPCLeftStr) == false) {
          Destroy(m_ObjNPCLeft);

          GameObject Obj;
          // Prefabs are looked up by speaker name under the Prefab/Illust folder of a Resources
          // directory.
          Obj = Resources.Load<GameObject>("Prefab/Illust/" + _NPCName);

          if (Obj != null) {
            GameObject TempObj;
            TempObj = Instantiate(Obj, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;

            // Assigning transform.parent keeps the world position. The prefab's own local position
            // and scale are copied afterwards, so the illustration sits where it was authored
            // relative to the anchor.
            TempObj.transform.parent = m_ObjLeftImg.gameObject.transform;
            TempObj.transform.localPosition = Obj.gameObject.transform.localPosition;
            TempObj.transform.localScale = Obj.gameObject.transform.localScale;

            m_ObjNPCLeft = TempObj;

            m_szNPCLeftStr = _NPCName;
          }
        }

        break;
      case (int)NPCPOSITION.RIGHT:
        if (_NPCName.Equals(m_szNPCRightStr) == false) {
          Destroy(m_ObjNPCRight);

          GameObject Obj;
          Obj = Resources.Load<GameObject>("Prefab/Illust/" + _NPCName);

          if (Obj != null) {
            GameObject TempObj;
            TempObj = Instantiate(Obj, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0)) as GameObject;

            TempObj.transform.parent = m_ObjRightImg.gameObject.transform;
            TempObj.transform.localPosition = Obj.gameObject.transform.localPosition;
            TempObj.transform.localScale = Obj.gameObject.transform.localScale;

            m_ObjNPCRight = TempObj;

            m_szNPCRightStr = _NPCName;
          }
        }
        break;
    }
  }
#endregion

  //------ Global Publics ---------//
#region Global_Publics
  public void ViewTutorialText(string _Text, int _iPosition = 0, string _NpcName = null, string _szNpc = null, int _iStep = 0) {
    m_ObjTextCenter.SetActive(true);

    if (_iStep.Equals((int)TUTOTIAL_FORMAT.JEWEL_OPEN)) {
      m_ObjText.GetComponent<UILabel>().text = string.Format(_Text, SettingManager.instance.m_iJewelOpenLevel);
    } else {
      m_ObjText.GetComponent<UILabel>().text = _Text;
    }

    switch (_iPosition) {
      case (int)NPCPOSITION.LEFT:
        m_ObjLeft.SetActive(true);
        m_ObjRight.SetActive(false);

        if (_szNpc != null) {
          if (_NpcName != null) {
            m_ObjLeftText.GetComponent<UILabel>().text = _NpcName;
          }

          CreateNPCImage(_iPosition, _szNpc);
        }
        break;
      case (int)NPCPOSITION.RIGHT:
        m_ObjLeft.SetActive(false);
        m_ObjRight.SetActive(true);

        if (_szNpc != null) {
          if (_NpcName != null) {
            m_ObjRightText.GetComponent<UILabel>().text = _NpcName;
          }

          CreateNPCImage(_iPosition, _szNpc);
        }
        break;
    }
  }

  /// <summary>
  /// Hides the text and both panels but keeps the illustration instances and cached names, so the
  /// next line from the same speaker does not reload the prefab.
  /// </summary>
  public void HideTutorialText() {
    m_ObjLeft.SetActive(false);
    m_ObjRight.SetActive(false);
    m_ObjTextCenter.SetActive(false);
  }

  /// <summary>
  /// Unlike SetTutorialType, this only toggles visibility and leaves the stored type unchanged.
  /// </summary>
  public void SetTutorialView(bool _Visible) {
    gameObject.SetActive(_Visible);
  }
#endregion

}

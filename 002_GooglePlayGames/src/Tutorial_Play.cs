/*
 * Forwards a click to Tutorial.Push_Button with the configured type, refresh flag and static
 * number, unless the battle-finish flag has been cleared.
 */
using UnityEngine;

public class Tutorial_Play : MonoBehaviour {
  // m Value
  public Tutorial.TUTORIAL_TYPE m_Tutorial_Type;
  public bool m_bRefresh;
  public int m_Static_Number;
  /// <summary>
  /// Starts true; Set_Battle_Finish_Flag(false) makes OnClick ignore clicks.
  /// </summary>
  bool m_Battle_Finish_Flag = true;

  //------ Public Process---------//
#region Public_Process
  public void OnClick() {
    if( m_Battle_Finish_Flag == true )
    	Tutorial.instance.Push_Button(m_Tutorial_Type, m_bRefresh, m_Static_Number);
  }
#endregion

  //------ Public Defalt---------//
#region Public_Defalt
  // SetFunction
  public void Set_Tutorial_Static_Number( int static_number ) { m_Static_Number = static_number; }
  public void Set_Battle_Finish_Flag( bool flag ) { m_Battle_Finish_Flag = flag; }
#endregion
}

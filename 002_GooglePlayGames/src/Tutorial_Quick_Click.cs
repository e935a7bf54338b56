/*
 * Relays a click to NextTutorial on the linked object's Tutorial_ItemEnchant, and does nothing if
 * that object has none.
 */
using UnityEngine;

public class Tutorial_Quick_Click : MonoBehaviour {
  //------ Unity public Value---------//
#region Unity_Publics
  public GameObject m_ItemEnchantTutorial;
#endregion


  private void OnClick() {
    if (m_ItemEnchantTutorial.GetComponent<Tutorial_ItemEnchant>() != null) {
      m_ItemEnchantTutorial.GetComponent<Tutorial_ItemEnchant>().NextTutorial();
    }
  }
}

/*
 * On click, sets the Android back-button state to COLLECTIONHERO, then opens hero info for the
 * stored static id. That id stays 0 until SetHeroStaticID is called.
 */
using UnityEngine;

public class Collection_Hero_Info_Button : MonoBehaviour {

	private int m_Hero_Static_Id;
	public int m_StaticNumber;

	private void OnClick(){
		AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.COLLECTIONHERO);
		HeroCollectionManager.instance.Create_Hero_Info(m_Hero_Static_Id);
	}

	public void SetHeroStaticID(int StaticID){
		m_Hero_Static_Id = StaticID;
	}

	public void SetStaticNumber(int StaticNumber){
		m_StaticNumber = StaticNumber;
	}

}

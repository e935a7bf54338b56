/*
 * Enlarges the NGUI root's manual height in Awake so a 480x320 layout fits the device screen,
 * using the same calculation as Main_Scale_Setting but without calling ModuleManager.
 */
using UnityEngine;

public class UI_Scale_Setting : MonoBehaviour {
	public GameObject m_N_Game_UI_Frame;
	public GameObject m_N_MenuBar_Frame;
	
	
	private float m_fScreen_Width;
	private float m_fScreen_Height;
	
	private float m_fIPhone_Width  = 480.0f;
	private float m_fIPhone_Height = 320.0f;
	
	private float m_fScale_Percent_Width;
	private float m_fScale_Percent_Height;
	
	private float m_Screen_Resize = 1.0f;
	
	public GameObject m_N_Alpha_Box = null;
	public float m_N_Alpha_Box_Scale = 0.3125f;
	
	private static UI_Scale_Setting sInstance = null;
	
	public static UI_Scale_Setting instance
	{
		get 
		{
			if(sInstance == null)
			{
				sInstance = FindObjectOfType(typeof(UI_Scale_Setting)) as UI_Scale_Setting;
				if(sInstance == null)
				{
					GameObject obj = new GameObject("UI_Scale_Setting");
					sInstance = obj.AddComponent(typeof(UI_Scale_Setting)) as UI_Scale_Setting;
				}
			}
			return sInstance;
		}
	}
	
	void OnApplicationQuit()
	{
		sInstance = null;
	}
	
	void Awake()
	{
		m_fScreen_Width  = SettingManager.instance.m_fScreen_Width;
		m_fScreen_Height = SettingManager.instance.m_fScreen_Height;
		
		// Width and height are swapped when needed, so the math always runs on landscape
		// dimensions.
		if(m_fScreen_Height > m_fScreen_Width)
		{
			float m_fTemp = m_fScreen_Width;
			m_fScreen_Width = m_fScreen_Height;
			m_fScreen_Height = m_fTemp ;
		}
		
		// The scale works out to 1.5 × height ÷ width, at least 1.0. For example, 2048x1536 gives
		// 1.125, and any height above 1536 uses a fixed 1.375.
		float m_fScreen_Height_Scale = 1.0f/m_fIPhone_Height*m_fScreen_Height;
		float m_fScreen_Width_Scale = m_fIPhone_Width * m_fScreen_Height_Scale;
		
		float m_fScale_Percent = m_fScreen_Width_Scale/m_fScreen_Width;
		
		if(m_fScreen_Height > 1536.0f)
		{
			m_fScale_Percent = 1.375f;
		}
		else
		{
			if(m_fScale_Percent < 1.0f)
				m_fScale_Percent = 1.0f;
		}
		
		
		// The scaled height is truncated to int, so a manual height of 321 × 1.125 = 361.125 is
		// stored as 361.
		float m_fIPhone5_Height = m_N_Game_UI_Frame.GetComponent<UIRoot>().manualHeight;
		
		m_N_Game_UI_Frame.GetComponent<UIRoot>().manualHeight = (int)(m_fIPhone5_Height * m_fScale_Percent);
	}
}

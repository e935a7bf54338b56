using UnityEngine;
using System;
using System.Collections.Generic;
using String_Define;

/// <summary>
/// Texts and font in the language the module manager reports. The text table
/// Resources/Localize/tb_string_csv_&lt;language&gt; holds one row a line, iID then the text; a
/// T_String key is the iID of its row, and a few callers pass the iID as a plain int. {0}, {1}, ...
/// in a text take the arguments the caller passes.
/// </summary>
public class LocalizeManager : MonoBehaviour {
	#region Singleton:LocalizeManager
	private static LocalizeManager s_Instance=null;
	public static LocalizeManager instance{get{
			if(LocalizeManager.s_Instance==null){
				LocalizeManager.s_Instance=FindObjectOfType(typeof(LocalizeManager)) as LocalizeManager;
				if (LocalizeManager.s_Instance==null)
				{
					GameObject obj = new GameObject("LocalizeManager");
					LocalizeManager.s_Instance=obj.AddComponent(typeof(LocalizeManager)) as LocalizeManager;
				}
			}
			return LocalizeManager.s_Instance;
		}}
	void OnApplicationQuit(){
		LocalizeManager.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	Dictionary<int, StringTable> m_StringTableMap = new Dictionary<int, StringTable>();
	UIFont m_LocalizeFont;

	/// <summary>
	/// Reads the text table afresh; the start runs it again when the game returns to the start scene.
	/// </summary>
	public void LoadLocalizationTextAsset()
	{
		m_StringTableMap.Clear();

		TextAsset csv = Resources.Load("Localize/tb_string_csv_" + ValrefenModuleManager.instance.CallDRATADEXGetLanguage()) as TextAsset;
		string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);
		csv = null;

		for (int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
		{
			StringTable table = new StringTable();
			table.iID = Convert.ToInt32(grid[0, iGridIndex]);
			table.szName_Kr = grid[1, iGridIndex];

			m_StringTableMap.Add(table.iID, table);
		}
		grid = null;
	}

	/// <summary>
	/// The language's label font is the UIFont of the view Resources/Localize/Font_&lt;language&gt;.
	/// </summary>
	public void LoadFontResource()
	{
		GameObject objFont = Resources.Load("Localize/Font_" + ValrefenModuleManager.instance.CallDRATADEXGetLanguage(), typeof(GameObject)) as GameObject;
		m_LocalizeFont = objFont.GetComponent<UIFont>();
	}

	/// <summary>
	/// The text of the row, formatted with the arguments when there are any; an unknown id gives an
	/// empty string.
	/// </summary>
	string GetText(int iID, object[] args)
	{
		StringTable table;
		if (!m_StringTableMap.TryGetValue(iID, out table))
			return string.Empty;

		if (args.Length == 0)
			return table.szName_Kr;

		return string.Format(table.szName_Kr, args);
	}

	public string GetLocalTextLanguage(T_String eKey, params object[] args)
	{
		return GetText((int)eKey, args);
	}

	public void SetLocalTextKey(GameObject obj, T_String eKey, params object[] args)
	{
		SetLabelText(obj, GetText((int)eKey, args));
	}

	/// <summary>
	/// The text between szFront (a colour tag, for example) and szBack (a value to show after it).
	/// </summary>
	public void SetLocalTextKey(GameObject obj, string szFront, T_String eKey, string szBack)
	{
		SetLabelText(obj, szFront + GetText((int)eKey, new object[0]) + szBack);
	}

	/// <summary>
	/// For the keys callers hold as numbers: alert codes, and the enchant tips.
	/// </summary>
	public void SetLocalTextKey(GameObject obj, int iKey, params string[] args)
	{
		SetLabelText(obj, GetText(iKey, args));
	}

	void SetLabelText(GameObject obj, string szText)
	{
		obj.GetComponent<UILabel>().text = szText;
		SetLaocalizeFont(obj);
	}

	public void SetLaocalizeFont(GameObject obj)
	{
		obj.GetComponent<UILabel>().font = m_LocalizeFont;
	}
}

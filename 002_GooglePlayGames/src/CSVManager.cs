using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Splits the text of a CSV sheet into a grid for the table loaders.
/// </summary>
public class CSVManager : MonoBehaviour {
	#region Singleton:CSVManager
	private static CSVManager s_Instance=null;
	public static CSVManager instance{get{
			if(CSVManager.s_Instance==null){
				CSVManager.s_Instance=FindObjectOfType(typeof(CSVManager)) as CSVManager;
				if (CSVManager.s_Instance==null)
				{
					GameObject obj = new GameObject("CSVManager");
					CSVManager.s_Instance=obj.AddComponent(typeof(CSVManager)) as CSVManager;
				}
			}
			return CSVManager.s_Instance;
		}}
	void OnApplicationQuit(){
		CSVManager.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// The grid is [column, row]. Lines are split on '\n' (a trailing '\r' is dropped), cells on
	/// commas outside "..." quotes, where "" inside quotes is one quote. The grid is one larger than
	/// the widest line and the line count in both directions, so a sheet of N lines ending in a
	/// newline has GetUpperBound(1) == N + 1 and the loaders' bound of GetUpperBound(1) - 1 reads
	/// rows 0 to N-1. Cells past the end of a short line stay null.
	/// </summary>
	public string[,] SplitCsvGrid(string csvText)
	{
		string[] lines = csvText.Split('\n');
		List<List<string>> rows = new List<List<string>>();
		int iWidth = 0;
		foreach (string line in lines)
		{
			List<string> cells = SplitCsvLine(line.EndsWith("\r") ? line.Substring(0, line.Length - 1) : line);
			if (cells.Count > iWidth)
				iWidth = cells.Count;
			rows.Add(cells);
		}

		string[,] grid = new string[iWidth + 1, lines.Length + 1];
		for (int y = 0; y < rows.Count; y++)
		{
			for (int x = 0; x < rows[y].Count; x++)
			{
				grid[x, y] = rows[y][x];
			}
		}
		return grid;
	}

	List<string> SplitCsvLine(string line)
	{
		List<string> cells = new List<string>();
		StringBuilder cell = new StringBuilder();
		bool bQuoted = false;
		for (int i = 0; i < line.Length; i++)
		{
			char c = line[i];
			if (bQuoted)
			{
				if (c != '"')
					cell.Append(c);
				else if (i + 1 < line.Length && line[i + 1] == '"')
				{
					cell.Append('"');
					i++;
				}
				else
					bQuoted = false;
			}
			else if (c == '"')
				bQuoted = true;
			else if (c == ',')
			{
				cells.Add(cell.ToString());
				cell.Length = 0;
			}
			else
				cell.Append(c);
		}
		cells.Add(cell.ToString());
		return cells;
	}
}

using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// A table read from tab-separated text: one record per non-empty line, fields split on tabs,
/// rows and columns counted from 0.
/// </summary>
public class TableUtil
{
	private List<string[]> _Records = new List<string[]>();

	/// <summary>
	/// A table in the game's data folder; false when there is no such file.
	/// </summary>
	public bool OpenFromData(string fileName)
	{
		return OpenFromMemory(FileUtil.GetInstance().GetDataFromFile(fileName));
	}

	public bool OpenFromTXT(string path)
	{
		return OpenFromMemory(File.Exists(path) ? File.ReadAllBytes(path) : null);
	}

	public bool OpenFromMemory(byte[] data)
	{
		_Records.Clear();
		if (data == null)
		{
			return false;
		}
		foreach (string line in Encoding.UTF8.GetString(data).Split('\n'))
		{
			string record = line.TrimEnd('\r');
			if (record.Length > 0)
			{
				_Records.Add(record.Split('\t'));
			}
		}
		return true;
	}

	/// <summary>
	/// A field past the end of its record reads as an empty string.
	/// </summary>
	public string GetValue(int row, int col)
	{
		string[] record = _Records[row];
		return col < record.Length ? record[col] : "";
	}

	public string[] GetColumn(int col)
	{
		string[] column = new string[_Records.Count];
		for (int i = 0; i < column.Length; i++)
		{
			column[i] = GetValue(i, col);
		}
		return column;
	}

	public int GetRecordsNum()
	{
		return _Records.Count;
	}

	public int GetFieldsNum()
	{
		return _Records.Count > 0 ? _Records[0].Length : 0;
	}
}

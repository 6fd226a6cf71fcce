using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Countries, languages and the current language's texts, read by init() from tab-separated
/// tables in the data folder (TableUtil, no header):
/// country.txt: id, code, name, flag (sprite name), money (currency code);
/// language.txt: id (the game's own id), code, name, directory, translation (translator's code);
/// DIRECTORY/text.txt, text_item.txt, text_quest.txt: id, text.
/// A code or id that is not in a table gives null (0 for ids).
/// </summary>
public static class Localization
{
	public static string currentCountry;
	public static string currentLanguage;
	public static Dictionary<string, string[]> countryCodeTable;
	public static Dictionary<int, string[]> countryIdTable;
	public static Dictionary<string, string[]> languageCodeTable;
	public static Dictionary<int, string[]> languageIdTable;
	public static bool bInited;

	static Dictionary<int, string[]> _Text, _TextItem, _TextQuest;

	/// <summary>
	/// Loads the tables; an unset country or language is the first of its table. 0 when all
	/// tables are read, -1 when one is missing.
	/// </summary>
	public static int init()
	{
		countryIdTable = Load("country.txt", out countryCodeTable);
		languageIdTable = Load("language.txt", out languageCodeTable);
		if (countryIdTable == null || languageIdTable == null)
		{
			return -1;
		}
		currentCountry = currentCountry ?? countryIdTable.Values.First()[1];
		currentLanguage = currentLanguage ?? languageIdTable.Values.First()[1];
		Dictionary<string, string[]> byCode;
		string dir = languageDirectory(currentLanguage) + "/";
		_Text = Load(dir + "text.txt", out byCode);
		_TextItem = Load(dir + "text_item.txt", out byCode);
		_TextQuest = Load(dir + "text_quest.txt", out byCode);
		bInited = _Text != null && _TextItem != null && _TextQuest != null;
		return bInited ? 0 : -1;
	}

	public static void destroy()
	{
		countryCodeTable = languageCodeTable = null;
		countryIdTable = languageIdTable = _Text = _TextItem = _TextQuest = null;
		bInited = false;
	}

	public static int countryID(string code) { return Id(countryCodeTable, code); }
	public static string countryCode(int id) { return Field(countryIdTable, id, 1); }
	public static string countryName(int id) { return Field(countryIdTable, id, 2); }
	public static string countryName(string code) { return Field(countryCodeTable, code, 2); }
	public static string countryFlag(int id) { return Field(countryIdTable, id, 3); }
	public static string countryFlag(string code) { return Field(countryCodeTable, code, 3); }
	public static string countryMoney(string code) { return Field(countryCodeTable, code, 4); }

	public static int languageCustomID(string code) { return Id(languageCodeTable, code); }
	public static string languageCode(int id) { return Field(languageIdTable, id, 1); }
	public static string languageName(int id) { return Field(languageIdTable, id, 2); }
	public static string languageName(string code) { return Field(languageCodeTable, code, 2); }
	public static string languageDirectory(string code) { return Field(languageCodeTable, code, 3); }
	public static string translationCode(string code) { return Field(languageCodeTable, code, 4); }

	public static string text(int id) { return Field(_Text, id, 1); }
	public static string text_item(int id) { return Field(_TextItem, id, 1); }
	public static string text_quest(int id) { return Field(_TextQuest, id, 1); }

	/// <summary>
	/// The rows of a table by id (column 0) and by code (column 1); null when there is no file.
	/// </summary>
	static Dictionary<int, string[]> Load(string file, out Dictionary<string, string[]> byCode)
	{
		TableUtil table = new TableUtil();
		byCode = null;
		if (!table.OpenFromData(file))
		{
			return null;
		}
		Dictionary<int, string[]> byId = new Dictionary<int, string[]>();
		byCode = new Dictionary<string, string[]>();
		for (int i = 0; i < table.GetRecordsNum(); i++)
		{
			string[] row = new string[table.GetFieldsNum()];
			for (int c = 0; c < row.Length; c++)
			{
				row[c] = table.GetValue(i, c);
			}
			byId[int.Parse(row[0])] = row;
			byCode[row[1]] = row;
		}
		return byId;
	}

	static string Field<K>(Dictionary<K, string[]> table, K key, int col)
	{
		string[] row;
		return table != null && key != null && table.TryGetValue(key, out row) ? row[col] : null;
	}

	static int Id(Dictionary<string, string[]> table, string code)
	{
		string id = Field(table, code, 0);
		return id == null ? 0 : int.Parse(id);
	}
}

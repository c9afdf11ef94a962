using System.Collections.Generic;

/// <summary>
/// Texts by id, one column per language (SystemLanguage names); a language without a column or an
/// empty cell falls back to English. "\n" in a cell is a line break.
/// </summary>
public class StringTable
{
    Dictionary<int, TableRow> m_rows = new Dictionary<int, TableRow>();

    public StringTable(List<TableRow> _rows)
    {
        for (int i = 0; i < _rows.Count; i++)
        {
            m_rows[_rows[i].GetInt("id")] = _rows[i];
        }
    }

    public string GetText(int _id)
    {
        TableRow row;
        if (m_rows.TryGetValue(_id, out row) == false)
        {
            return string.Empty;
        }
        string text = row.GetString(XcSingleton<GameInfoMgr>.Instance.gameData.getLanguage.ToString());
        if (text.Length == 0)
        {
            text = row.GetString("English");
        }
        return text.Replace("\\n", "\n");
    }
}

/*
 * Parses a tab-separated text asset into rows that map trimmed column names to trimmed cell text,
 * then converts cells on request. A missing or unparsable cell gives empty text, zero, false or
 * zeros in a list, while GetEnum also logs an error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// One row of a table text: tab-separated cells under a header line of column names.
/// Blank lines and lines starting with '#' are skipped.
/// </summary>
public class TableRow
{
    Dictionary<string, string> m_cells = new Dictionary<string, string>();

    public static List<TableRow> Load(string _path)
    {
        List<TableRow> list = new List<TableRow>();
        TextAsset asset = ResUtil.LoadTextAsset(_path);
        if (null == asset)
        {
            return list;
        }

        string[] header = null;
        string[] lines = asset.text.Replace("\r", string.Empty).Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            // The '#' test runs on the untrimmed line, so a comment mark counts only when it is
            // the very first character.
            if (lines[i].Trim().Length == 0 || lines[i].StartsWith("#"))
            {
                continue;
            }
            string[] cells = lines[i].Split('\t');
            // The first kept line becomes the header, and every later kept line becomes a row.
            if (null == header)
            {
                header = cells;
                continue;
            }
            TableRow row = new TableRow();
            // Cells past the header are dropped, and missing trailing cells read as empty: header
            // "a\tb\tc" with line "1\t2" gives a="1", b="2" and no c.
            for (int c = 0; c < header.Length && c < cells.Length; c++)
            {
                row.m_cells[header[c].Trim()] = cells[c].Trim();
            }
            list.Add(row);
        }
        return list;
    }

    public string GetString(string _col)
    {
        string value;
        if (m_cells.TryGetValue(_col, out value))
        {
            return value;
        }
        return string.Empty;
    }

    public int GetInt(string _col)
    {
        int value;
        // TryParse leaves 0 on failure, so an empty or malformed cell reads as 0.
        int.TryParse(GetString(_col), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        return value;
    }

    public float GetFloat(string _col)
    {
        float value;
        float.TryParse(GetString(_col), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        return value;
    }

    public bool GetBool(string _col)
    {
        return GetInt(_col) != 0;
    }

    public T GetEnum<T>(string _col) where T : struct
    {
        T value;
        // On failure, value is default(T), the enum's zero value.
        if (Enum.TryParse(GetString(_col), out value) == false)
        {
            Debug.LogError("TableRow::GetEnum()[ unknown value ] " + _col + " : " + GetString(_col));
        }
        return value;
    }

    /// <summary>
    /// A list of numbers separated by ';', e.g. "10;20;40".
    /// </summary>
    public float[] GetFloatList(string _col)
    {
        string text = GetString(_col);
        if (text.Length == 0)
        {
            return new float[0];
        }
        string[] parts = text.Split(';');
        float[] values = new float[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            // A part that fails to parse stays 0, so "10;;40" gives 10, 0, 40.
            float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]);
        }
        return values;
    }
}

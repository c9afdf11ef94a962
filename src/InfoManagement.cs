using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Base of the four saved sections. Each is kept as the MiniJSON text of GetData in PlayerPrefs
/// under its getName key, which is also the server's field name.
/// </summary>
public abstract class InfoManagement
{
    /// <summary>
    /// A change not yet saved (GameInfoMgr.CheckSave writes only these).
    /// </summary>
    public bool isNeedSave;

    public abstract string getName { get; }

    /// <summary>
    /// A new player's values.
    /// </summary>
    public abstract void Init();

    public abstract Dictionary<string, object> GetData();

    /// <summary>
    /// Replaces every saved field; a key left out gets its Init value.
    /// </summary>
    public abstract void SetData(Dictionary<string, object> _data);

    public virtual void Load()
    {
        string json = PlayerPrefs.GetString(getName, string.Empty);
        Dictionary<string, object> data = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
        if (null == data)
        {
            Init();
        }
        else
        {
            SetData(data);
        }
        isNeedSave = false;
    }

    public virtual void Save()
    {
        PlayerPrefs.SetString(getName, MiniJSON.Json.Serialize(GetData()));
        PlayerPrefs.Save();
        isNeedSave = false;
    }

    protected static long GetLong(Dictionary<string, object> _data, string _key, long _default)
    {
        object value;
        if (null == _data || _data.TryGetValue(_key, out value) == false || null == value)
        {
            return _default;
        }
        if (value is bool)
        {
            return (bool)value ? 1 : 0;
        }
        return Convert.ToInt64(value, CultureInfo.InvariantCulture);
    }

    protected static int GetInt(Dictionary<string, object> _data, string _key, int _default)
    {
        return (int)GetLong(_data, _key, _default);
    }

    protected static bool GetBool(Dictionary<string, object> _data, string _key)
    {
        return GetLong(_data, _key, 0) != 0;
    }

    protected static string GetString(Dictionary<string, object> _data, string _key, string _default)
    {
        object value;
        if (null == _data || _data.TryGetValue(_key, out value) == false || null == value)
        {
            return _default;
        }
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The objects of a JSON array, e.g. the saved entries of a list.
    /// </summary>
    protected static List<Dictionary<string, object>> GetList(Dictionary<string, object> _data, string _key)
    {
        List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
        object value;
        if (null == _data || _data.TryGetValue(_key, out value) == false || (value is List<object>) == false)
        {
            return list;
        }
        List<object> items = (List<object>)value;
        for (int i = 0; i < items.Count; i++)
        {
            Dictionary<string, object> item = items[i] as Dictionary<string, object>;
            if (null != item)
            {
                list.Add(item);
            }
        }
        return list;
    }
}

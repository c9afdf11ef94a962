using System.Globalization;

/// <summary>
/// A shop item. Lists by level in the table ("a;b;c"): need[level] is the price of the next level
/// (need[0] the first purchase); stat_value and sun_speed give the bonus at levels 1, 2, ...
/// </summary>
public class ShopRecord
{
    public int index;
    public eSHOP_TYPE shop_type;
    public eSHAPE_TYPE shape_type;
    public int shape_index;
    public eBUY_TYPE buyType;
    /// <summary>
    /// Store product of a cash item (1 or 2).
    /// </summary>
    public int buyValue;
    public int maxLv;
    /// <summary>
    /// Stage group the item waits for before its first purchase.
    /// </summary>
    public int locklevel;
    public string icon;
    int m_name;
    int m_dest;
    float[] m_need;
    eSTAT_TYPE m_stat;
    float[] m_statValue;
    float[] m_sunSpeed;

    public ShopRecord(TableRow _row)
    {
        index = _row.GetInt("index");
        shop_type = _row.GetEnum<eSHOP_TYPE>("shop_type");
        shape_type = _row.GetEnum<eSHAPE_TYPE>("shape_type");
        shape_index = _row.GetInt("shape_index");
        buyType = _row.GetEnum<eBUY_TYPE>("buyType");
        buyValue = _row.GetInt("buyValue");
        maxLv = _row.GetInt("maxLv");
        locklevel = _row.GetInt("locklevel");
        icon = _row.GetString("icon");
        m_name = _row.GetInt("name");
        m_dest = _row.GetInt("dest");
        m_need = _row.GetFloatList("need");
        m_stat = _row.GetEnum<eSTAT_TYPE>("stat");
        m_statValue = _row.GetFloatList("stat_value");
        m_sunSpeed = _row.GetFloatList("sun_speed");
    }

    public string GetName()
    {
        return XcSingleton<TableMgr>.Instance.stringTable.GetText(m_name);
    }

    /// <summary>
    /// The description with the bonus of that level ({0}); level 0 shows level 1's.
    /// </summary>
    public string GetDest(int _level)
    {
        int level = _level < 1 ? 1 : _level;
        float value = m_stat != eSTAT_TYPE.none ? ValueAt(m_statValue, level) : ValueAt(m_sunSpeed, level);
        return string.Format(CultureInfo.InvariantCulture, XcSingleton<TableMgr>.Instance.stringTable.GetText(m_dest), value);
    }

    public int GetNeed(int _level)
    {
        if (_level < 0 || _level >= m_need.Length)
        {
            return 0;
        }
        return (int)m_need[_level];
    }

    public bool IsLock(int _level)
    {
        return _level <= 0 && XcSingleton<GameInfoMgr>.Instance.GetStageGroupLevel() < locklevel;
    }

    public int GetStatValue(eSTAT_TYPE _stat, int _level)
    {
        if (_stat != m_stat)
        {
            return 0;
        }
        return (int)ValueAt(m_statValue, _level);
    }

    public float GetStatSunAddSpeed(int _level)
    {
        return ValueAt(m_sunSpeed, _level);
    }

    /// <summary>
    /// The value at a level (1-based); 0 before the first, the last one past the end.
    /// </summary>
    static float ValueAt(float[] _list, int _level)
    {
        if (_level <= 0 || _list.Length == 0)
        {
            return 0.0f;
        }
        return _list[(_level < _list.Length ? _level : _list.Length) - 1];
    }
}

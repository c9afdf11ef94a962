using GameDefine;

/// <summary>
/// A map: its kind and number within the kind (type_index), the group it belongs to (stage group
/// 1 to 4 for normal maps, event window 1 to 3 for event maps), whether it is timed and for how
/// many seconds, its number of waves, its stage prefab and its seed cost (clear stages).
/// </summary>
public class MapRecord
{
    public int index;
    public eMAP_KIND type_kind;
    public int type_index;
    public int group;
    public bool useTime;
    public float time;
    public int waveCount;
    public int cost;
    public string path;

    public MapRecord(TableRow _row)
    {
        index = _row.GetInt("index");
        type_kind = _row.GetEnum<eMAP_KIND>("type_kind");
        type_index = _row.GetInt("type_index");
        group = _row.GetInt("group");
        useTime = _row.GetBool("useTime");
        time = _row.GetFloat("time");
        waveCount = _row.GetInt("waveCount");
        cost = _row.GetInt("cost");
        path = _row.GetString("path");
    }
}

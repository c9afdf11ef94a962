/// <summary>
/// A character: its model prefab (path), its icon sprite, whether the collection book shows it and
/// its description text. Index 0 is the room's black seed.
/// </summary>
public class EntityRecord
{
    public int index;
    public string path;
    public string icon;
    public bool isBook;
    public int dest;

    public EntityRecord(TableRow _row)
    {
        index = _row.GetInt("index");
        path = _row.GetString("path");
        icon = _row.GetString("icon");
        isBook = _row.GetBool("isBook");
        dest = _row.GetInt("dest");
    }

    public string getDest
    {
        get { return XcSingleton<TableMgr>.Instance.stringTable.GetText(dest); }
    }
}

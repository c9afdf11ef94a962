/// <summary>
/// Unlock rule of a stage group (2 to 4): characters to collect, and the shape indexes of the
/// MUSHROOM and CHAR shop items to own.
/// </summary>
public class StageGroupOpenCheck
{
    public int group;
    public int collectCharCount;
    public int shop_meshroom_index;
    public int shop_user_index;

    public StageGroupOpenCheck(TableRow _row)
    {
        group = _row.GetInt("group");
        collectCharCount = _row.GetInt("collectCharCount");
        shop_meshroom_index = _row.GetInt("shop_meshroom_index");
        shop_user_index = _row.GetInt("shop_user_index");
    }
}

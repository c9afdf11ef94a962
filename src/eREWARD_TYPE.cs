/// <summary>
/// Kind of a reward; for user the amount is an entity index, for time/trap/find a skill count.
/// </summary>
public enum eREWARD_TYPE
{
    gold,
    seed,
    user,
    time,
    trap,
    find,
}

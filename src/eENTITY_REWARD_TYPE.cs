/// <summary>
/// Two reward kinds, gold (0) and seed (1), with implicit values.
/// </summary>
public enum eENTITY_REWARD_TYPE
{
    gold,
    seed,
}

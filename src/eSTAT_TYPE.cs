/// <summary>
/// The bonus a shop item gives per level.
/// </summary>
public enum eSTAT_TYPE
{
    none,
    blackseed_spawn_ratedown,
    sun_max_down,
}

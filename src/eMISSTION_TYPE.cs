/// <summary>
/// What a mission counts.
/// </summary>
public enum eMISSTION_TYPE
{
    day,
    review,
    facebook,
    twitter,
    have_mushroom,
    mushroom_total_lv,
    user_total_lv,
}

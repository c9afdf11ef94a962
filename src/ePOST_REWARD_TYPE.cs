/// <summary>
/// Mail reward kinds as the server sends them: 1 seed, 2 gold, 3 a character, 4 a shop item.
/// </summary>
public enum ePOST_REWARD_TYPE
{
    none = 0,
    crystal = 1,
    gold = 2,
    weapon = 3,
    pet = 4,
}

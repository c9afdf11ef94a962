/// <summary>
/// Which room model list a shop item shows in.
/// </summary>
public enum eSHAPE_TYPE
{
    MUSHROOM,
    CHAR,
    EVENT,
}

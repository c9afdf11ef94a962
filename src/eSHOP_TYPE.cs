/// <summary>
/// Which shop list a shop item is sold in; EVENT items are sold in the home list only.
/// </summary>
public enum eSHOP_TYPE
{
    MUSHROOM,
    CHAR,
    EVENT,
}

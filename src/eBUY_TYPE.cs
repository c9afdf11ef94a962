/// <summary>
/// Currency of a shop item; cash items are bought through the store.
/// </summary>
public enum eBUY_TYPE
{
    gold,
    seed,
    cash,
}

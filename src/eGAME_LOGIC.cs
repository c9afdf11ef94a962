/// <summary>
/// Three values, wave (0), result (1) and evnet_change (2), with implicit values.
/// </summary>
public enum eGAME_LOGIC
{
    wave,
    result,
    evnet_change,
}

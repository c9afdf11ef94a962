/// <summary>
/// Two values, NONE (0) and TOUCH (1), with implicit values.
/// </summary>
public enum eINPUT_ACTION
{
    NONE,
    TOUCH,
}

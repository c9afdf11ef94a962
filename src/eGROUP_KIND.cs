/// <summary>
/// Two group kinds, normal (0) and event_stage (1), with implicit values.
/// </summary>
public enum eGROUP_KIND
{
    normal,
    event_stage,
}

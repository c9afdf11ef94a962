/// <summary>
/// String table ids of the system messages.
/// </summary>
public enum LanguageKey
{
    SYSTEM_ERROR_2 = 60,
    SYSTEM_ERROR_3 = 61,
    VERSION_CHCEK = 62,
}

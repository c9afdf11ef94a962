namespace GameDefine
{
    /// <summary>
    /// Kind of a map in the map table.
    /// </summary>
    public enum eMAP_KIND
    {
        normal,
        tutorial,
        event_stage,
        clear_stage,
    }
}

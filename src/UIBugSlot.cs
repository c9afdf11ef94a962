/// <summary>
/// A row of the master tool's bug list.
/// </summary>
public class UIBugSlot : UIListItem
{
    public void Open(BugData _data)
    {
    }
}

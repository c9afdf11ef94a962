/// <summary>
/// Device permissions (the gallery, for saving a screenshot).
/// </summary>
public class PermisstionsMgr : XcSingleton<PermisstionsMgr>
{
    public bool CheckPermission()
    {
        return false;
    }
}

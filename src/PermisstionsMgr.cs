/// <summary>
/// Device permissions (the gallery, for saving a screenshot).
/// </summary>
public class PermisstionsMgr : XcSingleton<PermisstionsMgr>
{
    const string PERMISSION_GALLERY = "android.permission.WRITE_EXTERNAL_STORAGE";

    /// <summary>
    /// Granted already, or asked for now; the device answers the request at once.
    /// </summary>
    public bool CheckPermission()
    {
        if (AndroidPermissionsManager.IsPermissionGranted(PERMISSION_GALLERY))
        {
            return true;
        }
        AndroidPermissionsManager.RequestPermission(PERMISSION_GALLERY);
        return AndroidPermissionsManager.IsPermissionGranted(PERMISSION_GALLERY);
    }
}

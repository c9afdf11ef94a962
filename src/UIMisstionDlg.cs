public class UIMisstionDlg : UIBaseDlg
{
    public void OnClick_Close()
    {
    }
}

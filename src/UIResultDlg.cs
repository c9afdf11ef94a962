public class UIResultDlg : UIBaseDlg
{
    public void OnClick_menu()
    {
    }
}

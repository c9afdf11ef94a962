public class UIEventPopUpDlg : UIBaseDlg
{
    public void OnClick_Close()
    {
    }
}

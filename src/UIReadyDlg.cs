public class UIReadyDlg : UIBaseDlg
{
}

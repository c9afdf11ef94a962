public class UIBarUpDlg : UIBaseDlg
{
}

public class UIBugDlg : UIBaseDlg
{
}

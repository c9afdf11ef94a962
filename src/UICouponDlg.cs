public class UICouponDlg : UIBaseDlg
{
}

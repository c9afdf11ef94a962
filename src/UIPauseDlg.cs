public class UIPauseDlg : UIBaseDlg
{
    public void OnClick_Close()
    {
    }
}

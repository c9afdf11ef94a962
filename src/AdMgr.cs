/// <summary>
/// Banner, popup and rewarded ads.
/// </summary>
public class AdMgr : XcSingleton<AdMgr>
{
    public void Init()
    {
    }

    public void OpenBanner()
    {
    }

    public void CloseBanner()
    {
    }

    public void OpenPopup()
    {
    }

    public void ShowAds(eREWARD_TYPE _type, int _amount)
    {
    }
}

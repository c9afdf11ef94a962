/// <summary>
/// Google Play sign-in, achievements and leaderboards.
/// </summary>
public class CloudMgr : XcSingleton<CloudMgr>
{
    public void Init()
    {
    }

    public void Login()
    {
    }

    public bool IsLogin()
    {
        return false;
    }

    public void ShowAchievement()
    {
    }

    public void ShowRank(int _board)
    {
    }

    public void BuyShopData()
    {
    }
}

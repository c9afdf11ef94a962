/// <summary>
/// Google Play sign-in, achievements and leaderboards.
/// </summary>
public class CloudMgr : XcSingleton<CloudMgr>
{
    bool m_isInit = false;
    bool m_isLogin = false;

    public void Init()
    {
        m_isInit = true;
    }

    /// <summary>
    /// Signs in to Google Play, then logs into the game server with that player.
    /// </summary>
    public void Login()
    {
        if (!m_isInit)
            return;

        if (null == SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.player)
            return;

        m_isLogin = true;
        UIOptionDlg.CheckLogin();
    }

    public bool IsLogin()
    {
        return m_isLogin;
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

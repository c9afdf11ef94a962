/// <summary>
/// Google Play sign-in, achievements and leaderboards.
/// </summary>
public class CloudMgr : XcSingleton<CloudMgr>
{
    const string LEADERBOARD_ID = "leaderboard_";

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
        if (!IsLogin())
        {
            Login();
            return;
        }
        SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.ShowAchievementsUI();
    }

    public void ShowRank(int _board)
    {
        if (!IsLogin())
        {
            Login();
            return;
        }
        SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById(LEADERBOARD_ID + _board);
    }

    /// <summary>
    /// A shop item reached its top level: the shop data goes to the cloud.
    /// </summary>
    public void BuyShopData()
    {
        if (!IsLogin())
        {
            return;
        }
        HttpMgr.Instance.SendHttp(HttpMgr.Instance.saveGameData);
    }
}

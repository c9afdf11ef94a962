/// <summary>
/// Game analytics.
/// </summary>
public class AnalyticsMgr : XcSingleton<AnalyticsMgr>
{
    public void Init()
    {
    }

    public void GameEventResult(int _stage, bool _isSuccess, int _replayCount)
    {
    }
}

/*
 * Reports to Unity Analytics. Init tags the session with the Google Play player id, and each stage
 * result sends one custom event with its stage, outcome and replay count.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;

/// <summary>
/// Game analytics.
/// </summary>
public class AnalyticsMgr : XcSingleton<AnalyticsMgr>
{
    public void Init()
    {
        Analytics.SetUserId(SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.player.playerId);
    }

    public void GameEventResult(int _stage, bool _isSuccess, int _replayCount)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data["stage"] = _stage;
        data["success"] = _isSuccess;
        data["replay"] = _replayCount;
        Analytics.CustomEvent("GameEventResult", data);
    }
}

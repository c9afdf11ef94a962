/*
 * Wraps Unity Ads. Init starts the service with the game id, and the banner is shown and hidden by
 * its placement. Two placements play full-screen ads, and only the rewarded one has a result
 * callback. That callback credits the player's data when the view finishes.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Banner, popup and rewarded ads.
/// </summary>
public class AdMgr : XcSingleton<AdMgr>
{
    const string GAME_ID = "game";
    const string BANNER_ID = "banner";
    const string POPUP_ID = "video";
    const string REWARD_ID = "rewardedVideo";

    public void Init()
    {
        Advertisement.Initialize(GAME_ID);
    }

    public void OpenBanner()
    {
        Advertisement.Banner.Show(BANNER_ID);
    }

    public void CloseBanner()
    {
        Advertisement.Banner.Hide();
    }

    public void OpenPopup()
    {
        Advertisement.Show(POPUP_ID);
    }

    /// <summary>
    /// A rewarded ad; watched to the end, it adds that much gold or seed and saves.
    /// </summary>
    public void ShowAds(eREWARD_TYPE _type, int _amount)
    {
        ShowOptions options = new ShowOptions();
        // The callback runs when the ad ends, after ShowAds has already returned, so the reward
        // arrives later.
        options.resultCallback = (ShowResult _result) =>
        {
            // Skipped and failed views grant nothing and do not save.
            if (_result != ShowResult.Finished)
            {
                return;
            }

            if (_type == eREWARD_TYPE.gold)
            {
                XcSingleton<GameInfoMgr>.Instance.gameData.AddGold(_amount);
            }
            else if (_type == eREWARD_TYPE.seed)
            {
                XcSingleton<GameInfoMgr>.Instance.gameData.AddSeed(_amount);
            }
            XcSingleton<GameInfoMgr>.Instance.CheckSave();
        };
        Advertisement.Show(REWARD_ID, options);
    }
}

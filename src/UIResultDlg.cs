/*
 * Ends a play run. Open stops UIPlayDlg's trap, closes the four ready-count badges and the time
 * warning, then shows the success or failed object according to GameLogicMgr.isSuccess. On
 * success, Reward looks up the reward record for the current map (first argument 3, then the map's
 * type_kind and type_index), adds it to the game data or, for user, to the collection, saves and
 * fills in the text. The background music then stops and a success or fail sound plays.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Result of a normal or tutorial map: success grants and saves the map's reward; the menu button
/// goes back to the lobby.
/// </summary>
public class UIResultDlg : UIBaseDlg
{
    public GameObject success;
    public GameObject failed;
    public Text textReward;
    public Button btnMenu;

    public override void Open()
    {
        base.Open();

        // Closing the badges deactivates them, so their Update no longer runs and none can open a
        // trap over the result screen.
        UIPlayDlg.instance.StopTrap();
        UIPlayDlg.instance.readyCount_poison.Close();
        UIPlayDlg.instance.readyCount_ice.Close();
        UIPlayDlg.instance.readyCount_light.Close();
        UIPlayDlg.instance.readyCount_heart.Close();
        UIPlayDlg.instance.CloseTimeOverWaring();

        bool is_success = MonoSingletonBase<GameLogicMgr>.instance.isSuccess;
        success.SetActive(is_success);
        failed.SetActive(!is_success);
        // Cleared first so that a failure, or a success with no reward record, shows no reward
        // text.
        textReward.text = string.Empty;
        if (is_success)
            Reward();

        SoundMgr.Instance.CloseBgm();
        SoundMgr.Instance.PlayEffectSound(is_success ? "sound/play_result_successx3" : "sound/play_result_fail");
    }

    void Reward()
    {
        MapRecord map = GameBaseMgr.Instance.getMapRecord;
        RewardRecordData reward = GameBaseMgr.GetRewardRecordData(3, map.type_kind, map.type_index);
        if (null == reward)
            return;

        GameInfoMgr info = XcSingleton<GameInfoMgr>.Instance;
        switch (reward.rewardType)
        {
            case eREWARD_TYPE.gold: info.gameData.AddGold(reward.amount); break;
            case eREWARD_TYPE.seed: info.gameData.AddSeed(reward.amount); break;
            case eREWARD_TYPE.time: info.gameData.AddSkill_time(reward.amount); break;
            case eREWARD_TYPE.trap: info.gameData.AddSkill_trap(reward.amount); break;
            case eREWARD_TYPE.find: info.gameData.AddSkill_find(reward.amount); break;
            // A user reward goes to the collection, which is saved here on its own; gameData is
            // saved after the switch whatever the type.
            case eREWARD_TYPE.user:
                info.collectData.AddCollectData(reward.amount);
                info.collectData.Save();
                break;
        }
        info.gameData.Save();
        // Example: a gold reward of amount n reads "gold " followed by MathUtil.GetGoldString(n),
        // with the enum name printed as declared.
        textReward.text = string.Format("{0} {1}", reward.rewardType, MathUtil.GetGoldString(reward.amount));
    }

    public void OnClick_menu()
    {
        GameBaseMgr.Instance.OpenMainScene();
    }

    void Awake()
    {
        if (null != btnMenu)
        {
            btnMenu.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnMenu.onClick.AddListener(OnClick_menu);
        }
    }
}

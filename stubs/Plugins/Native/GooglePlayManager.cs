// Stands in for the native-services plug-in's sign-in manager: a signed-in local player from settings GAME_PLAYER_ID / GAME_PLAYER_NAME;
// the achievements and leaderboards it is sent or asked to show are printed.
using System;
using UnityEngine;
using SA.Common.Pattern;

public class GooglePlayManager : Singleton<GooglePlayManager>
{
    GooglePlayerTemplate m_player = null;

    public GooglePlayerTemplate player
    {
        get
        {
            if (null == m_player)
                m_player = new GooglePlayerTemplate(Setting("GAME_PLAYER_ID", "player-1"), Setting("GAME_PLAYER_NAME", "Player"));
            return m_player;
        }
    }

    public void ShowAchievementsUI()
    {
        Debug.Log("GooglePlay: achievements of " + player.playerId);
    }

    public void ShowLeaderBoardById(string _leaderboardId)
    {
        Debug.Log("GooglePlay: leaderboard " + _leaderboardId);
    }

    static string Setting(string _name, string _default)
    {
        string value = Environment.GetEnvironmentVariable(_name);
        return string.IsNullOrEmpty(value) ? _default : value;
    }
}

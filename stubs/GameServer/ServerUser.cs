// Stands in for the game server's user record: the player's UUID, id, token, save time and saved sections.
using System.Collections.Generic;

public class ServerUser
{
    public string UUID;
    public int GameUserID;
    public string token;
    public string saveTime;
    public Dictionary<string, object> sections = new Dictionary<string, object>();
}

// Stands in for the native-services plug-in's player record: the signed-in player's id and name.
public class GooglePlayerTemplate
{
    string m_playerId;
    string m_name;

    public GooglePlayerTemplate(string _playerId, string _name)
    {
        m_playerId = _playerId;
        m_name = _name;
    }

    public string playerId { get { return m_playerId; } }
    public string name { get { return m_name; } }
}

using UnityEngine;

/// <summary>
/// The room's random box.
/// </summary>
public class RoomBox : MonoBehaviour
{
    public void Open()
    {
    }

    public void Close()
    {
    }
}

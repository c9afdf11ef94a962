using UnityEngine;

/// <summary>
/// A countdown badge shown before a trap or effect fires.
/// </summary>
public class UIReadyCount : MonoBehaviour
{
    public void Close()
    {
    }
}

using UnityEngine;

/// <summary>
/// The current map's stage.
/// </summary>
public class Stage : MonoBehaviour
{
    public bool IsEndAni()
    {
        return false;
    }
}

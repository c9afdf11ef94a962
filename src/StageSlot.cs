using UnityEngine;

/// <summary>
/// A hidden character to find.
/// </summary>
public class StageSlot : MonoBehaviour
{
    public Animation ani;
    public bool isFinded;

    public bool SetFind()
    {
        return false;
    }
}

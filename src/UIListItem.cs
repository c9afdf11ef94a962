using UnityEngine;

/// <summary>
/// Base of the rows of a UIList.
/// </summary>
public class UIListItem : MonoBehaviour
{
    public virtual bool IsSame(int _index)
    {
        return false;
    }

    public virtual void ResetData()
    {
    }
}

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
        if (isFinded)
            return false;

        isFinded = true;
        if (null != ani)
            ani.CrossFade("run01_01");
        return true;
    }
}

using UnityEngine;

public class UIInappHomeList : MonoBehaviour
{
    public void ResetData()
    {
    }
}

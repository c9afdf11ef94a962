using UnityEngine;

public class UIRoomShopList : MonoBehaviour
{
    public void ResetData()
    {
    }
}

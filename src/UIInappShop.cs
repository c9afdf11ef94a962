using UnityEngine;

/// <summary>
/// The room's shop: the home list and the two shop-item lists.
/// </summary>
public class UIInappShop : MonoBehaviour
{
    public UIInappHomeList homeList;
    public UIRoomShopList roomShopList_mushroom;
    public UIRoomShopList roomShopList_char;
}

using UnityEngine;

/// <summary>
/// The shop's home page: its slots (seed swaps, the shop level item, event packs, gold, ads, room
/// level).
/// </summary>
public class UIInappHomeList : MonoBehaviour
{
    public UIInappHomeSlot[] slotList;

    public void Open()
    {
        gameObject.SetActive(true);
        for (int i = 0; i < slotList.Length; ++i)
        {
            if (null != slotList[i])
            {
                slotList[i].Open();
            }
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void ResetData()
    {
        for (int i = 0; i < slotList.Length; ++i)
        {
            if (null != slotList[i])
            {
                slotList[i].ResetData();
            }
        }
    }
}

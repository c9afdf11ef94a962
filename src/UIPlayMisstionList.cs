using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The current wave's targets: a slot opened for each, the rest hidden.
/// </summary>
public class UIPlayMisstionList : MonoBehaviour
{
    public UIPlayMisstionSlot[] slotList;

    public void Open(List<StageSlot> _list)
    {
        for (int i = 0; i < slotList.Length; ++i)
        {
            if (i < _list.Count)
            {
                slotList[i].gameObject.SetActive(true);
                slotList[i].Open(_list[i]);
            }
            else
            {
                slotList[i].Close();
                slotList[i].gameObject.SetActive(false);
            }
        }
    }
}

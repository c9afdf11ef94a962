using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the scroll lists: rows are made under listAttackParent, and attachParent is sized to fit
/// them (width per row, spacing between rows, never below minWidth).
/// </summary>
public class UIList : MonoBehaviour
{
    public GameObject attachParent;
    public GameObject listAttackParent;
    public float width = 100f;
    public float spacing = 0f;
    public float minWidth = 0f;

    protected List<UIListItem> m_itemList = new List<UIListItem>();

    public virtual void Open()
    {
        gameObject.SetActive(true);
        ResetList();
    }

    /// <summary>
    /// Destroys every row and empties the list.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < m_itemList.Count; ++i)
        {
            if (null != m_itemList[i])
            {
                Object.Destroy(m_itemList[i].gameObject);
            }
        }
        m_itemList.Clear();
    }

    public virtual void ResetList()
    {
        if (null == attachParent)
        {
            return;
        }
        RectTransform rectTrans = attachParent.GetComponent<RectTransform>();
        if (null == rectTrans)
        {
            return;
        }

        float height = width * m_itemList.Count + spacing * (m_itemList.Count - 1);
        if (minWidth > height)
        {
            height = minWidth;
        }
        rectTrans.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
    }
}

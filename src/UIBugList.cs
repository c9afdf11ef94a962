/*
 * Shows the bugs held by the UIMasterTool singleton as a vertical list of UIBugSlot prefabs. Open
 * activates the object and builds one slot per BugData through CreateItem. ResetList then sizes
 * and positions the attachParent content. DeleteItem destroys a single slot.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class UIBugList : UIList 
{
	public void Close()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Destroys and removes only the first slot whose IsSame accepts _idx; the break stops the loop
	/// right after RemoveAt, and an unmatched index leaves the list unchanged.
	/// </summary>
	public void DeleteItem(int _idx)
	{
		for(int i = 0; i < m_itemList.Count; i++)
		{
			if(m_itemList[i].IsSame(_idx))
			{
				Object.Destroy(m_itemList[i].gameObject);
				m_itemList.RemoveAt(i);
				break;
			}
		}
	}
	/// <summary>
	/// Opens. 
	/// </summary>
	public override void Open()
	{
		gameObject.SetActive(true);
		for(int i = 0; i < MonoSingletonBase<UIMasterTool>.instance.bugList.bugList.Count; i++)
		{
			var item = MonoSingletonBase<UIMasterTool>.instance.bugList.bugList[i];
			CreateItem(item);
		}
		ResetList();
	}

	public void CreateItem(BugData _data)
	{
		GameObject go = ResUtil.CreateGameObject("UI/UIBugSlot", listAttackParent.transform);
		// If the prefab fails to load, no slot is added and the item count stays the same.
		if(null == go)
		{
			return;	
		}

		UIBugSlot item = go.GetComponent<UIBugSlot>();
		item.Open(_data);
		m_itemList.Add(item);
	}

	public override void ResetList()
	{
		RectTransform rectTrans = attachParent.GetComponent<RectTransform>();
		if(null == rectTrans)
		{
			return;
		}
		
		// Slots are stacked with spacing between them, so width 100, spacing 10 and three slots
		// give 320; with no slots the sum is negative spacing, and minWidth takes over.
		float height = width * m_itemList.Count + spacing * (m_itemList.Count - 1);
		if(minWidth > height)
		{
			height = minWidth;
		}
		
		rectTrans.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
		
		Vector2 pos = new Vector3(0, 0, 0);
		pos.y = -(height - minWidth) / 2.0f;
		rectTrans.localPosition = pos;
		
	}
}

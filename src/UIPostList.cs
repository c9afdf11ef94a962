/*
 * Shows post entries as a vertical list of UIPostSlot prefabs driven by UIPostItem components.
 * Open activates the object and calls Clear, then fills the list through CreateItem from one of
 * two post sources. ResetList then resizes and repositions the content to fit the slots.
 * DeleteItem removes one slot by index.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class UIPostList : UIList 
{
	public void Close()
	{
		gameObject.SetActive(false);
	}
	
	public void DeleteItem(int _idx)
	{
		for(int i=0; i<m_itemList.Count; i++)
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
		Clear();
		// UIMainDlg is checked first, so HttpMgr's post data wins whenever that dialog exists; if
		// neither UI exists, no slots are made before ResetList runs.
		if(UIMainDlg.Instance != null)
		{	
			for(int i = 0; i < HttpMgr.Instance.postInfo.postDataList.Count; i++)
			{
				var item = HttpMgr.Instance.postInfo.postDataList[i];
				CreateItem(item);
			}
		}
		else if(MonoSingletonBase<UIMasterTool>.instance != null)
		{
			for(int i = 0; i < MonoSingletonBase<UIMasterTool>.instance.postList.postDataList.Count; i++)
			{
				var item = MonoSingletonBase<UIMasterTool>.instance.postList.postDataList[i];
				CreateItem(item);
			}
		}
		ResetList();
	}
	
	public void CreateItem(PostData _data)
	{
		GameObject go = ResUtil.CreateGameObject("UI/UIPostSlot", listAttackParent.transform);
		if(null == go)
		{
			return;	
		}
		
		// The slot prefab's UIPostItem is filled with the post before it is tracked in m_itemList.
		UIPostItem item = go.GetComponent<UIPostItem>();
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
		
		float height = width * m_itemList.Count + spacing * (m_itemList.Count - 1);
		if(minWidth > height)
		{
			height = minWidth;
		}
		
		rectTrans.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
		
		Vector2 pos = new Vector3(0, 0, 0);
		// Shifts the content down by half its growth past minWidth, so height 320 with minWidth
		// 200 gives y = -60, and a list at minimum height sits at y = 0.
		pos.y = -(height - minWidth) / 2.0f;
		rectTrans.localPosition = pos;
		
	}
}

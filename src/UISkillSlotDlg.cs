/*
 * Opens every assigned skill slot and passes itself to each one. Null entries are skipped.
 */
using UnityEngine;

public class UISkillSlotDlg : MonoBehaviour
{
	public UISkillSlot[] skillSlotList;
	public Color gold_nohave = Color.white;
	public Color gold_have = Color.red;

	public void Open( )
	{
		for (int i = 0; i < skillSlotList.Length; ++i)
		{
			if (null != skillSlotList[i])
				skillSlotList[i].Open(this);
		}
	}
}

using UnityEngine;

public class UISkillSlotDlg : MonoBehaviour
{
	public UISkillSlot[] skillSlotList;
	/// <summary>
	/// These defaults apply only until the fields are set in the inspector.
	/// </summary>
	public Color gold_nohave = Color.white;
	public Color gold_have = Color.red;

	public void Open( )
	{
	}
}

/*
 * Base dialog: open means its GameObject is active; subclasses can override Open and Close.
 */
using UnityEngine;

// 다이얼로그 베이스
public class UIBaseDlg : MonoBehaviour {
	public bool isOpen { get { return gameObject.activeSelf; } }

	public virtual void Close() { gameObject.SetActive(false); }
	public virtual void Open() { gameObject.SetActive(true); }
}

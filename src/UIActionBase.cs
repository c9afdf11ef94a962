/*
 * Base component storing an open/close state, a completion callback and a speed, default 10.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIActionBase : MonoBehaviour {

	public enum eSTATE {
		none = 0,
		open,
		close,
	}
	protected eSTATE m_state = eSTATE.none;
	protected UnityAction m_completeAction = null;
	public float speed = 10f;
}

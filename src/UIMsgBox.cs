using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// One message box: its text and buttons. A button runs its action, then the box closes; the close
/// action runs whenever the box closes.
/// </summary>
public class UIMsgBox : MonoBehaviour
{
	public enum eBTN_TYPE {
		OK_BTN,
		OK_CANCEL_BTN,
	}

	public Text textMsg;
	public Button btnOk;
	public Button btnCancel;

	UnityAction m_onOk = null;
	UnityAction m_onCancel = null;
	UnityAction m_onClose = null;
	bool m_isClose = false;

	public void Open( string _text, eBTN_TYPE _btnType, UnityAction _onOk, UnityAction _onCancel, UnityAction _onClose )
	{
		m_onOk = _onOk;
		m_onCancel = _onCancel;
		m_onClose = _onClose;

		if( null != textMsg )
			textMsg.text = _text;
		if( null != btnCancel )
			btnCancel.gameObject.SetActive( eBTN_TYPE.OK_CANCEL_BTN == _btnType );

		gameObject.SetActive( true );
	}

	/// <summary>
	/// Destroyed at the end of the frame; a second call in the same frame does nothing.
	/// </summary>
	public void Close()
	{
		if( m_isClose )
			return;

		m_isClose = true;
		Destroy( gameObject );
		if( null != m_onClose )
			m_onClose();
	}

	void OnClick_Ok()
	{
		if( null != m_onOk )
			m_onOk();
		Close();
	}

	void OnClick_Cancel()
	{
		if( null != m_onCancel )
			m_onCancel();
		Close();
	}

	void Awake()
	{
		if( null != btnOk ) {
			btnOk.onClick.AddListener( SoundMgr.Instance.PlayBtnSound );
			btnOk.onClick.AddListener( OnClick_Ok );
		}
		if( null != btnCancel ) {
			btnCancel.onClick.AddListener( SoundMgr.Instance.PlayBtnSound );
			btnCancel.onClick.AddListener( OnClick_Cancel );
		}
	}
}

using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Message boxes and the loading overlay of a scene (every scene has one). Each box is a copy of
/// the UI/UIMsgBox prefab and is destroyed when it closes, so a field holding it reads null after.
/// </summary>
public class UIMsgBoxMgr : MonoSingletonBase<UIMsgBoxMgr>
{
	public enum eMSG_BOX_TYPE {
		normal,
	}

	GameObject m_loading = null;

	public UIMsgBox OpenMsgBox( string _text, UIMsgBox.eBTN_TYPE _btnType, eMSG_BOX_TYPE _type, UnityAction _onOk = null, UnityAction _onCancel = null, UnityAction _onClose = null )
	{
		GameObject go = ResUtil.CreateGameObject( "UI/UIMsgBox", transform );
		if( null == go )
			return null;

		UIMsgBox box = go.GetComponent<UIMsgBox>();
		if( null == box )
			return null;

		box.Open( _text, _btnType, _onOk, _onCancel, _onClose );
		return box;
	}

	public void CloseMsgBox( UIMsgBox _box )
	{
		if( null == _box )
			return;

		_box.Close();
	}

	public void OpenLoading()
	{
		if( null == m_loading )
			m_loading = ResUtil.CreateGameObject( "UI/UILoading", transform );

		if( null != m_loading )
			m_loading.SetActive( true );
	}

	public void CloseLoading()
	{
		if( null != m_loading )
			m_loading.SetActive( false );
	}
}

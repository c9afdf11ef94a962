/*
 * Runs one HTTP request as a Unity coroutine. A subclass builds the request in GetWWW and parses
 * the reply in ReceiveData. Send runs these in order, then calls FailedReceive or SuccessReceive,
 * and finishes with EndEvent. isConnecting stays true for the whole span of Send. The GetData
 * helpers turn a JSON reply into a dictionary and read single keys with fallbacks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

abstract public class HttpBase : MonoBehaviour
{
	public bool isConnecting = false;

	abstract protected void ReceiveData(WWW _www);
	abstract protected WWW GetWWW();

	protected Dictionary<string,object> GetData( string _text )
	{
		Dictionary<string,object> data = (Dictionary<string,object>)MiniJSON.Json.Deserialize(_text);
		if( null == data )
		{
			Debug.LogError( "GetData()[ null == data ]" );
			return null;
		}
	
		return data;
	}
	static public long GetData( Dictionary<string,object> _data, string _key, long _def )
	{
		if( null == _data )
			return _def;
		
		if( !_data.ContainsKey( _key ) )
		{
			Debug.LogError ("Http_Login()[no key : " + _key);
			return _def;
		}
		
		// The stored value must be a boxed long. A missing key or a null dictionary yields _def
		// instead, for example -1 for a result code.
		return (long)_data[ _key ];
	}

	static public string GetData( Dictionary<string,object> _data, string _key )
	{
		if( null == _data )
			return string.Empty;
		
		if( !_data.ContainsKey( _key ) )
		{
			Debug.LogError ("Http_Login()[no key : " + _key);
			return string.Empty;
		}
		
		if( _data[ _key ] == null )
			return string.Empty;
		
		return _data[ _key ].ToString();
	}

	virtual protected void SuccessReceive()
	{
	}

	virtual protected void FailedReceive()
	{
		if( null != MonoSingletonBase<UIMsgBoxMgr>.instance && null != XcSingleton<TableMgr>.Instance.stringTable )
			MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox( XcSingleton<TableMgr>.Instance.stringTable.GetText( (int)LanguageKey.SYSTEM_ERROR_2 )
		                                                       , UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null );
	}

	virtual protected void EndEvent()
	{
		if( null == MonoSingletonBase<UIMsgBoxMgr>.instance )
			return;
		
		MonoSingletonBase<UIMsgBoxMgr>.instance.CloseLoading();
	}

	// start로 호출함
	public IEnumerator Send()
	{
		isConnecting = true;
		
		WWW _www = GetWWW();
		if( null != _www )
		{
			yield return _www;

			// The body is parsed whenever it is non-empty, even when the request also reports an
			// error, so ReceiveData can run before FailedReceive.
			if( null != _www.text && 0 < _www.text.Length )
				ReceiveData( _www );

			if( null != _www.error )
				FailedReceive();
			else
				SuccessReceive();
		}
		// Runs even when GetWWW returns null, so the loading indicator is closed and isConnecting
		// cleared in every case.
		EndEvent();
		isConnecting = false;
	}
}

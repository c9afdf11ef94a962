/*
 * Logs the player in by posting locale, nickname, platform number and uuid. On result 0 it stores
 * the returned token and chains the user info request; result 100 and any other code open message
 * boxes. FailedReceive is emptied, so a transport error shows no system error box here.
 */
using UnityEngine;
using System.Collections.Generic;

public class Http_Login : HttpBase
{
	public string nickName = string.Empty;

	protected override void FailedReceive()
	{
	}

	protected override void ReceiveData(WWW _www)
	{
		if( null == _www.text )
			return;

		Dictionary<string,object> data = GetData( _www.text );
		if( null == data )
			return;
		
		long result = GetData( data, "result", -1 );
		if( 0 == result )
		{
			HttpMgr.Instance.token = GetData( data, "token" );

			// The token must be set first, since the user info request puts it in its
			// Authorization header.
			HttpMgr.Instance.SendHttp( HttpMgr.Instance.userInfo );
		}
		else if( 100 == result )
		{
			MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox( XcSingleton<TableMgr>.Instance.stringTable.GetText( (int)LanguageKey.SYSTEM_ERROR_3 )
			                                                   , UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null );

		}
		else
		{
			MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox( "알수없는 에러 : " + result, UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null );
		}	
	}

	protected override WWW GetWWW()
	{
		string url = string.Format( "{0}/user/login?", HttpMgr.Instance.getUrl );

		WWWForm form = new WWWForm();
		form.AddField( "Locale", Application.systemLanguage.ToString() );
		// Nicknames over 30 characters are sent as a fixed placeholder instead.
		if( nickName.Length > 30 )
			form.AddField( "NickName", "overname" );
		else
			form.AddField( "NickName", nickName );
		form.AddField( "DeviceType", (int)Application.platform );
		form.AddField( "UUID", HttpMgr.Instance.uuid );

		return new WWW( url, form );
	}
}

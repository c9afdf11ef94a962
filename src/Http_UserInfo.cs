/*
 * Fetches the logged-in user with the session token in the Authorization header. On result 0 it
 * marks the manager initialized and stores the user id, server time and save time; otherwise it
 * shows the code in a message box.
 */
using UnityEngine;
using System.Collections.Generic;

public class Http_UserInfo : HttpBase
{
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
			HttpMgr.Instance.isInit = true;
			// The long value is narrowed to int, and a missing key gives -1.
			HttpMgr.Instance.GameUserID = (int)GetData( data, "UserInfo", -1 );
			HttpMgr.Instance.SetServerTime(  GetData( data, "time" ) );
			HttpMgr.Instance.saveTime = GetData( data, "saveTime" );
		}
		else
		{
			MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox( "알수없는 에러 : " + result, UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null );
		}
	}
	
	protected override WWW GetWWW()
	{
		string url = string.Format( "{0}/user/", HttpMgr.Instance.getUrl );
		
		Dictionary<string,string> headers = new Dictionary<string,string>(); 
		headers["Authorization"] = HttpMgr.Instance.token;

		return new WWW( url, null, headers );
	}
}

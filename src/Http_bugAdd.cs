/*
 * Sends a bug report. The BugType, dest and email fields are posted with the device UUID to
 * bug/add, and ReceiveData shows a message chosen by the result code.
 */
using UnityEngine;
using System.Collections.Generic;

public class Http_bugAdd : HttpBase
{
  public int BugType;
  public string dest = string.Empty;
  public string email = string.Empty;

  public Http_bugAdd()
	{
	}
	
	protected override void ReceiveData(WWW _www)
	{
		if(_www.text == null)
		{
			return ;
		}

		Dictionary<string, object> retDic = GetData(_www.text);
		if(retDic == null)
		{
			return ;
		}

		long result = GetData(retDic, "result", -1);
		// Results 0, 100 and 1 each open their own string-table message; any other code shows
		// nothing.
		if(result == 0)
		{
			MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox( XcSingleton< TableMgr >.Instance.stringTable.GetText( 54 ), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null,null);
		}else if(result == 100)
		{
			MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox( XcSingleton< TableMgr >.Instance.stringTable.GetText( 52 ), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null,null);
		}
		else if(result == 1)
		{
      MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(XcSingleton<TableMgr>.Instance.stringTable.GetText(53), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
    }
	}


	protected override void EndEvent()
	{
		base.EndEvent () ;

		// The loading indicator is closed only if the message box manager exists, after the base
		// end handling runs.
		if(MonoSingletonBase<UIMsgBoxMgr>.instance == null)
		{
			return ;
		}

		MonoSingletonBase<UIMsgBoxMgr>.instance.CloseLoading();
	}

	protected override WWW GetWWW()
	{
		string url = string.Format("{0}/bug/add?", HttpMgr.Instance.getUrl);
		WWWForm wwwform = new WWWForm();

    wwwform.AddField("UUID", HttpMgr.Instance.uuid);
    wwwform.AddField("dest", dest);
    // BugType is posted as an integer form field.
    wwwform.AddField("BugType", BugType);
    wwwform.AddField("email", email);
   
    return new WWW(url, wwwform);
	}
}

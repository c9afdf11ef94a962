/*
 * Asks the server for the latest version. When that version is newer than Application.version, it
 * sets isNeedOpenVersionDlg on HttpMgr and calls ResultVersion.
 */
using UnityEngine;

using System.Collections.Generic;

public class Http_VersionCheck : HttpBase
{
	public Http_VersionCheck()
	{
	}

  protected override void FailedReceive()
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
		if(result == 0)
		{
      string version = GetData(retDic, "version");
      // System.Version compares part by part and throws on a malformed string. A missing build
      // part counts as -1, so 1.2 ranks below 1.2.0, and a server reply of 1.2.0 against an app of
      // 1.2 counts as an update.
      System.Version server_version = new System.Version(version);
      System.Version current_version = new System.Version(Application.version);

      if (server_version > current_version)
      {
        HttpMgr.Instance.isNeedOpenVersionDlg = true;
        HttpMgr.Instance.ResultVersion();
      }
    }
    else
    {
      MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("알수없는 에러 : " + result, UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null,null);
		}
	}

	protected override WWW GetWWW()
	{
		string url = string.Format("{0}/user/version?", HttpMgr.Instance.getUrl);
		WWWForm wwwform = new WWWForm();

    wwwform.AddField("Locale", Application.systemLanguage.ToString());    
    return new WWW(url, wwwform);
	}
}

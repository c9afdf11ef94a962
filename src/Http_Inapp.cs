/*
 * Reports an in-app purchase. GetWWW posts Receipt and ProductName, together with the device and
 * user identifiers, to inapp/add, and the reply body is ignored.
 */
using UnityEngine;

public class Http_Inapp : HttpBase
{
  public string Receipt = string.Empty;
  public string ProductName = string.Empty;

  public Http_Inapp()
	{
	}
	
	protected override void ReceiveData(WWW _www)
	{
	}
	
	protected override void EndEvent()
	{
		base.EndEvent () ;

		// The loading indicator is closed only when the message box manager exists, after the base
		// end handling has run.
		if(MonoSingletonBase<UIMsgBoxMgr>.instance == null)
		{
			return ;
		}

		MonoSingletonBase<UIMsgBoxMgr>.instance.CloseLoading();
	}

	protected override WWW GetWWW()
	{
		string url = string.Format("{0}/{1}", HttpMgr.Instance.getUrl, "inapp/add?");
		WWWForm wwwform = new WWWForm();

    wwwform.AddField("UUID", HttpMgr.Instance.uuid);
    wwwform.AddField("GameUserID", HttpMgr.Instance.GameUserID);
    // The platform enum is sent as its integer value.
    wwwform.AddField("DeviceType", (int)Application.platform);
    wwwform.AddField("Locale", Application.systemLanguage.ToString());
    wwwform.AddField("Receipt", Receipt);
    wwwform.AddField("ProductName", ProductName);

    return new WWW(url, wwwform);
	}
}

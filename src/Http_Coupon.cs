/*
 * Redeems a coupon. GetWWW posts the system language to user/coupon, and ReceiveData checks the
 * reply before granting gold. A result of 0 only pays out when the returned number equals the
 * coupon field and the reward is positive; the coupon and gold then go into gameData, which is
 * saved before the reward message opens.
 */
using UnityEngine;
using System.Collections.Generic;

public class Http_Coupon : HttpBase
{
  public string coupon = string.Empty;

  public Http_Coupon()
	{
	}

  /// <summary>
  /// Empty override that does not call the base method.
  /// </summary>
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
      string couponText = GetData(retDic, "number");
      // The coupon field must already hold the expected code when the reply arrives; any mismatch
      // shows the failure box and grants nothing.
      if(coupon != couponText)
      {
        MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("COUPON FAILED", UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
        return;
      }
      
      long reward = GetData(retDic, "reward", 0);

      // A zero or negative reward returns with no message and leaves gameData untouched.
      if(reward <= 0)
        return;

      XcSingleton<GameInfoMgr>.Instance.gameData.coupon = couponText;
      XcSingleton<GameInfoMgr>.Instance.gameData.AddGold(reward);
      XcSingleton<GameInfoMgr>.Instance.gameData.Save();

      MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(string.Format(XcSingleton<TableMgr>.Instance.stringTable.GetText(20), MathUtil.GetGoldString(reward)), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
    }
    else
    {
      MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("COUPON FAILED", UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null,null);
		}
	}

	protected override WWW GetWWW()
	{
		string url = string.Format("{0}/user/coupon?", HttpMgr.Instance.getUrl);
		WWWForm wwwform = new WWWForm();

    wwwform.AddField("Locale", Application.systemLanguage.ToString());    
    return new WWW(url, wwwform);
	}
}

/*
 * Uploads the player's state. GetWWW posts the GameUserID and the four serialized GameInfoMgr
 * sections to user/saveData, and ReceiveData reports the outcome in a message box. On success the
 * server's saveTime is stored in HttpMgr; result 100 and every other code each show their own
 * failure message.
 */
using UnityEngine;
using System.Collections.Generic;

//!게임 데이터 저장
public class Http_SaveGameData : HttpBase
{
	public Http_SaveGameData()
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
			MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox( XcSingleton< TableMgr >.Instance.stringTable.GetText( 48 ), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null,null);
			// The save time is taken from the reply only on a result of 0, so a failed save leaves
			// the previous value.
			HttpMgr.Instance.saveTime = GetData(retDic, "saveTime");
		}else if(result == 100)
		{
			MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox( XcSingleton< TableMgr >.Instance.stringTable.GetText( 52 ), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null,null);
		}
		else
		{
			MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("알수없는 에러 : "+result, UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null,null);
		}
	}

	protected override void EndEvent()
	{
		base.EndEvent () ;

		if(MonoSingletonBase<UIMsgBoxMgr>.instance == null)
		{
			return ;
		}

		MonoSingletonBase<UIMsgBoxMgr>.instance.CloseLoading();
	}

	protected override WWW GetWWW()
	{
		string url = string.Format("{0}/{1}", HttpMgr.Instance.getUrl, "user/saveData?");
		WWWForm wwwform = new WWWForm();

		wwwform.AddField("GameUserID", HttpMgr.Instance.GameUserID.ToString());
		// The form keys match the userInfo keys that Http_LoadGameData reads, including the
		// misstionData spelling.
		wwwform.AddField("gameData", XcSingleton<GameInfoMgr>.Instance.GetData_gameData());
		wwwform.AddField("shopData", XcSingleton<GameInfoMgr>.Instance.GetData_shopdata());
		wwwform.AddField("collectData", XcSingleton<GameInfoMgr>.Instance.GetData_collectdata());
    wwwform.AddField("misstionData", XcSingleton<GameInfoMgr>.Instance.GetData_misstionData());

		return new WWW(url,wwwform);
	}
}

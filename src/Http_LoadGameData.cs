/*
 * Restores the player's saved state from the server. GetWWW posts the GameUserID to user/loadData,
 * and ReceiveData rebuilds the four GameInfoMgr sections from the UserInfo object in the reply.
 * Each section arrives as its own JSON string, which MiniJSON turns into a dictionary for SetData;
 * a missing section is reset with Init instead. The restored state is saved locally before the
 * confirmation message opens.
 */
using UnityEngine;

using System.Collections.Generic;


//!게임 데이터 읽어오기
public class Http_LoadGameData : HttpBase
{
	public Http_LoadGameData()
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
			// A result of 0 without UserInfo changes nothing and shows no message.
			if(retDic.ContainsKey("UserInfo"))
			{
				Dictionary<string, object> userInfo = (Dictionary<string,object>) retDic["UserInfo"];

				if(userInfo.ContainsKey("gameData"))
					XcSingleton<GameInfoMgr>.Instance.gameData.SetData((Dictionary<string, object>)MiniJSON.Json.Deserialize( (string)userInfo["gameData"]));
				else
					XcSingleton<GameInfoMgr>.Instance.gameData.Init();

				if(userInfo.ContainsKey("shopData"))
					XcSingleton<GameInfoMgr>.Instance.shopData.SetData((Dictionary<string, object>)MiniJSON.Json.Deserialize( (string)userInfo["shopData"]));
				else
					XcSingleton<GameInfoMgr>.Instance.shopData.Init();

				if(userInfo.ContainsKey("collectData"))
					XcSingleton<GameInfoMgr>.Instance.collectData.SetData((Dictionary<string, object>)MiniJSON.Json.Deserialize( (string)userInfo["collectData"]));
				else
					XcSingleton<GameInfoMgr>.Instance.collectData.Init();

          // The misstionData key is spelled as Http_SaveGameData sends it, and both must stay the
          // same for the section to round-trip.
          if (userInfo.ContainsKey("misstionData"))
            XcSingleton<GameInfoMgr>.Instance.misstionData.SetData((Dictionary<string, object>)MiniJSON.Json.Deserialize((string)userInfo["misstionData"]));
          else
            XcSingleton<GameInfoMgr>.Instance.misstionData.Init();

				XcSingleton<GameInfoMgr>.Instance.Save();

				MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox( XcSingleton< TableMgr >.Instance.stringTable.GetText( 49 ), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null,null);
			}
		}else if(result == 100)
		{
			MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox( XcSingleton< TableMgr >.Instance.stringTable.GetText( 52 ), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null,null);
		}
		else
		{
			// Any result other than 0 or 100 shows the raw code appended to the fixed error text,
			// for example -1.
			MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("알수없는 에러 : "+result, UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null,null);
		}
	}

	protected override WWW GetWWW()
	{
		string url = string.Format("{0}/{1}", HttpMgr.Instance.getUrl, "user/loadData?");
		WWWForm wwwform = new WWWForm();

		wwwform.AddField("GameUserID", HttpMgr.Instance.GameUserID.ToString());

		return new WWW(url,wwwform);
	}
}

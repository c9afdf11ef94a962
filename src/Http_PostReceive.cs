/*
 * Claims one mail post. GetWWW posts postId to post/receive, and ReceiveData grants the reward
 * described by the returned data, then removes that post from the cached list and from the open
 * post dialog. The reward kind picks which GameInfoMgr section changes, and that section is saved
 * locally. Results 100 and 1 open message boxes; any other non-zero result is silent.
 */
using UnityEngine;

using System.Collections.Generic;

public class Http_PostReceive : HttpBase
{
  /// <summary>
  /// Sent as PostID; unless it is changed before the request, the value 2 goes out.
  /// </summary>
  public int postId = 2;

  public Http_PostReceive()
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
      if(retDic.ContainsKey("data"))
      {
        PostData postData = new PostData((Dictionary<string, object>)retDic["data"]);
        // rewardType is compared as an int against the enum values. A type matching no case grants
        // nothing, but the post is still removed below.
        switch (postData.rewardType)
        {
          case (int)ePOST_REWARD_TYPE.none: break;
          // Crystal rewards add to the seed count and gold rewards add to gold. Each is saved
          // before a message that formats the amount through MathUtil.GetGoldString.
          case (int)ePOST_REWARD_TYPE.crystal: 
            {
              XcSingleton<GameInfoMgr>.Instance.gameData.AddSeed(postData.rewardAmount);
              XcSingleton<GameInfoMgr>.Instance.gameData.Save();

              string msg = string.Format(XcSingleton<TableMgr>.Instance.stringTable.GetText(19), MathUtil.GetGoldString(postData.rewardAmount));
              MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(msg, UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
              break;
            }
          case (int)ePOST_REWARD_TYPE.gold: 
            {
              XcSingleton<GameInfoMgr>.Instance.gameData.AddGold(postData.rewardAmount);
              XcSingleton<GameInfoMgr>.Instance.gameData.Save();

              string msg = string.Format(XcSingleton<TableMgr>.Instance.stringTable.GetText(20), MathUtil.GetGoldString(postData.rewardAmount));
              MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(msg, UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
              break;
            }
          // Weapon and pet rewards hand rewardAmount to the collect or shop section, show the same
          // fixed text with no amount, and save that section after the box opens.
          case (int)ePOST_REWARD_TYPE.weapon: 
            {
              XcSingleton<GameInfoMgr>.Instance.collectData.AddCollectData(postData.rewardAmount);

              string msg = XcSingleton<TableMgr>.Instance.stringTable.GetText(50);
              MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(msg, UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);

              XcSingleton<GameInfoMgr>.Instance.collectData.Save();

              break;
            }
          case (int)ePOST_REWARD_TYPE.pet: 
            {
              XcSingleton<GameInfoMgr>.Instance.shopData.AddBuyData(postData.rewardAmount);

              string msg = XcSingleton<TableMgr>.Instance.stringTable.GetText(50);
              MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(msg, UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
              XcSingleton<GameInfoMgr>.Instance.shopData.Save();

              break;
            }
        }

        // Only the first entry with a matching postIdx is removed. The break also keeps the loop
        // from skipping the element that RemoveAt shifts into index i.
        for (int i = 0; i < HttpMgr.Instance.postInfo.postDataList.Count; ++i)
        {
          if (HttpMgr.Instance.postInfo.postDataList[i].postIdx == postData.postIdx)
          {
            HttpMgr.Instance.postInfo.postDataList.RemoveAt(i);
            break;
          }
        }

        // The dialog's list item is deleted only while the post dialog is open.
        if (null != UIMainDlg.Instance && UIMainDlg.Instance.postDlg.isOpen)
        {
          UIMainDlg.Instance.postDlg.postList.DeleteItem(postData.postIdx);
        }
      }

		}else if(result == 100)
		{
			MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox( XcSingleton< TableMgr >.Instance.stringTable.GetText( 52 ), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null,null);
		}
    else if (result == 1)
    {
      MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(XcSingleton<TableMgr>.Instance.stringTable.GetText(53), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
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
		string url = string.Format("{0}/{1}", HttpMgr.Instance.getUrl, "post/receive?");
		WWWForm wwwform = new WWWForm();

    wwwform.AddField("PostID", postId);

    return new WWW(url, wwwform);
	}
}

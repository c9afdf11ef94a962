/*
 * Fetches the player's mail list. GetWWW posts the GameUserID to post/list, and ReceiveData
 * rebuilds postDataList from the reply's list, one PostData per entry. The post dialog then opens
 * only if the main dialog exists, its option dialog is open and isOpenPostDlg is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class Http_PostInfo : HttpBase
{
  public List<PostData> postDataList = new List<PostData>();
  /// <summary>
  /// Suppresses opening the post dialog for one response. ReceiveData sets it back to true after
  /// every parsed reply, so setting it to false gives a single silent refresh.
  /// </summary>
  public bool isOpenPostDlg = true;

  public Http_PostInfo()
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
    if (result == 0)
    {
      // The old list is cleared only on success, so a failed request leaves the previous posts in
      // place.
      postDataList.Clear();
      if (retDic.ContainsKey("list"))
      {
        List<object> postList = (List<object>)retDic["list"];
        if (postList != null)
        {
          for (int i = 0; i < postList.Count; i++)
          {
            Dictionary<string, object> postDic = (Dictionary<string, object>)postList[i];
            // Null entries in the list are skipped.
            if (postDic == null)
              continue;

            PostData postData = new PostData(postDic);
            postDataList.Add(postData);
          }
        }
      }

      if (null != UIMainDlg.Instance && UIMainDlg.Instance.optionDlg.isOpen && isOpenPostDlg) 
      {
        UIMainDlg.Instance.postDlg.Open();
      }
    }else if(result == 100)
		{
			MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox( XcSingleton< TableMgr >.Instance.stringTable.GetText( 52 ), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null,null);
		}

    isOpenPostDlg = true;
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
		string url = string.Format("{0}/{1}", HttpMgr.Instance.getUrl, "post/list?");
		WWWForm wwwform = new WWWForm();

		wwwform.AddField("GameUserID", HttpMgr.Instance.GameUserID.ToString());

		return new WWW(url,wwwform);
	}
}

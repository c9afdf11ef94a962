/*
 * Fetches the editable post list for a game user and opens the master tool's post panel. id, pass
 * and UUID go out as a POST form. On result 0, ReceiveData rebuilds postDataList from the reply's
 * "list" array and then opens the panel. Any other result code shows a message box and leaves
 * postDataList as it was.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary> 우편물 목록 요청 </summary>
public class Http_PostList_Edit : HttpBase {
    public string id;
    public string pass;
    public string UUID = string.Empty;

    /// <summary>
    /// Replaced only on a successful reply; a failed reply keeps the previous contents.
    /// </summary>
    public List<PostData> postDataList = new List<PostData>();

    

    protected override WWW GetWWW()
    {
        string url = string.Format("{0}/{1}", HttpMgr.Instance.getUrl, "post/listEdit?");
        WWWForm form = new WWWForm();
        form.AddField("UUID", UUID);
        form.AddField("id", id);
        form.AddField("pass", pass);
        
        return new WWW(url, form);
    }

    protected override void ReceiveData(WWW _www)
    {
        if (_www.text == null)
        {
            return;
        }


        Dictionary<string, object> recvDict = this.GetData(_www.text);
        if (recvDict == null)
        {
            return;
        }

        long _result = HttpBase.GetData(recvDict, "result", -1);

        if (_result == 0L)
        {
            // Cleared before parsing, so a success reply without a "list" key leaves the list
            // empty rather than holding old entries.
            this.postDataList.Clear();
            if (recvDict.ContainsKey("list"))
            {
                // This direct cast throws if "list" holds another type. A null value skips the
                // loop.
                List<object> list = (List<object>)recvDict["list"];
                if (list != null)
                {

                    for (int i = 0; i < list.Count; ++i)
                    {

                        // Each entry must be a dictionary, and null entries are skipped. For
                        // example, three entries with one null give two PostData items.
                        Dictionary<string, object> dict = (Dictionary<string, object>)list[i];
                        if (dict == null)
                        {
                            continue;
                        }

                        PostData post = new PostData(dict);

                        this.postDataList.Add(post);
                    }
                }

            }

            // The panel opens even when no posts were added, but only if the master tool exists.
            if (null != MonoSingletonBase<UIMasterTool>.instance)
            {
                MonoSingletonBase<UIMasterTool>.instance.post.Open();
            }
        }
        else if (_result == 102L)
        {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("아이디 또는 패스워드가 틀립니다.",
                                UIMsgBox.eBTN_TYPE.OK_BTN,
                                UIMsgBoxMgr.eMSG_BOX_TYPE.normal);
        }
        else if (_result == 101L)
        {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("텍스트를 입력하셔야 합니다.",
                                UIMsgBox.eBTN_TYPE.OK_BTN,
                                UIMsgBoxMgr.eMSG_BOX_TYPE.normal);

        }
        else
        {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("실패했습니다.",
                                                               UIMsgBox.eBTN_TYPE.OK_BTN,
                                                               UIMsgBoxMgr.eMSG_BOX_TYPE.normal);
        }




    }

    protected override void EndEvent()
    {
        base.EndEvent();

        // 결과 받으면 로딩 종료.
        if (null == MonoSingletonBase<UIMsgBoxMgr>.instance)
        {
            return;
        }

        MonoSingletonBase<UIMsgBoxMgr>.instance.CloseLoading();
    }
}

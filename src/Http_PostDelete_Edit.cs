/*
 * Requests that one post be deleted by PostID, authenticated with id and pass, and reports the
 * result code in a message box. GetWWW sends the three fields as a POST form, ReceiveData turns
 * the reply into a message, and EndEvent closes the loading indicator.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary> 우편물 삭제 요청 </summary>
public class Http_PostDelete_Edit : HttpBase {
    public string id;
    public string pass;

    /// <summary>
    /// The server's reply, not this class, decides whether the ID exists. Result 1 means the post
    /// was already deleted.
    /// </summary>
    public int PostID;

    protected override WWW GetWWW()
    {

        string url = string.Format("{0}/{1}", HttpMgr.Instance.getUrl, "post/delete?");
        WWWForm form = new WWWForm();

        form.AddField("PostID", this.PostID);
        form.AddField("id", id);
        form.AddField("pass", pass);

        return new WWW(url, form);
    }

    protected override void ReceiveData(WWW _www)
    {
        // A null body returns without any message box.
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

        // The codes differ from the add request: 1 here means already deleted, and 101 is not
        // handled. So 101, -1 and any other value show the generic failure message.
        if (_result == 0L)
        {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("성공적으로 삭제했습니다.",
                                                       UIMsgBox.eBTN_TYPE.OK_BTN,
                                                       UIMsgBoxMgr.eMSG_BOX_TYPE.normal);
        }
        else if (_result == 102L)
        {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("아이디 또는 패스워드가 틀립니다.",
                                UIMsgBox.eBTN_TYPE.OK_BTN,
                                UIMsgBoxMgr.eMSG_BOX_TYPE.normal);
        }
        else if (_result == 1L)
        {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("삭제된 우편입니다.",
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
        // Closing the loading indicator comes after the base handling, and is skipped if there is
        // no message-box manager.
        base.EndEvent();

        // 결과 받으면 로딩 종료.
        if (null == MonoSingletonBase<UIMsgBoxMgr>.instance)
        {
            return;
        }
        MonoSingletonBase<UIMsgBoxMgr>.instance.CloseLoading();
    }

}

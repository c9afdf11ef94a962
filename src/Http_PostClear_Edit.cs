/*
 * Asks the server to clear posts for the given id and pass, and shows a message only on success.
 * The placeholder defaults for id and pass are overwritten by UIMasterTool before each send.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary> 우편물 전부 지움 </summary>
public class Http_PostClear_Edit : HttpBase {
    public string id = "id";
    public string pass = "pass";
    



    protected override WWW GetWWW()
    {
        string url = string.Format("{0}/{1}", HttpMgr.Instance.getUrl, "post/clear?");
        WWWForm form = new WWWForm();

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

        // Only result 0 is handled. Any other code, or the -1 used for a missing key, ends without
        // a message box.
        long _result = HttpBase.GetData(recvDict, "result", -1);

        if (_result == 0L)
        {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("성공적으로 삭제했습니다.",
                                                       UIMsgBox.eBTN_TYPE.OK_BTN,
                                                       UIMsgBoxMgr.eMSG_BOX_TYPE.normal);
        }
        
    }

    protected override void EndEvent()
    {
        // The null check lets EndEvent finish when no message-box manager exists.
        base.EndEvent();

        // 결과 받으면 로딩 종료.
        if (null == MonoSingletonBase<UIMsgBoxMgr>.instance)
        {
            return;
        }
        MonoSingletonBase<UIMsgBoxMgr>.instance.CloseLoading();
    }

}

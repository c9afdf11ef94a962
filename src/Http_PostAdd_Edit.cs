/*
 * Sends a request to add a post and reports the outcome in a message box. A caller fills id, pass,
 * UUID, postType, postValue and postText, then runs Send as a coroutine. GetWWW packs those fields
 * into a POST form, ReceiveData maps the numeric result code to a message, and EndEvent closes the
 * loading indicator once the exchange is over.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary> 우편물 추가 </summary>
public class Http_PostAdd_Edit : HttpBase {
    public string id;
    public string pass;

    /// <summary>
    /// Empty text and the int default of 0 are the starting values that UIMasterTool.Reset copies
    /// into its input fields at startup.
    /// </summary>
    public string UUID = string.Empty;
    public int postType;
    public int postValue;
	public string postText = string.Empty;


    protected override WWW GetWWW()
    {
        // The request goes to getUrl plus "/post/add?". The fields travel in the POST form body,
        // not in the query string after the '?'.
        string url = string.Format("{0}/{1}", HttpMgr.Instance.getUrl, "post/add?");
        WWWForm form = new WWWForm();

        form.AddField("UUID", this.UUID);
        form.AddField("id", id);
        form.AddField("pass", pass);
        form.AddField("postType", this.postType);
        form.AddField("postValue", this.postValue);
		form.AddField("postText", this.postText);

        return new WWW(url, form);
    }

    protected override void ReceiveData(WWW _www)
    {
        // A null body ends handling without showing any message box.
        if (_www.text == null)
        {
            return;
        }


        Dictionary<string, object> recvDict = this.GetData(_www.text);
        if (recvDict == null)
        {
            return;
        }

        // -1 is the value passed in for a missing key. It matches none of the cases below, so it
        // shows the generic failure message.
        long _result = HttpBase.GetData(recvDict, "result", -1);

        // 0 is success, 102 means wrong id or password, and 101 means the text was empty. Any
        // other code shows the failure message.
        if (_result == 0L)
        {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("성공적으로 추가했습니다.",
                                                       UIMsgBox.eBTN_TYPE.OK_BTN,
                                                       UIMsgBoxMgr.eMSG_BOX_TYPE.normal);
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
        // Base handling runs first, and only then is the loading indicator closed.
        base.EndEvent();

        // 결과 받으면 로딩 종료.
        if (null == MonoSingletonBase<UIMsgBoxMgr>.instance)
        {
            return;
        }

        MonoSingletonBase<UIMsgBoxMgr>.instance.CloseLoading();
    }
    
}

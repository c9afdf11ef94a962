/*
 * Sends the stored id and pass as a form post to the server's bug/clear endpoint, and shows a
 * success message box when the parsed reply carries result 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class Http_BugClear_Edit : HttpBase {
    public string id = "id";
    public string pass = "pass";

    protected override void ReceiveData(WWW _www) {
        if (_www.text == null) {
            return;
        }
        Dictionary<string, object> parsedData = GetData(_www.text);
        if (parsedData == null) {
            return;
        }

        // A missing result key yields -1. Any result other than 0 returns silently, with no
        // message shown.
        long result = GetData(parsedData, "result", -1L);
        if (result == 0) {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("성공적으로 삭제했습니다.",
                                                               UIMsgBox.eBTN_TYPE.OK_BTN,
                                                               UIMsgBoxMgr.eMSG_BOX_TYPE.normal);
        }
    }

    protected override void EndEvent() {
        // Base cleanup runs first. The loading indicator is then closed only if the message box
        // manager instance exists.
        base.EndEvent();
        if (MonoSingletonBase<UIMsgBoxMgr>.instance == null) {
            return;
        }
        MonoSingletonBase<UIMsgBoxMgr>.instance.CloseLoading();
    }

    protected override WWW GetWWW() {
        string url = string.Format("{0}/{1}", HttpMgr.Instance.getUrl, "bug/clear?");
        WWWForm formData = new WWWForm();
        formData.AddField("id",   id);
        formData.AddField("pass", pass);
        return new WWW(url, formData);
    }
}

/*
 * Posts a bug ID, together with the id and pass credentials, to the bug/delete endpoint. GetWWW
 * builds the request and ReceiveData maps the reply's result code to a message box: codes 0, 102
 * and 1 each get their own text, and every other code gets a generic failure text. EndEvent then
 * closes the loading indicator.
 */
using System.Collections.Generic;
using UnityEngine;

public class Http_BugDelete_Edit : HttpBase {
    public string id;
    public string pass;
    public int    BugID;

    protected override void ReceiveData(WWW _www) {
        if (_www.text == null) {
            return;
        }
        Dictionary<string, object> parsedData = GetData(_www.text);
        if (parsedData == null) {
            return;
        }

        // When the key is absent this defaults to -1, which falls through to the final else branch
        // and shows the generic failure text.
        long result = GetData(parsedData, "result", -1L);
        if (result == 0) {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("성공적으로 삭제했습니다.",
                                                               UIMsgBox.eBTN_TYPE.OK_BTN,
                                                               UIMsgBoxMgr.eMSG_BOX_TYPE.normal);
        }
        else if (result == 102) {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("아이디 또는 패스워드가 틀립니다.",
                                                               UIMsgBox.eBTN_TYPE.OK_BTN,
                                                               UIMsgBoxMgr.eMSG_BOX_TYPE.normal);
        }
        else if (result == 1) {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("삭제된 버그입니다.",
                                                               UIMsgBox.eBTN_TYPE.OK_BTN,
                                                               UIMsgBoxMgr.eMSG_BOX_TYPE.normal);
        }
        else {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("실패했습니다.",
                                                               UIMsgBox.eBTN_TYPE.OK_BTN,
                                                               UIMsgBoxMgr.eMSG_BOX_TYPE.normal);
        }
    }

    protected override void EndEvent() {
        // Loading closure is skipped when no message box manager instance exists, so teardown then
        // stops after the base call.
        base.EndEvent();
        if (MonoSingletonBase<UIMsgBoxMgr>.instance == null) {
            return;
        }
        MonoSingletonBase<UIMsgBoxMgr>.instance.CloseLoading();
    }

    protected override WWW GetWWW() {
        string url = string.Format("{0}/{1}", HttpMgr.Instance.getUrl, "bug/delete?");
        WWWForm formData = new WWWForm();
        // BugID goes through the int overload of AddField, so it is sent as its decimal text.
        formData.AddField("BugID",  BugID);
        formData.AddField("id",     id);
        formData.AddField("pass",   pass);
        return new WWW(url, formData);
    }
}

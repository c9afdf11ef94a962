/*
 * Requests the editable bug list with id and pass credentials and turns each entry of the reply's
 * list array into a BugData record. It then opens the master tool's bug list view. BugData reads
 * one dictionary through HttpBase.GetData. Result codes 102 and 101 get their own message boxes,
 * and any other nonzero code gets a generic failure text.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One bug report; numeric fields default to -1 when absent.
/// </summary>
public class BugData {
    public int    BugID;
    public string UUID;
    public int    BugType;
    public string email;
    public string dest;
    public string date;

    public BugData(Dictionary<string, object> _data) {
        // The long returned by GetData is cast to int in an unchecked context, so values outside
        // the int range wrap.
        BugID   = (int)HttpBase.GetData(_data,  "BugID",    -1L);
        BugType = (int)HttpBase.GetData(_data,  "BugType",  -1L);
        UUID    =      HttpBase.GetData(_data,  "UUID");
        email   =      HttpBase.GetData(_data,  "email");
        dest    =      HttpBase.GetData(_data,  "dest");
        // The date field is filled from the saveAt key, not from a key named date.
        date    =      HttpBase.GetData(_data,  "saveAt");
    }
}

public class Http_BugList_Edit : HttpBase {
    public string id;
    public string pass;
    public string UUID = string.Empty;
    /// <summary>
    /// Records are appended on every successful response. Nothing in this class clears earlier
    /// entries.
    /// </summary>
    public List<BugData> bugList = new List<BugData>();

    protected override void ReceiveData(WWW _www) {
        if (_www.text == null) {
            return;
        }
        Dictionary<string, object> parsedData = GetData(_www.text);
        if (parsedData == null) {
            return;
        }

        long result = GetData(parsedData, "result", -1L);
        if (result == 0) {
            if (parsedData.ContainsKey("list")) {
                // This is an explicit cast, so a list value of any other type throws
                // InvalidCastException. A null value passes the cast and is skipped by the next
                // check.
                List<object> tableDatas = (List<object>)parsedData["list"];
                if (tableDatas != null) {
                    for (int i = 0; i < tableDatas.Count; ++i) {
                        Dictionary<string, object> data = (Dictionary<string, object>)tableDatas[i];
                        // Null entries are skipped. An entry that is not a string-keyed dictionary
                        // would already have thrown at the cast above.
                        if (data == null) {
                            continue;
                        }
                        BugData record = new BugData(data);
                        bugList.Add(record);
                    }                    
                }
            }
            // The view opens even when no list key was present; in that case bugList keeps only
            // what it already held.
            if (null != MonoSingletonBase<UIMasterTool>.instance) {
                MonoSingletonBase<UIMasterTool>.instance.uiBugList.Open();
            }
        }
        else if (result == 102) {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("아이디 또는 패스워드가 틀립니다.",
                                                               UIMsgBox.eBTN_TYPE.OK_BTN,
                                                               UIMsgBoxMgr.eMSG_BOX_TYPE.normal);
        }
        else if (result == 101) {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("텍스트를 입력하셔야 합니다.",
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
        base.EndEvent();
        if (MonoSingletonBase<UIMsgBoxMgr>.instance == null) {
            return;
        }
        MonoSingletonBase<UIMsgBoxMgr>.instance.CloseLoading();
    }

    protected override WWW GetWWW() {
        string url = string.Format("{0}/{1}", HttpMgr.Instance.getUrl, "bug/listEdit?");
        WWWForm formData = new WWWForm();
        formData.AddField("id",   id);
        formData.AddField("pass", pass);
        return new WWW(url, formData);
    }
}

/*
 * Runs an editor panel that sends post and bug requests using the id and password typed into it.
 * Awake wires each button to a handler and attaches seven request components to this object, so
 * every handler reuses the same instances. It then fills the post fields from the add request's
 * defaults and restores the saved id and pass. Each handler copies the current input text into its
 * request and starts that request's Send coroutine.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIMasterTool : MonoSingletonBase<UIMasterTool> {
    public InputField id;	// 아이디
    public InputField pass;	// 패스워드

    public InputField game_id;	// 게임 아이디
    public InputField reward_type;	// 보상 타입
    public InputField reward_amount;	// 보상 갯수
    public InputField textDest;			//  우편 텍스트

    // 버튼들.
    public Button btnCreate;
    public Button btnPostClear;
    public Button btnProblemClear;
    public Button btnPostList;
    public Button btnBugList;
    public Button btnSave;

    public UIPostList post;
    public Text textResult;
    public UIBugList uiBugList;

    // Http 연동.
    [HideInInspector]
    public Http_PostAdd_Edit postAdd;
    [HideInInspector]
    public Http_PostClear_Edit postClear;
    [HideInInspector]
    public Http_PostList_Edit postList;
    [HideInInspector]
    public Http_PostDelete_Edit postDelete;
    [HideInInspector]
	public Http_BugDelete_Edit bugDelete;
    [HideInInspector]
    public Http_BugList_Edit bugList;
	 [HideInInspector]
    public Http_BugClear_Edit bugClear;


	/// <summary>
	/// The panel is cleared and the request filled before validation. So an empty game id, id or
	/// pass leaves the panel cleared and sends nothing, with no message. Unlike the other handlers,
	/// this one does not check isConnecting.
	/// </summary>
	private void OnClick_postList() {
		post.Clear ();
		
		postList.UUID = game_id.text;
		postList.id = id.text;
		postList.pass = pass.text;
		if (game_id.text.Length <= 0 || id.text.Length <= 0 || pass.text.Length <= 0) {

						return;
				}
		
        StartCoroutine(postList.Send());
	}
	
	private void OnClick_Create() {
        // Ignores clicks while a previous add request is still connecting.
        if (postAdd.isConnecting) {
            return; 
        }

        if (id.text.Length <= 0) {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("아이디를 입력하세요", UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal);

            return;
        }

        if (pass.text.Length <= 0) {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("패스워드를 입력하세요", UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal);

            return;
        }

        postAdd.id = id.text;
        postAdd.pass = pass.text;

        postAdd.UUID = game_id.text;
        // int.Parse throws on empty or non-numeric text, which stops the handler before Send
        // starts. Reset fills both fields with "0", so the defaults parse.
        postAdd.postType = int.Parse(reward_type.text);
        postAdd.postValue = int.Parse(reward_amount.text);
		postAdd.postText = textDest.text;

		StartCoroutine(postAdd.Send());
	}

    private void OnClick_PostClear() {
        if (postClear.isConnecting) {
            return;
        }

        postClear.id = id.text;
        postClear.pass = pass.text;
        StartCoroutine(postClear.Send());
    }



    /// <summary>
    /// The bug-clear request uses the same id and pass inputs as the post requests.
    /// </summary>
    private void OnClick_ProblemClear() {
        if (bugClear.isConnecting) {
            return;
        }

        bugClear.id = id.text;
        bugClear.pass = pass.text;
        StartCoroutine(bugClear.Send());

    }

    

    private void OnClick_BugList() {
        if (bugList.isConnecting) {
            return;
        }
        // Both the panel and the request's own list are cleared before sending, so no earlier rows
        // remain while the new request runs.
        uiBugList.Clear();
        bugList.bugList.Clear();

        bugList.id = id.text;
        bugList.pass = pass.text;
        

        StartCoroutine(bugList.Send());
    }

    private void OnClick_Save() {
        // Stored in PlayerPrefs, and Awake reads them back on the next start.
        PlayerPrefs.SetString("id", id.text);
        PlayerPrefs.SetString("pass", pass.text);
        PlayerPrefs.Save();
    }




	// Use this for initialization
	public override void Awake() {
        base.Awake();

        // Table loading is checked before any button is wired.
        XcSingleton<TableMgr>.Instance.CheckLoad();

        btnCreate.onClick.AddListener(OnClick_Create);
        btnPostClear.onClick.AddListener(OnClick_PostClear);
        btnProblemClear.onClick.AddListener(OnClick_ProblemClear);
        btnPostList.onClick.AddListener(OnClick_postList);
		btnBugList.onClick.AddListener (OnClick_BugList);
        btnSave.onClick.AddListener(OnClick_Save);

        // The components must exist before Reset runs, because Reset reads postAdd's fields.
        postAdd = this.gameObject.AddComponent<Http_PostAdd_Edit>();
        postClear = this.gameObject.AddComponent<Http_PostClear_Edit>();
        postList = this.gameObject.AddComponent<Http_PostList_Edit>();
        postDelete = this.gameObject.AddComponent<Http_PostDelete_Edit>();
		bugList = this.gameObject.AddComponent<Http_BugList_Edit> ();
		bugDelete = this.gameObject.AddComponent<Http_BugDelete_Edit> ();
        bugClear = this.gameObject.AddComponent<Http_BugClear_Edit>();

        Reset();

		// Saved values take priority. The field's current text is used only when nothing has been
		// stored.
		id.text = PlayerPrefs.GetString ("id", id.text);
		pass.text = PlayerPrefs.GetString ("pass", pass.text);

	}

    /// <summary>
    /// Shows the add request's current values in the inputs; for example, a postType of 0 becomes
    /// "0" in reward_type.
    /// </summary>
    public void Reset() {
        game_id.text = postAdd.UUID;
        reward_type.text = postAdd.postType.ToString();
        reward_amount.text = postAdd.postValue.ToString();
		textDest.text = postAdd.postText;
    }

}

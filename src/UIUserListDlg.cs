/*
 * Dialog with a user list and a 3D preview of one entity. Open resets the closing flag, opens the
 * list, shows the shop button in place of the user button on UIRoomDlg, and calls CheckSave.
 * SetUserEntity replaces the preview model and shows the detail panel. Closing plays the "out"
 * animation, and Update waits for it to stop before hiding both buttons, setting UIRoomDlg to
 * POPUP_CLOSE and closing the curtain.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIUserListDlg : UIBaseDlg {
    public Button btnClose = null;

    public GameObject userAttach = null;

    public Text textNeedSeed = null;
    public Text textLevel = null;
    public Text textDest = null;

    public Button btnUp = null;

    public Animation ani = null;

    public GameObject model = null;

    public UIRoomUserList roomUserList = null;

    bool m_isClose = false;

    public GameObject showPanel = null;
    public GameObject lockPanel = null;
    public CollectSaveData collectuserdata;

    // -----------------------------------------------------------------------
    // Set
    // -----------------------------------------------------------------------
    public void SetUserEntity(EntityRecord _record) {
        // Holds the collection entry for the chosen record, which may be null; OnClick_Up checks
        // it.
        collectuserdata = XcSingleton<GameInfoMgr>.Instance.collectData.GetCollectData(_record.index);

        if(null != model) {
            // The old preview is destroyed first, so only one model stays under userAttach.
            Destroy(model);
        }

        model = ResUtil.CreateGameObject(_record.path, userAttach.transform);

        // If creation fails, the description and panels keep their previous state and model stays
        // null.
        if(null == model) {
            return;
		}

		// The model and its children are moved to the "UI" layer, scaled by 100 and turned 180
		// degrees about the Y axis.
		ResUtil.SetChildLayer( model.transform, "UI" );

		model.transform.localScale = new Vector3( 100, 100, 100 );
		model.transform.localRotation = Quaternion.AngleAxis( 180, Vector3.up );

        textDest.text = _record.getDest;

        lockPanel.SetActive(false);
        showPanel.SetActive(true);
    }

    public void OnClick_Close() {
        ani.Play( "out" );
        m_isClose = true;
    }

    void OnClick_Up() {
        if(null == collectuserdata) {
            return;
        }
    }

    // -----------------------------------------------------------------------
    // Mono
    // -----------------------------------------------------------------------
    void Awake() {
        if(null != btnClose) {
            btnClose.onClick.AddListener(SoundMgr.Instance.PlaySoundKey);
            btnClose.onClick.AddListener(OnClick_Close);
        }

        if(null != btnUp) {
            btnUp.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnUp.onClick.AddListener(OnClick_Up);
        }


        // The detail panel starts hidden until SetUserEntity shows it.
        showPanel.SetActive(false);
    }

    public override void Open() {
        base.Open();

        m_isClose = false;
        roomUserList.Open(); 

        MonoSingletonBase<UIRoomDlg>.instance.btnInappUser_inshop.gameObject.SetActive( false );
        MonoSingletonBase<UIRoomDlg>.instance.btnInappShop_inuser.gameObject.SetActive( true );
        XcSingleton<GameInfoMgr>.Instance.CheckSave();
    }

    void Update() {
        // The flag is polled each frame and cleared before the close steps, so they run once per
        // close.
        if(m_isClose) {
            if(false == ani.isPlaying) {
                MonoSingletonBase<UIRoomDlg>.instance.btnInappUser_inshop.gameObject.SetActive( false );
                MonoSingletonBase<UIRoomDlg>.instance.btnInappShop_inuser.gameObject.SetActive( false );
                m_isClose = false;
                MonoSingletonBase<UIRoomDlg>.instance.SetState( UIRoomDlg.eSTATE.POPUP_CLOSE );
                MonoSingletonBase<UIRoomDlg>.instance.CloseCurtain();
            }
        }
    }
}

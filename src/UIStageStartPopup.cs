/*
 * A stage start popup that uses m_state as a small state machine. Clicks record close or start and
 * play the "out" animation, and Update acts only after the animation stops. Open resets the state,
 * stores the stage and shows the seed cost and reward only for the player's current stage. Seeds
 * for a ready stage are deducted just before StartGame, not at click time.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIStageStartPopup : UIBaseDlg {
    public Button btnClose;
    public Button btnStart;

    /// <summary>
    /// none accepts clicks; close and start are pending actions that wait for the "out" animation
    /// to finish.
    /// </summary>
    private eSTATE m_state;

    public Text textNeed;
    public Text textTrap;
    public Text textFind;
    public Text textTime;

    public GameObject rewardParent;
    public GameObject needParent;

    public enum eSTATE {
        none,
        close,
        start
    }

    private int m_stageIndex;

    public Animation ani;

    public void OnClick_Close() {
        // Ignored while an exit animation plays, so an accepted start is not lost.
        if (m_state != eSTATE.none) {
            return;
        }

        m_state = eSTATE.close;
        ani.Play("out");
    }

    public void OnClick_Start() {
        if (m_state != eSTATE.none) {
            return;
        }

        //  현재 시드가 배치할 수 있는 시드의 개수보다 부족할 때.
        if (GameInfoMgr.Instance.gameData.IsReadyState(m_stageIndex)
            && GameInfoMgr.Instance.gameData.getSeed < Define.GetStageCost(m_stageIndex)) {
            // The state stays none, so the player can press start again after getting seeds in the
            // change dialog.
            MonoSingletonBase<UIStageRoomDlg>.instance.changeDlg.Open();
            return;
        }

        m_state = eSTATE.start;
        ani.Play("out");
    }

    void Awake() {
        if (null != btnClose) {
            btnClose.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnClose.onClick.AddListener(OnClick_Close);
        }

        if (null != btnStart) {
            btnStart.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnStart.onClick.AddListener(OnClick_Start);
        }
    }

    public virtual void Open(int _stage) {
        base.Open();
        m_state = eSTATE.none;
        m_stageIndex = _stage;
        needParent.SetActive(false);
        var record = TableMgr.Instance.mapTable.GetRecord(_stage);
        if (record == null) {
            return;
        }

        textTime.text = "0";
        textFind.text = "0";
        textTrap.text = "0";

        // Cost and reward appear only when the record's type_index matches the current stage
        // index; otherwise the cost area stays hidden and all three reward texts stay "0".
        if (record.type_index == GameInfoMgr.Instance.gameData.getStageIdx) {
            needParent.SetActive(true);
            textNeed.text = MathUtil.GetGoldString(Define.GetStageCost(record.index));
            RewardRecordData rewardRecord = GameBaseMgr.GetRewardRecordData(3, record.type_kind, record.type_index);
            if (rewardRecord != null) {
                // Only the text for the reward's type is set, and the other two keep "0".
                switch (rewardRecord.rewardType) {
                case eREWARD_TYPE.time:
                    textTime.text = rewardRecord.amount.ToString();
                    break;
                case eREWARD_TYPE.trap:
                    textTrap.text = rewardRecord.amount.ToString();
                    break;
                case eREWARD_TYPE.find:
                    textFind.text = rewardRecord.amount.ToString();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Hides the base Update. Resetting m_state to none stops the pending action from running again
    /// on the next frame.
    /// </summary>
    new void Update() {
        switch (m_state) {
        case eSTATE.close:
            if (ani.isPlaying == false) {
                m_state = eSTATE.none;
                MonoSingletonBase<UIStageRoomDlg>.instance.CloseCurtain();
                Close();
            }
            break;
        case eSTATE.start:
            if (ani.isPlaying == false) {
                Close();
                m_state = eSTATE.none;

                // Affordability was checked on click; here only the ready state is rechecked
                // before 'AddSeed' and save.
                if (GameInfoMgr.Instance.gameData.IsReadyState(m_stageIndex)) {
                    GameInfoMgr.Instance.gameData.AddSeed(-Define.GetStageCost(m_stageIndex));
                    GameInfoMgr.Instance.gameData.Save();
                }

                GameBaseMgr.Instance.StartGame(m_stageIndex);
            }
            break;
        }
    }
}

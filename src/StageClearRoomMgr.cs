/*
 * Drives the stage-select room. It marks each StageClearSlot child as open or closed from the
 * saved stage index, and turns the view toward a slot by passing a yaw and height to GameLogicMgr.
 * Start lays out the room once. After a stage clear, Update waits just over one second, then opens
 * the finished slot, eases the view to the next one and clears the shared isStageClear flag.
 * Update_InputClick raycasts the pointer, sends a hit on the start object to the stage dialog and
 * passes a hit on a slot to that slot.
 */
using UnityEngine;

public class StageClearRoomMgr : MonoSingletonBase<StageClearRoomMgr>
{
    /// <summary>
    /// Set in the inspector or filled by Find; ResetRoomStage, ActiveStage and clicks all index
    /// into it directly.
    /// </summary>
    public StageClearSlot[] stageList;
    public GameObject startBtn;
    public GameObject click;

    float m_time;
    Material m_mat;
    /// <summary>
    /// Loads the unClear material on the first call and returns the cached instance after that.
    /// </summary>
    public Material GetDisableMaterial()
    {
        if(null == m_mat)
        {
            m_mat = ResUtil.LoadMaterial("unClear");
        }
        return m_mat;
    }

    public void Find()
    {
        stageList = gameObject.GetComponentsInChildren<StageClearSlot>();
        for (int i = 0; i < stageList.Length; i++)
        {
            stageList[i].Init();
        }
    }
    /// <summary>
    /// getStageIdx is one-based: with getStageIdx 3, slot 1 (stage 2) is opened and the view turns,
    /// timed, toward slot 2 (stage 3); if the first index is out of range the second step is
    /// skipped too.
    /// </summary>
    void ActiveStage()
    {
        int _idx = XcSingleton<GameInfoMgr>.Instance.gameData.getStageIdx - 2;
        if (stageList.Length <= _idx)
        {
            return;
        }
        if(_idx < 0)
        {
            return;
        }
        stageList[_idx].SetOpen();

        _idx = XcSingleton<GameInfoMgr>.Instance.gameData.getStageIdx - 1;
        if (stageList.Length <= _idx)
        {
            return;
        }
        if (_idx < 0)
        {
            return;
        }
        UpdateLookObject_ready(stageList[_idx].gameObject, true);
    }

    /// <summary>
    /// Projects the model position and Vector3.back onto the ground plane and takes the angle
    /// between them; results past 179.9999 are wrapped, e.g. 190 becomes 190 % 180 - 180 = -170;
    /// _isTime picks the timed rotate and move calls over the immediate ones.
    /// </summary>
    void UpdateLookObject_ready(GameObject _model, bool _isTime = false)
    {
        if (null == _model)
        {
            return;
        }
        Vector3 p1 = _model.transform.position;
        p1.y = 0;

        Vector3 p2 = Vector3.back;
        p2.y = 0;
        float _rot = MathUtil.UpAngle(p2.normalized, p1.normalized);

        if (_rot > 179.9999f)
        {
            _rot = _rot % 180 - 180f;
        }
        if (_isTime)
        {
            GameLogicMgr.instance.SetRot_time(_rot);

            GameLogicMgr.instance.SetMove_time(_model.transform.position.y);

        }
        else
        {
            GameLogicMgr.instance.SetRot(_rot);

            GameLogicMgr.instance.SetMove(_model.transform.position.y);
        }
    }

    /// <summary>
    /// Slot i is stage i + 1, with table id start_index_stage_clear + i; the current stage is
    /// closed and carries the start button, earlier stages open and later ones closed, except that
    /// right after a clear the just-finished stage stays closed and faced, so ActiveStage can open
    /// it later.
    /// </summary>
    public void ResetRoomStage()
    {
        int _startStage = MapTable.start_index_stage_clear;
        for (int i = 0; i < stageList.Length; i++)
        {
            int _stage = i + 1;
            if (XcSingleton<GameInfoMgr>.Instance.gameData.getStageIdx == _stage)
            {
                stageList[i].Close(_startStage+ i);
                ResUtil.SetAttach(startBtn.transform, stageList[i].transform);

                if (!GameBaseMgr.Instance.isStageClear)
                {
                    UpdateLookObject_ready(stageList[i].gameObject);
                }
            }
            else if (XcSingleton<GameInfoMgr>.Instance.gameData.getStageIdx > _stage)
            {
                if (GameBaseMgr.Instance.isStageClear && XcSingleton<GameInfoMgr>.Instance.gameData.getStageIdx - 1 == _stage)
                {
                    stageList[i].Close(_startStage + i);
                    UpdateLookObject_ready(stageList[i].gameObject);
                }
                else
                {
                    stageList[i].Open(_startStage + i);
                }
            }
            else
            {
                stageList[i].Close(_startStage + i);
            }
        }
    }

	public void Update_InputClick()
	{
		RaycastHit mainHit;
		Ray mainRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        // Only colliders on the Default layer within 10000 units are hit.
        if (Physics.Raycast(mainRay, out mainHit, 10000.0f, 1 << LayerMask.NameToLayer("Default")))
        {
            if(mainHit.collider.gameObject == click)
            {
                // Uses the same stage id rule as ResetRoomStage: table start index plus the
                // current stage's zero-based slot.
                UIStageRoomDlg.instance.OnClick_Start(MapTable.start_index_stage_clear + XcSingleton<GameInfoMgr>.Instance.gameData.getStageIdx - 1);
            }
            else
            {
                StageClearSlot _slot = mainHit.collider.gameObject.GetComponent<StageClearSlot>();
                if(null != _slot)
                {
                    _slot.OnClick();
                }
            }
		}
	}

	#region Monobehaviour

	// Use this for initialization
	void Start()
    {
        ResetRoomStage();

        m_time = 0;
    }
	
	// Update is called once per frame
	void Update()
    {
        if(GameBaseMgr.Instance.isStageClear )
        {
            // m_time is reset only in Start, not when the flag is cleared.
            m_time += Time.deltaTime;
            if(m_time > 1f )
            {
                ActiveStage();
                GameBaseMgr.Instance.isStageClear = false;
            }
        }
    }
	#endregion
}

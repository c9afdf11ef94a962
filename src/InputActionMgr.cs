/*
 * Turns single-pointer mouse or touch input into camera control and taps on the stage. Update
 * starts a gesture on a press that is not over a UI collider, then calls DownUpdate each frame the
 * button is held. DownUpdate picks a dominant drag axis and sends horizontal drags to camera
 * rotation and vertical drags to camera movement, scaled by the rates ResetDelta computes. A
 * release counts as a click only if the pointer stayed within the event system's drag threshold;
 * the click goes to a room manager if one exists, otherwise to StageInput, which searches around
 * the touch for a stage slot. Gesture state lives in the instance fields and EndEvent clears it.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class InputActionMgr : FsmClass<eINPUT_ACTION>
{
    /// <summary>
    /// The axis the current drag drives; it stays NONE while both accumulated distances are equal,
    /// e.g. before the pointer has moved.
    /// </summary>
    public enum eSTATE
    {
        NONE,
        MOVE_X,
        MOVE_Y,
    }

    /// <summary>
    /// Created on first read; the constructor runs ResetDelta, so the rates reflect the screen size
    /// and preferences at that moment.
    /// </summary>
    static public  InputActionMgr instance
    {
        get
        {
            if (m_instnace == null)
            {
                m_instnace = new InputActionMgr();
            }
            return m_instnace;
        }
    }

    static InputActionMgr m_instnace = null;

    public InputActionMgr()
    {
        ResetDelta();
    }

    eSTATE m_eState;
    /// <summary>
    /// Multipliers applied to per-frame pointer deltas in DownUpdate; ResetDelta overwrites both.
    /// </summary>
    float  _rate_x = 1.0f;
    float  _rate_y = 1.0f;


    /// <summary>
    /// Sums of absolute per-frame pointer movement on each axis since the press, compared to choose
    /// m_eState.
    /// </summary>
    float m_distance_x;
    float m_distance_y;

    /// <summary>
    /// Seconds the button has been held in the current gesture; from 0.2 on it triggers clamping in
    /// DownUpdate.
    /// </summary>
    float m_changeTime;

    /// <summary>
    /// m_mousePos is the pointer position from the previous frame, m_downMousePos where the press
    /// began.
    /// </summary>
    Vector3 m_mousePos = Vector3.zero;
    Vector3 m_downMousePos = Vector3.zero;
    /// <summary>
    /// m_isClickUpEnable goes false once the drag passes the threshold, so that release is not
    /// treated as a click.
    /// </summary>
    bool m_isDownEvent;
    bool m_isClickUpEnable = true;

    public void ResetDelta()
    {
        int moveDelta = ObscuredPrefs.GetInt("movedelta", 2);
        int rotDelta = ObscuredPrefs.GetInt("rotDelta", 2);

        float movedelta = 1.0f;
        float rotdelta = 1.0f;
        float deltaOffset = 0.3f;

        // Each level maps to 1 + (level - 2) * 0.3: 0 gives 0.4, 1 gives 0.7, 2 gives 1.0, 3 gives
        // 1.3, 4 gives 1.6; any other stored value leaves 1.0.
        if( moveDelta == 0 )
        {
            movedelta -= deltaOffset * 2.0f;
        }
        else if(moveDelta ==1)
        {
            movedelta -= deltaOffset;
        }
        else if(moveDelta ==2 )
        {
            movedelta = 1.0f;
        }
        else if(moveDelta ==3)
        {
            movedelta += deltaOffset;
        }
        else if(moveDelta ==4)
        {
            movedelta += deltaOffset * 2.0f;
        }
        
        if( rotDelta == 0 )
        {
            rotdelta -= deltaOffset * 2.0f;
        }
        else if(rotDelta ==1)
        {
            rotdelta -= deltaOffset;
        }
        else if(rotDelta ==2 )
        {
            rotdelta = 1.0f;
        }
        else if(rotDelta ==3)
        {
            rotdelta += deltaOffset;
        }
        else if(rotDelta ==4)
        {
            rotdelta += deltaOffset * 2.0f;
        }

        // Dividing by screen size makes the same fraction of the screen give the same effect at
        // any resolution; e.g. width 1500 and rotation level 3 give 7500 / 1500 * 1.3 = 6.5.
        _rate_x = (7500.0f / Screen.width )* rotdelta;
        _rate_y = (1600.0f / Screen.height ) * movedelta;
    }
    

    /// <summary>
    /// Uses the first dialog camera found in the order play, room, stage room, and returns false
    /// when none of those dialogs exists.
    /// </summary>
    static public bool IsCheckUIRect()
    {
        Camera dlgCam = null; 
        if (null != UIPlayDlg.instance)
        {
            dlgCam = UIPlayDlg.instance.uiCamera;
        }
        else if ( null != MonoSingletonBase<UIRoomDlg>.instance )
        {
            dlgCam = MonoSingletonBase<UIRoomDlg>.instance.uiCamera;
        }
        else if (null != MonoSingletonBase<UIStageRoomDlg>.instance)
        {
            dlgCam = MonoSingletonBase<UIStageRoomDlg>.instance.uiCamera;  
        }

        if (null == dlgCam)
        {
            return false;
        }

        Ray mousePosRay = dlgCam.ScreenPointToRay(Input.mousePosition);
        
        RaycastHit hit;
        
        if (Physics.Raycast(mousePosRay, out hit, 6000, 1 << LayerMask.NameToLayer("UI")))
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// Cancels the gesture and restores the idle state, re-enabling the click for the next press.
    /// </summary>
    void EndEvent()
    {

        m_distance_x = 0.0f;
        m_distance_y = 0.0f;
        m_eState = eSTATE.NONE;
        m_isDownEvent = false;
        m_changeTime = 0.0f;
        m_isClickUpEnable = true;
    }

    public override void Update()
    {
        // More than one touch aborts any gesture, so multi-finger input never rotates, moves or
        // clicks.
        if (Input.touchCount > 1)
        {
            EndEvent();
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            if ( IsCheckUIRect())
            {

                EndEvent();
                return;
            }
            m_changeTime = 0.0f;
            m_distance_x = 0.0f;
            m_distance_y = 0.0f;
            // Both positions start at the press point, so the first DownUpdate sees a zero delta.
            m_downMousePos = m_mousePos = Input.mousePosition;

            m_isDownEvent = true;
            m_isClickUpEnable = true;
        }
        if (!m_isDownEvent)
        {
            return;
        }

        // Runs before the release check, so this frame's drag-threshold test already decides
        // whether the release below counts as a click.
        DownUpdate();

        if (Input.GetMouseButtonUp(0))
        {
            // Room managers take priority; stage input runs only when the pointer is not over UI.
            if (m_isClickUpEnable)
            {
                m_isDownEvent = false;
                if (null!=MonoSingletonBase<RoomStageMgr>.instance)
                {
                    MonoSingletonBase<RoomStageMgr>.instance.Update_InputClick();
                }
                else if (null!=MonoSingletonBase<StageClearRoomMgr>.instance)
                {
                    MonoSingletonBase<StageClearRoomMgr>.instance.Update_InputClick();
                }
                else if (!IsCheckUIRect())
                {
                    StageInput();
                } 
            }
        }
    }

    public void DownUpdate()
    {
        if (Input.GetMouseButton(0))
        {
            float x = Mathf.Abs(m_mousePos.x - Input.mousePosition.x);
            float y = Mathf.Abs(m_mousePos.y - Input.mousePosition.y);

            m_distance_x += x;
            m_distance_y += y;

            // An axis already chosen is kept until the other axis' total strictly overtakes it, so
            // small diagonal jitter does not flip control.
            if (m_eState == eSTATE.MOVE_X)
            {
                if (m_distance_x < m_distance_y)
                {
                    m_eState = eSTATE.MOVE_Y;
                }
            }
            else if (m_eState == eSTATE.MOVE_Y)
            {
                if (m_distance_x > m_distance_y)
                {
                    m_eState = eSTATE.MOVE_X;
                }
            }
            else
            {
                if (m_distance_x > m_distance_y)
                {
                    m_eState = eSTATE.MOVE_X;
                }
                else if (m_distance_x < m_distance_y)
                {
                    m_eState = eSTATE.MOVE_Y;
                }
            }

            m_changeTime += Time.deltaTime;

            // The timer is not reset during the hold, so from 0.2 s on every frame clamps the
            // totals to 10 for the leading axis and 0 for the other; e.g. with x=10, y=0, a frame
            // moving y by 12 and x by 0 gives y=12 > x=10 and switches to MOVE_Y.
            if (m_changeTime >= 0.2f)
            {
                if (m_distance_x > m_distance_y)
                {
                    m_distance_x = 10;
                    m_distance_y = 0.0f;
                }
                else
                {
                    m_distance_y = 10.0f;
                    m_distance_x = 0.0f;
                }
            }


            // Only one of the two branches below runs per frame, since m_eState holds one value;
            // the vertical delta is negated before it moves the camera.
            Vector3 diff = Input.mousePosition - m_mousePos;

            if (m_eState == eSTATE.MOVE_X)
            {
                diff.x = (diff.x *_rate_x) * Time.deltaTime;
                MonoSingletonBase<GameLogicMgr>.instance.SetCameraRot(diff.x, 0.0f);
            }

            if (m_eState == eSTATE.MOVE_Y)
            {
                diff.y = (diff.y * _rate_y) * Time.deltaTime;
                MonoSingletonBase<GameLogicMgr>.instance.SetCameraMove(0,-diff.y);
            }

            // Storing the current position makes the next frame's delta relative to this frame.
            m_mousePos = Input.mousePosition;

            // Measured from the press point, not summed; once cleared, the flag stays false until
            // the next press even if the pointer returns to its start.
            if (Vector3.Distance(m_downMousePos, Input.mousePosition) >= UnityEngine.EventSystems.EventSystem.current.pixelDragThreshold)
            {
                m_isClickUpEnable = false;
            }
        }
    }

    /// <summary>
    /// Shows feedback at the touch in UI world space; when the time gauge is not usable it only
    /// plays the limit sound and marks no selection.
    /// </summary>
    public void StageInput()
    {

        if (null == UIPlayDlg.instance)
        {
            return;
        }

        Vector3 sourceInputPos = Input.mousePosition;
        Camera cam = Camera.main;
        
        RaycastHit hit;

        Vector3 tworldPos = UIPlayDlg.instance.uiCamera.ScreenToWorldPoint(sourceInputPos);
    
        if (null != UIPlayDlg.instance && !UIPlayDlg.instance.timegauage.isUseEnable)
        {
            SoundMgr.Instance.PlayEffectSound("sound/play_touch_limit");

            UIPlayDlg.instance.SetNoSelectTime(tworldPos);
            return ;
        }
        UIPlayDlg.instance.SetSelectTime(tworldPos);
        bool bResult = false;

        int nStemp = 0;
        int nSelect = 0;

        // Probes 37 screen points: i=0 is the touch itself, i=1..18 an outer ring of radius 16
        // pixels at 0°, 20°, ... 340°, and i=19..36 an inner ring of radius 10 pixels shifted by
        // 10° to fall between the outer spokes.
        for (int i = 0; i < 37; ++i)
        {

            Vector3 tempVector = Vector3.zero;
            if (i!=0)
            {
                if (nSelect == 0)
                {
                    tempVector = Quaternion.AngleAxis(nStemp * 20f, Vector3.forward) * Vector3.left * 16.0f;
                    // After the 18th outer point the search moves to the inner ring.
                    nStemp++;
                    if (nStemp >= 18)
                    {
                        nStemp = 0;
                        nSelect = 1;
                    }
                }
                else
                {

                    tempVector = Quaternion.AngleAxis(nStemp * 20f + 10, Vector3.forward) * Vector3.left * 10.0f;
                    nStemp++;
                }
            }
            
           
            tempVector = sourceInputPos + tempVector;


            Ray ray = cam.ScreenPointToRay(tempVector);

            // Hits without a StageSlotCollider are ignored and probing continues; the first slot
            // hit ends the search even when IsFindEnable refuses it.
            if (Physics.Raycast(ray, out hit, 10000, 1 << LayerMask.NameToLayer("Default")))
            {
               
                StageSlotCollider stageSlotCollider = hit.collider.gameObject.GetComponent<StageSlotCollider>();
                if (null != stageSlotCollider)
                {
                    if ( MonoSingletonBase<GameLogicMgr>.instance.IsFindEnable(stageSlotCollider.slot) )
                    {
                        bResult = stageSlotCollider.slot.SetFind();
                    }    
                    
                    break;
                }
                
            }
            
        }

        // A miss, a refused slot or SetFind returning false all count as failure: the gauge
        // registers the click and the fail sound plays.
        if (null != UIPlayDlg.instance)
        {
            if (false == bResult)
            {
                UIPlayDlg.instance.timegauage.SetClick();
                SoundMgr.Instance.PlayEffectSound("sound/play_touch_fail");
                
            }
        }
    }
}

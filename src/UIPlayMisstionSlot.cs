/*
 * Shows a stage slot's animated model in the UI and walks it away once the stage is found. Open
 * clones the slot's object under attachParent, puts it on the UI layer and starts a rotation that
 * Update eases between 135 and 225 degrees about Y. When mapwavedata.isFinded becomes true in
 * IDLE, the slot plays the run clip and moves the model toward closeMovePos. On arrival the state
 * becomes CLOSE, which destroys the model. Update does nothing until Open has set mapwavedata.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlayMisstionSlot : MonoBehaviour {
    /// <summary>
    /// START_MOVE walks the model back to startPos and then returns to IDLE. Once reached, CLOSE
    /// calls Close on every later frame.
    /// </summary>
    public enum eSTATE
    {
		START_MOVE,
        IDLE,
        MOVE,
        CLOSE,
    }

	public eSTATE m_state = eSTATE.IDLE;
    public Button   btnClick;

    public GameObject attachParent;
    public GameObject model;
    public Animation model_ani;
    public StageSlot mapwavedata;
    public GameObject imgFind;

    public Vector3 startPos;
    public Vector3  closeMovePos;

    [SerializeField]
    protected AnimationState m_animState;

	TargetValue m_rotvalue = new TargetValue();

    /// <summary>
    /// Clicks are ignored while a rotation is under way. Otherwise the target swaps between 135 and
    /// 225 degrees.
    /// </summary>
    void OnClick_Action()
    {
        if (m_rotvalue.isMoveing)
            return;

        if (m_rotvalue.getTarget == 135f)
        {
            m_rotvalue.SetTarget(225);
        }
        else
        {
            m_rotvalue.SetTarget(135f);
        }
    }

    public void Close()
    {
        if (null != model)
        {
            GameObject.Destroy(model);
        }
        model_ani = null;
        if ( null != imgFind)
        {
            imgFind.SetActive(false);
        }
    }


    public void Open( StageSlot _slot)
    {
        // The state is reset first, so a slot that was moving or closing starts over in IDLE. The
        // previous model is destroyed before the new clone replaces it.
        m_state = eSTATE.IDLE;
        
        mapwavedata = _slot;
        if (null != model)
        {
            GameObject.Destroy(model);
        }

        model = GameObject.Instantiate(_slot.ani.gameObject, attachParent.transform) as GameObject;
        if (null == model)
            return;

        ResUtil.SetChildLayer(model.transform, "UI");

        model.transform.localRotation = Quaternion.AngleAxis(135f, Vector3.up);

        model.transform.position = Vector3.zero;
        model.transform.localPosition = Vector3.zero;
        model.transform.localScale = new Vector3(50, 50, 50);

        model_ani = model.GetComponentInChildren<Animation>();
        if ( null == model_ani)
        {
            Debug.LogError("UIMsisstionSlot::Open()[ null == Animation ]");
            // Without an Animation, the rotation is not initialised and imgFind keeps its current
            // state.
            return;
        }
		model_ani.Play();
        if ( null != imgFind)
        {
            imgFind.SetActive(false);
        }
		InitModelRot();
    }

    /// <summary>
    /// Starts at 135 degrees, heading for 225 at speed 70. The m_rotvalue.Update call in the IDLE
    /// branch advances it.
    /// </summary>
    public void InitModelRot()
    {
        m_rotvalue.SetValue(135f);
        m_rotvalue.SetTarget(225);
		m_rotvalue.SetSpeed( 70 );
    }

	void Awake()
	{
        // Defaults the clone's parent to this object, so Open always has a transform to attach to.
        if ( null == attachParent)
            attachParent = this.gameObject;

        if (null != btnClick)
			btnClick.onClick.AddListener(OnClick_Action);
	}

    public void RunAniPlay()
    {
        if ( null == model_ani)
        {
            return;
        }

		if ( null != model_ani.GetClip( "run01_01")){
			model_ani.CrossFade( "run01_01");
		}else{
			Debug.LogError("no have run01_01");
		}
    }
    void Update()
    {
        if ( null == mapwavedata)
        {
            return;
        }
		if (m_state == eSTATE.START_MOVE){
			Vector3 diff = (startPos - model_ani.transform.position);
			// The height difference is dropped, so only horizontal distance counts and the model
			// keeps its y.
			diff.y = 0;

			// The speed is 2 units per second, about 0.033 per frame at 60 frames per second. Once
			// the remaining distance is shorter than the step, the model snaps onto startPos.
			float movdelta = (2f* Time.deltaTime);

			model_ani.transform.rotation = Mover.GetRotateY( model_ani.transform.rotation, diff.normalized, 10);

			if (movdelta < diff.magnitude)
			{
				Vector3 movelta = diff.normalized* movdelta;
				model_ani.transform.position = model_ani.transform.position + movelta;
			}else{
				model_ani.transform.position = model_ani.transform.position + diff;

				m_state = eSTATE.IDLE;
				InitModelRot();
				model_ani.CrossFade( model_ani.clip.name);
			}
		}else if (m_state == eSTATE.IDLE)
        {
			// The run clip is started only once, on the frame the slot switches to MOVE.
			if (mapwavedata.isFinded)
            {
                RunAniPlay();
                m_state = eSTATE.MOVE;
                
            }
            else
            {
                m_rotvalue.Update();
                model.transform.localRotation = Quaternion.AngleAxis(m_rotvalue.getValue, Vector3.up);
            }
        }else if ( m_state == eSTATE.MOVE)
        {
            if ( null == model_ani)
            {
                return;
            }

            // Here the height is not flattened, so the model also moves vertically toward
            // closeMovePos.
            Vector3 diff = (closeMovePos - model_ani.transform.position);

            float movdelta = (2* Time.deltaTime);

            model_ani.transform.rotation = Mover.GetRotateY( model_ani.transform.rotation, diff.normalized, 10);

            if (movdelta < diff.magnitude)
            {
                Vector3 movelta = diff.normalized* movdelta;
                model_ani.transform.position = model_ani.transform.position + movelta;
            }else
            {
                model_ani.transform.position = model_ani.transform.position + diff;

                m_state = eSTATE.CLOSE;
            }
        }else if (m_state == eSTATE.CLOSE)
        {
            Close();
        }
    }
}

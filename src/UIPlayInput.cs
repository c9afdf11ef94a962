/*
 * Connects on-screen buttons to camera control on GameLogicMgr. The four UIButton fields get
 * rotate and zoom handlers through pressedActionEvent. The reset and toggle Buttons instead use
 * onClick listeners. All wiring happens in Awake, and any unassigned field is skipped. The
 * inputParent panel starts hidden, and the toggle button flips whether it is shown.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIPlayInput : MonoBehaviour
{
	[SerializeField]public UIButton btnRot_left;
	[SerializeField]public UIButton btnRot_right;
	[SerializeField]public UIButton btnZoom_add;
	[SerializeField]public UIButton btnZoom_min;

	public Button btnReset;
	public Button btnActive;
	public GameObject inputParent;


	/// <summary>
	/// The step is scaled by Time.deltaTime, so rot_speed works as a per-second rate. Left passes
	/// the negative rate as the first argument.
	/// </summary>
	void OnRot_Left( )
	{
		GameLogicMgr.instance.SetCameraRot( -GameLogicMgr.instance.rot_speed * Time.deltaTime, 0.0f);
	}

	void OnRot_Right( )
	{
		GameLogicMgr.instance.SetCameraRot( GameLogicMgr.instance.rot_speed * Time.deltaTime, 0.0f);
	}

	/// <summary>
	/// Zoom add passes a negative step and zoom min a positive one, so the sign alone sets the
	/// direction.
	/// </summary>
	void OnZoom_add()
	{
		GameLogicMgr.instance.SetCameraZoomMove( -GameLogicMgr.instance.zoom_speed * Time.deltaTime);
	}

	void OnZoom_min()
	{
		GameLogicMgr.instance.SetCameraZoomMove( GameLogicMgr.instance.zoom_speed * Time.deltaTime);
	}

	void OnClick_reset()
	{
		GameLogicMgr.instance.Reset();
	}

	void OnClick_Active()
	{
		// Does nothing when no panel is assigned.
		if ( null == inputParent)
			return;
		inputParent .SetActive( !inputParent.activeSelf);
	}
	void Awake()
	{
		if ( null != btnRot_left)
			btnRot_left.pressedActionEvent = OnRot_Left;
		if ( null != btnRot_right)
			btnRot_right.pressedActionEvent = OnRot_Right;
		if ( null != btnZoom_add)
			btnZoom_add.pressedActionEvent = OnZoom_add;
		if ( null != btnZoom_min)
			btnZoom_min.pressedActionEvent = OnZoom_min;

		if (null != btnReset )
			btnReset.onClick.AddListener( OnClick_reset);
		if ( null != btnActive)
			btnActive.onClick.AddListener( OnClick_Active);
		// The panel is hidden on start, whatever its active state in the scene.
		if ( null != inputParent )
		{
			inputParent.SetActive( false);
		}
	}
	// Use this for initialization
	void Start( )
	{

	}

	// Update is called once per frame
	void Update( )
	{

	}
}

/*
 * Lays SelectorMgr's items out on a circle, turns the manager's transform with a left-mouse drag,
 * and snaps the rotation to the nearest item. CreateEdit and Init set angle, the spacing in
 * degrees between items, and Selector divides by it. SelectbyClick follows the drag. On release,
 * Selector turns this transform's yaw into IndexSelected, wraps it through UpdateValues, and eases
 * the rotation toward that item.
 */
using UnityEngine;

public class SelectorRotate : SelectorBase 
{
	public float SelectionSpeed = 1f; //Snapping Speed
	public float DragSpeed = 1f; // How fast the items rotate.
	 
	public float Radius = 10;

	private Vector3 TransformStartRot;
	private Vector3 MouseStartPos;

	private float rot;
	private Vector2 Deltamouse;
	
	private float angle;
	
	private bool pressed=false;
	private bool m_isButtonDown = false;

    public override void CreateEdit(SelectorSlot[] Items, Vector3 center)
    {
        if ( Items.Length != 0)
        {
            angle = 360f / Items.Length;
        }

        for (int i = 0; i < Items.Length; ++i)
        {
            SelectorSlot item = Items[i];

            // Item i sits at angle*i degrees on an XZ circle of Radius; with 4 items and Radius
            // 10, item 1 lands at about (0, 0, 10).
            Vector3 newpos = new Vector3(Mathf.Cos(angle * i * Mathf.PI / 180) * this.Radius, 0, Mathf.Sin(angle * i * Mathf.PI / 180) * this.Radius);

            if (item.transform.position != center)
            {
                // Items not at center are shifted by this transform's position minus center.
                item.transform.position = (newpos + (this.transform.position - center));
            }
            else
            {
                item.transform.position = newpos;
            }
        }
    }

	public override void Init()
	{
		if(SelectorMgr.instance.Items.Length > 0)
		{
			angle = 360f / SelectorMgr.instance.Items.Length;
		}

		SelectorMgr.instance.transform.rotation = Quaternion.Euler(0, angle * SelectorMgr.instance.IndexSelected, 0);
	}
	
	// Perform the selection
	public override void SelectbyClick()
	{
		if(SelectorMgr.instance.Items.Length <= 0)
		{
			Debug.LogError( "SelectorRotate::SelectbyClick()[SelectorMgr.instance.Items.Length <= 0]" );
			return;
		}
	 
		if(Input.GetMouseButtonDown(0))
		{	
			MouseStartPos = Input.mousePosition;
			TransformStartRot = this.transform.eulerAngles;
			m_isButtonDown = true;
		}
	 
		// When the user is pressing down the left mouse button Rotate the selector.
		if (Input.GetMouseButton(0) && m_isButtonDown == true) 
		{
			Deltamouse = MouseStartPos - Input.mousePosition; // check how much the mouse moved.
			// Deltamouse is start minus current, so dragging right gives a negative x and turns
			// the yaw the negative way.
			rot = Deltamouse.x * Time.fixedDeltaTime * DragSpeed; //up down
	 
			// Each frame the rotation is rebuilt from the press-time angles plus the drag, rather
			// than added up frame by frame.
			SelectorMgr.instance.transform.eulerAngles = TransformStartRot + new Vector3(0,rot,0);
		}
	}

	public override void UpdateValues()
	{
		SelectorSlot[] items = SelectorMgr.instance.Items;
		// Setting pressed starts the easing in Selector.
		pressed = true;
		if(SelectorMgr.instance.IndexSelected >= items.Length)
		{
			SelectorMgr.instance.IndexSelected = 0;
		}
		
		if(SelectorMgr.instance.IndexSelected < 0)
		{
			// A step below zero wraps to the last item, and a step past the end wraps to 0.
			SelectorMgr.instance.IndexSelected = items.Length - 1;
		}
	}

	public override void Selector()
	{
		base.Selector();
		
		if(Input.GetMouseButtonUp(0)==true)
		{
			float angle = this.transform.eulerAngles.y; // Get the current Y value from the current Rotation.
	 
			// With 6 items (angle 60) a yaw of 170 gives 170/60 ≈ 2.83, which rounds to 3; a yaw
			// of 350 rounds to 6, and 6 % 6 gives 0.
			SelectorMgr.instance.IndexSelected = Mathf.RoundToInt( angle / this.angle ) % SelectorMgr.instance.Items.Length;
			UpdateValues();
			
			m_isButtonDown = false;
		}
	 
		// When the user finishes dragging, rotate to the closest Item.* 
		if(pressed == true && Input.GetMouseButton(0) == false)
		{
			// Lerp by Time.deltaTime*SelectionSpeed only approaches the target, so the threshold
			// check below finishes the turn.
			this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.Euler(0, angle * SelectorMgr.instance.IndexSelected, 0),Time.deltaTime * SelectionSpeed );
		 
			if(Mathf.Abs(Mathf.DeltaAngle(this.transform.eulerAngles.y, angle * SelectorMgr.instance.IndexSelected)) < 0.05f) // check for a small diference, if less the 0.05f stop rotating.
			{
				this.transform.rotation = Quaternion.Euler(0, angle * SelectorMgr.instance.IndexSelected, 0);
				pressed = false;
			}
		}
	}
}

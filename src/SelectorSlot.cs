/*
 * Drives each selector entry. Every frame it holds the item at a fixed yaw and scales it up as it
 * nears the world origin. At start it tints the item with SelectorMgr's disableColor when
 * GameInfoMgr says its groupIdx is not open. The tinted materials are copied from the renderers
 * once and kept in m_skinMater, so later calls reuse them.
 */
using UnityEngine;
using System.Collections.Generic;

//-----------------------------------------------------------------------------------
// SelectorSlot
//-----------------------------------------------------------------------------------
public class SelectorSlot : MonoBehaviour 
{
	public eGROUP_KIND groupKind;
	public int 	groupIdx = 0;
	public float startSize = 1.0f;
	public float selectSize = 2.0f;

	private List<Material> m_skinMater = new List<Material>();
	
	void Awake()
	{
		m_skinMater.Clear();
	}

	void Start()
	{
		if( GameInfoMgr.Instance.IsOpenStageGroupIndex( groupIdx ) == false )
		{
			SetDisable();
		}
	}
	
	void Update()
	{
		UpdateRotate();
		UpdateScale();
	}

	public void SetDisable()
	{
		if( m_skinMater.Count <= 0 )
		{
			SkinnedMeshRenderer renderer = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
			if( null != renderer )
			{
				// Each renderer is given a new material copy, and that copy is cached for tinting.
				m_skinMater.Add( renderer.material = new Material( renderer.material ) );
			}

			MeshRenderer[] meshRenderer = gameObject.GetComponentsInChildren<MeshRenderer>();
			for(int i=0; i<meshRenderer.Length; i++)
			{
				// Materials using the Unlit/Transparent shader are left untinted.
				if( meshRenderer[i].material.shader.name == "Unlit/Transparent" )
					continue;
				m_skinMater.Add( meshRenderer[i].material = new Material( meshRenderer[i].material ) ); 
			}
		}

		for( int i=0; i<m_skinMater.Count; i++ )
		{
			if( m_skinMater[i] == null )
				continue;

			m_skinMater[i].SetColor( "_Color", SelectorMgr.instance.disableColor );
		}
	}
	
	void UpdateRotate() 
	{
		this.transform.rotation = Quaternion.AngleAxis (90, Vector3.up);
	}
	
	protected void UpdateScale()
	{
		Vector3 center = Vector3.zero;
		Vector3 pos    = this.transform.position;
		
		float dis = (center - pos).magnitude;
		
		if( dis > selectSize )
		{
			this.transform.localScale = Vector3.one;
		}
		else
		{
			// With selectSize 2 and startSize 1, a distance of 0.5 gives a scale of 1.5. A
			// distance of 1.5 would give 0.5, so it is raised to 1. Beyond a distance of 2 the
			// scale resets to one.
			float newSize = selectSize - dis;
			if( newSize < startSize )
				newSize = startSize;
			
			Vector3 scale = this.transform.localScale;
			scale.x = newSize;
			scale.y = newSize;
			scale.z = newSize;
			
			this.transform.localScale = scale;
		}
	}
}

/*
 * Drags a UI element with the pointer. Each drag event tweens the element's local position by the
 * pointer delta over 0.02 seconds instead of setting it directly.
 */
using UnityEngine;
using UnityEngine.EventSystems;


namespace uTools
{
	[AddComponentMenu("uTools/Internal/Drag Object(uTools)")]
	public class uDragObject : MonoBehaviour,IDragHandler
	{
		public RectTransform target;
		
		/// <summary>
		/// Falls back to this object's RectTransform when no target is assigned, and stores it in
		/// target.
		/// </summary>
		RectTransform cacheTarget
		{
			get 
			{
				if(target == null)
				{
					target = GetComponent<RectTransform>();
				}
				
				return target;
			}
		}
		
		// Use this for initialization
		void Start () 
		{
			
		}
		
		// Update is called once per frame
		void Update () {
		}
		public void OnDrag(PointerEventData eventData)
		{
			Vector3 from = cacheTarget.localPosition;

			// The pointer's screen delta is added straight to the local position, and z stays
			// unchanged.
			Vector3 to = from + new Vector3(eventData.delta.x, eventData.delta.y, 0) ;
			uTweenPosition.Begin(cacheTarget.gameObject, from,  to,0.02f ,0.0f);
		}
	}
}

using UnityEngine;

//-----------------------------------------------------------------------------------
// The Base Class - Stores the components are going to be used by SelectorMgr
// Used method is only to update the values
//-----------------------------------------------------------------------------------
public class SelectorBase : MonoBehaviour {

	/// <summary>
	/// Defaults do nothing, so a subclass overrides only the steps it needs, and unused calls stay
	/// harmless.
	/// </summary>
	public virtual void Init()
	{
	}
	
	// Perform the selection
	public virtual void SelectbyClick()
	{
	}
	
	public virtual void UpdateValues()
	{
	}
	
	public virtual void Selector()
	{
	}

    public virtual void CreateEdit(SelectorSlot[] Items, Vector3 center)
    {
	}
}

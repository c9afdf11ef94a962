/*
 * Toggles a stage slot's look between its original materials and a shared disabled material, and
 * starts a stage when the slot is clicked. Init must run first: it caches every child renderer
 * with its material, and ResetData restores from that cache by matching position. Open and Close
 * set the stage index and pick the look, SetOpen also plays a short effect, and OnClick passes the
 * index on only if that stage is reachable.
 */
using UnityEngine;

public class StageClearSlot : MonoBehaviour
{

    public int index = 0;

    //--Render.
    public Renderer[] renderList;
    public Material[] matList;
    
    // Use this for initialization
    public void Init()
    {
        // Includes renderers on inactive children as well, because GetComponentsInChildren is
        // called with no arguments.
        renderList = gameObject.GetComponentsInChildren<Renderer>();

        matList = new Material[renderList.Length];
        for (int i = 0; i < renderList.Length; i++)
        {
            // Snapshot of each material taken before any swap, so Open can restore it later.
            matList[i] = renderList[i].sharedMaterial;
        }
    }
    
    public void Open( int _stage)
    {
        index = _stage;
        ResetData(true);

    }

    public void Close( int _stage)
    {
        index = _stage;
        ResetData(false);
    }

    public void SetOpen()
    {
        ResetData(true);

        //--播放打开效果.
        var fx = ResUtil.CreateGameObject("FX/cr_lv_fx", transform);
        // If the effect can't be created, the slot still shows its restored materials and no timer
        // is set.
        if (null == fx)
        {
            return;
        }

        GameObject.Destroy(fx, 6f);
    }

    public void ResetData( bool _isActive )
    {
        //--思路重置.
        for (int i = 0; i < renderList.Length; i++)
        {
            if (_isActive )
            {
                renderList[i].sharedMaterial = matList[i];
            }
            else
            {
                // Every renderer gets the same material from the room manager, so the original
                // look can only come back from matList.
                renderList[i].sharedMaterial = MonoSingletonBase<StageClearRoomMgr>.instance.GetDisableMaterial();
            }
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }


    public void OnClick()
    {
        // A slot is playable only while its index is below the start offset plus the player's
        // stage progress. For example, with an offset of 100 and progress 3, indices 100 to 102 go
        // through and 103 returns here.
        if (MapTable.start_index_stage_clear + XcSingleton<GameInfoMgr>.Instance.gameData.getStageIdx <= index)
        {
            return;
        }

        MonoSingletonBase<UIStageRoomDlg>.instance.OnClick_Start(index);
    }
}

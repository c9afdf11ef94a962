/*
 * On Awake, instantiates the current map record's prefab under this object and keeps its Stage, so
 * that OpenWave can pass wave changes on to it.
 */
using UnityEngine;

/// <summary>
/// Builds the map's stage and opens its waves.
/// </summary>
public class StageMgr : MonoSingletonBase<StageMgr>
{
    public Stage currentStage;

    public override void Awake()
    {
        base.Awake();

        MapRecord record = GameBaseMgr.Instance.getMapRecord;
        // Without a map record no stage is built, and OpenWave then acts only if currentStage was
        // set some other way.
        if (null == record)
        {
            Debug.LogError("StageMgr::Awake()[ no map ]");
            return;
        }

        GameObject obj = ResUtil.CreateGameObject(record.path, transform);
        if (null != obj)
            currentStage = obj.GetComponent<Stage>();
    }

    public void OpenWave(int _idx)
    {
        if (null != currentStage)
            currentStage.OpenWave(_idx);
    }
}

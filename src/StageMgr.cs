/// <summary>
/// Builds the map's stage and opens its waves.
/// </summary>
public class StageMgr : MonoSingletonBase<StageMgr>
{
    public Stage currentStage;

    public void OpenWave(int _idx)
    {
    }
}

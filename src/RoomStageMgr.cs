/// <summary>
/// The room scene: opens the RoomStage and takes its taps.
/// </summary>
public class RoomStageMgr : MonoSingletonBase<RoomStageMgr>
{
    /// <summary>
    /// What was bought, for the room's level-up effect.
    /// </summary>
    public class BuyShowData
    {
        public eSHAPE_TYPE buyType;
        public int buyIndex;
        public int buyLevel;
    }

    public void Update_InputClick()
    {
    }

    public void SetLookModel(eSHAPE_TYPE _type, int _index, int _level)
    {
    }
}

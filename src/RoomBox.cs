using UnityEngine;

/// <summary>
/// The room's random box: Open shows it, Close hides it; a tap on it gives rewardSeed seeds, and
/// after that RoomStage brings it back less often (GameInfoMgr.isRandomBoxClick).
/// </summary>
public class RoomBox : MonoBehaviour
{
    public int rewardSeed = 10;

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void OnClick()
    {
        if (false == gameObject.activeSelf)
        {
            return;
        }
        Close();

        XcSingleton<GameInfoMgr>.Instance.isRandomBoxClick = true;
        XcSingleton<GameInfoMgr>.Instance.gameData.AddSeed(rewardSeed);
        XcSingleton<GameInfoMgr>.Instance.gameData.Save();

        if (null != MonoSingletonBase<UIMsgBoxMgr>.instance)
        {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(
                string.Format(XcSingleton<TableMgr>.Instance.stringTable.GetText(19), rewardSeed),
                UIMsgBox.eBTN_TYPE.OK_BTN,
                UIMsgBoxMgr.eMSG_BOX_TYPE.normal,
                null, null, null);
        }
    }
}

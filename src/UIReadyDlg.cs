using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shown before each wave with its number; closes after showTime and play begins.
/// </summary>
public class UIReadyDlg : UIBaseDlg
{
    public Text textWave;
    public float showTime = 1.5f;

    float m_time;

    public override void Open()
    {
        base.Open();
        m_time = 0.0f;
        if (null != textWave)
            textWave.text = string.Format("{0}/{1}", GameBaseMgr.Instance.stageWaveIndex, GameBaseMgr.Instance.totalStageWaveIndex);
    }

    void Update()
    {
        if (null != GameLogicMgr.instance && GameLogicMgr.instance.isPause)
            return;

        m_time += Time.deltaTime;
        if (m_time > showTime)
            Close();
    }
}

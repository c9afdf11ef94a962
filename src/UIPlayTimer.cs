/*
 * Holds the remaining play seconds, loaded from the current map record in Start, and counts them
 * down in Update only while GameLogicMgr reports play. As the value crosses warningTime it turns
 * UIPlayDlg's time warning on or off. At zero it clamps the value and calls TimeOver, while
 * AddTime can lift it back above the warning.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the map's time down while play runs; warns at warningTime, fails the run at zero.
/// </summary>
public class UIPlayTimer : MonoBehaviour
{
    public Text textTime;
    public float warningTime = 10f;

    float m_time;
    bool m_isWarning;

    public float getTime { get { return m_time; } }

    void Start()
    {
        if (null != GameBaseMgr.Instance.getMapRecord)
            m_time = GameBaseMgr.Instance.getMapRecord.time;
        ShowTime();
    }

    public void AddTime(float _time)
    {
        m_time += _time;
        // Example: with warningTime 10 and 4 s left, adding 10 gives 14, which is above 10, so the
        // warning closes.
        if (m_isWarning && m_time > warningTime)
        {
            m_isWarning = false;
            UIPlayDlg.instance.CloseTimeOverWaring();
        }
        ShowTime();
    }

    void ShowTime()
    {
        if (null != textTime)
            textTime.text = Mathf.CeilToInt(m_time).ToString();
    }

    void Update()
    {
        if (null == GameLogicMgr.instance || !GameLogicMgr.instance.isPlay)
            return;

        m_time -= Time.deltaTime;
        if (!m_isWarning && m_time <= warningTime)
        {
            m_isWarning = true;
            UIPlayDlg.instance.OpenTimeOver();
        }
        if (m_time <= 0.0f)
        {
            m_time = 0.0f;
            GameLogicMgr.instance.TimeOver();
        }
        ShowTime();
    }
}

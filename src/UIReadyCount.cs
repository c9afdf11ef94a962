using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A countdown badge shown before a trap fires: at zero it closes and opens its kind's trap.
/// </summary>
public class UIReadyCount : MonoBehaviour
{
    public enum eKIND
    {
        none,
        ice,
        poison,
        light,
        heart,
    }

    public eKIND kind;
    public Text textCount;
    public float countTime = 3f;

    float m_time;

    public void Open()
    {
        m_time = countTime;
        gameObject.SetActive(true);
        ShowCount();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    void ShowCount()
    {
        if (null != textCount)
            textCount.text = Mathf.CeilToInt(m_time).ToString();
    }

    void Update()
    {
        // Counts only while play runs: not paused, not between waves.
        if (null == GameLogicMgr.instance || !GameLogicMgr.instance.isPlay)
            return;

        m_time -= Time.deltaTime;
        ShowCount();
        if (m_time > 0.0f)
            return;

        Close();
        if (kind == eKIND.ice)
            UIPlayDlg.instance.OpenIceAction(0);
        else if (kind == eKIND.poison)
            UIPlayDlg.instance.OpenPoisonAction(0);
        else if (kind == eKIND.light)
            UIPlayDlg.instance.OpenLightAction(0);
    }
}

/*
 * Moves this RectTransform's anchored y to the on height while ads are available and to the off
 * height otherwise, adding 100 when the stored "bar" flag is set. Update checks the flag in both
 * settled states but checks ad availability only while off, so once on it stays on.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIAds : MonoBehaviour
{
    public enum eSTATE
    {
        none,
        on,
        off,
    }

    public float on;
    public float off;

    RectTransform rectTrans;

    /// <summary>
    /// Stays none until the first Check places the element; Update branches on it.
    /// </summary>
    eSTATE m_state = eSTATE.none;

    bool m_barUp = false;
    bool m_isAdHave = false;

    void Check()
    {
        if(null == rectTrans)
        {
            rectTrans = gameObject.GetComponent<RectTransform>();
        }

        if (null == rectTrans)
            return;

        if (m_isAdHave)
        {
            Vector2 pos = rectTrans.anchoredPosition;
            // Example: on = 150 with the bar flag set gives y = 250.
            pos.y = on;
            if(m_barUp)
                pos.y += 100;
            rectTrans.anchoredPosition = pos;

            m_state = eSTATE.on;
        }
        else
        {
            Vector2 pos = rectTrans.anchoredPosition;
            pos.y = off;
            if (m_barUp)
                pos.y += 100;
            rectTrans.anchoredPosition = pos;

            m_state = eSTATE.off;
        }

    }

    // Update is called once per frame
    void Update()
    {
        switch(m_state)
        {
            case eSTATE.none:
                Check();
                break;
            case eSTATE.off:
                {
                    CheckBarUp();
                    CheckHaveAds();
                }
                break;
            case eSTATE.on:
                {
                    CheckBarUp();
                }
                break;
        }
    }

    void CheckHaveAds()
    {
        // Check runs only when ads are present, so the element stays at the off height until then.
        m_isAdHave = InappMgr.Instance.IsAdsHave();
        if (m_isAdHave == true)
        {
            Check();
        }
    }

    void CheckBarUp()
    {
        bool isActive = ObscuredPrefs.GetBool("bar", false);

        // Repositions only when the flag changes, not every frame.
        if (m_barUp != isActive)
        {
            m_barUp = isActive;
            Check();
        }
    }
}

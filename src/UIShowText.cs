/*
 * Fills a Text with string-table entry destIdx, and fills it again whenever the game data's
 * language differs from the one last applied.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShowText : MonoBehaviour
{
    /// <summary>
    /// 원본 텍스트 키
    /// </summary>
    public int destIdx;

    /// <summary>
    /// 대상.
    /// </summary>
    public Text text;

    /// <summary>
    /// 언어.
    /// </summary>
    SystemLanguage m_language = SystemLanguage.Unknown;

    /// <summary>
    /// 초기화.
    /// </summary>
    void Awake()
    {
        if(text == null)
        {
            // Searches this object first, then its parents.
            text = gameObject.GetComponentInParent<Text>();
        }

        ResetText();
    }

    /// <summary>
    /// 갱신.
    /// </summary>
    void Update()
    {
        ResetText();
    }

    /// <summary>
    /// 갱신.
    /// </summary>
    void ResetText()
    {
        // Quick per-frame exit: the table is read only when the language has changed.
        if (XcSingleton<GameInfoMgr>.Instance.gameData.getLanguage == m_language)
            return;

        if (null == text)
            return;

        // m_language is updated only after a write, so if the table is not loaded yet the check
        // repeats on the next frame.
        if (XcSingleton<TableMgr>.Instance.stringTable == null)
            return;

        if (null != text)
        {
            text.text = XcSingleton<TableMgr>.Instance.stringTable.GetText(destIdx);
        }
        else
        {
            Debug.LogError("text empty");
        }

        m_language = XcSingleton<GameInfoMgr>.Instance.gameData.getLanguage;
    }
}

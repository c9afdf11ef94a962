using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 유아이 표현하기.
/// </summary>
public class UIShowCash : MonoBehaviour
{
    public Text textGold;

    /// <summary>
    /// 예전 정보.
    /// Starts at long.MinValue so the first SetGold always writes the text.
    /// </summary>
    long m_gold = long.MinValue;

    void SetGold(long _gold)
    {
        // Text is rebuilt only when the amount changes, though it is polled every frame.
        if (m_gold == _gold)
            return;

        m_gold = _gold;
        if (null != textGold)
        {
            textGold.text = MathUtil.GetGoldString(m_gold);
        }
    }

    void Start()
    {
        SetGold(XcSingleton<GameInfoMgr>.Instance.gameData.getSeed);
    }

    void Update()
    {
        SetGold(XcSingleton<GameInfoMgr>.Instance.gameData.getSeed);
    }
}

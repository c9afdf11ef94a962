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
    /// Starts at long.MinValue so the first SetSeed always writes the text.
    /// </summary>
    long m_seed = long.MinValue;

    void SetSeed(long _seed)
    {
        // Text is rebuilt only when the amount changes, though it is polled every frame.
        if (m_seed == _seed)
            return;

        m_seed = _seed;
        if (null != textGold)
        {
            textGold.text = MathUtil.GetGoldString(m_seed);
        }
    }

    void Start()
    {
        SetSeed(XcSingleton<GameInfoMgr>.Instance.gameData.getSeed);
    }

    void Update()
    {
        SetSeed(XcSingleton<GameInfoMgr>.Instance.gameData.getSeed);
    }
}

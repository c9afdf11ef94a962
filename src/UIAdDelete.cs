using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button wiring for the ad removal purchase.
/// </summary>
public class UIAdDelete : MonoBehaviour
{
    /// <summary>
    /// 구매
    /// </summary>
    public Button btnAdDel;

    /// <summary>
    /// 광고 구매.
    /// </summary>
    void OnClick_AdDel()
    {
        InappMgr.Instance.BuyProductID(InappMgr.Instance.getAddDelete);
    }

    void Awake()
    {
        if (null != btnAdDel)
        {
            // Handler is added before the sound, so the click sound plays after the purchase
            // handler runs.
            btnAdDel.onClick.AddListener(OnClick_AdDel);
            btnAdDel.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Radial cooldown overlay: image fill shows remaining time as coolTimeValue / maxCoolTime, and the
/// image hides once it reaches zero.
/// </summary>
public class UICoolTime : MonoBehaviour
{
    /// <summary>
    /// 보여줄 이미지
    /// </summary>
    public Image imgCooltime;

    /// <summary>
    /// 현재 라이프 타임
    /// </summary>
    public float coolTimeValue = 0;

    /// <summary>
    /// 최대 코스트시간.
    /// </summary>
    public float maxCoolTime = 1.0f;

    /// <summary>
    /// 보기.
    /// </summary>
    public bool isShow
    {
        get
        {
            if (null == imgCooltime)
                return false;

            return imgCooltime.gameObject.activeSelf;
        }
    }

    /// <summary>
    /// 보여주기.
    /// </summary>
    /// <param name="_show"></param>
    public void SetShow(bool _show)
    {
        if (null == imgCooltime)
            return;

        if (imgCooltime.gameObject.activeSelf != _show)
        {
            imgCooltime.gameObject.SetActive(_show);
        }
    }

    public void StartCoolTime(float _max, float _value)
    {
        maxCoolTime = _max;
        coolTimeValue = _value;

        // A non-positive max would divide by zero; the values are still stored but the overlay is
        // left unchanged.
        if (0.0f >= maxCoolTime)
        {
            Debug.LogError("UICoolTime::StartCoolTime()[ 0 >= maxCoolTime ]");
            return;
        }

        // Example: max 4 and value 1 give a fill of 0.25.
        SetCoolTimeValue(coolTimeValue / maxCoolTime);
    }

    /// <summary>
    /// 값 설정해주기.
    /// </summary>
    /// <param name="fValue">0.0f ~1.0f</param>
    public void SetCoolTimeValue(float fValue)
    {
        if (null == imgCooltime)
            return;

        // Zero or negative fraction hides the image; Update stops counting while hidden, ending
        // the cooldown.
        if (0.0f >= fValue)
        {
            SetShow(false);
            return;
        }

        SetShow(true);

        imgCooltime.fillAmount = fValue    ;
    }

    /// <summary>
    /// 쿨타임 보기
    /// </summary>
    public float getCoolTimeValue
    {
        get
        {
            if (null == imgCooltime)
                return 0.0f;

            return imgCooltime.fillAmount;
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Countdown runs only while the image is active and max is positive.
        if (0.0f >= maxCoolTime)
            return;

        if (null == imgCooltime)
            return;

        if (false == imgCooltime.gameObject.activeSelf)
            return;

        coolTimeValue -= Time.deltaTime;

        SetCoolTimeValue(coolTimeValue / maxCoolTime);
    }
}

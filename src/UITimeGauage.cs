/*
 * Refilling gauge: SetClick spends clickNeedAmount, isUseEnable tells whether more than one
 * click's cost remains, and Update refills at speed per second up to maxAmount while isAuto is set
 * and GameLogicMgr exists and is not paused, showing the ratio as imgAmount's fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITimeGauage : MonoBehaviour
{
    public Image imgAmount;
    public float maxAmount = 10f;
    public float clickNeedAmount = 1f;
    public float speed = 1f;
    public bool isAuto = true;

    private float m_amount = 10f;

    public void SetAmount(float _amount)
    {
        m_amount = _amount;
        imgAmount.fillAmount = m_amount / maxAmount;
    }
    public bool isUseEnable
    {
        get
        {
            // Strictly greater: with amount equal to the cost, e.g. 1 and 1, use is refused.
            return (clickNeedAmount < m_amount);
        }
    }

    /// <summary>
    /// ResetData and SetClick change only m_amount; the image catches up on the next Update in
    /// which auto refill runs.
    /// </summary>
    public void ResetData() {
        m_amount = maxAmount;
    }

    public void SetClick() {
        m_amount -= clickNeedAmount;
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(!isAuto)
        {
            return;
        }
        if(null == GameLogicMgr.instance)
        {
            return;
        }
        if(GameLogicMgr.instance.isPause)
        {
            return;
        }
        m_amount += Time.deltaTime * speed;
        // Clamps so the fill ratio never goes above 1.
        if (m_amount > maxAmount)
        {
            m_amount = maxAmount;
        }
        imgAmount.fillAmount = m_amount / maxAmount;
    }
}

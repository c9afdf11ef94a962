using UnityEngine;

/// <summary>
/// A float that moves from its value toward its target at a fixed speed per second.
/// </summary>
public class TargetValue
{
    float m_value = 0f;
    float m_target = 0f;
    float m_speed = 1f;

    public float getValue { get { return m_value; } }
    public float getTarget { get { return m_target; } }
    public bool isMoveing { get { return m_value != m_target; } }

    public void SetValue(float _value) { m_value = _value; }
    public void SetTarget(float _target) { m_target = _target; }
    public void SetSpeed(float _speed) { m_speed = _speed; }

    public void Update()
    {
        Update(Time.deltaTime);
    }

    /// <summary>
    /// A step that would pass the target stops on it.
    /// </summary>
    public void Update(float _deltaTime)
    {
        float step = m_speed * _deltaTime;
        float diff = m_target - m_value;
        if (Mathf.Abs(diff) <= step)
        {
            m_value = m_target;
        }
        else
        {
            m_value += diff > 0f ? step : -step;
        }
    }
}

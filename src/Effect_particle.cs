using UnityEngine;

/// <summary>
/// One particle system of an EffectCtrl with its own start size: SetSize scales from that size.
/// </summary>
public class Effect_particle
{
    ParticleSystem m_particle;
    float m_startSize;

    public Effect_particle(ParticleSystem _particle)
    {
        m_particle = _particle;
        if (null != m_particle)
        {
            m_startSize = m_particle.startSize;
        }
    }

    public void SetSize(float _scale)
    {
        if (null == m_particle)
        {
            return;
        }
        m_particle.startSize = m_startSize * _scale;
    }
}

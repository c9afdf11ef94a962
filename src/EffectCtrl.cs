/*
 * Wraps each ParticleSystem found under this object on Awake, then pushes one size to all of them
 * through SetSize; open state is the GameObject's active flag.
 */
using UnityEngine;
using System.Collections.Generic;

// 하위 파티클 이펙트의 크기를 컨트롤 하는 스크립트
public class EffectCtrl : MonoBehaviour
{
    public bool isOpen { get { return gameObject.activeSelf; } }


    private float m_scale;
    private List<Effect_particle> m_effectList = new List<Effect_particle>();


	public void Open() { gameObject.SetActive(true); }
	public void Close() { gameObject.SetActive(false); }

    private void Awake()
    {
        m_effectList.Clear();
        // Also finds particle systems on this object itself.
        ParticleSystem[] particleList = gameObject.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < particleList.Length; ++i)
        {
            Effect_particle p = new Effect_particle(particleList[i]);
            m_effectList.Add(p);
        }
    }

    public void SetSize(float _size)
    {
        // m_scale starts at 0, so a first SetSize(0) is skipped, and a repeated size is ignored.
        if (m_scale == _size)
            return;

        m_scale = _size;

        for (int i = 0; i < m_effectList.Count; ++i)
        {
            m_effectList[i].SetSize(_size);
        }
    }
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The current map's stage: its waves (wave0, wave1, ...), each holding the StageSlots to find,
/// the trap each wave warns of, and the animation played when a wave is cleared.
/// </summary>
public class Stage : MonoBehaviour
{
    public GameObject[] wave;
    public UIReadyCount.eKIND[] waveTrap;
    public Animation ani;

    public void OpenWave(int _idx)
    {
        for (int i = 0; i < wave.Length; ++i)
        {
            wave[i].SetActive(i == _idx);
        }
    }

    public List<StageSlot> GetWaveSlots(int _idx)
    {
        List<StageSlot> list = new List<StageSlot>();
        if (0 <= _idx && _idx < wave.Length)
            list.AddRange(wave[_idx].GetComponentsInChildren<StageSlot>());
        return list;
    }

    public UIReadyCount.eKIND GetWaveTrap(int _idx)
    {
        if (null == waveTrap || _idx < 0 || _idx >= waveTrap.Length)
            return UIReadyCount.eKIND.none;
        return waveTrap[_idx];
    }

    public void PlayEndAni()
    {
        if (null != ani)
            ani.Play("out");
    }

    public bool IsEndAni()
    {
        return null == ani || !ani.isPlaying;
    }
}

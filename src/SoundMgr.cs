/*
 * Manages game audio as a single persistent object that is created on first access and kept across
 * scene loads. Path-based sounds are pooled in a two-level map keyed first by BGM or effect type,
 * then by the hash of the resource path, so repeated requests can reuse existing Sound objects.
 * Kind-based background music instead uses SoundAnimation prefabs that are instantiated lazily
 * under this object and swapped through curPlay. BGM and effect volumes are read from PlayerPrefs
 * in Awake and saved back only when a setter is asked to.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDefine;

/** 
 @brief			Sound Manager
 */
public class SoundMgr : MonoBehaviour 
{
// Class : Const
    private const float default_bgm = 1.0f;
    private const float default_effect = 1.0f;

// Class : Member Variable
//// sound
    private SoundAnimation[] bgm_play = null;
    /// <summary>
    /// Each cached prefab instance is created on the first request for its kind and reused
    /// afterwards.
    /// </summary>
    private SoundAnimation bgm_main = null;
    private SoundAnimation bgm_room = null;
    private SoundAnimation bgm_tutorial = null;
    /// <summary>
    /// The SoundAnimation currently chosen by PlayBgm(eKIND); it is closed before another kind is
    /// started.
    /// </summary>
    public SoundAnimation curPlay = null;

    public enum eTYPE
    {
        BGM = 0,
        EFFECT_SOUND,
    }

    /// <summary>
    /// The last Sound started by PlayBgm(string), kept so the next call can stop it.
    /// </summary>
    private Sound m_bgm = null;

    private string m_buttonSoundPath = "sound/play_on_02";
    private string m_keySoundPath = "sound/play_touch_fail";

    private float m_volume_bgm = default_bgm;
    private float m_volume_effect = default_effect;
    
    /// <summary>
    /// Type to (path hash to pool of Sound objects). Awake fills in both type entries, so the
    /// ContainsKey checks below only fail for a type outside the enum.
    /// </summary>
    private SortedDictionary<eTYPE, SortedDictionary<int, List<Sound>>> m_soundList = new SortedDictionary<eTYPE, SortedDictionary<int, List<Sound>>>();
// Class : Static

    // singleton ----------
    // static member variables
    private static SoundMgr ms_instance = null;

    public static SoundMgr Instance
    {
        get
        {
            // AddComponent runs Awake at once, so m_soundList is ready before the instance is
            // returned to the first caller.
            if (null == ms_instance)
            {
                GameObject pObj = new GameObject("SoundMgr");
                ms_instance = pObj.AddComponent<SoundMgr>();
                GameObject.DontDestroyOnLoad(pObj);
            }
            return ms_instance;
        }
    }

    public void CloseBgm()
    {
        if(null != curPlay)
        {
            curPlay.Close();
        }
        if (null != m_bgm)
        {
            m_bgm.Stop();
        }
    }

    public void PlayBgm(string _path)
    {
        // Stops the previous path-based track first, so only one plays at a time.
        if (null != m_bgm)
        {
            m_bgm.Stop();
        }
        m_bgm = PlayBGM(_path);
    }

    public void PlayBgm(SoundAnimation.eKIND _kind)
    {
        if (null != curPlay)
        {
            curPlay.Close();
        }

        // Every branch caches its instance, so each prefab is loaded at most once per SoundMgr.
        switch (_kind)
        {
            case SoundAnimation.eKIND.MAIN:
                if (null == bgm_main)
                {
                    GameObject pRes = ResUtil.CreateGameObject("sound/sound_main", transform);
                    bgm_main = pRes.GetComponent<SoundAnimation>();
                }
                curPlay = bgm_main;
                break;
            case SoundAnimation.eKIND.PLAY:
                // Builds both play tracks together, loading sound_play1 and sound_play2.
                if (bgm_play == null || bgm_play.Length <= 0)
                {
                    bgm_play = new SoundAnimation[2];
                    for (int i = 0; i < bgm_play.Length; i++)
                    {
                        GameObject pRes = ResUtil.CreateGameObject(string.Format("sound/sound_play{0}", i+1), transform);
                        bgm_play[i] = pRes.GetComponent<SoundAnimation>();
                    }
                }
                // Random.Range with ints excludes the upper bound, so this picks index 0 or 1.
                curPlay = bgm_play[UnityEngine.Random.Range(0, bgm_play.Length)];
                 break;
            case SoundAnimation.eKIND.ROOM:
                if (null == bgm_room)
                {
                    GameObject pRes = ResUtil.CreateGameObject("sound/sound_room", transform);
                    bgm_room = pRes.GetComponent<SoundAnimation>();
                }
                curPlay = bgm_room;
                break;
            case SoundAnimation.eKIND.TUTORIAL:
                if (null == bgm_tutorial)
                {
                    GameObject pRes = ResUtil.CreateGameObject("sound/sound_story", transform);
                    bgm_tutorial = pRes.GetComponent<SoundAnimation>();
                }
                curPlay = bgm_tutorial;
                break;
        }

        curPlay.gameObject.SetActive(true);
        curPlay.SetVolume(getVolume_bgm);
        curPlay.Play();
    }

    private void Awake()
    {
        // The saved values live under the keys "bgm" and "sound". When no value is saved, both
        // default to 1.0.
        m_volume_bgm = PlayerPrefs.GetFloat("bgm", default_bgm);
        m_volume_effect = PlayerPrefs.GetFloat("sound", default_effect);

        m_soundList.Clear();
        m_soundList.Add(eTYPE.BGM, new SortedDictionary<int, List<Sound>>());
        m_soundList.Add(eTYPE.EFFECT_SOUND, new SortedDictionary<int, List<Sound>>());
    }

    /// <summary>
    /// Applies the volume to every pooled Sound of the type, playing or not. It does not change the
    /// stored m_volume_* fields.
    /// </summary>
    public void SetSoundVolume(eTYPE _type, float _volume)
    {
        if (m_soundList.ContainsKey(_type) == false)
        {
            Debug.LogError("SoundMgr::SetSoundVolume() [ not find ] : " + _type);
            return;
        }

        SortedDictionary<int, List<Sound>>.Enumerator iter;
        iter = m_soundList[_type].GetEnumerator();
        while (iter.MoveNext())
        {
            List<Sound> list = iter.Current.Value;
            for (int i = 0; i < list.Count; i++)
	        {
		        list[i].SetVolume(_volume);
	        }
        }
    }

    public void StopSound(eTYPE _type)
    {
        if (m_soundList.ContainsKey(_type) == false)
        {
            Debug.LogError("SoundMgr::PlaySound() [ not find ] : " + _type);
            return;
        }

        SortedDictionary<int, List<Sound>> soundList = m_soundList[_type];
        SortedDictionary<int, List<Sound>>.Enumerator pIter;
        pIter = soundList.GetEnumerator();

        while (pIter.MoveNext())
        {
            List<Sound> pList = pIter.Current.Value;
            for (int i = 0; i < pList.Count; i++)
            {
                pList[i].Stop();
            }
        }
    }

    /// <summary>
    /// Returns a pooled or new Sound for the path without playing it. The volume and loop arguments
    /// are not used here; PlaySound passes them to Play.
    /// </summary>
    public Sound LoadSound(eTYPE _type, string _strPath, float _volume, bool _isloop, bool _isSameOver)
    {
        #region invalid check
        if (m_soundList.ContainsKey(_type) == false)
        {
            Debug.LogError("SoundMgr::PlaySound() [ not find ] : " + _type);
            return null;
        }

        if (_strPath == null || _strPath.Length <= 0)
        {
            Debug.LogError("SoundMgr::PlaySound() [ null == _strPath || _strPath.Length <= 0 ]");
            return null;
        }
        #endregion

        SortedDictionary<int, List<Sound>> soundList = m_soundList[_type];
        // Two paths whose strings hash to the same value share one pool list.
        int key = _strPath.GetHashCode();
        List<Sound> list = null;
        Sound res = null;

        if (soundList.ContainsKey(key) == false)
        {
            list = new List<Sound>();
            soundList.Add(key, list);
        }
        else
        {
            list = soundList[key];
        }

        // With _isSameOver true, the first Sound in the list is returned even if it is still
        // playing, so one object per path is restarted. With it false, an inactive one is reused,
        // and if all are active a new one is added. For example, two overlapping effect calls on
        // the same path end up with two objects.
        res = list.Find( delegate (Sound _search)
        {
            return true == _isSameOver
                || false == _search.gameObject.activeSelf;
        });

        if (null == res)
        {
            // The GameObject is named after the path and attached under this object, so it
            // survives scene loads with the manager.
            GameObject newSound = new GameObject(_strPath);
            res = newSound.AddComponent<Sound>();
            ResUtil.SetAttach(res.transform, transform);
            res.Init(_type, _strPath);
            list.Add(res);
        }

        return res;
    }

    public Sound PlaySound(eTYPE _type, string _strPath, float _volume, bool _isloop, bool _isSameOver)
    {
        Sound res = LoadSound(_type, _strPath, _volume, _isloop, _isSameOver);
        if (null == res)
        {
            return null;
        }

        res.Play(_isloop, _volume);
        return res;
    }

    public float getVolume_bgm
    {
        get { return m_volume_bgm; }
    }

    /// <summary>
    /// Updates pooled BGM sounds and the current SoundAnimation immediately. It writes to
    /// PlayerPrefs only when _isSave is true.
    /// </summary>
    public void SetVolume_bgm(float _volume, bool _isSave = false)
    {
        m_volume_bgm = _volume;
        SetSoundVolume(eTYPE.BGM, _volume);
        if (null != curPlay)
        {
            curPlay.SetVolume(_volume);
        }

        if (true == _isSave)
        {
            PlayerPrefs.SetFloat("bgm", _volume);
            PlayerPrefs.Save();
        }
    }

    public void LoadBgm(string _strPath)
    {
        // Preloads a looping, single-instance BGM entry so a later PlayBGM on the same path reuses
        // it.
        LoadSound(eTYPE.BGM, _strPath, getVolume_bgm, true, true);
    }


    public Sound PlayBGM(string _strPath)
    {
        return PlaySound(eTYPE.BGM, _strPath, getVolume_bgm, true, true);
    }

    public void StopBGM()
    {
        StopSound(eTYPE.BGM);
    }

    // effect sound ----------
    public float getVolume_effect
    {
        get { return m_volume_effect; }
    }
    public void PlayBtnSound()
    {
        // A stored effect volume of zero or below suppresses UI sounds entirely.
        if (getVolume_effect <= 0.0f)
        {
            return;
        }

        PlaySound(eTYPE.EFFECT_SOUND, m_buttonSoundPath, getVolume_effect, false, true);
    }
    public void PlaySoundKey()
    {
        if (getVolume_effect <= 0.0f)
        {
            return;
        }

        PlaySound(eTYPE.EFFECT_SOUND, m_keySoundPath, getVolume_effect, false, true);
    }
    /// <summary>
    /// Only stores the value; effect sounds already playing keep their volume, and the new value
    /// applies to later Play calls.
    /// </summary>
    public void SetVolume_effect(float fVolume, bool _isSave = false)
    {
        m_volume_effect = fVolume;
        if (true == _isSave)
        {
            PlayerPrefs.SetFloat("sound", fVolume);
            PlayerPrefs.Save();
        }
    }

    public Sound PlayEffectSound(string _path)
    {
        if (getVolume_effect <= 0.0f)
        {
            return null;
        }

        // Passing false for _isSameOver lets the same effect overlap itself on separate Sound
        // objects.
        return PlaySound(eTYPE.EFFECT_SOUND, _path, getVolume_effect, false, false);
    }

    public Sound PlayEffectSound(string _path, bool _isLoop)
    {
        if (getVolume_effect <= 0.0f)
        {
            return null;
        }

        return PlaySound(eTYPE.EFFECT_SOUND, _path, getVolume_effect, _isLoop, false);
    }

    public Sound PlayEffectSound(string _path, float _volume)
    {
        if (getVolume_effect <= 0.0f)
        {
            return null;
        }

        // Uses the caller's volume instead of the stored effect volume, but the stored volume
        // still gates the call.
        if (_volume <= 0.0f)
        {
            return null;
        }

        return PlaySound(eTYPE.EFFECT_SOUND, _path, _volume, false, false);
    }
}

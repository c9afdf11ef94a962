/*
 * Wraps one AudioSource: Init adds the source once and loads its clip, and Play activates the
 * object and starts 2D playback. Update deactivates the object once it has been silent for more
 * than a second.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
    public AudioSource sound_audio;

    float m_time = 0.0f;

    public void Init(SoundMgr.eTYPE _type, string _path)
    {
        // A second Init on the same object only logs; the first source and clip stay.
        if (null != sound_audio)
        {
            Debug.LogError("Sound::Init()[ _type : " + _type + " [ path : " + _path);
            return;
        }

        sound_audio = this.gameObject.AddComponent<AudioSource>();

        AudioClip audio = ResUtil.LoadAudioClip(_path);
        if (null == audio)
        {
            return;
        }

        sound_audio.clip = audio;
    }

    public void Stop()
    {
        if (null == sound_audio)
        {
            return;
        }
        sound_audio.Stop();
    }

    public void SetVolume(float _volume)
    {
        if (null == sound_audio)
        {
            return;
        }

        sound_audio.volume = _volume;
    }

    public void Play(bool _isloop, float _volume)
    {
        if (null == sound_audio)
        {
           return;
        }

        this.gameObject.SetActive(true);

        // A spatialBlend of 0 makes the source fully 2D.
        sound_audio.spatialBlend = 0f;
        sound_audio.loop = _isloop;
        sound_audio.volume = _volume;
        sound_audio.Play();

        // Resets the idle timer, so a replayed sound is not hidden by time left over from an
        // earlier silence.
        m_time = 0.0f;
    }

    private void Update()
    {
        if (null == sound_audio)
        {
            return;
        }
        if(sound_audio.isPlaying == false)
        {
            m_time += Time.deltaTime;
            if(m_time > 1.0f)
            {
                this.gameObject.SetActive(false);
            }
        }
    }
}

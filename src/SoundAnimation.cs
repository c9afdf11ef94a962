using UnityEngine;

/// <summary>
/// A music track prefab (sound/sound_main, sound_play1, sound_play2, sound_room, sound_story):
/// Play starts its looped AudioSource, Close stops it and hides the track, SetVolume sets it.
/// </summary>
public class SoundAnimation : MonoBehaviour
{
	public enum eKIND {
		MAIN,
		PLAY,
		ROOM,
		TUTORIAL,
	}

	AudioSource m_source = null;

	AudioSource getSource
	{
		get
		{
			if( null == m_source )
				m_source = gameObject.GetComponent<AudioSource>();
			return m_source;
		}
	}

	public void Play()
	{
		if( null == getSource )
			return;

		getSource.loop = true;
		getSource.Play();
	}

	public void Close()
	{
		if( null != getSource )
			getSource.Stop();

		gameObject.SetActive( false );
	}

	public void SetVolume( float _volume )
	{
		if( null != getSource )
			getSource.volume = _volume;
	}
}

using UnityEngine;

/// <summary>
/// A bubble by the room entrance (lobby) or on the event marker; once open it hides itself after
/// showTime seconds. RoomUpdate, shared by every bubble, says when one should pop up: now and then.
/// </summary>
public class UIRoomTalk : MonoBehaviour
{
	const float ms_minDelay = 10.0f;
	const float ms_maxDelay = 20.0f;
	static float ms_nextTime = -1.0f;

	public float showTime = 3.0f;
	float m_time = 0.0f;

	public bool isOpen { get { return gameObject.activeSelf; } }

	/// <summary>
	/// The first call only starts the clock; later calls are true once its time has come.
	/// </summary>
	public static bool RoomUpdate()
	{
		float now = Time.realtimeSinceStartup;
		if( ms_nextTime >= 0.0f && now < ms_nextTime )
			return false;

		bool isPopUp = ms_nextTime >= 0.0f;
		ms_nextTime = now + Random.Range( ms_minDelay, ms_maxDelay );
		return isPopUp;
	}

	public void Open()
	{
		m_time = 0.0f;
		gameObject.SetActive( true );
	}

	public void Close()
	{
		gameObject.SetActive( false );
	}

	void Update()
	{
		m_time += Time.deltaTime;
		if( m_time >= showTime )
			Close();
	}
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UITalkSystem's speech bubble: Open shows the text by its target and follows it; it hides itself
/// after showTime seconds.
/// </summary>
public class UIPanelBubble : MonoBehaviour
{
	public Text textTalk;
	public Vector3 offset = new Vector3( 0, 2, 0 );
	public float showTime = 3.0f;

	GameObject m_target = null;
	float m_time = 0.0f;

	public void Open( string _text, GameObject _target )
	{
		m_target = _target;
		m_time = 0.0f;
		if( null != textTalk )
			textTalk.text = _text;

		gameObject.SetActive( true );
		Follow();
	}

	public void Close()
	{
		gameObject.SetActive( false );
	}

	void Follow()
	{
		if( null != m_target )
			transform.position = m_target.transform.position + offset;
	}

	void Update()
	{
		Follow();
		m_time += Time.deltaTime;
		if( m_time >= showTime )
			Close();
	}
}

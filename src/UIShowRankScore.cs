/*
 * Cycles through img, showing one object at a time for showTime seconds each, starting with the
 * first.
 */
using UnityEngine;

public class UIShowRankScore : MonoBehaviour {
    public GameObject[] img;
    private float   m_time;
    private int m_index;
    public float showTime = 3.0f;

    public void SetImg( int _index)
    {
        m_time = 0;
        m_index = _index;
        // Out-of-range indices wrap around. With three images, advancing from 2 gives 3, which
        // becomes 0, and -1 becomes 2.
        if ( _index < 0)
        {
            m_index = img.Length-1;
        }

        if ( _index >= img.Length)
        {
            m_index = 0;
        }
        for ( int i=0; i < img.Length;i++)
        {
            img[i].SetActive( i == m_index);
        }
    }

	// Use this for initialization
	void Start () {
        SetImg(0);
	}
	
	// Update is called once per frame
	void Update () {
        m_time += Time.deltaTime;
        if ( m_time >= showTime)
        {
            SetImg( m_index+ 1);
        }
	}
}

using UnityEngine;

/// <summary>
/// Opens a speech bubble with a random talklist entry at random intervals between showTalk_enter
/// and showTalk_end seconds.
/// </summary>
public class UITalkSystem : MonoBehaviour
{
    /// <summary>
    /// 따라댕길 대상
    /// </summary>
    public GameObject target;

    public UIPanelBubble bubble;

    /// <summary>
    /// 보여줄 리스트
    /// </summary>
    public int[] talklist;

    float m_time = 0.0f;

    float m_maxTime = 0.0f;

    /// <summary>
    /// 최소시간.
    /// </summary>
    public float showTalk_enter = 5.0f;

    /// <summary>
    /// 최대 시간.
    /// </summary>
    public float showTalk_end = 10.0f;

    void Start()
    {
        bubble.Close();
        m_maxTime = Random.Range(showTalk_enter, showTalk_end);
    }

    // Update is called once per frame
    void Update()
    {
        // The timer is frozen while a bubble is shown, so the next interval counts from when it
        // closes.
        if (bubble.gameObject.activeSelf)
            return;

        if (talklist.Length <= 0)
            return;

        m_time += Time.deltaTime;
        if (m_time >= m_maxTime)
        {
            m_time = 0.0f;
            m_maxTime = Random.Range(showTalk_enter, showTalk_end);

            // Random.Range with int bounds excludes the upper bound, so every index in talklist is
            // valid.
            bubble.Open(XcSingleton<TableMgr>.Instance.stringTable.GetText(talklist[Random.Range(0, talklist.Length)]), target);
        }
    }
}

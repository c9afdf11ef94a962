/*
 * Three trap overlays that deactivate themselves and call UIPlayDlg.instance.StopTrap when they
 * end. The ice and poison overlays add unpaused real time to a lifetime and close after
 * maxStayTime. The light overlay fades a smog image in, holds it, and fades it out before closing.
 * Each measures real time between frames, so paused frames are not counted.
 */
using UnityEngine;
using UnityEngine.UI;

// 얼음트랩.
public class UIIceAction : MonoBehaviour
{
    float m_time = 0.0f;

    // 살아 있는 시간.
    float m_lifeTime = 0.0f;

    public float maxStayTime = 3.0f;

    public void Open()
    {
        m_lifeTime = 0.0f;
        gameObject.SetActive(true);
        // Stamping the start time here keeps time spent inactive out of the first frame's delta.
        m_time = Time.realtimeSinceStartup;
    }
    public bool isOpen
    {
        get
        {
            return gameObject.activeSelf;
        }
    }

    public void Close()
    {
        UIPlayDlg.instance.StopTrap();
        gameObject.SetActive(false);
    }

    public void Logic()
    {
        // While paused the delta is dropped, because Update still moves m_time forward.
        if (MonoSingletonBase<GameLogicMgr>.instance.isPause)
        {
            return;
        }

        // Update resets m_time after each Logic call, so rate is the time since the previous
        // frame; with maxStayTime 3 at 60 frames per second the trap closes after about 180
        // frames.
        float rate = Time.realtimeSinceStartup - m_time;
        m_lifeTime += rate;
        if (m_lifeTime > maxStayTime)
        {
            Close();
        }
    }

    void Update()
    {
        Logic();
        m_time = Time.realtimeSinceStartup;
    }
}

// 연기 스팟라이트.
public class UILightAction : MonoBehaviour
{
    public Image imgSmog;

    float m_time = 0.0f;

    protected float m_smogTime = 0.0f;

    public float begin_speed = 5.0f;

    public float stay_time = 2.0f;

    protected TargetValue m_TargetSmog = new TargetValue();

    protected bool m_smogBegin = true;

    public bool isOpen
    {
        get
        {
            return gameObject.activeSelf;
        }
    }

    public void SetImgSmog(bool _active)
    {
        // Activates the overlay even when hiding the image; Close calls this with false before
        // deactivating.
        gameObject.SetActive(true);
        m_time = Time.realtimeSinceStartup;

        if (null == imgSmog)
            return;

        imgSmog.gameObject.SetActive(_active);

        // Starts the fade-in: alpha goes from 0 toward 1 at begin_speed, with the hold timer
        // cleared.
        if(_active == true)
        {
            m_TargetSmog.SetValue(0.0f);
            m_TargetSmog.SetTarget(1.0f);
            m_TargetSmog.SetSpeed(begin_speed);

            m_smogTime = 0.0f;
            m_smogBegin = true;
        }
    }

    public void Close()
    {
        UIPlayDlg.instance.StopTrap();
        SetImgSmog(false);
        gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Logic();
        m_time = Time.realtimeSinceStartup;
    }

    public void Logic()
    {
        if (MonoSingletonBase<GameLogicMgr>.instance.isPause)
        {
            return;
        }

        float rate = Time.realtimeSinceStartup - m_time;

        // With no image, or with the image hidden, nothing here ends the overlay, so it stays open
        // until Close is called.
        if (null != imgSmog && imgSmog.gameObject.activeSelf)
        {
            m_TargetSmog.Update(rate);
            Color col = imgSmog.color;
            col.a = m_TargetSmog.getValue;
            imgSmog.color = col;

            if (m_smogBegin == true)
            {
                // The hold time counts only after the fade-in reaches its target; after stay_time
                // the fade reverses from 1 to 0 at the same speed.
                if (false == m_TargetSmog.isMoveing)
                {
                    m_smogTime += rate;
                    if (m_smogTime > stay_time)
                    {
                        m_smogBegin = false;
                        m_TargetSmog.SetValue(1.0f);
                        m_TargetSmog.SetTarget(0.0f);
                        m_TargetSmog.SetSpeed(begin_speed);
                    }
                }
            }
            else
            {
                // The end of the fade-out closes the overlay.
                if (false == m_TargetSmog.isMoveing)
                {
                    Close();
                }
            }
        }
    }
}

// 연기트랩.
/// <summary>
/// Poison trap with the same real-time lifetime as the ice trap.
/// </summary>
public class UIPoisonAction : MonoBehaviour
{
    float m_time = 0.0f;

    // 살아 있는 시간.
    float m_lifeTime = 0.0f;

    public float maxStayTime = 3.0f;

    public bool isOpen
    {
        get
        {
            return gameObject.activeSelf;
        }
    }

    public void Open()
    {
        // Resetting the lifetime gives a reopened trap the full maxStayTime.
        m_lifeTime = 0.0f;
        gameObject.SetActive(true);
        m_time = Time.realtimeSinceStartup;
    }

    public void Close()
    {
        UIPlayDlg.instance.StopTrap();
        gameObject.SetActive(false);
    }

    public void Logic()
    {
        if (MonoSingletonBase<GameLogicMgr>.instance.isPause)
        {
            return;
        }

        float rate = Time.realtimeSinceStartup - m_time;
        m_lifeTime += rate;
        if (m_lifeTime > maxStayTime)
        {
            Close();
        }
    }

    void Update()
    {
        Logic();
        m_time = Time.realtimeSinceStartup;
    }
}

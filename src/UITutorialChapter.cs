using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One page of the tutorial popup. Its button goes on to the next chapter, or on the last page of
/// a part closes the popup; a page that asks for a find goes on once a target of the wave is found,
/// and the trap page starts the popup's trap demo.
/// </summary>
public class UITutorialChapter : MonoBehaviour
{
    public int chapterIndex;

    public Button btnNext;
    public bool isClose = false;
    public bool isWaitFind = false;
    public bool isTrap = false;

    int m_findCount = 0;
    bool m_isShown = false;

    void Awake()
    {
        if (null != btnNext)
        {
            btnNext.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnNext.onClick.AddListener(OnClick_Next);
        }
    }

    void OnEnable()
    {
        m_findCount = GetFindCount();
        m_isShown = false;

        if (isTrap && null != MonoSingletonBase<UITutorialPopupDlg>.instance)
        {
            MonoSingletonBase<UITutorialPopupDlg>.instance.SetTrap();
        }
    }

    void Update()
    {
        // A page's gift (chapter 6) is granted after the page is shown, so the skill counts are
        // shown again on its first frame.
        if (!m_isShown)
        {
            m_isShown = true;
            if (null != UIPlayDlg.instance)
            {
                UIPlayDlg.instance.skillSlotDlg.Open();
            }
        }

        if (isWaitFind && GetFindCount() > m_findCount)
        {
            OnClick_Next();
        }
    }

    /// <summary>
    /// Targets of the current wave found so far; 0 outside the play scene.
    /// </summary>
    int GetFindCount()
    {
        int count = 0;
        if (null != MonoSingletonBase<GameLogicMgr>.instance)
        {
            for (int i = 0; i < MonoSingletonBase<GameLogicMgr>.instance.waveRightList.Count; ++i)
            {
                StageSlot slot = MonoSingletonBase<GameLogicMgr>.instance.waveRightList[i];
                if (null != slot && slot.isFinded)
                {
                    ++count;
                }
            }
        }
        return count;
    }

    void OnClick_Next()
    {
        UITutorialPopupDlg dlg = MonoSingletonBase<UITutorialPopupDlg>.instance;
        if (null == dlg)
        {
            return;
        }

        if (!isClose)
        {
            dlg.SetChapter(chapterIndex + 1);
            return;
        }

        // The end of the room part finishes the tutorial.
        if (UITutorialPopupDlg.eSTATE.ROOM == dlg.state)
        {
            PlayerPrefs.SetInt("tutorial", 3);
            PlayerPrefs.Save();
        }
        Destroy(dlg.gameObject);
    }
}

/*
 * Starts the game's managers in Awake, picks a frame rate from the stored "battery" setting, and
 * after maxTime seconds opens either the tutorial scene or the main scene, once.
 */
using UnityEngine;

public class UIIntroDlg : UIBaseDlg {

    float m_time = 0.0f;
    bool m_isAction = false;

    public float maxTime = 5.0f;

	// Use this for initialization
	void Awake ()
    {
        GameBaseMgr.Instance.CheckLoad();

        XcSingleton<GameInfoMgr>.Instance.misstionData.CheckDayReward();

        CloudMgr.Instance.Init();
        CloudMgr.Instance.Login();

        AdMgr.Instance.Init();
        InappMgr.Instance.InitializePurchasing();

        AnalyticsMgr.Instance.Init();

        // A stored 0 selects 30 fps, and a missing key defaults to 1 and gets 60; vSync is off in
        // both cases so that targetFrameRate takes effect.
        if (0 == PlayerPrefs.GetInt("battery", 1))
        {
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = 30;
        }
        else
        {
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = 60;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (m_isAction)
            return;

        m_time += Time.deltaTime;
        if (m_time >= maxTime)
        {
            // Set before the scene call so later frames return early and the scene opens only
            // once.
            m_isAction = true;
            // A tutorial key of 0, or no key at all, sends the player to the tutorial.
            if (0 == PlayerPrefs.GetInt("tutorial", 0))
                GameBaseMgr.Instance.OpenTutorialScene();
            else
                GameBaseMgr.Instance.OpenMainScene();
        }

    }
}
